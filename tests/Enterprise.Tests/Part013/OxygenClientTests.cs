/*
 * Checks that the page model client's asynchronous Begin/End calls carry results, faults and
 * cancellation across a real net.tcp channel. The constructor finds a port by starting and
 * stopping a probe listener, then hosts one PageModelService instance there with an unsecured
 * binding that NewClient reuses. PageModelService hands each operation to an AsyncTaskManager
 * built around a function. Save throws to produce faults, and the list function signals Started
 * and then blocks on Gate. Dispose sets Gate so a blocked list function can return before the host
 * is aborted.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using com.dranelio.asynchronous;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.oxygen;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.admin.exceptions;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using Xunit;

namespace Enterprise.Tests.Part013
{
    /// <summary>
    /// A small page model service hosted over net.tcp on 127.0.0.1, called through the 014 client.
    /// </summary>
    public class OxygenClientTests : IDisposable
    {
        private readonly ServiceHost _host;
        /// <summary>
        /// Hosted as a singleton instance, so the tests can reach its Gate and Started events
        /// directly.
        /// </summary>
        private readonly PageModelService _service = new PageModelService();
        private readonly Binding _binding = new NetTcpBinding(SecurityMode.None);
        private readonly EndpointAddress _address;

        public OxygenClientTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _address = new EndpointAddress("net.tcp://127.0.0.1:" + port + "/OxygenPageModelService");
            _host = new ServiceHost(_service);
            _host.AddServiceEndpoint(typeof(IOxygenPageModelService), _binding, _address.Uri);
            _host.Open();
        }

        public void Dispose()
        {
            // Set first, because a list function started by the cancel test waits on Gate with no
            // timeout.
            _service.Gate.Set();
            _host.Abort();
        }

        private OxygenPageModelServiceClient NewClient()
        {
            return new OxygenPageModelServiceClient(_binding, _address);
        }

        [Fact]
        public void GetOxygenEntity_ResultArrivesAsAsyncWcfResult()
        {
            OxygenPageModelServiceClient client = NewClient();
            Guid taskId = Guid.NewGuid();

            // The task id goes out with the request and comes back in result.TaskId, which the
            // assertions compare.
            IAsyncResult ar = client.BeginGetOxygenEntity(new GetEntityParameters(7, false), taskId, null, null);
            AsyncWcfResult<OxygenAdminPageModel> result = client.EndGetOxygenEntity(ar);

            Assert.Equal(taskId, result.TaskId);
            Assert.Null(result.Error);
            Assert.Equal(7, result.Result.Id);
            Assert.Equal("model 7", result.Result.Name);
            // Model builds the page model and its template from one AdminUserDate; this checks
            // that both still point at one object after the trip.
            Assert.Same(result.Result.ModificationInfo, result.Result.Template.ModificationInfo);
            client.Close();
        }

        [Theory]
        [InlineData("page")]
        [InlineData("metadata")]
        [InlineData("property")]
        [InlineData("other")]
        public void SaveOxygenEntity_ServiceExceptionArrivesAsItsFault(string conflict)
        {
            OxygenPageModelServiceClient client = NewClient();
            OxygenAdminPageModel model = PageModelService.Model(1);
            // The name chooses the exception that Save throws, and so the fault type that
            // EndSaveOxygenEntity returns.
            model.Name = conflict;

            IAsyncResult ar = client.BeginSaveOxygenEntity(new SaveOxygenEntityParameters<OxygenAdminPageModel>(model, model.ModificationInfo.User), Guid.NewGuid(), null, null);
            AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageModel>> result = client.EndSaveOxygenEntity(ar);

            Assert.Null(result.Result);
            Assert.NotNull(result.Error);
            switch (conflict)
            {
                case "page":
                    Assert.Equal("in conflict", Assert.Single(Assert.IsType<OxygenPageConflictExceptionFault>(result.Error).PagesInConflict).Name);
                    break;
                case "metadata":
                    Assert.Equal("in conflict", Assert.Single(Assert.IsType<OxygenPageMetadataConflictExceptionFault>(result.Error).PageMetadatasInConflict).Name);
                    break;
                case "property":
                    Assert.Equal("in conflict", Assert.Single(Assert.IsType<OxygenPropertyConflictExceptionFault>(result.Error).PropertiesInConflict).Name);
                    break;
                default:
                    // Any other exception arrives as a plain ExceptionFault that keeps the
                    // exception's full type name and message.
                    Assert.IsType<ExceptionFault>(result.Error);
                    Assert.Equal(typeof(InvalidOperationException).FullName, result.Error.Type);
                    Assert.Equal("not saved", result.Error.Message);
                    break;
            }
            client.Close();
        }

        [Fact]
        public void CancelGetOxygenListEntity_ReachesTheServiceCancel()
        {
            OxygenPageModelServiceClient client = NewClient();
            // The cancel goes through its own client while the list call is still waiting for its
            // answer.
            OxygenPageModelServiceClient cancelClient = NewClient();
            Guid taskId = Guid.NewGuid();

            IAsyncResult ar = client.BeginGetOxygenListEntity(taskId, null, null);
            // Waits until the list function runs on the service, so the cancel finds a started
            // task; the 10 s bound keeps a hang from blocking the test run.
            Assert.True(_service.Started.WaitOne(10000));
            // Begin and End are chained, so this blocks until the service answers the cancel.
            AsyncWcfResult<bool> cancel = cancelClient.EndCancelGetOxygenListEntity(cancelClient.BeginCancelGetOxygenListEntity(taskId, null, null));
            AsyncWcfResult<List<OxygenAdminPageModel>> result = client.EndGetOxygenListEntity(ar);

            Assert.True(cancel.Result);
            Assert.True(result.Cancelled);
            Assert.Equal(taskId, result.TaskId);
            Assert.Null(result.Result);
            client.Close();
            cancelClient.Close();
        }

        /// <summary>
        /// Single instance mode lets ServiceHost take the ready-made object; Multiple concurrency
        /// lets the cancel call run while the list call holds its thread on Gate.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        private class PageModelService : IOxygenPageModelService
        {
            /// <summary>
            /// Manual reset: once Dispose sets it, every waiting and later list call passes.
            /// </summary>
            public readonly ManualResetEvent Gate = new ManualResetEvent(false);
            /// <summary>
            /// Auto reset: each Set lets one WaitOne through, telling the cancel test that a list
            /// call has begun.
            /// </summary>
            public readonly AutoResetEvent Started = new AutoResetEvent(false);
            private readonly AsyncTaskManager<GetEntityParameters, OxygenAdminPageModel> _get;
            private readonly AsyncTaskManager<SaveOxygenEntityParameters<OxygenAdminPageModel>, SaveOxygenEntityResult<OxygenAdminPageModel>> _save;
            private readonly AsyncTaskManager<Guid, List<OxygenAdminPageModel>> _list;

            public PageModelService()
            {
                _get = new AsyncTaskManager<GetEntityParameters, OxygenAdminPageModel>(p => Model(p.EntityId));
                _save = new AsyncTaskManager<SaveOxygenEntityParameters<OxygenAdminPageModel>, SaveOxygenEntityResult<OxygenAdminPageModel>>(Save);
                // The list function ignores its parameter. After announcing that it started, it
                // returns an empty list only once Gate is set.
                _list = new AsyncTaskManager<Guid, List<OxygenAdminPageModel>>(t => { Started.Set(); Gate.WaitOne(); return new List<OxygenAdminPageModel>(); });
            }

            public static OxygenAdminPageModel Model(int id)
            {
                // One AdminUserDate, with NetsportId 3, serves both the model and its template.
                AdminUserDate modified = new AdminUserDate(new AdminUserContactable { NetsportId = 3 });
                return new OxygenAdminPageModel(modified) { Id = id, Name = "model " + id, Template = new OxygenAdminTemplate(modified) { Id = 2 } };
            }

            private static SaveOxygenEntityResult<OxygenAdminPageModel> Save(SaveOxygenEntityParameters<OxygenAdminPageModel> p)
            {
                AdminUserDate user = p.OxygenEntity.ModificationInfo;
                // Each named case throws a conflict exception listing one entity named "in
                // conflict"; every other name throws InvalidOperationException, so Save never
                // returns a result.
                switch (p.OxygenEntity.Name)
                {
                    case "page":
                        throw new OxygenPageConflictException(new List<OxygenAdminPageSearchable> { new OxygenAdminPageSearchable(user) { Id = 4, Name = "in conflict" } });
                    case "metadata":
                        throw new OxygenPageMetadataConflictException(new List<OxygenAdminPageMetadataSearchable> { new OxygenAdminPageMetadataSearchable(user) { Id = 5, Name = "in conflict" } });
                    case "property":
                        throw new OxygenPropertyConflictException(new List<OxygenAdminPropertySearchable> { new OxygenAdminPropertySearchable(user) { Id = 6, Name = "in conflict" } });
                    default:
                        throw new InvalidOperationException("not saved");
                }
            }

            /// <summary>
            /// Begin methods hand the parameter and task id to the manager, and the End methods
            /// cast the IAsyncResult it returns back to AsyncTaskResult; any other IAsyncResult
            /// would make that cast throw.
            /// </summary>
            public IAsyncResult BeginGetOxygenEntity(GetEntityParameters param, Guid taskId, AsyncCallback callback, object state) { return _get.CreateAsyncTask(param, taskId, callback, state); }
            public AsyncWcfResult<OxygenAdminPageModel> EndGetOxygenEntity(IAsyncResult ar) { return new AsyncWcfResult<OxygenAdminPageModel>((AsyncTaskResult<OxygenAdminPageModel>)ar); }
            public bool CancelGetOxygenEntity(Guid taskId) { return _get.CancelAsyncTask(taskId); }

            public IAsyncResult BeginSaveOxygenEntity(SaveOxygenEntityParameters<OxygenAdminPageModel> parameters, Guid taskId, AsyncCallback callback, object state) { return _save.CreateAsyncTask(parameters, taskId, callback, state); }
            public bool CancelSaveOxygenEntity(Guid taskId) { return _save.CancelAsyncTask(taskId); }

            public AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageModel>> EndSaveOxygenEntity(IAsyncResult ar)
            {
                AsyncTaskResult<SaveOxygenEntityResult<OxygenAdminPageModel>> task = (AsyncTaskResult<SaveOxygenEntityResult<OxygenAdminPageModel>>)ar;
                // Waits for the task to end before reading its Exception, so the type checks below
                // see the final outcome.
                task.AsyncWaitHandle.WaitOne();
                // Each conflict exception maps to its own fault type in the second type argument;
                // anything else takes the one-argument form.
                if (task.Exception is OxygenPageConflictException)
                    return new AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageModel>, OxygenPageConflictExceptionFault>(task);
                if (task.Exception is OxygenPageMetadataConflictException)
                    return new AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageModel>, OxygenPageMetadataConflictExceptionFault>(task);
                if (task.Exception is OxygenPropertyConflictException)
                    return new AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageModel>, OxygenPropertyConflictExceptionFault>(task);
                return new AsyncWcfResult<SaveOxygenEntityResult<OxygenAdminPageModel>>(task);
            }

            /// <summary>
            /// The task id is passed both as the function's parameter and as the id that
            /// CancelGetOxygenListEntity looks up.
            /// </summary>
            public IAsyncResult BeginGetOxygenListEntity(Guid taskId, AsyncCallback callback, object state) { return _list.CreateAsyncTask(taskId, taskId, callback, state); }
            public AsyncWcfResult<List<OxygenAdminPageModel>> EndGetOxygenListEntity(IAsyncResult ar) { return new AsyncWcfResult<List<OxygenAdminPageModel>>((AsyncTaskResult<List<OxygenAdminPageModel>>)ar); }
            public bool CancelGetOxygenListEntity(Guid taskId) { return _list.CancelAsyncTask(taskId); }

            public IAsyncResult BeginDeleteAdminEntity(DeleteOxygenEntityParameters<OxygenAdminPageModel> parameters, Guid taskId, AsyncCallback callback, object state) { throw new NotSupportedException(); }
            public AsyncWcfResult<DeleteOxygenEntityResult> EndDeleteAdminEntity(IAsyncResult ar) { throw new NotSupportedException(); }
            public bool CancelDeleteAdminEntity(Guid taskId) { return false; }
            public bool IsLastVersion(CheckVersionEntityParameters parameters) { return true; }
            public IAsyncResult BeginFindOxygenEntities(FindOxygenEntitiesParameters parameters, Guid taskId, AsyncCallback callback, object state) { throw new NotSupportedException(); }
            public AsyncWcfResult<List<OxygenAdminEntitySearchable>> EndFindOxygenEntities(IAsyncResult ar) { throw new NotSupportedException(); }
            public bool CancelFindOxygenEntities(Guid taskId) { return false; }
        }
    }
}
