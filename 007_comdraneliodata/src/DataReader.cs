using System;
using System.Data;

namespace com.dranelio.data {
    /// <summary>
    /// Represents the access encapsulation for a data row in a table.
    /// This class traps the connection so that the connection can be closed when the reader is closed or disposed.
    /// </summary>
    public class DataReader : IDataReader {
        /// <inheritdoc/>
        public int RecordsAffected { get { return _dataReader.RecordsAffected; } }

        /// <inheritdoc/>
        public bool IsClosed {
            get {
                // A wrapper without an inner reader reports itself closed instead of throwing.
                if (_dataReader != null) return _dataReader.IsClosed;
                return true;
            }
        }

        private IDataReader _dataReader;
        private IDbConnection _connection;
        private bool _disposed;

        /// <summary>Initializes a DataReader instance from a <see cref="IDataReader"/> instance and a <see cref="IDbConnection"/> instance.</summary>
        /// <param name="innerDataReader">The <see cref="IDataReader"/> instance that should provide a basic implementation.</param>
        /// <param name="connection">The <see cref="IDbConnection"/> instance through which the database request has been executed.</param>
        internal DataReader(IDataReader innerDataReader, IDbConnection connection) {
            // From here the wrapper owns the connection: Close and Dispose dispose it, so the
            // caller must not reuse it.
            _connection = connection;
            _dataReader = innerDataReader;
        }

        /// <summary>Gets the value of the specified column as an object instance.</summary>
        /// <param name="name">The name of the column.</param>
        public object this[string name] { get { return ((IDataRecord)_dataReader)[name]; } }

        /// <inheritdoc/>
        object IDataRecord.this[int i] { get { return ((IDataRecord)_dataReader)[i]; } }

        /// <inheritdoc/>
        public int Depth { get { return _dataReader.Depth; } }

        /// <inheritdoc/>
        public int FieldCount { get { return _dataReader.FieldCount; } }

        /// <summary>
        /// This runs only when Dispose was never called, since Dispose suppresses finalization. It
        /// passes false, so neither the inner reader nor the connection is touched.
        /// </summary>
        ~DataReader() {
            Dispose(false);
        }

        /// <inheritdoc/>
        public bool NextResult() {
            return _dataReader.NextResult();
        }

        /// <inheritdoc/>
        public void Close() {
            // Checking IsClosed first lets Close be called more than once. It also lets Dispose
            // call Close after the caller has already closed the reader.
            if (_dataReader != null && !_dataReader.IsClosed) _dataReader.Close();
            // The connection is disposed on every Close, even when the inner reader was already
            // closed. Closing the wrapper is therefore what releases the connection.
            if (_connection != null) _connection.Dispose();
        }

        /// <inheritdoc/>
        public bool Read() {
            return _dataReader.Read();
        }

        /// <inheritdoc/>
        public DataTable GetSchemaTable() {
            return _dataReader.GetSchemaTable();
        }

        /// <inheritdoc/>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) {
            // _disposed is set only at the end. A second Dispose, or the finalizer after an
            // explicit Dispose, then does nothing.
            if (!_disposed) {
                if (disposing) {
                    // The inner reader is disposed before Close runs. Close then skips closing it
                    // if the reader reports itself closed.
                    _dataReader.Dispose();
                    Close();
                }
            }
            _disposed = true;
        }

        /// <inheritdoc/>
        public int GetInt32(int i) {
            return _dataReader.GetInt32(i);
        }

        /// <inheritdoc/>
        public object GetValue(int i) {
            return _dataReader.GetValue(i);
        }

        /// <inheritdoc/>
        public bool IsDBNull(int i) {
            return _dataReader.IsDBNull(i);
        }

        /// <inheritdoc/>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) {
            return _dataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        /// <inheritdoc/>
        public byte GetByte(int i) {
            return _dataReader.GetByte(i);
        }

        /// <inheritdoc/>
        public Type GetFieldType(int i) {
            return _dataReader.GetFieldType(i);
        }

        /// <inheritdoc/>
        public decimal GetDecimal(int i) {
            return _dataReader.GetDecimal(i);
        }

        /// <inheritdoc/>
        public int GetValues(object[] values) {
            return _dataReader.GetValues(values);
        }

        /// <inheritdoc/>
        public string GetName(int i) {
            return _dataReader.GetName(i);
        }

        /// <inheritdoc/>
        public long GetInt64(int i) {
            return _dataReader.GetInt64(i);
        }

        /// <inheritdoc/>
        public double GetDouble(int i) {
            return _dataReader.GetDouble(i);
        }

        /// <inheritdoc/>
        public bool GetBoolean(int i) {
            return _dataReader.GetBoolean(i);
        }

        /// <inheritdoc/>
        public Guid GetGuid(int i) {
            return _dataReader.GetGuid(i);
        }

        /// <inheritdoc/>
        public DateTime GetDateTime(int i) {
            return _dataReader.GetDateTime(i);
        }

        /// <inheritdoc/>
        public int GetOrdinal(string name) {
            return _dataReader.GetOrdinal(name);
        }

        /// <inheritdoc/>
        public string GetDataTypeName(int i) {
            return _dataReader.GetDataTypeName(i);
        }

        /// <inheritdoc/>
        public float GetFloat(int i) {
            return _dataReader.GetFloat(i);
        }

        /// <inheritdoc/>
        public IDataReader GetData(int i) {
            return _dataReader.GetData(i);
        }

        /// <inheritdoc/>
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) {
            return _dataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        /// <inheritdoc/>
        public string GetString(int i) {
            return _dataReader.GetString(i);
        }

        /// <inheritdoc/>
        public char GetChar(int i) {
            return _dataReader.GetChar(i);
        }

        /// <inheritdoc/>
        public short GetInt16(int i) {
            return _dataReader.GetInt16(i);
        }
    }
}
