using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using com.dranelio.data.Properties;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Threading;

namespace com.dranelio.data {
	/// <summary>Establishes the point of entry to DAL objects and utilities providing the risk of error in the various boxes.</summary>
	public class DbHelper {
		#region Champs
		// Version fixe du constructeur, il faut le mettre a un endroit où s'éxecute au moins une fois au démarrage de l'exécutable.
		static DbHelper() {
			// Reading ConnectionStrings first forces the configuration to load before GetSection
			// is called; the count itself is not used.
			int count = ConfigurationManager.ConnectionStrings.Count; // Force la lecture des chaines de connections pour éviter des bug de lecture de la conf sur de web services dotnet3.5
			// The section must be registered as "dranelio.databases". It is read once per
			// AppDomain, so later changes to it are not seen by this class.
			DatabasesSection section = ConfigurationManager.GetSection("dranelio.databases") as DatabasesSection;
			s_availableDataSource = section == null ? null : section.Databases;
			s_globalRequestCounter = 0;
		}

		private string _description = string.Empty;

		private static DatabaseCollection s_availableDataSource;
		private static int s_globalRequestCounter;
		private Database _databaseName;
		private DatabaseType _databaseType;
		private string _connectionString;
		private string _readOnlyConnectionString;
		private int _requestCounter;
		/// <summary>Randomizes the pause before a request is retried.</summary>
		private Random _sleepRandomize = new Random();
		#endregion


		private DbHelper(DatabaseType type, string connection) {
			_databaseType = type;
			_connectionString = connection;
		}
		private DbHelper(DatabaseType type, string connection, string readOnlyConnection)
			: this(type, connection) {
			_readOnlyConnectionString = readOnlyConnection;
		}
		/// <summary>
		/// The finalizer only calls Close, which does no work. Connections are released per request
		/// in ExecuteTry, or by the returned DataReader.
		/// </summary>
		~DbHelper() {
			Close();
		}

		/// <summary>The total number of requests made by all current instances.</summary>
		public static int GlobalRequestCount { get { return s_globalRequestCounter; } }

		/// <summary>Gets the number of requests made by this instance.</summary>
		public int RequestCount { get { return _requestCounter; } }

		/// <summary>Gets the associated description to the current connection.</summary>
		public string Description { get { return _description; } }

		/// <summary>Gets the type of database of the current connection.</summary>
		public DatabaseType DatabaseType { get { return _databaseType; } }

		/// <summary>Initializes an instance of DbHelper from a database connection.</summary>
		/// <param name="Type">Connection database type.</param>
		/// <param name="Connection">Database connection string.</param>
		private static DbHelper Create(DatabaseType Type, string Connection) {
			return Create(Type, Connection, null);
		}

		/// <summary>Initializes an instance of DbHelper from a given database connection.</summary>
		/// <param name="Type">Connection database type.</param>
		/// <param name="Connection">Database connection string for write request.</param>
		/// <param name="ReadOnlyConnection">Database connection string for read request.</param>
		private static DbHelper Create(DatabaseType Type, string Connection, string ReadOnlyConnection) {
			// Only the write connection string is required. A null or empty read-only string makes
			// every request use the write connection.
			if (string.IsNullOrEmpty(Connection)) throw new ArgumentOutOfRangeException("Connection", Resources.Arg_NullOrEmpty);

			DbHelper Result = null;
			// All four supported types are built the same way. Any other value is rejected here,
			// so later switches can assume one of them.
			switch (Type) {
				case DatabaseType.SqlServer:
				case DatabaseType.SqlServer2008:
				case DatabaseType.MySQL:
                case DatabaseType.MySQL5:
					Result = new DbHelper(Type, Connection, ReadOnlyConnection);
					break;
				default:
					throw new DataException(string.Format(CultureInfo.InvariantCulture, Resources.Database_NotSupported, Type));
			}

			return Result;
		}

		/// <summary>Initializes an instance of DbHelper from a database name.</summary>
		/// <param name="Name">Database name.</param>
		public static DbHelper Create(Database Name) { return Create(Name, false); }

