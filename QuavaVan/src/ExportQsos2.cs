/*
 * Lets the user export logged QSOs to an ADIF, ADX, CSV or Excel file from a Windows Forms dialog.
 * On Load it restores the last selection, dialect, file name and file type from the shared
 * LoggingSettings object. Save exports straight to the remembered name. Save As first runs a
 * SaveFileDialog that updates those settings. Both buttons go through exportToFile, which confirms
 * a whole-log export, picks the dialect and container, fixes the extension, checks for overwrite,
 * opens a writer, calls Adif.Export and persists the settings only on success. The idle flag and
 * enableControls disable the form while work runs, and overwriteConfirmedFileName carries an
 * overwrite confirmation from the dialog to the export step.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

namespace QuavaVan
{
    public class ExportQsos2 : Form
    {
        /// <summary>
        /// Values match the 1-based FilterIndex positions of the four entries in
        /// saveFileDialog.Filter, so the order of that filter string must stay in step with this
        /// enum. Minimum and Maximum bound the range used to clamp stored values.
        /// </summary>
        private enum FilterIndex
        {
            Adi = 1,		// The filter index value of the ADIF option in the file selection dialog box
            Adx = 2,		// The filter index value of the ADX option in the file selection dialog box
            Csv = 3,		// The filter index value of the CSV option in the file selection dialog box
            Excel = 4,		// The filter index value of the Excel option in the file selection dialog box
            Minimum = Adi,	// The smallest recognised filter index value
            Maximum = Excel	// The largest recognised filter index value
        }

        private string programName;
        private string programVersion;
        /// <summary>
        /// Set to the shared default settings object. Load and showFileDialog change its lastExport
        /// fields in memory, but only exportToFile calls Save, after a successful export.
        /// </summary>
        private QsoLogging.LoggingSettings loggingSettings;
        /// <summary>
        /// Null means no QSO list selection is available, so Load disables the selection group.
        /// Otherwise it is scanned for unselected items and passed to Adif.Export when "Selected
        /// QSOs only" is chosen.
        /// </summary>
        private ListView.ListViewItemCollection items;
        /// <summary>
        /// Passed to Adif.Export in place of items when all QSOs are exported.
        /// </summary>
        private DataView view;
        private GroupBox gbAdifDialect;
        private RadioButton rbAdifDialectHrd4;
        private RadioButton rbAdifDialectHrd5;
        private RadioButton rbAdifDialectStandard;
        private Button btnSave;
        private Button btnClose;
        private Label lblFileName;
        private Button btnHelp;
        private HelpProvider helpProvider;
        private ErrorProvider errorProvider;
        private GroupBox gbSelection;
        private RadioButton rbSelectionSelectedQsos;
        private RadioButton rbSelectionAllQsos;
        private ToolTip toolTip;
        private TextBox txtFileName;
        private SaveFileDialog saveFileDialog;
        private Button btnSaveAs;
        private TextBox txtFileType;
        private Label label1;
        private RadioButton rbAdifDialectEqsl;
        /// <summary>
        /// False while an export or the file dialog is running; enableControls uses it to disable
        /// the whole form.
        /// </summary>
        private bool idle = false;
        /// <summary>
        /// Holds the file name whose overwrite the user already accepted in the save dialog, or
        /// null when there is none.
        /// </summary>
        private string overwriteConfirmedFileName = null;
        private IContainer components = null;

        /// <summary>
        /// Only builds the controls. Used alone, it leaves loggingSettings, programName and
        /// programVersion null, which the Debug.Assert checks in Load reject.
        /// </summary>
        internal ExportQsos2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Records the caller's program identity and QSO sources and attaches the default logging
        /// settings. Adif.Export later receives programName and programVersion.
        /// </summary>
        internal ExportQsos2(string programName, string programVersion, ListView.ListViewItemCollection items, DataView view)
            : this()
        {
            this.programName = programName;
            this.programVersion = programVersion;
            this.items = items;
            this.view = view;
            this.loggingSettings = QsoLogging.LoggingSettings.Default;
        }

        private void ExportQsos2_Load(object sender, EventArgs e)
        {
            try
            {
                helpProvider.HelpNamespace = Utilities.HelpPath;

                Debug.Assert(this.loggingSettings != null);
                Debug.Assert(this.programName != null);
                Debug.Assert(this.programVersion != null);

                // Without items only a whole-log export makes sense, so All QSOs is forced and the
                // group is locked.
                if (this.items == null)
                {
                    this.gbSelection.Enabled = false;
                    this.rbSelectionAllQsos.Checked = true;
                }
                else
                {
                    this.gbSelection.Enabled = true;
                    if (this.loggingSettings.lastExportSelectionAllQsos)
                    {
                        this.rbSelectionAllQsos.Checked = true;
                    }
                    else
                    {
                        this.rbSelectionSelectedQsos.Checked = true;
                    }
                }

                // The stored integer is cast to Adif.Dialect; any value outside the four handled
                // cases falls back to Standard.
                switch ((Adif.Dialect)this.loggingSettings.lastExportDialect)
                {
                    case Adif.Dialect.Pure:
                        this.rbAdifDialectStandard.Checked = true;
                        break;
                    case Adif.Dialect.HamRadioDeluxe_5:
                        this.rbAdifDialectHrd5.Checked = true;
                        break;
                    case Adif.Dialect.HamRadioDeluxe_4:
                        this.rbAdifDialectHrd4.Checked = true;
                        break;
                    case Adif.Dialect.Eqsl:
                        this.rbAdifDialectEqsl.Checked = true;
                        break;
                    default:
                        this.rbAdifDialectStandard.Checked = true;
                        break;
                }

                // An empty stored name is replaced by QSOs.adi in the user's Personal folder. This
                // is written back into the settings, so enableControls can check its directory.
                if (this.loggingSettings.lastExportFileName.Length == 0)
                {
                    this.loggingSettings.lastExportFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\QSOs.adi";
                }
                this.txtFileName.Text = this.loggingSettings.lastExportFileName;
                // The tooltip shows the full path, because the borderless read-only box may be too
                // narrow for it.
                this.toolTip.SetToolTip(this.txtFileName, this.txtFileName.Text);
                // Placing the caret at the end scrolls the box so the file name part of a long
                // path stays visible.
                this.txtFileName.SelectionStart = this.txtFileName.Text.Length;

                // Out-of-range stored values, for example 0 or 5, are reset to 1 (ADIF) so that
                // the switch below and exportToFile see a known type.
                if (this.loggingSettings.lastExportFilterIndex < (int)FilterIndex.Minimum || this.loggingSettings.lastExportFilterIndex > (int)FilterIndex.Maximum)
                {
                    this.loggingSettings.lastExportFilterIndex = (int)FilterIndex.Minimum;
                }
                switch ((FilterIndex)this.loggingSettings.lastExportFilterIndex)
                {
                    case FilterIndex.Adi:
                        this.txtFileType.Text = "ADIF file";
                        break;
                    case FilterIndex.Adx:
                        this.txtFileType.Text = "ADX file";
                        break;
                    case FilterIndex.Csv:
                        this.txtFileType.Text = "CSV file";
                        break;
                    case FilterIndex.Excel:
                        this.txtFileType.Text = "Excel file";
                        break;
                    default:
                        this.txtFileType.Text = "ADIF file";
                        break;
                }

                // The form is made usable only after every control reflects the stored settings.
                this.idle = true;
                this.enableControls();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                // The form is disabled and repainted before the modal dialog and export block the
                // UI thread, so the wait cursor and disabled state actually show.
                this.Cursor = Cursors.WaitCursor;
                this.idle = false;
                this.enableControls();
                this.Refresh();

                if (this.showFileDialog() == DialogResult.OK)
                {
                    // showFileDialog has already stored the chosen name in lastExportFileName, so
                    // the export reads it from there.
                    if (this.exportToFile(this.loggingSettings.lastExportFileName))
                    {
                        this.Enabled = true; // Mono ignores Close() on a disabled form
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                // Clearing the confirmation here means a later Save or Save As to the same
                // existing file prompts again.
                this.overwriteConfirmedFileName = null;
                this.Cursor = Cursors.Default;
                this.idle = true;
                this.enableControls();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.idle = false;
                this.enableControls();
                this.Refresh();

                // No dialog is shown, so overwriteConfirmedFileName is normally null and an
                // existing file triggers the replace prompt in exportToFile.
                if (this.exportToFile(this.loggingSettings.lastExportFileName))
                {
                    this.Enabled = true; // Mono ignores Close() on a disabled form
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.idle = true;
                this.enableControls();
            }
        }

        // Shows a file name selection dialog box.  The file selection dialog box has the following purpose and
        // behaviour:
        // The file selection dialog box is used to choose a new or existing file to which the logging information
        // should be exported.  The initial directory and file name of the file selection dialog box is the same
        // as the last exported file name or, if that file does not exist, then the user's personal
        // (e.g. "My Documents") folder.  The filter index is based on the last export or defaults to ADIF.
        // The "Save" button prompts for overwrite if the selected file already exists.
        private DialogResult showFileDialog()
        {
            string initialDirectory = string.Empty;
            string initialFileName = string.Empty;
            int filterIndex = 0;

            try
            {
                // If the last export file still exists, the dialog opens on it. Otherwise it opens
                // on a bare "QSOs" in the Personal folder. A path that throws is logged and leaves
                // both strings empty.
                if (File.Exists(this.loggingSettings.lastExportFileName) == true)
                {
                    initialFileName = this.loggingSettings.lastExportFileName;
                }
                else
                {
                    initialFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\QSOs";
                }
                initialDirectory = Path.GetDirectoryName(initialFileName);
            }
            catch (Exception ex)
            {
                Logger.Log2("Unable to set a default file name", ex);
            }

            try
            {
                // Uses the same clamp as Load, so the dialog never receives an index with no
                // matching filter entry.
                filterIndex = this.loggingSettings.lastExportFilterIndex;
                if (filterIndex < (int)FilterIndex.Minimum || filterIndex > (int)FilterIndex.Maximum)
                {
                    filterIndex = (int)FilterIndex.Minimum;
                }
            }
            catch
            {
            }

            try
            {
                this.saveFileDialog.Title = "Save As Export File";
                // An excelVersion above 11.0 offers .xlsx, and anything else offers .xls. Only the
                // fourth entry differs, so the index mapping holds in both cases.
                if (this.loggingSettings.excelVersion > 11.0)
                {
                    this.saveFileDialog.Filter = "ADIF file for Amateur Radio programs (*.adi; *.adif)|*.adi;*.adif|ADX XML file for Amateur Radio programs (*.adx)|*.adx|CSV file for Spreadsheets (*.csv)|*.csv|Excel file for Microsoft Excel (*.xlsx)|*.xlsx";
                }
                else
                {
                    this.saveFileDialog.Filter = "ADIF file for Amateur Radio programs (*.adi; *.adif)|*.adi;*.adif|ADX XML file for Amateur Radio programs (*.adx)|*.adx|CSV file for Spreadsheets (*.csv)|*.csv|Excel file for Microsoft Excel (*.xls)|*.xls";
                }
                this.saveFileDialog.InitialDirectory = initialDirectory;
                // The extension is removed, so the name is shown bare and AddExtension supplies
                // one when the dialog returns. For example, C:\Logs\QSOs.adi is shown as
                // C:\Logs\QSOs.
                this.saveFileDialog.FileName = Path.ChangeExtension(initialFileName, null);
                this.saveFileDialog.DefaultExt = "adi";
                this.saveFileDialog.AddExtension = true;
                this.saveFileDialog.CheckPathExists = true;
                this.saveFileDialog.CheckFileExists = false;
                this.saveFileDialog.OverwritePrompt = true;
                this.saveFileDialog.FilterIndex = filterIndex;
            }
            catch
            {
            }

            DialogResult result = this.saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The chosen type and name go into the settings at once, although they reach disk
                // only when an export succeeds.
                this.loggingSettings.lastExportFilterIndex = this.saveFileDialog.FilterIndex;
                this.loggingSettings.lastExportFileName = this.saveFileDialog.FileName;
                // Reset first, so a confirmation left over from an earlier dialog never carries
                // over to a new file that does not exist.
                this.overwriteConfirmedFileName = null;
                try
                {
                    if (File.Exists(this.saveFileDialog.FileName) == true)
                    {
                        // The user has already confirmed the overwrite in this dialog. Recording
                        // the name here lets exportToFile skip its own prompt for this file, so
                        // the user is not asked a second time.
                        this.overwriteConfirmedFileName = this.saveFileDialog.FileName;
                    }
                }
                catch
                {
                }
            }

            return result;
        }

        // Exports the QSO log information to the specified file.
        private bool exportToFile(string fileName)
        {
            bool success = false;
            Adif.Dialect adifDialect = Adif.Dialect.Pure;
            // When this setting is on, the user must confirm any export that covers every QSO.
            bool warningMessage = this.loggingSettings.PromptIfExportingAllQsos;
            AdifUtilities.AdifContainerType adifExportType;
            StreamWriter sw = null;

            if (warningMessage)
            {
                // Checking All QSOs counts as everything. Otherwise the loop stops at the first
                // unselected item. An empty items collection also leaves this true, so the prompt
                // appears.
                bool allItemsSelected = true;
                if (!this.rbSelectionAllQsos.Checked)
                {
                    foreach (ListViewItem item in this.items)
                    {
                        if (!item.Selected)
                        {
                            allItemsSelected = false;
                            break;
                        }
                    }
                }
                if (allItemsSelected)
                {
                    using (QsoLogging.MessageBoxConfirmExportAllQsos dialog = new QsoLogging.MessageBoxConfirmExportAllQsos())
                    {
                        if (dialog.ShowDialog() == DialogResult.No)
                        {
                            // Answering No stops before any file is touched, and the method
                            // returns false so the dialog stays open.
                            return false;
                        }
                    }
                }
            }
            // If Standard is checked, the Pure default stays in place.
            if (this.rbAdifDialectHrd5.Checked)
            {
                adifDialect = Adif.Dialect.HamRadioDeluxe_5;
            }
            else if (this.rbAdifDialectHrd4.Checked)
            {
                adifDialect = Adif.Dialect.HamRadioDeluxe_4;
            }
            else if (this.rbAdifDialectEqsl.Checked)
            {
                adifDialect = Adif.Dialect.Eqsl;
            }

            // An index outside the four known values falls back to the ADI container.
            switch ((FilterIndex)this.loggingSettings.lastExportFilterIndex)
            {
                case FilterIndex.Adi:
                    adifExportType = AdifUtilities.AdifContainerType.Adi;
                    break;
                case FilterIndex.Adx:
                    adifExportType = AdifUtilities.AdifContainerType.Adx;
                    break;
                case FilterIndex.Csv:
                    adifExportType = AdifUtilities.AdifContainerType.Csv;
                    break;
                case FilterIndex.Excel:
                    adifExportType = AdifUtilities.AdifContainerType.Excel;
                    break;
                default:
                    adifExportType = AdifUtilities.AdifContainerType.Adi;
                    break;
            }

            // An extension is added only when the name has none. For example, C:\Logs\QSOs under
            // the CSV filter becomes QSOs.csv, while QSOs.txt is kept unchanged. The Excel .xls
            // added here is stripped again further down.
            if (Path.GetExtension(fileName).Length == 0)
            {
                switch ((FilterIndex)this.loggingSettings.lastExportFilterIndex)
                {
                    case FilterIndex.Adi:
                        fileName += @".adi";
                        break;
                    case FilterIndex.Adx:
                        fileName += @".adx";
                        break;
                    case FilterIndex.Csv:
                        fileName += @".csv";
                        break;
                    case FilterIndex.Excel:
                        fileName += @".xls";
                        break;
                    default:
                        fileName += @".adi";
                        break;
                }
            }
            // eQSL output is always plain ADI, whatever filter was chosen. For example, QSOs.csv
            // becomes QSOs.adi.
            if (adifDialect == Adif.Dialect.Eqsl)
            {
                fileName = Path.ChangeExtension(fileName, "adi");
                adifExportType = AdifUtilities.AdifContainerType.Adi;
            }

            try
            {
                bool fileExists = false;
                // The comparison ignores case. A name changed by the steps above, such as an eQSL
                // extension swap, no longer matches the confirmed name and is prompted again.
                bool overwriteConfirmed = this.overwriteConfirmedFileName != null && string.Equals(fileName, this.overwriteConfirmedFileName, StringComparison.OrdinalIgnoreCase);

                // For Excel the name loses its extension and both .xls and .xlsx count as
                // existing. The name passed on to Adif.Export therefore has no extension.
                if (adifExportType == AdifUtilities.AdifContainerType.Excel)
                {
                    fileName = Path.ChangeExtension(fileName, null);
                    fileExists = File.Exists(Path.ChangeExtension(fileName, "xls")) || File.Exists(Path.ChangeExtension(fileName, "xlsx"));
                }
                else
                {
                    fileExists = File.Exists(fileName);
                }

                // The replace prompt defaults to No (Button2). Declining returns false without
                // writing.
                if (fileExists && !overwriteConfirmed)
                {
                    if (MessageBox.Show("File " + fileName + " already exists.\r\nDo you want to replace it?", "Save Export File", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return false;
                    }
                }

                // The append flag is false, so an existing file is truncated. ADI and CSV use
                // Windows-1252 and ADX uses UTF-8. Excel has no case, so sw stays null for it.
                switch (adifExportType)
                {
                    case AdifUtilities.AdifContainerType.Adi:
                    case AdifUtilities.AdifContainerType.Csv:
                        sw = new StreamWriter(fileName, false, Utilities.Windows1252Encoding);
                        break;
                    case AdifUtilities.AdifContainerType.Adx:
                        sw = new StreamWriter(fileName, false, Encoding.UTF8);
                        break;
                }
                DateTime startTime = DateTime.UtcNow;
                // Exactly one source is passed: the list items when Selected QSOs only is checked,
                // otherwise the data view.
                Adif.Export(adifExportType, sw, fileName, this.programName, this.programVersion, adifDialect, this.rbSelectionSelectedQsos.Checked ? this.items : null, this.rbSelectionSelectedQsos.Checked ? null : this.view);
                Logger.Log2("Elapsed time " + (DateTime.UtcNow - startTime).TotalSeconds.ToString("0.000"));

                success = true;

                // The settings are updated and saved only after Adif.Export returns. For Excel,
                // the stored name is the one without an extension.
                this.loggingSettings.lastExportFileName = fileName;
                if (this.items != null)
                {
                    // The selection choice is remembered only when the user actually had that
                    // choice.
                    this.loggingSettings.lastExportSelectionAllQsos = this.rbSelectionAllQsos.Checked;
                }
                this.loggingSettings.lastExportDialect = (int)adifDialect;
                this.loggingSettings.Save();
            }
            catch (Exception ex)
            {
                // An exception whose message contains both "80040154" and "COM" is reported as
                // Excel being absent, with a suggestion to use CSV. Any other error is logged and
                // shown, and an open writer is closed.
                if (ex.Message.Contains("80040154") && ex.Message.Contains("COM"))
                {
                    Logger.Log2("Excel not installed", ex);
                    MessageBox.Show("Unable to create Excel spreadsheet because Microsoft Excel is not installed on this computer.\r\n\r\nTry using a CSV (Comma Separated Values) file instead.", "Unable to create Microsoft Excel spreadsheet", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    Logger.Log2(ex);
                    MessageBox.Show("Unable to write to file\r\n\r\n" + ex.Message, "Failed to Export QSOs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (sw != null)
                    {
                        try
                        {
                            sw.Close();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // Returns true only when the export and the settings save both completed without an
            // exception.
            return success;
        }

        // Handles changes to the Enabled status of form controls.  The Save button is available if the form
        // is idle and the directory of the export file name exists.
        private void enableControls()
        {
            // The whole form follows idle, so every control is unavailable while work runs.
            this.Enabled = this.idle;

            bool parentDirectoryExists = false;
            try
            {
                // Save needs the directory of the remembered name to exist. A malformed path that
                // throws leaves this false, so Save stays disabled and only Save As is offered.
                parentDirectoryExists = Directory.Exists(Path.GetDirectoryName(this.loggingSettings.lastExportFileName));
            }
            catch { }
            this.btnSave.Enabled = this.idle && parentDirectoryExists;
        }

        private void txtFileName_Resize(object sender, EventArgs e)
        {
            try
            {
                // Moving the caret to 0 and then to the end forces the box to re-scroll after a
                // resize, so the end of the path stays in view.
                this.txtFileName.SelectionStart = 0;
                this.txtFileName.SelectionStart = this.txtFileName.Text.Length;
            }
            catch
            {
            }
        }

        private void ExportQsos2_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+S acts like clicking Save. The form sees the key first because KeyPreview
                // is set in InitializeComponent.
                if (e.Control && e.KeyCode == Keys.S)
                {
                    this.btnSave.PerformClick();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Disposes the components container, which owns the ToolTip and ErrorProvider, before the
        /// base form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. AcceptButton is Save, so Enter exports to the remembered
        /// name, and CancelButton is Close. The Load and KeyDown handlers are also wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportQsos2));
            this.gbAdifDialect = new GroupBox();
            this.rbAdifDialectEqsl = new RadioButton();
            this.rbAdifDialectHrd4 = new RadioButton();
            this.rbAdifDialectHrd5 = new RadioButton();
            this.rbAdifDialectStandard = new RadioButton();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.lblFileName = new Label();
            this.btnHelp = new Button();
            this.helpProvider = new HelpProvider();
            this.errorProvider = new ErrorProvider(this.components);
            this.gbSelection = new GroupBox();
            this.rbSelectionSelectedQsos = new RadioButton();
            this.rbSelectionAllQsos = new RadioButton();
            this.toolTip = new ToolTip(this.components);
            this.btnSaveAs = new Button();
            this.txtFileName = new TextBox();
            this.saveFileDialog = new SaveFileDialog();
            this.label1 = new Label();
            this.txtFileType = new TextBox();
            this.gbAdifDialect.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.gbSelection.SuspendLayout();
            this.SuspendLayout();
            //
            // gbAdifDialect
            //
            this.gbAdifDialect.Controls.Add(this.rbAdifDialectEqsl);
            this.gbAdifDialect.Controls.Add(this.rbAdifDialectHrd4);
            this.gbAdifDialect.Controls.Add(this.rbAdifDialectHrd5);
            this.gbAdifDialect.Controls.Add(this.rbAdifDialectStandard);
            this.gbAdifDialect.Location = new Point(12, 81);
            this.gbAdifDialect.Name = "gbAdifDialect";
            this.gbAdifDialect.Size = new Size(176, 98);
            this.gbAdifDialect.TabIndex = 5;
            this.gbAdifDialect.TabStop = false;
            this.gbAdifDialect.Text = "Format:";
            //
            // rbAdifDialectEqsl
            //
            this.rbAdifDialectEqsl.AutoSize = true;
            this.rbAdifDialectEqsl.Location = new Point(6, 33);
            this.rbAdifDialectEqsl.Name = "rbAdifDialectEqsl";
            this.rbAdifDialectEqsl.Size = new Size(67, 17);
            this.rbAdifDialectEqsl.TabIndex = 1;
            this.rbAdifDialectEqsl.Text = "eQSL.cc";
            this.toolTip.SetToolTip(this.rbAdifDialectEqsl, "Create a file that is suitable for upload to eQSL.cc");
            this.rbAdifDialectEqsl.UseVisualStyleBackColor = true;
            //
            // rbAdifDialectHrd4
            //
            this.rbAdifDialectHrd4.AutoSize = true;
            this.rbAdifDialectHrd4.Location = new Point(6, 67);
            this.rbAdifDialectHrd4.Name = "rbAdifDialectHrd4";
            this.rbAdifDialectHrd4.Size = new Size(161, 17);
            this.rbAdifDialectHrd4.TabIndex = 3;
            this.rbAdifDialectHrd4.Text = "Ham Radio Deluxe Version 4";
            this.toolTip.SetToolTip(this.rbAdifDialectHrd4, "Create a file that is designed to work specifically for Ham Radio Deluxe version 4.\r\nChoosing this ensures that all fields are transferred correctly.");
            this.rbAdifDialectHrd4.UseVisualStyleBackColor = true;
            //
            // rbAdifDialectHrd5
            //
            this.rbAdifDialectHrd5.AutoSize = true;
            this.rbAdifDialectHrd5.Location = new Point(6, 50);
            this.rbAdifDialectHrd5.Name = "rbAdifDialectHrd5";
            this.rbAdifDialectHrd5.Size = new Size(161, 17);
            this.rbAdifDialectHrd5.TabIndex = 2;
            this.rbAdifDialectHrd5.Text = "Ham Radio Deluxe Version 5";
            this.toolTip.SetToolTip(this.rbAdifDialectHrd5, "Create a file that is designed to work specifically for Ham Radio Deluxe version 5.\r\nChoosing this ensures that all fields are transferred correctly.");
            this.rbAdifDialectHrd5.UseVisualStyleBackColor = true;
            //
            // rbAdifDialectStandard
            //
            this.rbAdifDialectStandard.AutoSize = true;
            this.rbAdifDialectStandard.Checked = true;
            this.rbAdifDialectStandard.Location = new Point(6, 15);
            this.rbAdifDialectStandard.Name = "rbAdifDialectStandard";
            this.rbAdifDialectStandard.Size = new Size(68, 17);
            this.rbAdifDialectStandard.TabIndex = 0;
            this.rbAdifDialectStandard.Text = "Standard";
            this.toolTip.SetToolTip(this.rbAdifDialectStandard, "Create a file that is suitable for most logging programs.");
            this.rbAdifDialectStandard.UseVisualStyleBackColor = true;
            //
            // btnSave
            //
            this.btnSave.Location = new Point(12, 236);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(66, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Save";
            this.toolTip.SetToolTip(this.btnSave, "Export the QSOs to the file and close this window.");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(150, 236);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(66, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Cancel";
            this.toolTip.SetToolTip(this.btnClose, "Close this window without exporting any QSOs.");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            //
            // lblFileName
            //
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new Point(12, 185);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(55, 13);
            this.lblFileName.TabIndex = 8;
            this.lblFileName.Text = "File name:";
            //
            // btnHelp
            //
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Location = new Point(224, 236);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(50, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Display the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            //
            // errorProvider
            //
            this.errorProvider.ContainerControl = this;
            //
            // gbSelection
            //
            this.gbSelection.Controls.Add(this.rbSelectionSelectedQsos);
            this.gbSelection.Controls.Add(this.rbSelectionAllQsos);
            this.gbSelection.Location = new Point(12, 12);
            this.gbSelection.Name = "gbSelection";
            this.gbSelection.Size = new Size(176, 56);
            this.gbSelection.TabIndex = 4;
            this.gbSelection.TabStop = false;
            this.gbSelection.Text = "QSOs to include:";
            //
            // rbSelectionSelectedQsos
            //
            this.rbSelectionSelectedQsos.AutoSize = true;
            this.rbSelectionSelectedQsos.Location = new Point(6, 33);
            this.rbSelectionSelectedQsos.Name = "rbSelectionSelectedQsos";
            this.rbSelectionSelectedQsos.Size = new Size(120, 17);
            this.rbSelectionSelectedQsos.TabIndex = 1;
            this.rbSelectionSelectedQsos.Text = "Selected QSOs only";
            this.toolTip.SetToolTip(this.rbSelectionSelectedQsos, "Export only the QSOs that were selected in the QSO list");
            this.rbSelectionSelectedQsos.UseVisualStyleBackColor = true;
            //
            // rbSelectionAllQsos
            //
            this.rbSelectionAllQsos.AutoSize = true;
            this.rbSelectionAllQsos.Checked = true;
            this.rbSelectionAllQsos.Location = new Point(6, 16);
            this.rbSelectionAllQsos.Name = "rbSelectionAllQsos";
            this.rbSelectionAllQsos.Size = new Size(67, 17);
            this.rbSelectionAllQsos.TabIndex = 0;
            this.rbSelectionAllQsos.TabStop = true;
            this.rbSelectionAllQsos.Text = "All QSOs";
            this.toolTip.SetToolTip(this.rbSelectionAllQsos, "Export all QSOs in the logbook");
            this.rbSelectionAllQsos.UseVisualStyleBackColor = true;
            //
            // toolTip
            //
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            //
            // btnSaveAs
            //
            this.btnSaveAs.Location = new Point(81, 236);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new Size(66, 23);
            this.btnSaveAs.TabIndex = 1;
            this.btnSaveAs.Text = "Save As...";
            this.toolTip.SetToolTip(this.btnSaveAs, "Choose a file name, export the QSOs to the file and close this window.");
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new EventHandler(this.btnSaveAs_Click);
            //
            // txtFileName
            //
            this.txtFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFileName.BorderStyle = BorderStyle.None;
            this.txtFileName.Location = new Point(69, 185);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new Size(200, 13);
            this.txtFileName.TabIndex = 6;
            this.txtFileName.TabStop = false;
            this.txtFileName.Resize += new EventHandler(this.txtFileName_Resize);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 204);
            this.label1.Name = "label1";
            this.label1.Size = new Size(49, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "File type:";
            //
            // txtFileType
            //
            this.txtFileType.BorderStyle = BorderStyle.None;
            this.txtFileType.Location = new Point(69, 204);
            this.txtFileType.Name = "txtFileType";
            this.txtFileType.ReadOnly = true;
            this.txtFileType.Size = new Size(205, 13);
            this.txtFileType.TabIndex = 7;
            this.txtFileType.TabStop = false;
            //
            // ExportQsos2
            //
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(287, 288);
            this.Controls.Add(this.txtFileType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.gbSelection);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbAdifDialect);
            this.helpProvider.SetHelpKeyword(this, "loggingexportqsosdialog.htm");
            this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ExportQsos2";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export QSOs";
            this.Load += new EventHandler(this.ExportQsos2_Load);
            this.KeyDown += new KeyEventHandler(this.ExportQsos2_KeyDown);
            this.gbAdifDialect.ResumeLayout(false);
            this.gbAdifDialect.PerformLayout();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.gbSelection.ResumeLayout(false);
            this.gbSelection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
