/*
 * Tests AsyncTaskManager, which runs a function on an input in the background and hands its
 * callback an AsyncTaskResult. AsyncWcfResult wraps that result as TaskId, Cancelled, Error and
 * Result; its two-type-parameter form builds Error as the given fault type. ConflictFault derives
 * from ExceptionFault so the tests can check a custom UpdateExceptionInfos and check that a
 * derived fault survives both WCF serializers.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using com.dranelio.asynchronous;
using com.dranelio.asynchronous.wcf;
using Xunit;

namespace Enterprise.Tests.Part022
{
    public class AsyncTaskManagerTests
    {
        /// <summary>
        /// DataContract and DataMember let Detail survive the serialization round trip in the last
        /// test.
        /// </summary>
        [DataContract]
        public class ConflictFault : ExceptionFault
        {
            [DataMember]
            public string Detail { get; set; }

            /// <summary>
            /// The base call runs first, filling Type and Message; Detail then adds its own text,
            /// so "busy 2" becomes "conflict: busy 2".
            /// </summary>
            public override void UpdateExceptionInfos(Exception ex)
            {
                base.UpdateExceptionInfos(ex);
                Detail = "conflict: " + ex.Message;
            }
        }

        /// <summary>
        /// This blocks until the callback fires or 30 seconds pass, failing the test on timeout.
        /// "state" is passed as the async state, and the IAsyncResult the callback receives is cast
        /// back to the result type.
        /// </summary>
        private static AsyncTaskResult<T> RunToCallback<TIn, T>(AsyncTaskManager<TIn, T> manager, TIn input, Guid taskId)
        {
            IAsyncResult received = null;
            using (var done = new ManualResetEvent(false))
            {
                manager.CreateAsyncTask(input, taskId, ar => { received = ar; done.Set(); }, "state");
                Assert.True(done.WaitOne(30000));
            }
            return (AsyncTaskResult<T>)received;
        }

        [Fact]
        public void ResultComesBackThroughCallback()
        {
            // Input 21 doubles to the expected 42.
            var manager = new AsyncTaskManager<int, int>(x => x * 2);
            Guid taskId = Guid.NewGuid();

            AsyncTaskResult<int> ar = RunToCallback(manager, 21, taskId);
            var result = new AsyncWcfResult<int>(ar);

            Assert.Equal("state", ar.AsyncState);
            Assert.Equal(taskId, result.TaskId);
            Assert.False(result.Cancelled);
            Assert.Null(result.Error);
            Assert.Equal(42, result.Result);
        }

        [Fact]
        public void CancelledTaskReportsCancelled()
        {
            using (var release = new ManualResetEvent(false))
            using (var done = new ManualResetEvent(false))
            {
                // The function waits on release for up to 5 seconds, so the task is still running
                // when the cancel arrives.
                var manager = new AsyncTaskManager<string, string>(s => { release.WaitOne(5000); return s; });
                Guid taskId = Guid.NewGuid();
                IAsyncResult received = null;
                manager.CreateAsyncTask("late", taskId, ar => { received = ar; done.Set(); }, null);

                // The cancel succeeds and the callback arrives before release is set; setting it
                // afterwards only lets the worker thread finish.
                Assert.True(manager.CancelAsyncTask(taskId));
                Assert.True(done.WaitOne(30000));
                release.Set();

                var result = new AsyncWcfResult<string>((AsyncTaskResult<string>)received);
                Assert.True(result.Cancelled);
                Assert.Equal(taskId, result.TaskId);
                Assert.Null(result.Result);
                // Once the task has ended, cancelling the same id again returns false.
                Assert.False(manager.CancelAsyncTask(taskId));
            }
        }

        [Fact]
        public void ExceptionBecomesTheConfiguredFault()
        {
            // The input goes into the message, so each run is told apart: "busy 1" and "busy 2".
            var manager = new AsyncTaskManager<int, int>(x => { throw new InvalidOperationException("busy " + x); });

            var plain = new AsyncWcfResult<int>(RunToCallback(manager, 1, Guid.NewGuid()));
            // Error.Type holds the full name of the exception type.
            Assert.Equal(typeof(InvalidOperationException).FullName, plain.Error.Type);
            Assert.Equal("busy 1", plain.Error.Message);

            var typed = new AsyncWcfResult<int, ConflictFault>(RunToCallback(manager, 2, Guid.NewGuid()));
            var fault = Assert.IsType<ConflictFault>(typed.Error);
            Assert.Equal("conflict: busy 2", fault.Detail);
            Assert.Equal(typeof(InvalidOperationException).FullName, fault.Type);
        }

        [Fact]
        public void ResultWithDerivedFaultTravelsThroughBothWcfSerializers()
        {
            var manager = new AsyncTaskManager<int, int>(x => { throw new ArgumentException("bad"); });
            var sent = new AsyncWcfResult<int, ConflictFault>(RunToCallback(manager, 0, Guid.NewGuid()));

            // DataContractSerializer is given the declared type, while NetDataContractSerializer
            // writes CLR type names into the stream; both must bring back a ConflictFault, not a
            // base ExceptionFault.
            foreach (XmlObjectSerializer serializer in new XmlObjectSerializer[]
                { new DataContractSerializer(typeof(AsyncWcfResult<int, ConflictFault>)), new NetDataContractSerializer() })
            {
                var stream = new MemoryStream();
                serializer.WriteObject(stream, sent);
                // The stream is rewound so that ReadObject starts from the first byte written.
                stream.Position = 0;
                var received = (AsyncWcfResult<int, ConflictFault>)serializer.ReadObject(stream);

                Assert.Equal(sent.TaskId, received.TaskId);
                var fault = Assert.IsType<ConflictFault>(received.Error);
                Assert.Equal("conflict: bad", fault.Detail);
                Assert.Equal(typeof(ArgumentException).FullName, fault.Type);
            }
        }
    }
}
