/*
 * Checks Query's value helpers and the DataReader finalizer. The helpers are a table-valued
 * parameter builder that skips one given value and the mapping of not-set markers to DBNull. The
 * finalizer check shows that finalizing a reader leaves its connection undisposed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using com.dranelio.data;
using Xunit;

namespace Enterprise.Tests.Part007
{
    public class QueryValueTests
    {
        [Fact]
        public void ParameterTableSkipsExcludedValues()
        {
            // -1 is the value to leave out, so of {3, -1, 5} only 3 and 5 become rows, in input
            // order, in one int column.
            DataTable table = Query.CreateParameterDatatable(DataTableHelper.TVP_INT, new[] { 3, -1, 5 }, -1);

            Assert.Equal(new object[] { 3, 5 }, table.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            Assert.Equal(typeof(int), table.Columns[0].DataType);
        }

        [Fact]
        public void NotSetValuesBecomeDbNull()
        {
            // Each not-set marker maps to DBNull: int, the same value as long, string, NaN,
            // DateTime.MinValue and a null nullable. Zero stays a real value. With the flag true,
            // 12345678 ticks become 12340000, cut down to a whole millisecond of 10,000 ticks.
            Assert.Equal(DBNull.Value, Query.GetSqlValue(Query.INT_NOT_SET));
            Assert.Equal(DBNull.Value, Query.GetSqlValue((long)Query.INT_NOT_SET));
            Assert.Equal(DBNull.Value, Query.GetSqlValue(Query.STR_NOT_SET));
            Assert.Equal(DBNull.Value, Query.GetSqlValue(double.NaN));
            Assert.Equal(DBNull.Value, Query.GetSqlValue(DateTime.MinValue));
            Assert.Equal(DBNull.Value, Query.GetSqlValue((int?)null));
            Assert.Equal(0, Query.GetSqlValue(0));
            Assert.Equal(new DateTime(12340000, DateTimeKind.Utc), Query.GetSqlValue(new DateTime(12345678, DateTimeKind.Utc), true));
        }

        [Fact]
        public void ReaderFinalizerLeavesTheConnectionToDispose()
        {
            bool disposed = false;
            var connection = new SqlConnection();
            connection.Disposed += (s, e) => disposed = true;
            // The constructor is non-public, so reflection builds the reader around an empty table
            // reader and a fresh connection. Finalize is then called directly, and the Disposed
            // event must not fire.
            var reader = (DataReader)Activator.CreateInstance(typeof(DataReader), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { new DataTable().CreateDataReader(), connection }, null);

            typeof(DataReader).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(reader, null);
            Assert.False(disposed);
        }
    }
}