		/// <summary>Initializes an instance of DbHelper from a database name.</summary>
		/// <param name="Name">Database name.</param>
		/// <param name="NullIfNotExist">If the value true indicates that the method should not throw an exception when the configuration is not valid.</param>
		public static DbHelper Create(Database Name, bool NullIfNotExist) {
			// With NullIfNotExist, a missing section or an unknown name yields null instead of an
			// exception, so callers of that overload must check for null.
			if (s_availableDataSource == null) {
				if (NullIfNotExist) return null;
				else throw new ApplicationException(string.Format(CultureInfo.InvariantCulture, Resources.DbHelper_MissingConfigSection, "dranelio.databases"));
			}

			DatabaseElement dbConfig = s_availableDataSource[Name];
			if (dbConfig == null) {
				if (NullIfNotExist) return null;
				else throw new DataException(string.Format(CultureInfo.InvariantCulture, Resources.DbHelper_MissingConfigNode, Name));
			}
			DbHelper res = Create(dbConfig.DatabaseType, dbConfig.Connection, dbConfig.ReadOnlyConnection);
			// Name and description are set only on this path. The MySQL stored procedure rewrite
			// in ExecuteTry uses the name.
			res._databaseName = dbConfig.Name;
			res._description = dbConfig.Description;
			return res;
		}

		/// <summary>Converts a response by datareader into typed datasets.</summary>
		/// <param name="reader">DataReader object used to hold the results of a request on an SQL datas source.</param>
		/// <returns>A dataset equivalent containing the data from executing a query.</returns>
		public static DataSet convertDataReaderToDataSet(IDataReader reader) {
			if (reader == null) throw new ArgumentNullException("reader");
			DataSet dataSet = new DataSet();
			// do/while handles the first result set before NextResult is called, so a single
			// result still yields one table.
			do {
				// Create new data table
				DataTable schemaTable = reader.GetSchemaTable();
				DataTable dataTable = new DataTable();
				// A result without a schema table, such as an update, becomes a one-column table
				// named RowsAffected that holds RecordsAffected.
				if (schemaTable != null) {
					// A query returning records was executed
					for (int i = 0; i < schemaTable.Rows.Count; i++) {
						DataRow dataRow = schemaTable.Rows[i];
						// Create a column named after the source column
						string columnName = (string)dataRow["ColumnName"];
						// Add the column definition to the data table
						DataColumn column = new DataColumn(columnName, (Type)dataRow["DataType"]);
						// Column types come from the schema's DataType. Two source columns with
						// the same name make Columns.Add throw.
						dataTable.Columns.Add(column);
					}

					dataSet.Tables.Add(dataTable);
					// Fill the data table we just created
					while (reader.Read()) {
						DataRow dataRow = dataTable.NewRow();
						for (int i = 0; i < reader.FieldCount; i++) {
							// Values are copied by ordinal, so table columns stay in reader order;
							// DBNull values are stored as they are.
							dataRow[i] = reader.GetValue(i);
						}
						dataTable.Rows.Add(dataRow);
					}
				} else {
					// No records were returned
					DataColumn column = new DataColumn("RowsAffected");
					dataTable.Columns.Add(column);
					dataSet.Tables.Add(dataTable);
					DataRow dataRow = dataTable.NewRow();
					dataRow[0] = reader.RecordsAffected;
					dataTable.Rows.Add(dataRow);
				}
			} while (reader.NextResult());
			return dataSet;
		}


		/// <summary>Gets an indefinite number of request types.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="Type">The type of request that you want to perform on the database.</param>
		/// <param name="Method">Defines the desired response type.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		private object Execute(string CommandText, CommandType Type, ExecuteMethod Method, params object[] args) {
			// Boucle si l'indefini est sujet a la retentative.
			int maxRetry = 3;
			bool querySucced = false;
			object returnObject = null;
			// maxRetry counts 3, 2, 1, 0, so a command runs at most four times, and the failure at
			// 0 is rethrown.
			for (; !querySucced && maxRetry >= 0; maxRetry--) {
				try {
					returnObject = ExecuteTry(CommandText, Type, Method, args);
					querySucced = true;
				} catch (DataException ex) {
					// Only a DataException with AllowRetry is retried; any other exception leaves
					// at once. The pause runs from MilisecondsMinSleep up to four times that
					// value, upper bound excluded. A deadlock (100) waits 100 to 399 ms; a closed
					// connection (1000) waits 1000 to 3999 ms.
					if (!ex.AllowRetry || maxRetry == 0) throw;
					// Le timeout est sujet a retentative.

					// Attente indéterminé afin d'eviter un accentuation des erreurs en cas de forte charge
					// ou que l'erreur soit donc incidente avec le fonctionnemnet du serveur.
					System.Threading.Thread.Sleep(_sleepRandomize.Next(ex.MilisecondsMinSleep, ex.MilisecondsMinSleep * 4));
				} catch (ThreadAbortException) {
					// Cas particuliers d'une tache asynchrone anormalement terminée au travers d'un Thread.Abort 
					// avec un DataReader encore ouvert? On le libère car Sybase aime pas avoir des trucs ouverts.
					DataReader reader = returnObject as DataReader;
					// returnObject is set only if the abort arrives after ExecuteTry returned. In
					// that case this releases a reader that no caller will receive.
					if (reader != null) {
						reader.Dispose();
					}
					return null;
				}
			}
			return returnObject;
		}

