namespace QuavaVan.QsoLogging {
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using PowerUnits = QuavaVan.Utilities.PowerUnit;

	public partial class NewQsoSheet : Form {

		private const string colIdDate = "colDate";
		private const string colIdStart = "colStart";
		private const string colIdEnd = "colEnd";
		private const string colIdFreq = "colFreq";
		private const string colIdBand = "colBand";
		private const string colIdMode = "colMode";
		private const string colIdMyPower = "colMyPower";
		private const string colIdCallsign = "colCallsign";
		private const string colIdCountry = "colCountry";
		private const string colIdRstSent = "colRstSent";
		private const string colIdSerialSent = "colSerialSent";
		private const string colIdRstRcvd = "colRstRcvd";
		private const string colIdSerialRcvd = "colSerialRcvd";
		private const string colIdExtraRcvd = "colExtraRcvd";
		private const string colIdName = "colName";
		private const string colIdQth = "colQth";
		private const string colIdState = "colState";
		private const string colIdCounty = "colCounty";
		private const string colIdLocator = "colLocator";
		private const string colIdPropMode = "colPropMode";
		private const string colIdQsoComplete = "colQsoComplete";
		private const string colIdFistsMemberNo = "colFistsMemberNo";
		private const string colIdFistsCcNo = "colFistsCcNo";
		private const string colIdAreaCode = "colAreaCode";
		private const string colIdPowerRcvd = "colPowerRcvd";
		private const string colIdSota = "colSota";
		private const string colIdAge = "colAge";
		private const string colIdComments = "colComments";
		private const string colIdQslMsg = "colQslMsg";
		private const string colIdQslSent = "colQslSent";
		private const string colIdQslSentDate = "colQslSentDate";
		private const string colIdEqslSent = "colEqslSent";
		private const string colIdEqslSentDate = "colEqslSentDate";
		private const string colIdMyRadio = "colMyRadio";
		private const string colIdMyAntenna = "colMyAntenna";
		private const string colIdStationCallsign = "colStationCallsign";
		private const string colIdOperatorCallsign = "colOperatorCallsign";
		private const string colIdOwnerCallsign = "colOwnerCallsign";
		private const string colIdMyCountry = "colMyCountry";
		private const string colIdMyLocator = "colMyLocator";
		private const string colIdMySota = "colMySota";
		private const string colIdMorseKeyInfo = "colMorseKeyInfo";
		private const string colIdMorseKeyType = "colMorseKeyType";
		private const string colIdMyMorseKeyInfo = "colMyMorseKeyInfo";
		private const string colIdMyMorseKeyType = "colMyMorseKeyType";

		/// <summary>
		/// Provides the settings to use for most user options.
		/// </summary>
		private readonly LoggingSettings loggingSettings;

		/// <summary>
		/// Provides the settings to use for saving the user's dialog layout.
		/// </summary>
		private readonly NewQsoSheetLayoutSettings layoutSettings;

		private Size defaultSize;
		private Point defaultLocation;
		private readonly string InitialText;

		#region Components

