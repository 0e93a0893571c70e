/*
 * Creates provider-specific ADO.NET objects for a DatabaseType. MySQL and MySQL5 map to MySql.Data
 * classes, SqlServer and SqlServer2008 map to SqlClient classes, and any other value raises
 * NotSupportedException with the type in the message. The three Create methods share the same
 * mapping, so a command, connection and parameter made for one type come from the same provider.
 * TryConvertSqlDbType keeps a lazily filled map shared across calls.
 */
using System.Data;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Globalization;

namespace com.dranelio.data
{
	static class DbFactory
	{
		#region Constructor
		static DbFactory()
		{
			s_mapSqlTypes = new Dictionary<SqlDbType, DbType>();
		}
		#endregion Constructor
		#region Methods
		/// <summary>
		/// Disposing the connection also closes it; a null connection is ignored.
		/// </summary>
		internal static void CloseConnection(IDbConnection connection)
		{
			if (connection != null) connection.Dispose();
		}
		internal static IDbCommand CreateNativeCommand(DatabaseType type)
		{
			IDbCommand cmd = null;
			switch (type)
			{
				case DatabaseType.MySQL:
				case DatabaseType.MySQL5: cmd = new MySqlCommand(); break;
				case DatabaseType.SqlServer:
				case DatabaseType.SqlServer2008: cmd = new SqlCommand(); break;
				default:
					throw new NotSupportedException(
						string.Format(CultureInfo.InvariantCulture, com.dranelio.data.Properties.Resources.Database_NotSupported, type)
					);
			}
			return cmd;
		}
		internal static IDbConnection CreateNativeConnection(DatabaseType type)
		{
			IDbConnection cnx = null;
			switch (type)
			{
				case DatabaseType.MySQL:
				case DatabaseType.MySQL5: cnx = new MySqlConnection(); break;
				case DatabaseType.SqlServer:
				case DatabaseType.SqlServer2008: cnx = new SqlConnection(); break;
				default:
					throw new NotSupportedException(
						string.Format(CultureInfo.InvariantCulture, com.dranelio.data.Properties.Resources.Database_NotSupported, type)
					);
			}
			return cnx;
		}
		internal static IDataParameter CreateNativeParameter(DatabaseType type)
		{
			IDataParameter param = null;
			switch (type)
			{
				case DatabaseType.SqlServer:
				case DatabaseType.SqlServer2008: param = new SqlParameter(); break;
				case DatabaseType.MySQL:
				case DatabaseType.MySQL5: param = new MySqlParameter(); break;
				default:
					throw new NotSupportedException(
						string.Format(CultureInfo.InvariantCulture, com.dranelio.data.Properties.Resources.Database_NotSupported, type)
					);
			}
			return param;
		}
		/// <summary>
		/// On a cache miss, a throwaway SqlParameter is built with the SqlDbType and its DbType is
		/// stored; for example, SqlDbType.NVarChar yields DbType.String. Because the entry is
		/// always added first, the lookup that follows succeeds.
		/// </summary>
		internal static bool TryConvertSqlDbType(SqlDbType sqlType, out DbType type)
		{
			if (!s_mapSqlTypes.ContainsKey(sqlType))
			{
				SqlParameter p = new SqlParameter("", sqlType);
				s_mapSqlTypes[sqlType] = p.DbType;
			}
			return s_mapSqlTypes.TryGetValue(sqlType, out type);
		}
		#endregion
		#region Attributes
		private static Dictionary<SqlDbType, DbType> s_mapSqlTypes;
		#endregion
	}
}
