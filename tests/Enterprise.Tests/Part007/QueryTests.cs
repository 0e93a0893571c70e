/*
 * Runs Query against the Tracking database on the private MariaDB server. One procedure writes and
 * another reads; a procedure with no result set gives empty rows; a failing procedure raises
 * DataException. The last test stores a query text in a table and reads it back with Tracking set
 * to type MySQL. That test runs in a second application domain that loads an edited copy of the
 * configuration file, and its result comes back through the domain's data slots.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.dranelio.data;
using Enterprise.Tests.Support;
using MySql.Data.MySqlClient;
using Xunit;
using DataException = com.dranelio.data.DataException;

namespace Enterprise.Tests.Part007
{
    [Collection("MariaDb")]
    public class QueryTests
    {
        private readonly MariaDbFixture _db;

        public QueryTests(MariaDbFixture db)
        {
            _db = db;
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
            // With a minimum of 2, news with its single hit drops out, and home with 3 hits is the
            // only row.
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

            // An insert procedure read through GetRowsFromSP gives an empty collection, not null.
            DataRowCollection rows = query.GetRowsFromSP(Database.Tracking, "PI_TRACKING_HIT");

            Assert.Empty(rows);
        }

        [Fact]
        public void FailingProcedureRaisesDataExceptionWithItsMessage()
        {
            var query = new Query();
            query.CreateParameter("p_page", "home");

            var error = Assert.Throws<DataException>(() => query.ExecuteProcedure(Database.Tracking, "PU_TRACKING_MISSING"));

            // Only the start of the message is checked: the procedure name and the server. The
            // part after "from " is not fixed here.
            Assert.StartsWith("Unable to execute PU_TRACKING_MISSING on 127.0.0.1 from ", error.Message);
            // The error from the database driver is kept as the InnerException.
            Assert.NotNull(error.InnerException);
        }

        [Fact]
        public void ReadsStoredQueryThroughDatabaseOfTypeMySql()
        {
            using (var connection = new MySqlConnection(_db.ConnectionString("Tracking")))
            {
                connection.Open();
                // The templates table keeps query text under the procedure's name. PS_NEXT holds a
                // {0} placeholder; with the parameter 41 it returns 41 + 1 = 42.
                var command = new MySqlCommand("CREATE TABLE templates (template_id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(100), text TEXT, " +
                    "is_converted BIT, date_created DATETIME, date_modified DATETIME); INSERT INTO templates (name, text) VALUES (@name, @text)", connection);
                command.Parameters.AddWithValue("@name", "PS_NEXT");
                command.Parameters.AddWithValue("@text", "SELECT {0} + 1 AS NEXT");
                command.ExecuteNonQuery();
            }
            // DbHelper reads its configuration once per AppDomain: a new one reads Tracking as type MySQL.
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            XDocument document = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // Only the type of the Tracking entry changes; the rest of the copied configuration
            // stays as the runner has it.
            document.Descendants("database").Single(d => (string)d.Attribute("name") == "Tracking").SetAttributeValue("type", "MySQL");
            document.Save(config);
            // ApplicationBase is the test directory, so the new domain loads the same assemblies.
            AppDomain domain = AppDomain.CreateDomain("MySQL", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // DoCallBack takes a static method with no arguments, so ReadNext passes its
                // result out through SetData instead of a return value.
                domain.DoCallBack(ReadNext);
                // The value stored under "next" inside the other domain is read back here: 41 + 1
                // = 42.
                Assert.Equal(42, Convert.ToInt32(domain.GetData("next")));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        // Runs in the other AppDomain. An error is sent back as text: DataException cannot be read back across AppDomains.
        private static void ReadNext()
        {
            var query = new Query();
            query.CreateParameter("p_value", 41);
            try
            {
                // The NEXT column of the first row is stored under "next" for the calling domain
                // to read.
                AppDomain.CurrentDomain.SetData("next", query.GetRowsFromSP(Database.Tracking, "PS_NEXT")[0]["NEXT"]);
            }
            catch (DataException error)
            {
                throw new InvalidOperationException(error.ToString());
            }
        }
    }
}