		private DataGridView dgvQsos;
		private DataGridViewTextBoxColumn colDate;
		private DataGridViewTextBoxColumn colStart;
		private DataGridViewTextBoxColumn colEnd;
		private DataGridViewTextBoxColumn colFreq;
		private DataGridViewTextBoxColumn colBand;
		private DataGridViewTextBoxColumn colMode;
		private DataGridViewTextBoxColumn colMyPower;
		private DataGridViewTextBoxColumn colCallsign;
		private DataGridViewComboBoxColumn colCountry;
		private DataGridViewTextBoxColumn colRstSent;
		private DataGridViewTextBoxColumn colSerialSent;
		private DataGridViewTextBoxColumn colRstRcvd;
		private DataGridViewTextBoxColumn colSerialRcvd;
		private DataGridViewTextBoxColumn colExtraRcvd;
		private DataGridViewTextBoxColumn colName;
		private DataGridViewTextBoxColumn colQth;
		private DataGridViewTextBoxColumn colState;
		private DataGridViewTextBoxColumn colCounty;
		private DataGridViewTextBoxColumn colLocator;
		private DataGridViewComboBoxColumn colPropMode;
		private DataGridViewComboBoxColumn colQsoComplete;
		private DataGridViewTextBoxColumn colFistsMemberNo;
		private DataGridViewTextBoxColumn colFistsCcNo;
		private DataGridViewTextBoxColumn colAreaCode;
		private DataGridViewTextBoxColumn colPowerRcvd;
		private DataGridViewTextBoxColumn colSota;
		private DataGridViewTextBoxColumn colAge;
		private DataGridViewTextBoxColumn colComments;
		private DataGridViewTextBoxColumn colQslMsg;
		private DataGridViewComboBoxColumn colQslSent;
		private DataGridViewTextBoxColumn colQslSentDate;
		private DataGridViewComboBoxColumn colEqslSent;
		private DataGridViewTextBoxColumn colEqslSentDate;
		private DataGridViewTextBoxColumn colStationCallsign;
		private DataGridViewTextBoxColumn colOperatorCallsign;
		private DataGridViewTextBoxColumn colOwnerCallsign;
		private DataGridViewComboBoxColumn colMyCountry;
		private DataGridViewTextBoxColumn colMyLocator;
		private DataGridViewTextBoxColumn colMySota;
		private DataGridViewTextBoxColumn colMyRadio;
		private DataGridViewTextBoxColumn colMyAntenna;
		private TextBox txtErrors;
		private ContextMenuStrip cmsDgvQsosCell;
		private ToolStripMenuItem tsmiDgvQsosCellCopy;
		private ToolStripMenuItem tsmiDgvQsosCellPaste;
		private ContextMenuStrip cmsDgvQsosColumn;
		private ToolStripMenuItem tsmiDgvQsosColumnHide;
		private ToolStripSeparator tsmiDgvQsosCellLine0;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsMemberNumber;
		private ToolStripMenuItem tsmiDgvQsosColumnShow;
		private ToolStripMenuItem tsmiDgvQsosColumnShowAll;
		private ToolStripMenuItem tsmiDgvQsosCellInsertCurrentDate;
		private ToolStripMenuItem tsmiDgvQsosCellInsertCurrentTime;
		private ToolStripMenuItem tsmiDgvQsosCellDelete;
		private ToolStripMenuItem tsmiDgvQsosCellInsertBand;
		private ToolStripMenuItem tsmiDgvQsosCellInsertMode;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeCw;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeSsb;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModePsk31;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeRtty;
		private ToolTip toolTip;
		private ToolStripMenuItem tsmiDgvQsosCellInsertUsaState;
		private ToolStrip toolStrip;
		private ToolStripButton tsBtnSave;
		private ToolStripButton tsBtnSaveClose;
		private ToolStripButton tsBtnClose;
		private ToolStripButton tsBtnHelp;
		private ToolStripLabel tsLblStatus;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeMore;
		private Panel pnlLoading;
		private Label lblLoading;
		private DataGridViewTextBoxColumn colMyMorseKeyInfo;
		private DataGridViewComboBoxColumn colMyMorseKeyType;
		private DataGridViewTextBoxColumn colMorseKeyInfo;
		private DataGridViewComboBoxColumn colMorseKeyType;
		private ToolStripMenuItem tsmiDgvQsosColumnDeleteQso;
		private ToolStripMenuItem tsmiDgvQsosCellInsertYesterdaysDate;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeFm;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeMoreBlank;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency160m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency80m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency40m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency30m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency20m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency17m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency15m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency12m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency10m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency4m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency6m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertFistsFrequency2m;
		private ToolStripMenuItem tsmiDgvQsosCellInsertStartTime;
		private HelpProvider helpProvider;
		private ToolStripDropDownButton tsDdBtnResetLayout;
		private ToolStripMenuItem tsmiResetLayoutStandardLogbook;
		private ToolStripMenuItem tsmiResetLayoutTorremexLogbook;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsBtnDeleteQso;
		private ToolStripMenuItem tsmiDgvQsosCellInsertModeFt8;

		#endregion Components
		#region Private Fields

		private bool dirty = false;
		private bool idle = true;
		private bool initialized = false;

