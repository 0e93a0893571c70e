/*
 * Collects named parameters, runs a stored procedure on a chosen Database through DbHelper, and
 * exposes the procedure's output parameters afterwards. The CreateParameter and
 * CreateOutputParameter overloads append provider-neutral DbParameter records to _queryParameters.
 * Nothing in the class removes them, so a reused Query sends them again. ExecuteProcedure and
 * GetDataSetFromSP first reset the last run's state, then turn each record into a native parameter
 * (or a bare value for MySQL). After they execute, they record the engine type and gather the
 * non-input parameters. OutputParams refuses to answer until such a run has succeeded. The static
 * GetSqlValue overloads map "not set" sentinels to DBNull, and CreateParameterDatatable builds
 * table-valued parameter tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using com.dranelio.data.Properties;

namespace com.dranelio.data
{
    public class Query
    {
        public const string DB_NETSPORT = "NetSport";
        /// <summary>
        /// Sentinel for the int and long GetSqlValue overloads: -1 becomes DBNull, so -1 itself can
        /// never be sent as a real value.
        /// </summary>
        public const int INT_NOT_SET = -1;
        /// <summary>
        /// An empty string becomes DBNull in GetSqlValue(string). A null string is not equal to it
        /// and is returned as null.
        /// </summary>
        public const string STR_NOT_SET = "";

        /// <summary>
        /// A predicate is needed because NaN never equals itself, so NaN cannot be tested with ==.
        /// </summary>
        public static readonly Predicate<double> IS_DBL_NOT_SET = double.IsNaN;

        /// <summary>
        /// Null until an execution succeeds. OutputParams uses it to refuse reads before that.
        /// </summary>
        private DatabaseType? _databaseType;
        /// <summary>
        /// Kept in the order the parameters were added, and sent to the helper in that order.
        /// </summary>
        private List<DbParameter> _queryParameters;
        /// <summary>
        /// Non-input parameters of the last run, keyed by name. It stays null before any run and
        /// after a MySQL run.
        /// </summary>
        private Dictionary<string, IDataParameter> _outputParameters;
        private readonly object _locker = new object();

        public Query()
        {
            _queryParameters = new List<DbParameter>();
            ResetQueryExecution();
        }

        /// <summary>
        /// Marked obsolete with error=true, so any use fails to compile. It builds new native
        /// parameters from the stored records and keeps only Output direction. OutputParams instead
        /// returns the objects handed to the helper, including InputOutput and ReturnValue.
        /// </summary>
        [Obsolete("Query.OutputParameters has been deprecated. Please investigate the use of Query.OutputParams property instead.", true)]
        public Hashtable OutputParameters
        {
            get
            {
                if (!_databaseType.HasValue)
                {
                    throw new DataException("You have to execute the Query before retrieving the output parameters!");
                }
                Hashtable result = new Hashtable(_queryParameters.Count);
                for (int i = 0; i < _queryParameters.Count; i++)
                {
                    if (_queryParameters[i].Direction == ParameterDirection.Output)
                    {
                        IDataParameter parameter = _queryParameters[i].ToDataParameter(_databaseType.Value);
                        result[parameter.ParameterName] = parameter;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The parameters as "name=value" pairs, for logs.
        /// </summary>
        public string LogAsAdminDump
        {
            // Values are never null here, because InternalCreateParameter stores DBNull instead.
            // DBNull prints as an empty string, e.g. "@id=5, @name=".
            get { return string.Join(", ", _queryParameters.ConvertAll(p => p.ParameterName + "=" + (p.Value ?? "null"))); }
        }

        /// <summary>
        /// The parameters as the argument list of an EXEC statement, for logs.
        /// </summary>
        public string LogAsSQLDump
        {
            get
            {
                // DBNull prints as NULL, quotes are doubled and every value is quoted. For
                // example, 5 and O'Neil give "@id = '5', @name = 'O''Neil'". Any non-Input
                // direction, ReturnValue included, is tagged OUTPUT.
                return string.Join(", ", _queryParameters.ConvertAll(p => p.ParameterName + " = " +
                    (p.Value == null || p.Value == DBNull.Value ? "NULL" : "'" + p.Value.ToString().Replace("'", "''") + "'") +
                    (p.Direction == ParameterDirection.Input ? string.Empty : " OUTPUT")));
            }
        }

        /// <summary>
        /// Throws until an execution has succeeded. After a MySQL run it returns null, because no
        /// outputs are collected there.
        /// </summary>
        public IDictionary<string, IDataParameter> OutputParams
        {
            get
            {
                if (!_databaseType.HasValue)
                {
                    throw new DataException("You have to execute the Query before retrieving the output parameters!");
                }
                return _outputParameters;
            }
        }

        /// <summary>
        /// Columns follow tvp.Columns in order, and a repeated name throws. Each array's values
        /// fill one row by position through ItemArray. A null parameters array gives a table with
        /// columns and no rows.
        /// </summary>
        public static DataTable CreateParameterDatatable(TableValueParameter tvp, object[][] parameters)
        {
            DataTable table = new DataTable();
            foreach (TvpColumn column in tvp.Columns)
            {
                if (table.Columns.Contains(column.ColumnName))
                {
                    throw new ArgumentException("Invalid TVP with duplicate column names.", "tvp");
                }
                table.Columns.Add(column.ColumnName, column.ColumnType);
            }
            if (parameters != null)
            {
                foreach (object[] values in parameters)
                {
                    DataRow row = table.NewRow();
                    row.ItemArray = values;
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        /// <summary>
        /// Each element becomes a one-value row unless it equals an excluded value. For example,
        /// {1, -1, 3} with excluded -1 gives rows {1} and {3}. A null or empty array gives an empty
        /// table.
        /// </summary>
        public static DataTable CreateParameterDatatable<T>(TableValueParameter tvp, T[] parameters, params T[] excludedValues)
        {
            if (parameters != null && parameters.Length > 0)
            {
                List<object[]> rows = new List<object[]>(parameters.Length);
                List<T> excluded = new List<T>(excludedValues ?? new T[0]);
                for (int i = 0; i < parameters.Length; i++)
                {
                    if (excludedValues == null || !excluded.Contains(parameters[i]))
                    {
                        rows.Add(new object[] { parameters[i] });
                    }
                }
                return CreateParameterDatatable(tvp, rows.ToArray());
            }
            // The cast picks the object[][] overload; without it, a bare null would not identify
            // which overload to call.
            return CreateParameterDatatable(tvp, (object[][])null);
        }

        public static object GetSqlValue(int val)
        {
            if (val == INT_NOT_SET)
            {
                return DBNull.Value;
            }
            return val;
        }

        /// <summary>
        /// Compared with the int sentinel -1, so -1L also becomes DBNull.
        /// </summary>
        public static object GetSqlValue(long val)
        {
            if (val == INT_NOT_SET)
            {
                return DBNull.Value;
            }
            return val;
        }

        public static object GetSqlValue(string val)
        {
            if (val == STR_NOT_SET)
            {
                return DBNull.Value;
            }
            return val;
        }

        public static object GetSqlValue(DateTime val)
        {
            return GetSqlValue(val, false);
        }

        /// <summary>
        /// DateTime.MinValue means not set. Stripping drops sub-millisecond ticks and keeps Kind:
        /// 10,000 ticks make a millisecond, so ticks ending in 12345 become ticks ending in 10000.
        /// </summary>
        public static object GetSqlValue(DateTime val, bool stripToMilliseconds)
        {
            if (val == DateTime.MinValue)
            {
                return DBNull.Value;
            }
            if (stripToMilliseconds)
            {
                return new DateTime(val.Ticks - val.Ticks % TimeSpan.TicksPerMillisecond, val.Kind);
            }
            return val;
        }

        /// <summary>
        /// Only NaN maps to DBNull; infinities are returned unchanged.
        /// </summary>
        public static object GetSqlValue(double val)
        {
            if (IS_DBL_NOT_SET(val))
            {
                return DBNull.Value;
            }
            return val;
        }

        /// <summary>
        /// A null nullable becomes DBNull; otherwise the boxed value is returned.
        /// </summary>
        public static object GetSqlValue<T>(T? val) where T : struct
        {
            if (!val.HasValue)
            {
                return DBNull.Value;
            }
            return val.Value;
        }

        /// <summary>
        /// Produces one entry per recorded parameter, in order. For MySQL each entry is only the
        /// value, with no name or direction. The execute methods therefore skip output collection
        /// for MySQL, because casting these entries to IDataParameter would fail.
        /// </summary>
        private object[] GetDbParameters(DatabaseType dbType)
        {
            object[] result = new object[_queryParameters.Count];
            for (int i = 0; i < result.Length; i++)
            {
                IDataParameter parameter = _queryParameters[i].ToDataParameter(dbType);
                result[i] = dbType == DatabaseType.MySQL ? parameter.Value : parameter;
            }
            return result;
        }

        /// <summary>
        /// A null value is stored as DBNull. Names are not checked for duplicates. Two non-input
        /// parameters with one name make the output Dictionary.Add throw, and that error surfaces
        /// wrapped in a DataException.
        /// </summary>
        private DbParameter InternalCreateParameter(string name, object value, ParameterDirection direction)
        {
            DbParameter parameter = new DbParameter(name);
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            _queryParameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Called at the start of each execution, so a failed run leaves OutputParams throwing
        /// rather than showing stale outputs.
        /// </summary>
        private void ResetQueryExecution()
        {
            lock (_locker)
            {
                _databaseType = null;
                _outputParameters = null;
            }
        }

        /// <summary>
        /// Without a DbType the provider chooses the type. A null or empty name throws
        /// ArgumentOutOfRangeException, as in every overload here.
        /// </summary>
        public void CreateOutputParameter(string ParameterName)
        {
            if (string.IsNullOrEmpty(ParameterName))
            {
                throw new ArgumentOutOfRangeException("ParameterName", Resources.Arg_NullOrEmpty);
            }
            InternalCreateParameter(ParameterName, null, ParameterDirection.Output);
        }

        public void CreateOutputParameter(string ParameterName, DbType Type)
        {
            if (string.IsNullOrEmpty(ParameterName))
            {
                throw new ArgumentOutOfRangeException("ParameterName", Resources.Arg_NullOrEmpty);
            }
            DbParameter parameter = InternalCreateParameter(ParameterName, null, ParameterDirection.Output);
            parameter.Type = Type;
        }

        [Obsolete("This overload has been deprecated. Please investigate the use of another one.")]
        public void CreateOutputParameter(string ParameterName, SqlDbType Type)
        {
            if (string.IsNullOrEmpty(ParameterName))
            {
                throw new ArgumentOutOfRangeException("ParameterName", Resources.Arg_NullOrEmpty);
            }
            DbParameter parameter = InternalCreateParameter(ParameterName, null, ParameterDirection.Output);
            DbType dbType = DbType.AnsiString;
            // When the conversion fails, the parameter keeps no DbType.
            if (DbFactory.TryConvertSqlDbType(Type, out dbType))
            {
                parameter.Type = dbType;
            }
        }

        public void CreateParameter(string ParameterName, object ParameterValue)
        {
            if (string.IsNullOrEmpty(ParameterName))
            {
                throw new ArgumentOutOfRangeException("ParameterName", Resources.Arg_NullOrEmpty);
            }
            // A null value adds no parameter at all, while the other overloads store DBNull. Pass
            // DBNull.Value to send an explicit null.
            if (ParameterValue != null)
            {
                CreateParameter(ParameterName, ParameterValue, ParameterDirection.Input);
            }
        }

        public void CreateParameter(string name, object value, DbType type)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentOutOfRangeException("name", Resources.Arg_NullOrEmpty);
            }
            DbParameter parameter = InternalCreateParameter(name, value, ParameterDirection.Input);
            parameter.Type = type;
        }

        /// <summary>
        /// A null value is stored as DBNull.
        /// </summary>
        public void CreateParameter(string ParameterName, object ParameterValue, ParameterDirection Direction)
        {
            if (string.IsNullOrEmpty(ParameterName))
            {
                throw new ArgumentOutOfRangeException("ParameterName", Resources.Arg_NullOrEmpty);
            }
            InternalCreateParameter(ParameterName, ParameterValue, Direction);
        }

        public void CreateParameter(string name, object value, ParameterDirection direction, DbType type)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentOutOfRangeException("name", Resources.Arg_NullOrEmpty);
            }
            DbParameter parameter = InternalCreateParameter(name, value, direction);
            parameter.Type = type;
        }

        /// <summary>
        /// Returns the helper's ExecuteNonQuery result. A DataException passes through as it is,
        /// and any other exception is wrapped in one.
        /// </summary>
        public int ExecuteProcedure(Database Database, string ProcedureName)
        {
            if (string.IsNullOrEmpty(ProcedureName))
            {
                throw new ArgumentOutOfRangeException("ProcedureName", Resources.Arg_NullOrEmpty);
            }
            ResetQueryExecution();
            int result = -1;
            // Called outside the try, so errors from creating the helper are not wrapped.
            DbHelper helper = DbHelper.Create(Database);
            try
            {
                object[] parameters = GetDbParameters(helper.DatabaseType);
                result = helper.ExecuteNonQuery(ProcedureName, parameters);
                // Set only after the call succeeds, which is what lets OutputParams answer.
                _databaseType = helper.DatabaseType;
                if (_databaseType != DatabaseType.MySQL)
                {
                    lock (_locker)
                    {
                        Dictionary<string, IDataParameter> outputs = new Dictionary<string, IDataParameter>(parameters.Length);
                        foreach (IDataParameter parameter in parameters)
                        {
                            // Output, InputOutput and ReturnValue parameters are all collected.
                            if (parameter.Direction != ParameterDirection.Input)
                            {
                                outputs.Add(parameter.ParameterName, parameter);
                            }
                        }
                        _outputParameters = outputs;
                    }
                }
            }
            catch (DataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataException("Unable to execute Procedure from database", ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the first table's rows, or null when there is no table. A result made of a
        /// single column named exactly "RowsAffected" counts as no data and gives an empty
        /// collection.
        /// </summary>
        public DataRowCollection GetRowsFromSP(Database Database, string ProcedureName)
        {
            DataSet dataSet = GetDataSetFromSP(Database, ProcedureName);
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                DataTable table = dataSet.Tables[0];
                if (table.Columns.Count == 1 && table.Columns[0].ColumnName.Equals("RowsAffected"))
                {
                    return new DataTable().Rows;
                }
                return table.Rows;
            }
            return null;
        }

        /// <summary>
        /// Follows the same reset, convert, execute and collect steps as ExecuteProcedure, but
        /// returns the helper's DataSet.
        /// </summary>
        public DataSet GetDataSetFromSP(Database Database, string ProcedureName)
        {
            if (string.IsNullOrEmpty(ProcedureName))
            {
                throw new ArgumentOutOfRangeException("ProcedureName", Resources.Arg_NullOrEmpty);
            }
            ResetQueryExecution();
            DataSet result;
            DbHelper helper = DbHelper.Create(Database);
            try
            {
                object[] parameters = GetDbParameters(helper.DatabaseType);
                result = helper.ExecuteDataSet(ProcedureName, parameters);
                _databaseType = helper.DatabaseType;
                if (_databaseType != DatabaseType.MySQL)
                {
                    lock (_locker)
                    {
                        Dictionary<string, IDataParameter> outputs = new Dictionary<string, IDataParameter>(parameters.Length);
                        foreach (IDataParameter parameter in parameters)
                        {
                            if (parameter.Direction != ParameterDirection.Input)
                            {
                                outputs.Add(parameter.ParameterName, parameter);
                            }
                        }
                        _outputParameters = outputs;
                    }
                }
            }
            catch (DataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DataException("Unable to read data from database", ex);
            }
            return result;
        }

        /// <summary>
        /// Provider-neutral record of one parameter, turned into a native parameter at each
        /// execution.
        /// </summary>
        private class DbParameter
        {
            internal DbParameter(string name)
            {
                ParameterName = name;
                Direction = ParameterDirection.Input;
                Type = null;
                Value = null;
            }

            internal DbType? Type { get; set; }

            internal ParameterDirection Direction { get; set; }

            internal string ParameterName { get; set; }

            internal object Value { get; set; }

            /// <summary>
            /// Creates a new native parameter on every call. DbType is set only when Type was
            /// given; otherwise the provider infers it from the value.
            /// </summary>
            internal IDataParameter ToDataParameter(DatabaseType type)
            {
                IDataParameter parameter = DbFactory.CreateNativeParameter(type);
                if (Type.HasValue)
                {
                    parameter.DbType = Type.Value;
                }
                parameter.ParameterName = ParameterName;
                parameter.Direction = Direction;
                parameter.Value = Value;
                return parameter;
            }
        }
    }
}