		/// <summary>Gets an indefinite number of request types.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="Type">The type of request that you want to perform on the database.</param>
		/// <param name="Method">Defines the desired response type.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		private object ExecuteTry(string CommandText, CommandType Type, ExecuteMethod Method, params object[] args) {
			// Empty command text is rejected before any connection is opened.
			if (string.IsNullOrEmpty(CommandText)) throw new ArgumentOutOfRangeException("CommandText", Resources.Arg_NullOrEmpty);
			IDbConnection connection = null;
			IDbCommand command = null;
			IDataReader reader = null;
			XmlReader xmlreader = null;
			int rowAffecteds = -1;
			bool needClose = true;

            #region Création connexion et commande
            try {
				string querymysql = CommandText;
				CommandType typeMysql = Type;
				// Only DatabaseType.MySQL, not MySQL5, rewrites a stored procedure call into text
				// built from args. Those args are then not added as parameters, because the loop
				// below runs only for StoredProcedure.
				if (_databaseType == DatabaseType.MySQL && Type == CommandType.StoredProcedure)
				{
					querymysql = DbQueryCache.BuildMySQLQuery(_databaseName, CommandText, args);
					typeMysql = CommandType.Text;
				}

				// detection si la requete est en lecture seule 
				bool isReadOnly = isCommandReadOnly(CommandText, Type);

				// Read-only detection uses the original name and type, so a rewritten MySQL
				// procedure can still go to the read-only connection.
				connection = GetConnection(isReadOnly);
				command = DbFactory.CreateNativeCommand(_databaseType);
				command.Connection = connection;
				command.CommandType = typeMysql;
				command.CommandText = querymysql;
				// The timeout comes from application settings and applies to every command of
				// every instance.
				command.CommandTimeout = Settings.Default.CommandTimeout;


				if (command.CommandType == CommandType.StoredProcedure) {
					// Utilise l'argument comme liste de parametres.
					for (int i = 0; i < args.Length; i++) {
						// Arguments that are not IDataParameter are skipped. For Text commands
						// outside the MySQL rewrite, args are not used at all.
						IDataParameter argparam = args[i] as IDataParameter;
						if (argparam != null) command.Parameters.Add(argparam);
					}
				}
			} catch (DataException) {
				// Setup failures release whatever was already created. A DataException from
				// GetConnection is rethrown unchanged, so it keeps its retry flag.
				if (command != null) command.Dispose();
				DbFactory.CloseConnection(connection);
				throw;
			} catch (ThreadAbortException) {
				if (command != null) command.Dispose();
				DbFactory.CloseConnection(connection);
				throw;
			} catch (Exception ex) {
				if (command != null) command.Dispose();
				DbFactory.CloseConnection(connection);
				throw new DataException(Resources.DbHelper_CommandError, ex);
			}
			#endregion

