/*
 * Walks rows grouped by an id column and hands out one run of equal ids per GetRows call. It
 * advances a shared cursor and copies the run into a reused clone of the source table.
 */
using System;
using System.Data;

namespace com.dranelio.data
{
	public class SortedDataRowCollection<T>
	{
		#region Attributes
		private DataRowCollection _dataRowCollection;
		private int              _index;
		DataTable                filteredRows;
		#endregion
		#region Constructor
		public SortedDataRowCollection(DataRowCollection dataRowCollection)
		{
			_dataRowCollection	 = dataRowCollection;
			_index				 = 0;
			if (_dataRowCollection.Count > 0)
			{
				filteredRows = _dataRowCollection[0].Table.Clone();
			}
		}
		#endregion
		#region Methods
		public DataRowCollection GetRows(DataRow row, String idColumnName)
		{
			if (ExistsNotReadRows())
			{
				filteredRows.Clear();
				// Each value is unboxed to T, so T must match the column's type exactly. The
				// returned rows are cleared on the next call.
				T compare = (T)row[idColumnName];
				while (_index < _dataRowCollection.Count && ((T)_dataRowCollection[_index][idColumnName]).Equals(compare))
				{
					filteredRows.ImportRow(_dataRowCollection[_index]);
					_index++;
				}
				return filteredRows.Rows;
			}
			return null;
		}

		public bool ExistsNotReadRows() { return _index < _dataRowCollection.Count; }
		#endregion
	}
}
