/*
 * Shows a finished activity entry or callsign list in a read-only preview, and lets the user copy
 * it to the clipboard or save it to a file. The constructor stores the entry and its context. The
 * Load handler then uses entry.ActivityClass to choose the instruction labels, links, help topic
 * and QSO/score display, and calls LoadSettings, which fills saveFileDialog with a remembered or
 * generated file name, folder, filter and extension. Saving shows that dialog, records the chosen
 * path through SaveSettings, then writes the file with SaveEntryInFile. Keyboard shortcuts and
 * link labels call the same buttons, the mail and browser helpers in Utilities, and the help file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using QuavaVan.FistsActivities;

namespace QuavaVan
{
    public partial class FistsActivityCreateEntry : Form
    {
        /// <summary>
        /// The result set being submitted: its Text fills the preview and its ActivityClass picks
        /// every class-specific branch in Load, LoadSettings and SaveSettings.
        /// </summary>
        private readonly FistsActivityResultSet entry;
        /// <summary>
        /// For FistsActivity entries this is an email address placed into lblInstructionsEmail; for
        /// the two RSGB contest classes it is a web address placed into lblInstructionsWebPage.
        /// </summary>
        private readonly string url;
        /// <summary>
        /// May be null. When it is null in the FistsActivity case, Load hides the instructions and
        /// counts, and LoadSettings does not generate a file name from it.
        /// </summary>
        private readonly FistsActivity activity;
        /// <summary>
        /// Read only by LoadSettings for the RsgbVhfContest file name, which is built from its
        /// EntryFileName and StartDate.
        /// </summary>
        private readonly RsgbContest contest;
        /// <summary>
        /// Supplies the {month} and {year} values for a FistsActivity entry file name.
        /// </summary>
        private readonly DateTime date;
        /// <summary>
        /// Parameterless constructor used for designer setup; the public constructor chains to it
        /// so that the controls exist before any field is set.
        /// </summary>
        private FistsActivityCreateEntry()
        {
            InitializeComponent();
        }
        public FistsActivityCreateEntry(FistsActivityResultSet entry, string title, string url, FistsActivity activity, RsgbContest contest, DateTime date)
            : this()
        {
            // The caption is set here and later copied into lblInstructionsTitle by the Load
            // handler, so the title passed in appears in both places.
            Text = title;
            this.entry = entry;
            this.url = url;
            this.activity = activity;
            this.contest = contest;
            this.date = date;
            return;
        }
        /// <summary>
        /// Assigned in Load from FistsActivityCreateEntrySettings.Default. LoadSettings and
        /// SaveSettings read it, so both depend on Load having run first.
        /// </summary>
        private FistsActivityCreateEntrySettings settings;
        private void FistsActivityCreateEntry_Load(object sender, EventArgs e)
        {
            try
            {
                // HelpNamespace, the keyword set in each case below, and the Topic navigator set
                // in the designer together give the arguments that btnHelp_Click passes to
                // Help.ShowHelp.
                helpProvider.HelpNamespace = Utilities.HelpPath;
                txtEntry.Text = entry.Text;
                settings = FistsActivityCreateEntrySettings.Default;
                lblInstructionsTitle.Text = Text;
                switch (entry.ActivityClass)
                {
                    case ActivityClass.FistsActivity:
                        {
                            helpProvider.SetHelpKeyword(this, "fistsactivityentrydialog.htm");
                            // The position of "{" is taken before the replacement, so the link
                            // starts exactly where the address is inserted. For example, with "{"
                            // at index 98 and a 12-character address, the link covers characters
                            // 98 to 109.
                            int start = lblInstructionsEmail.Text.IndexOf("{");
                            lblInstructionsEmail.Text = lblInstructionsEmail.Text.Replace("{email}", url);
                            lblInstructionsEmail.LinkArea = new LinkArea(start, url.Length);
                            // Setting LinkArea leaves the label with a single link. Its LinkData
                            // is what lblInstructionsEmail_LinkClicked passes to
                            // Utilities.StartEmail, with the subject set as a mailto query.
                            lblInstructionsEmail.Links[0].LinkData = "mailto:" + url + "?subject=FISTS";
                            toolTip.SetToolTip(lblInstructionsEmail, toolTip.GetToolTip(lblInstructionsEmail).Replace("{email}", url));
                            lblInstructionsCreateEntry.Visible = true;
                            // Only the first space-separated word of the title is compared, so
                            // "Sprint" or "EUCW" followed by any further words picks the matching
                            // step text. Any other title keeps the step text from the resources.
                            if (activity != null && (activity.Title.Split(new char[] { ' ' })[0] == "Sprint"))
                            {
                                lblInstructionsCreateEntry.Text = 
                                    "[1]  Click the \"Save as File\" button and save your entry in a file\r\n\r\n" +
                                    "Please DON'T change the file to line up the columns - it's correct as it is!";
                            }
                            else if (activity != null && (activity.Title.Split(new char[] { ' ' })[0] == "EUCW"))
                            {
                                lblInstructionsCreateEntry.Text =
                                    "[1]  Click the \"Save as File\" button and save your entry in a file\r\n\r\n" +
                            "Open the file and replace the parts marked '???' with the required information.\r\n" +
                            "Please see the description of 'LOG HEADERS' at www.eucw.org/euqrs.html for details";
                            }
                            lblInstructionsCallsignChecklist.Visible = false;
                            lblInstructionsRsgbVhfContest.Visible = false;
                            lblInstructionsWebPage.Visible = false;
                            lblInstructionsEmail.Visible = true;
                            lblQsosNumber.Text = entry.Qsos.ToString();
                            // When the score is zero or negative, the score row is hidden and the
                            // rules link is moved up to the score label's Top, so no gap is left
                            // under the QSO count.
                            if (entry.Score > 0)
                            {
                                lblScoreNumber.Text = entry.Score.ToString();
                            }
                            else
                            {
                                lblScore.Visible = false;
                                lblScoreNumber.Visible = false;
                                lblActivityRules.Top = lblScore.Top;
                            }
                            // The rules link tooltip needs activity.WebUrl. Without an activity
                            // the else branch hides every instruction, count and the rules link,
                            // overriding the visibility settings made above, so only the preview
                            // and the buttons remain.
                            if (activity != null)
                            {
                                toolTip.SetToolTip(lblActivityRules, "Go to the Activity's rules at " + activity.WebUrl);
                            }
                            else
                            {
                                lblInstructionsCreateEntry.Visible = false;
                                lblInstructionsCallsignChecklist.Visible = false;
                                lblInstructionsRsgbVhfContest.Visible = false;
                                lblInstructionsWebPage.Visible = false;
                                lblInstructionsEmail.Visible = false;
                                lblQsos.Visible = false;
                                lblQsosNumber.Visible = false;
                                lblScore.Visible = false;
                                lblScoreNumber.Visible = false;
                                lblActivityRules.Visible = false;
                            }
                            break;
                        }
                    case ActivityClass.CallsignChecklist:
                        {
                            helpProvider.SetHelpKeyword(this, "callsignchecklistdialog.htm");
                            lblInstructionsCreateEntry.Visible = false;
                            lblInstructionsCallsignChecklist.Visible = true;
                            lblInstructionsRsgbVhfContest.Visible = false;
                            lblInstructionsWebPage.Visible = false;
                            lblInstructionsEmail.Visible = false;
                            // Changes the word "entry" to "list" in the two button tooltips, so
                            // they match a checklist rather than an entry.
                            toolTip.SetToolTip(btnCopyToClipboard, toolTip.GetToolTip(btnCopyToClipboard).Replace("entry", "list"));
                            toolTip.SetToolTip(btnSaveAsFile, toolTip.GetToolTip(btnSaveAsFile).Replace("entry", "list"));
                            lblQsos.Visible = false;
                            lblQsosNumber.Visible = false;
                            lblScore.Visible = false;
                            lblScoreNumber.Visible = false;
                            lblActivityRules.Visible = false;
                            break;
                        }
                    case ActivityClass.RsgbVhfContest:
                        {
                            helpProvider.SetHelpKeyword(this, "zqz.htm");
                            // Same link setup as the email case, but LinkData holds the plain web
                            // address, which lblInstructionsWebPage_LinkClicked opens in a
                            // browser.
                            int start = lblInstructionsWebPage.Text.IndexOf("{");
                            lblInstructionsWebPage.Text = lblInstructionsWebPage.Text.Replace("{url}", url);
                            lblInstructionsWebPage.LinkArea = new LinkArea(start, url.Length);
                            lblInstructionsWebPage.Links[0].LinkData = url;
                            toolTip.SetToolTip(lblInstructionsWebPage, toolTip.GetToolTip(lblInstructionsWebPage).Replace("{url}", url));
                            lblInstructionsCreateEntry.Visible = false;
                            lblInstructionsCallsignChecklist.Visible = false;
                            lblInstructionsRsgbVhfContest.Visible = true;
                            lblInstructionsWebPage.Visible = true;
                            lblInstructionsEmail.Visible = false;
                            lblActivityRules.Visible = false;
                            lblQsosNumber.Text = entry.Qsos.ToString();
                            if (entry.Score > 0)
                            {
                                lblScoreNumber.Text = entry.Score.ToString();
                            }
                            else
                            {
                                lblScore.Visible = false;
                                lblScoreNumber.Visible = false;
                                lblActivityRules.Top = lblScore.Top;
                            }
                            break;
                        }
                    // Uses the same layout as the VHF contest. The two classes differ only in the
                    // settings field and the generated file name used in LoadSettings.
                    case ActivityClass.RsgbHfContest:
                        {
                            helpProvider.SetHelpKeyword(this, "zqz.htm");
                            int start = lblInstructionsWebPage.Text.IndexOf("{");
                            lblInstructionsWebPage.Text = lblInstructionsWebPage.Text.Replace("{url}", url);
                            lblInstructionsWebPage.LinkArea = new LinkArea(start, url.Length);
                            lblInstructionsWebPage.Links[0].LinkData = url;
                            toolTip.SetToolTip(lblInstructionsWebPage, toolTip.GetToolTip(lblInstructionsWebPage).Replace("{url}", url));
                            lblInstructionsCreateEntry.Visible = false;
                            lblInstructionsCallsignChecklist.Visible = false;
                            lblInstructionsRsgbVhfContest.Visible = true;
                            lblInstructionsWebPage.Visible = true;
                            lblInstructionsEmail.Visible = false;
                            lblActivityRules.Visible = false;
                            lblQsosNumber.Text = entry.Qsos.ToString();
                            if (entry.Score > 0)
                            {
                                lblScoreNumber.Text = entry.Score.ToString();
                            }
                            else
                            {
                                lblScore.Visible = false;
                                lblScoreNumber.Visible = false;
                                lblActivityRules.Top = lblScore.Top;
                            }
                            break;
                        }
                }
                // Runs after the switch, once settings has been assigned, because LoadSettings
                // reads the remembered path from it.
                LoadSettings();
            }
            catch (Exception ex)
            {
                // Any failure while setting up the form is passed to Logger.Log2Box; the form
                // stays open with whatever state had been set before the error.
                Logger.Log2Box(ex);
            }
            return;
        }
        /// <summary>
        /// Fills saveFileDialog in three guarded steps. First it takes folder, name and extension
        /// from the remembered path for this class. Next it replaces the name with a generated one
        /// where one is defined, falling back to a default in the Personal folder when no name
        /// results. Finally it sets the filter, default extension and filter index.
        /// </summary>
        private void LoadSettings()
        {
            string folderName = string.Empty;
            string fileName = string.Empty;
            string fileType = string.Empty;
            try
            {
                string settingsFile = string.Empty;
                switch (entry.ActivityClass)
                {
                    case ActivityClass.FistsActivity:
                        settingsFile = settings.fistsActivityFile;
                        break;
                    case ActivityClass.CallsignChecklist:
                        settingsFile = settings.callsignChecklistFile;
                        break;
                    case ActivityClass.RsgbVhfContest:
                        settingsFile = settings.rsgbVhfContestFile;
                        break;
                    case ActivityClass.RsgbHfContest:
                        settingsFile = settings.rsgbHfContestFile;
                        break;
                    default:
                        System.Diagnostics.Debug.Assert(false, "loadSettings: entry.ActivityClass invalid");
                        break;
                }
                // The remembered path is used only if the file still exists. The extension is
                // reduced to lower case without the dot, so "C:\Logs\entry.EDI" gives folder
                // "C:\Logs" and type "edi".
                if (!string.IsNullOrEmpty(settingsFile) && File.Exists(settingsFile))
                {
                    folderName = Path.GetDirectoryName(settingsFile);
                    fileName = settingsFile;
                    fileType = Path.GetExtension(settingsFile).Replace(".", "").ToLowerInvariant();
                }
            }
            catch { }
            // Generated names replace any remembered name but carry no folder, so the remembered
            // folder (or an empty one) becomes the initial directory. {month} becomes the full
            // month name in the current culture and {year} the four-digit year.
            if (entry.ActivityClass == ActivityClass.FistsActivity && activity != null)
            {
                fileName = activity.EntryFileName.Replace("{month}", date.ToString("MMMM")).Replace("{year}", date.ToString("yyyy"));
            }
            else if (entry.ActivityClass == ActivityClass.RsgbVhfContest)
            {
                fileName = contest.EntryFileName.Replace("{month}", contest.StartDate.ToString("MMMM")).Replace("{year}", contest.StartDate.ToString("yyyy"));
            }
            else if (entry.ActivityClass == ActivityClass.RsgbHfContest)
            {
                // The HF contest name is built from the current UTC date, not from the date or
                // contest fields.
                DateTime adjusted = DateTime.UtcNow;
                fileName = "80m CC CW {month} {year}".Replace("{month}", adjusted.ToString("MMMM")).Replace("{year}", adjusted.ToString("yyyy"));
            }
            try
            {
                // An empty name is reached only when no usable remembered file exists and no name
                // was generated, for example for a callsign checklist or a FistsActivity with no
                // activity. The Personal folder and a fixed name for the class are then used.
                if (fileName == "")
                {
                    folderName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    switch (entry.ActivityClass)
                    {
                        case ActivityClass.FistsActivity:
                            fileName = folderName + "\\FISTS activity entry.txt";
                            fileType = "txt";
                            break;
                        case ActivityClass.CallsignChecklist:
                            fileName = folderName + "\\Callsign checklist.txt";
                            fileType = "txt";
                            break;
                        case ActivityClass.RsgbVhfContest:
                            fileName = folderName + "\\RSGB VHF contest entry.edi";
                            fileType = "edi";
                            break;
                        case ActivityClass.RsgbHfContest:
                            fileName = folderName + "\\RSGB HF contest entry.cab";
                            fileType = "cab";
                            break;
                        default:
                            System.Diagnostics.Debug.Assert(false, "loadSettings: entry.ActivityClass invalid");
                            break;
                    }
                }


            }
            catch { }
            try
            {
                saveFileDialog.Title = "Save FISTS Award Application";
                // For every known class this sets fileType, overriding any extension taken from
                // the remembered file, so that class always gets its own default extension.
                switch (entry.ActivityClass)
                {
                    case ActivityClass.FistsActivity:
                        saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                        fileType = "txt";
                        break;
                    case ActivityClass.CallsignChecklist:
                        saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                        fileType = "txt";
                        break;
                    case ActivityClass.RsgbVhfContest:
                        saveFileDialog.Filter = "IARU Region 1 VHF Contest files (*.edi)|*.edi|All files (*.*)|*.*";
                        fileType = "edi";
                        break;
                    case ActivityClass.RsgbHfContest:
                        saveFileDialog.Filter = "Cabrillo files (*.cab)|*.cab|All files (*.*)|*.*";
                        fileType = "cab";
                        break;
                    default:
                        System.Diagnostics.Debug.Assert(false, "loadSettings: entry.ActivityClass invalid");
                        break;
                }
                saveFileDialog.InitialDirectory = folderName;
                saveFileDialog.FileName = fileName;
                saveFileDialog.DefaultExt = fileType;
                // FilterIndex is 1-based. Index 1 selects the class's own file type and index 2
                // selects "All files", which is reached only if the switch above hit its default
                // branch with some other type left over.
                if (fileType == "txt" || fileType == "edi" || fileType == "cab")
                {
                    saveFileDialog.FilterIndex = 1;
                }
                else
                {
                    saveFileDialog.FilterIndex = 2;
                }
            }
            catch { }
            return;
        }
        /// <summary>
        /// Records the path chosen in the dialog under this class's settings field and then
        /// persists it. The two steps have separate try blocks, so a failed assignment still lets
        /// Save run; both failures are ignored without notice.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                switch (entry.ActivityClass)
                {
                    case ActivityClass.FistsActivity:
                        settings.fistsActivityFile = saveFileDialog.FileName;
                        break;
                    case ActivityClass.CallsignChecklist:
                        settings.callsignChecklistFile = saveFileDialog.FileName;
                        break;
                    case ActivityClass.RsgbVhfContest:
                        settings.rsgbVhfContestFile = saveFileDialog.FileName;
                        break;
                    case ActivityClass.RsgbHfContest:
                        settings.rsgbHfContestFile = saveFileDialog.FileName;
                        break;
                    default:
                        System.Diagnostics.Debug.Assert(false, "saveSettings: entry.ActivityClass invalid");
                        break;
                }
            }
            catch { }
            try
            {
                settings.Save();
            }
            catch { }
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
            return;
        }
        /// <summary>
        /// The path is saved to settings before the file is written, so it is remembered even if
        /// the write then fails; a write failure is logged and reported to the user in a message
        /// box.
        /// </summary>
        private void btnSaveAsFile_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = saveFileDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SaveSettings();
                    SaveEntryInFile(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("FistsActivityCreateEntry.btnSaveFile_Click", ex);
                MessageBox.Show("Unable to save entry\r\n\r\n" + ex.Message,
                    "Unable to save entry", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return;
        }
        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Copy acts on the selected text, so everything is selected first. The ReadOnly
                // box has HideSelection off, so the selection stays visible afterwards.
                txtEntry.SelectAll();
                txtEntry.Copy();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            return;
        }
        /// <summary>
        /// Removes any existing file at the dialog's path, then writes with append set to false.
        /// Write(object) writes the entry's ToString() result. The delete sits outside the try, so
        /// its exceptions go straight to the caller; write exceptions are logged and rethrown so
        /// btnSaveAsFile_Click can show them.
        /// </summary>
        private void SaveEntryInFile(string fileName)
        {
            StreamWriter file = null;
            File.Delete(saveFileDialog.FileName);
            try
            {
                file = new StreamWriter(fileName, false);
                file.Write(entry);
                file.Close();
            }
            catch (Exception ex)
            {
                Logger.Log("FistsActivityCreateEntry.saveEntryInFile", ex);
                throw;
            }
            finally
            {
                try
                {
                    // Closes again in case the write threw before the Close inside the try; any
                    // error from closing is ignored.
                    if (file != null) file.Close();
                }
                catch { }
            }
            return;
        }

        private void lblInstructionsEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The mailto link built in Load is passed with this form's window handle.
            Utilities.StartEmail(this.Handle, e.Link.LinkData.ToString());
        }
        private void lblInstructionsWebPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utilities.OpenBrowserWindow(e.Link.LinkData.ToString());
        }
        /// <summary>
        /// KeyPreview is on, so this form-level handler sees keys before the focused control.
        /// Ctrl+A selects the whole preview, while Ctrl+C and Ctrl+S go through PerformClick, so
        /// the shortcuts follow the same paths as the Copy and Save buttons.
        /// </summary>
        private void FistsActivityCreateEntry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    txtEntry.SelectAll();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                try
                {
                    btnCopyToClipboard.PerformClick();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                try
                {
                    btnSaveAsFile.PerformClick();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
            return;
        }

        /// <summary>
        /// Handles Ctrl+A and Ctrl+C when they reach the preview box itself. Ctrl+C copies all of
        /// the text through the Copy button rather than just the current selection.
        /// </summary>
        private void txtEntry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    ((TextBox)sender).SelectAll();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
            else if (e.Control && e.KeyCode == Keys.C)
            {
                try
                {
                    btnCopyToClipboard.PerformClick();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
            return;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the topic chosen in Load for this class within the help file at
                // Utilities.HelpPath.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            return;
        }

        private void lblActivityRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link is visible only in the FistsActivity case with a non-null activity, which
            // is the only case in which this handler can run.
            Utilities.OpenBrowserWindow(activity.WebUrl);
        }

    }
}