			#region Execution de la commande
			try {
				switch (Method) {
					case ExecuteMethod.Reader:
						// CloseConnection ties the connection to the reader. needClose turns false
						// so the finally block leaves both open for the caller.
						reader = command.ExecuteReader(CommandBehavior.CloseConnection);
						needClose = false;
						break;
					case ExecuteMethod.XmlReader:
						if (_databaseType == DatabaseType.SqlServer || _databaseType == DatabaseType.SqlServer2008) {
							SqlCommand sybCmd = command as SqlCommand;
							// The XML is read whole into memory, so the connection is closed here and the
							// returned reader does not hold it.
							xmlreader = new XPathDocument(sybCmd.ExecuteXmlReader(), XmlSpace.Preserve).CreateNavigator().ReadSubtree();
							DbFactory.CloseConnection(connection);
							needClose = false;
						} else {
							throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, Resources.Database_NotSupported, _databaseType));
						}
						break;
					case ExecuteMethod.NonQuery:
						rowAffecteds = command.ExecuteNonQuery();
						break;
					default:
						throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, Resources.DbHelper_NotAllowedMethod, Method));
				}
			} catch (SqlException ex) {
				// Only these three SqlException numbers become retryable, with minimum pauses of
				// 500, 100 and 1000 ms. Any other SqlException is rethrown unwrapped, so Execute
				// never retries it.
				if (ex.Number == 11) {
					// "Timeout" ou erreur de transport.
					// Sera relancé une fois plus haut.
					throw new DataException(Resources.DbHelper_GeneralNetworkError, ex, true, 500);
				} else if (ex.Number == 1205) {
					// "deadlock victim
					// Sera relancé une fois plus haut.
					throw new DataException(Resources.DbHelper_DeadLockError, ex, true, 100);
				} else if (ex.Number == 10054) {
					// connection fermée
					throw new DataException(Resources.DbHelper_ConnectionClosed, ex, true, 1000);
				} else throw;
			} catch (DataException) {
				// Ca a juste déjà été fait dans leur coin les mêmes conneries donc pas la peine de faire le travail pour rien.
				throw;
			} catch (ThreadAbortException) {
				// Le thread viens d'être avorté, pas d'erreur, just pass
				throw;
			} catch (Exception ex) {
				// The message names the connection's data source when known, otherwise the
				// configured database name. It adds the connection's hash code to tell connections
				// apart.
				String dataSource = _databaseName.ToString();
				int Hash = 0;
				DbConnection DbCnx = connection as DbConnection;
				if (DbCnx != null) {
					if (!string.IsNullOrEmpty(DbCnx.DataSource)) dataSource = DbCnx.DataSource;
					Hash = DbCnx.GetHashCode();
				}
				throw new DataException(string.Format(CultureInfo.InvariantCulture, Resources.DbHelper_ExecuteError, CommandText, dataSource, Hash), ex);
			} finally {
				if (command != null) {
					// Clearing releases the caller's IDataParameter objects from this command. A
					// retry can then add the same objects to a new command's collection.
					command.Parameters.Clear();
					command.Dispose();
				}
				// Only the NonQuery path and failed executions reach here with needClose still
				// true.
				if (needClose) {
					if (reader != null) reader.Dispose();
					if (xmlreader != null) xmlreader.Close();
					DbFactory.CloseConnection(connection);
				}
				// On signal qu'une cessation d'activité sur la COnnection, DataReader ou Transaction,ce constructeur peut permettre une meilleure gestion de l'encapsulation.
				Interlocked.Increment(ref _requestCounter);
				// Both counters count attempts, failed ones included: a call that succeeds on its
				// third try adds 3 to each.
				Interlocked.Increment(ref s_globalRequestCounter);
			}
			#endregion

			#region Retour
			switch (Method) {
				case ExecuteMethod.Reader:
					// The connection goes to the wrapper, which disposes it when the caller closes
					// or disposes the reader.
					return new DataReader(reader, command.Connection);
				case ExecuteMethod.XmlReader:
					return xmlreader;
				case ExecuteMethod.NonQuery:
					return rowAffecteds;
				default:
					throw new DataException(string.Format(CultureInfo.InvariantCulture, Resources.DbHelper_NotAllowedMethod, Method));
			}
			#endregion
		}
		/// <summary>Gets an indefinite number of request types.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="Type">The type of request that you want to perform on the database.</param>
		/// <returns>Sending back to the portion of the request that is lecturee unique storage</returns>
		private bool isCommandReadOnly(string CommandText, CommandType Type) {
			bool result = false;
			if (Type == CommandType.StoredProcedure) {
				// A stored procedure counts as read-only when its first "PS_", in any case, sits
				// right before its first underscore. "PS_GetUser" and "dbo.ps_List" qualify;
				// "PI_PS_Get" does not, because its first underscore comes earlier.
				int prefix_index = CommandText.IndexOf(@"PS_", System.StringComparison.InvariantCultureIgnoreCase);
				int other_index = CommandText.IndexOf('_');
				if (prefix_index >= 0 && prefix_index == other_index - 2) {
					// la commande est en lecture seule
					result = true;
				}
			}
			return result;
		}
		/// <summary>Gets an instance of OpenConnection for the Initialized claims type.</summary>
		/// <param name="isReadOnly">Returns true if the request executed is performed on the storage intended for read-only</param>
		private IDbConnection GetConnection(bool isReadOnly) {
			IDbConnection connection = DbFactory.CreateNativeConnection(_databaseType);

			try {
				// si lecture seule et connexion dédiés ouvre la conn dédiée sinon ouvre la conn normale
				if (isReadOnly && !string.IsNullOrEmpty(_readOnlyConnectionString)) {
					// The read-only string is used only when the request is read-only and one is
					// configured; otherwise the write connection serves it.
					connection.ConnectionString = _readOnlyConnectionString;
				} else {
					connection.ConnectionString = _connectionString;
				}
				connection.Open();
			} catch (ThreadAbortException) {
				throw;
			} catch (Exception ex) {
				// Open failures are retryable with a 2000 ms minimum, so Execute waits 2000 to
				// 7999 ms before the next attempt.
				throw new DataException(string.Format(CultureInfo.InvariantCulture, Resources.DbHelper_ConnectionError, connection.Database, connection.GetHashCode()), ex, true, 2000);
			}

			return connection;
		}
		#region Public Method
		/// <summary> Queries the database and returns the request response in a DataSet.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		/// <returns>DataSet A serialized and ready for use data structure</returns>
		public DataSet ExecuteDataSet(string CommandText, params object[] args) {
			DataSet Result = null;
			IDataReader reader = null;
			try {
				reader = ExecuteReader(CommandText, args);
				// The reader is null only when Execute returned nothing; the result is then null,
				// not an empty DataSet.
				if (reader != null) {
					Result = convertDataReaderToDataSet(reader);
				}
			} finally {
				// Closing the wrapper also disposes its connection, so only the DataSet outlives
				// this call.
				if (reader != null) reader.Close();
			}
			return Result;
		}

		/// <summary>Run a stored procedure in the database.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		/// <returns>Returns the number of rows affected by the stored procedure.</returns>
		public int ExecuteNonQuery(string CommandText, params object[] args) { return ExecuteNonQuery(CommandText, CommandType.StoredProcedure, args); }

		/// <summary>Performs an indefinite request on the base by forcing the type of request.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="Type">The type of request that you want to perform on the database.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		/// <returns>Returns the number of rows affected by the stored procedure.</returns>
		public int ExecuteNonQuery(string CommandText, CommandType Type, params object[] args) { return (int)Execute(CommandText, Type, ExecuteMethod.NonQuery, args); }

		/// <summary>Performs a read-only request on the database and returns the DataReader that results from the execution of the request.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		public IDataReader ExecuteReader(string CommandText, params object[] args) {
			CommandType Type;
			switch (_databaseType) {
				case DatabaseType.SqlServer:
				case DatabaseType.SqlServer2008:
				case DatabaseType.MySQL:
                case DatabaseType.MySQL5:
					// Every supported type defaults to a stored procedure; text queries need the
					// overload that takes a CommandType.
					Type = CommandType.StoredProcedure;
					break;
				default:
					throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, Resources.Database_NotSupported, _databaseType));
			}

			return ExecuteReader(CommandText, Type, args);
		}

		/// <summary>Performs a read-only request on the database and returns the DataReader that results from the execution of the request. With the possibility of specifying the type of command being executed.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="Type">Type of command.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		public IDataReader ExecuteReader(string CommandText, CommandType Type, params object[] args) {
			return Execute(CommandText, Type, ExecuteMethod.Reader, args) as IDataReader;
		}

		/// <summary>Executes the query and returns the result in an instance of the XmlReader.</summary>
		/// <param name="CommandText">The name of the stored procedure that will be called and / or sorted by the database.</param>
		/// <param name="Type">Type of command.</param>
		/// <param name="args">A list of arguments that the request may require.</param>
		public XmlReader ExecuteXmlReader(string CommandText, CommandType Type, params object[] args) {
			return Execute(CommandText, Type, ExecuteMethod.XmlReader, args) as XmlReader;
		}

		/// <summary>Creates an instance of a setting for SQL Server databases or OleDb.</summary>
		/// <param name="ParameterName">Name of teh parameter.</param>
		/// <param name="ParameterValue">Value of teh parameter.</param>
		public IDataParameter CreateParameter(string ParameterName, object ParameterValue) { return CreateParameter(ParameterName, ParameterValue, ParameterDirection.Input); }

		/// <summary>Creates an instance of a setting for SQL Server databases or OleDb.</summary>
		/// <param name="ParameterName">Name of teh parameter.</param>
		/// <param name="ParameterValue">Value of teh parameter.</param>
		/// <param name="Direction">Direction of the parameter.</param>
		public IDataParameter CreateParameter(string ParameterName, object ParameterValue, ParameterDirection Direction) {
			if (string.IsNullOrEmpty(ParameterName)) throw new ArgumentOutOfRangeException("ParameterName", Resources.Arg_NullOrEmpty);
			IDataParameter Result = null;
			try {
				Result = DbFactory.CreateNativeParameter(_databaseType);
				Result.ParameterName = ParameterName;
				// A null value becomes DBNull.Value so the provider sends SQL NULL.
				Result.Value = ParameterValue ?? DBNull.Value;
				Result.Direction = Direction;
			} catch (Exception ex) {
				throw new DataException(Resources.DbHelper_ParameterError, ex);
			}
			return Result;
		}
		
		/// <summary>Close the connection to the database and releases all the resources held by this instance.</summary>
		[Obsolete("Le travail de libération des ressources est fait en amont")]
		public void Close() {
		}
		#endregion
	}
}