		private bool backupEnabled = false;
		private readonly string backupFile = Utilities.ProductNameAppPath + @"\newQsoSheet.xml";

		private readonly LogbookDataSet.LOGBOOKDataTable tbl = null;		// the Logbook database table
		private readonly Callsign entrantCallsign = null;

		/// <summary>Holds the newly entered QSOs to be returned
		/// when the dialog closes.</summary>
		private readonly List<LogbookDataSet.LOGBOOKRow> newRows = new List<LogbookDataSet.LOGBOOKRow>(10);

		private int rowNumber = 1;

		/// <summary>
		/// Used to check/ assert that the <see cref="initialiseColumn(DataGridViewColumn, string, int, int, ColumnProperties)"/>
		/// method has been called for the correct number of columns.
		/// </summary>
		private int initializedColumns = 0;

		private Size normalSize = new Size(0, 0);
		private Point normalLocation = new Point(0, 0);

		/// <summary>
		/// Set to <c>true</c> while loading this sheet with the
		/// existing contents of the database table.
		/// </summary>
		private bool loading = true;

		/// <summary>
		/// A list of superceded power units that were found in
		/// the Logbook table.
		/// </summary>
		private readonly List<PowerUnits> powerUnits = new List<PowerUnits>(16);

		private DataGridViewRow newRow = null;

		private bool editingCell = false;

		private object previousCellValue = null;

		private int dgvQsosMouseX = 0;
		private int dgvQsosMouseY = 0;

		private string updatedCboValue = string.Empty;

		private DataGridViewCell lastSelectedCell = null;

		private static readonly Dictionary<string, int> g4yvmDisplayIndexes = new Dictionary<string, int>();

		#endregion Private Fields
		#region Constructor and Destructor

