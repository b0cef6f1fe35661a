/*
 * Builds a map from database column names to logbook dataset columns and turns it into a SELECT
 * statement. Each added entry copies its length, string flag and ordinal from a shared LOGBOOK
 * table that is used only for its schema. The query lists the database columns in the order the
 * entries were added.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuavaVan {
	class HrdMdbLoaderColumnMap {
		private static readonly Type typeString = typeof(string);
		/// <summary>
		/// Shared by all instances and never filled with rows; it only supplies column metadata.
		/// </summary>
		private static LogbookDataSet.LOGBOOKDataTable colIndexerTable = new LogbookDataSet.LOGBOOKDataTable();

		public class ColumnMapEntry {
			public string DbColumnName, DsColumnName;
			public int DsMaxLength, DsColumnIndex;
			public bool DsTypeString;

			public ColumnMapEntry(string dbColumnName, string dsColumnName, int dsMaxLength, bool dsTypeString, int dsColumnIndex) {
				DbColumnName = dbColumnName;
				DsColumnName = dsColumnName;
				DsMaxLength = dsMaxLength;
				DsTypeString = dsTypeString;
				DsColumnIndex = dsColumnIndex;
			}
		}

		private string tableName;
		private string modeColumnName, timeOnColumnName;
		private List<ColumnMapEntry> columnMap = new List<ColumnMapEntry>(32);

		public HrdMdbLoaderColumnMap(string tableName, string modeColumnName, string timeOnColumnName) {
			this.tableName = tableName;
			this.modeColumnName = modeColumnName;
			this.timeOnColumnName = timeOnColumnName;
		}

		public List<ColumnMapEntry> ColumnMap { get { return columnMap; } }

		public void AddColumnMapEntry(string dbColumnName, string dsColumnName) {
			// dsColumnName must name a LOGBOOK column; a null dbColumnName means the database
			// column has the same name.
			System.Data.DataColumn dc = colIndexerTable.Columns[dsColumnName];
			columnMap.Add(new ColumnMapEntry(dbColumnName == null ? dsColumnName : dbColumnName, dsColumnName, 
				dc.MaxLength, dc.DataType == typeString, dc.Ordinal));
		}

		public string GetSelectStatement(bool fists) {
			// With fists false the clause is empty, so entries A and B on table T give "SELECT A,
			// B FROM T ".
			string whereClause = fists ? string.Format("WHERE ({0} = 'CW') AND ({1} >= #9/1/1987#)", modeColumnName, timeOnColumnName) :
				string.Empty;
			StringBuilder sb = new StringBuilder(1000);
			foreach (ColumnMapEntry cme in columnMap) {
				// Adds a separator only before the second and later names.
				if (sb.Length > 0) sb.Append(", ");
				sb.Append(cme.DbColumnName);
			}
			return string.Format("SELECT {0} FROM {1} {2}", sb.ToString(), tableName, whereClause);
		}

	}
}
