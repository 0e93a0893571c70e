using System;
using System.Diagnostics;
using System.IO;
using com.dranelio.business.admin;
using com.dranelio.factory.admin;
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.Part003
{
    // The call reaches com.dranelio.data, so it runs with the private MariaDB server, which holds
    // no database for Database.PVP: the procedure fails there as it does on a lost SQL Server.
    [Collection("MariaDb")]
    public class FailedProcedureLogTests
    {
        public FailedProcedureLogTests(MariaDbFixture db)
        {
        }

        [Fact]
        public void FailedStreamUpdateLogsTheProcedureWithItsError()
        {
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            Exception thrown;
            try
            {
                var entity = new AdminLiveCoverageGroupEntity(AdminLanguage.English, new AdminUserDate(new AdminUserContactable()), AdminDataProvider.Dranelio) { NetsportId = 5 };
                thrown = Record.Exception(() => new AdminLiveCoverageGroupFactory().UpdateLiveStream(entity, 1, 2, 3, 4, 5, 6, 1));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.NotNull(thrown);
            Assert.Contains("Cannot Execute Procedure V6PU_ADMIN_STREAMS_BRODCASTED on VIDEOSHOP" + Environment.NewLine + thrown.GetType().FullName, log.ToString());
        }
    }
}