		private NewQsoSheet() {
			InitializeComponent();

			DateTime sampleDateTime = new DateTime(2025, 9, 2, 1, 46, 30);
			InitialText =
				"- Type a field, press the Tab key, type the next field, press the Tab key etc. etc." + "\r\n" +
				"- Dates and times are flexible, e.g. " +
					sampleDateTime.ToString("dd MMM yy") + ", " +
					sampleDateTime.ToString("dd MMM yyyy") + ", " +
					sampleDateTime.ToString("yyyy\\/M\\/d") + ", " +
					sampleDateTime.ToString("HH:mm") + ", " +
					sampleDateTime.ToString("HHmm") + ", " +
					sampleDateTime.ToString("HH:mm:ss") + ", " +
					sampleDateTime.ToString("HHmmss") + "." + "\r\n" +
				"- To back out of a change, press the Esc key.  " +
					"To change part of a field, e.g. to correct a spelling mistake, double-click on the field or press F2." + "\r\n" +
				"- To delete a field, press the Del (Delete) key.  " +
					"To delete a complete row/QSO, click the button on the far left & then press the Del (Delete) key." + "\r\n" +
				"- To change the column order, drag the column titles.  To show/hide columns, right-click on the column titles.";

			LogbookDataSet.LOGBOOKDataTable tbl = new LogbookDataSet.LOGBOOKDataTable();

			initialiseColumn(colDate,           colIdDate,          32, 0, ColumnProperties.Default | ColumnProperties.AlwaysVisible | ColumnProperties.CopyToNewRow);
			initialiseColumn(colStart,          colIdStart,         16, 1, ColumnProperties.Default | ColumnProperties.AlwaysVisible);
			initialiseColumn(colEnd,            colIdEnd,           16, 2, ColumnProperties.Default | ColumnProperties.AlwaysVisible);
			initialiseColumn(colFreq,           colIdFreq,          16, 9, ColumnProperties.Default | ColumnProperties.AlwaysVisible | ColumnProperties.CopyToNewRow);
			initialiseColumn(colBand,           colIdBand,          tbl.COL_BANDColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMode,           colIdMode,          tbl.COL_MODEColumn.MaxLength, 10, ColumnProperties.Default | ColumnProperties.AlwaysVisible | ColumnProperties.CopyToNewRow);
			initialiseColumn(colMyPower,        colIdMyPower,       16, 11, ColumnProperties.CopyToNewRow);
			initialiseColumn(colCallsign,       colIdCallsign,      tbl.COL_CALLColumn.MaxLength, 3, ColumnProperties.Default | ColumnProperties.AlwaysVisible);
			initialiseColumn(colCountry,        colIdCountry,       -1, 4, ColumnProperties.Default | ColumnProperties.AlwaysVisible);
			initialiseColumn(colRstSent,        colIdRstSent,       tbl.COL_RST_SENTColumn.MaxLength, 7, ColumnProperties.Default);
			initialiseColumn(colSerialSent,     colIdSerialSent,    16, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colRstRcvd,        colIdRstRcvd,       tbl.COL_RST_RCVDColumn.MaxLength, 8, ColumnProperties.Default);
			initialiseColumn(colSerialRcvd,     colIdSerialRcvd,    16, -1, ColumnProperties.None);
			initialiseColumn(colExtraRcvd,      colIdExtraRcvd,     tbl.COL_SRX_STRINGColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colName,           colIdName,          tbl.COL_NAMEColumn.MaxLength, 12, ColumnProperties.Default);
			initialiseColumn(colQth,            colIdQth,           tbl.COL_QTHColumn.MaxLength, 13, ColumnProperties.Default);
			initialiseColumn(colState,          colIdState,         tbl.COL_STATEColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colCounty,         colIdCounty,        tbl.COL_CNTYColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colLocator,        colIdLocator,       tbl.COL_GRIDSQUAREColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colPropMode,       colIdPropMode,      -1, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colQsoComplete,    colIdQsoComplete,   -1, -1, ColumnProperties.None);
			initialiseColumn(colFistsMemberNo,  colIdFistsMemberNo, 16, 5, ColumnProperties.Default);
			initialiseColumn(colFistsCcNo,      colIdFistsCcNo,     16, 6, ColumnProperties.Default);
			initialiseColumn(colAreaCode,       colIdAreaCode,      16, -1, ColumnProperties.None);
			initialiseColumn(colPowerRcvd,      colIdPowerRcvd,     16, -1, ColumnProperties.None);
			initialiseColumn(colSota,           colIdSota,          tbl.COL_SOTA_REFColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colAge,            colIdAge,           16, -1, ColumnProperties.None);
			initialiseColumn(colComments,       colIdComments,      tbl.COL_COMMENTColumn.MaxLength, 14, ColumnProperties.Default);
			initialiseColumn(colQslMsg,         colIdQslMsg,        tbl.COL_QSLMSGColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colQslSent,        colIdQslSent,       -1, -1, ColumnProperties.None);
			initialiseColumn(colQslSentDate,    colIdQslSentDate,   32, -1, ColumnProperties.None);
			initialiseColumn(colEqslSent,       colIdEqslSent,      -1, -1, ColumnProperties.None);
			initialiseColumn(colEqslSentDate,   colIdEqslSentDate,  32, -1, ColumnProperties.None);
			initialiseColumn(colStationCallsign,colIdStationCallsign,tbl.COL_STATION_CALLSIGNColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colOperatorCallsign,colIdOperatorCallsign,tbl.COL_OPERATORColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colOwnerCallsign,  colIdOwnerCallsign, tbl.COL_OWNER_CALLSIGNColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMyCountry,      colIdMyCountry,     -1, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMyLocator,      colIdMyLocator,     tbl.COL_MY_GRIDSQUAREColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMySota,         colIdMySota,        tbl.COL_MY_SOTA_REFColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMyRadio,        colIdMyRadio,       tbl.COL_MY_RIGColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMyAntenna,      colIdMyAntenna,     tbl.COL_MY_ANTENNAColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMorseKeyInfo,   colIdMorseKeyInfo,  tbl.COL_MORSE_KEY_INFOColumn.MaxLength, -1, ColumnProperties.None);
			initialiseColumn(colMorseKeyType,   colIdMorseKeyType,  -1, -1, ColumnProperties.None);
			initialiseColumn(colMyMorseKeyInfo, colIdMyMorseKeyInfo,tbl.COL_MY_MORSE_KEY_INFOColumn.MaxLength, -1, ColumnProperties.CopyToNewRow);
			initialiseColumn(colMyMorseKeyType, colIdMyMorseKeyType,-1, -1, ColumnProperties.CopyToNewRow);

			// If this assertion fails, then the initialiseColumn method hasn't been called for every column.
			// So we need to go back & add any missing columns, or not create them in the designer.
			Debug.Assert(initializedColumns == dgvQsos.Columns.Count);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			bool returnValue = false;
			try {
				if ((keyData == Keys.Enter || keyData == Keys.Return) &&
					!this.txtErrors.Focused && !this.toolStrip.Focused) {
					// The Enter key behaviour should be like the Tab key behaviour.
					foreach (DataGridViewColumn column in this.dgvQsos.Columns) {
						if (column.DisplayIndex == 0) {
							try {
								if (this.dgvQsos.CurrentRow.IsNewRow) {
									// Go through the first column again, for a fresh new row.
									this.dgvQsos.CurrentCell = this.dgvQsos.CurrentRow.Cells[column.Index];
								}
								else {
									// Return to the first column of the next row.
									this.dgvQsos.CurrentCell = this.dgvQsos.Rows[this.dgvQsos.CurrentRow.Index + 1].Cells[column.Index];
								}
							}
							catch (InvalidOperationException) {
							}
							break;
						}
					} // Next column

					returnValue = true;
				}
				else {
					returnValue = base.ProcessCmdKey(ref msg, keyData);
				}
			}
			catch (Exception ex) {
				Logger.Log2(ex);
			}
			return returnValue;
		}

