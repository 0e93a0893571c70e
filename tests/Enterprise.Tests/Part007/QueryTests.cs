using System;
using System.Data;
using com.dranelio.data;
using Enterprise.Tests.Support;
using Xunit;
using DataException = com.dranelio.data.DataException;

namespace Enterprise.Tests.Part007
{
    [Collection("MariaDb")]
    public class QueryTests
    {
        public QueryTests(MariaDbFixture db)
        {
        }

        [Fact]
        public void WritesThroughOneProcedureAndReadsRowsThroughAnother()
        {
            // Parameters are given out of the procedure's order: they are bound by name.
            var home = new Query();
            home.CreateParameter("p_count", 3);
            home.CreateParameter("p_page", "home");
            home.ExecuteProcedure(Database.Tracking, "PI_TRACKING_HIT");
            var news = new Query();
            news.CreateParameter("p_page", "news");
            news.CreateParameter("p_count", 1);
            news.ExecuteProcedure(Database.Tracking, "PI_TRACKING_HIT");

            var read = new Query();
            read.CreateParameter("p_min", 2);
            DataRowCollection rows = read.GetRowsFromSP(Database.Tracking, "PS_TRACKING_HITS");

            Assert.Single(rows);
            Assert.Equal("home", rows[0]["PAGE_NAME"]);
            Assert.Equal(3, Convert.ToInt32(rows[0]["HIT_COUNT"]));
        }

        [Fact]
        public void ProcedureWithoutResultSetGivesNoRows()
        {
            var query = new Query();
            query.CreateParameter("p_page", "sport");
            query.CreateParameter("p_count", 1);

            DataRowCollection rows = query.GetRowsFromSP(Database.Tracking, "PI_TRACKING_HIT");

            Assert.Empty(rows);
        }

        [Fact]
        public void FailingProcedureRaisesDataExceptionWithItsMessage()
        {
            var query = new Query();
            query.CreateParameter("p_page", "home");

            var error = Assert.Throws<DataException>(() => query.ExecuteProcedure(Database.Tracking, "PU_TRACKING_MISSING"));

            Assert.StartsWith("Unable to execute PU_TRACKING_MISSING on 127.0.0.1 from ", error.Message);
            Assert.NotNull(error.InnerException);
        }
    }
}