		private void initialiseColumn(DataGridViewColumn col, string id, int maxLength, int torremexDisplayIndex, ColumnProperties properties) {
			Debug.Assert(id == col.Name);
			col.Tag = properties;
			if (col.GetType() == typeof(DataGridViewTextBoxColumn)) {
				((DataGridViewTextBoxColumn)col).MaxInputLength = maxLength;
			}
			else {
				// Only text box columns can have a max input length
				Debug.Assert(maxLength == -1);
			}
			if (torremexDisplayIndex >= 0) {
				NewQsoSheet.g4yvmDisplayIndexes[id] = torremexDisplayIndex;
			}
			initializedColumns++;
		}

		#endregion Constructor and Destructor
		#region Internal Constructor

		/// <summary>
		/// This constructor is visible within the assembly (internal).
		/// </summary>
		/// <param name="entrantCallsign">The operator's callsign.</param>
		/// <param name="tbl">The LOGBOOK database sheet.</param>
		internal NewQsoSheet(
			Callsign entrantCallsign,
			LogbookDataSet.LOGBOOKDataTable tbl)
			: this() {
			this.entrantCallsign = entrantCallsign;
			this.tbl = tbl;
			this.loggingSettings = LoggingSettings.Default;
			this.layoutSettings = NewQsoSheetLayoutSettings.Default;

			this.dgvQsos.Rows[0].HeaderCell.Value = (this.rowNumber++).ToString();
			this.dgvQsos.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;

			string tz = (Utilities.DisplayUtc) ? "\r\nUTC" : "\r\nLocal";
			this.colDate.HeaderText += tz;
			this.colStart.HeaderText += tz;
			this.colEnd.HeaderText += tz;
		}

		#endregion Internal Constructor
		#region Internal Methods & Properties

		/// <summary>
		/// Gets the collection of newly entered QSOs.
		/// </summary>
		public List<LogbookDataSet.LOGBOOKRow> NewRows {
			get { return this.newRows; }
		}

		#endregion Internal Methods & Properties
		#region Private Methods

		/// <summary>
		/// Returns a <see cref="DateTime">DateTime</see> object with the current
		/// date & time in UTC, accurate to whole seconds only.  This assists
		/// with setting the StartApprox property (so that any equals comparisons
		/// performed on the Millisecond property later on return equality).
		/// </summary>
		private DateTime getUtcNowWholeSeconds() {
			DateTime now = DateTime.UtcNow;
			return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
		}

		#endregion Private Methods
	} // class NewQsoSheet

} // namespace
