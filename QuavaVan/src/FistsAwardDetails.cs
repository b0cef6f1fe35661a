/*
 * Shows the QSOs counted toward one award in a sortable list, with the QSO count, the percentage
 * complete, a link to the award rules and, while points are still short, a summary of what is
 * still needed. The constructor only stores the award, callsign and source details. Load then
 * builds the columns for the award's group, applies that group's saved layout, adds one item per
 * QSO and fills in the labels, in that order. Every column header carries its column id in Tag,
 * and the sort, copy and item-building code all depend on headers and subitems sharing one order.
 * Resize, move and column-width handlers record the layout only after Load completes, and closing
 * the window writes it back to the group's settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using FistsAwardsDetailsSettings = QuavaVan.FistsAwards.FistsAwardDetailsSettings;

namespace QuavaVan
{
    /// <summary>
    /// Lists the QSOs counted toward one award, shows progress and what is still needed, and
    /// remembers its layout per award group.
    /// </summary>
    public class FistsAwardDetails : Form
    {
        /// <summary>
        /// The award being shown. Load, the application check, the rules link and the summary
        /// caption all read it without null checks.
        /// </summary>
        private FistsAward award = null;
        /// <summary>
        /// Only handed on, unchanged, to the application form and the QSO details window.
        /// </summary>
        private Callsign callsign = null;
        /// <summary>
        /// Only handed on to the application form.
        /// </summary>
        private FISTSLogConv.SourceDetails sourceDetails = null;
        /// <summary>
        /// Filled by Load only while the award is short of points. That is also the only case in
        /// which the button that shows it is enabled.
        /// </summary>
        private string wantedSummary = String.Empty;

        /// <summary>
        /// Null until Load fetches it. loadLayout and saveLayout dereference it, so they must only
        /// run after that point, which the initialized check in FormClosed ensures.
        /// </summary>
        private FistsAwardsDetailsSettings settings = null;
        
        /// <summary>
        /// Gates the layout-tracking handlers and the save on close.
        /// </summary>
        private bool initialized = false;


        /// <summary>
        /// The sort that saveLayout stores. If the user never sorts and no saved sort exists, Date
        /// ascending is what gets saved.
        /// </summary>
        private bool lvwQsosLastSortColumnAscending = true;
        /// <summary>
        /// Held as the column id, not the position, so a saved sort still refers to the same kind
        /// of column in a group whose column set differs.
        /// </summary>
        private FistsAwardQsosListColumnId lvwQsosLastSortColumnId = FistsAwardQsosListColumnId.Date;
        /// <summary>
        /// Sort direction per column position, not per column id, with one slot more than the
        /// widest column set. The click handler flips the value before using it. So the first click
        /// on column 0 (Date, shown ascending by default) sorts it descending, and the first click
        /// on any other column sorts it ascending.
        /// </summary>
        private bool[] lvwQsosColumnAscending = new bool[] { true, false, false, false, false, false, false, false, false, false, false };

        /// <summary>
        /// Window bounds as last seen in the Normal state. They stay at zero until loadLayout sets
        /// them.
        /// </summary>
        private Size normalSize = new Size(0, 0);
        private Point normalLocation = new Point(0, 0);
        /// <summary>
        /// Null until loadLayout restores saved widths or a column is resized after Load.
        /// saveLayout stores whatever is here, null included.
        /// </summary>
        private int[] normalLvwQsosColumnWidths = null;
        private int[] initialLvwQsosColumnWidths = null;

        /// <summary>
        /// Owns the components created with it, the context menu and the tooltip, so Dispose
        /// releases them.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Controls below are created and wired in InitializeComponent.
        /// </summary>
        private Label lblNumberOfQsos;
        private Button btnClose;
        private ListView lvwQsos;
        /// <summary>
        /// These designer headers have no Tag and never survive Load, which clears them and adds
        /// tagged headers built by addQsoListColumn.
        /// </summary>
        private ColumnHeader colQsosDate;
        private ColumnHeader colQsosStartTime;
        private ColumnHeader colQsosEndTime;
        private ColumnHeader colQsosCallsign;
        private ColumnHeader colQsosBand;
        private ColumnHeader colQsosMemberNo;
        private ColumnHeader colQsosCcNo;
        private ColumnHeader colQsosState;
        private ColumnHeader colQsosPoints;
        private Button btnCreateApplication;
        private ColumnHeader colQsosAreaCode;
        private ToolTip toolTip;
        private HelpProvider helpProvider;
        private Button btnHelp;
        private Label lblPercentageComplete;
        private LinkLabel lblAwardRules;
        private Label lblNumberOfQsosNumber;
        private Label lblPercentageCompleteNumber;
        private ContextMenuStrip cmsList;
        private ToolStripMenuItem tsmiCreateApplication;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiSelectAll;
        private ToolStripMenuItem tsmiViewQsoDetails;
        private Button btnViewQsoDetails;
        private Button btnQsosNeeded;

        #region Constructors

        /// <summary>
        /// Only builds the controls. The public constructor chains here so the controls exist
        /// before its fields are set.
        /// </summary>
        private FistsAwardDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The award must not be null, because Load reads its title, group and QSO list without
        /// checks.
        /// </summary>
        public FistsAwardDetails(FistsAward award, Callsign callsign, FISTSLogConv.SourceDetails sourceDetails): this()
        {
            // Nothing is read from these until the Load event fires.
            this.award = award;
            this.callsign = callsign;
            this.sourceDetails = sourceDetails;
        }

        #endregion


        #region Event Handling Methods

        /// <summary>
        /// Close raises FormClosed, which is where the layout is saved. The button is also the
        /// form's CancelButton, so Escape takes the same path.
        /// </summary>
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

        /// <summary>
        /// Runs once when the form is first shown. Any exception is logged and shown, and the
        /// partly built window stays open with initialized still false.
        /// </summary>
        private void FistsAwardQsoList_Load(object sender, EventArgs e)
        {
            try
            {
                // With a null award this line throws, and the catch below reports it.
                this.Text = "FISTS Award QSO List : " + award.Title;

                // Set before anything else can open help, so the Help button and F1 use the
                // program's help file.
                helpProvider.HelpNamespace = Utilities.HelpPath;
                // Settings are looked up by group, so every award in the same group shares one
                // window layout, column widths and sort.
                settings = FistsAward.GetSettings(award.GroupId);
                // Ten is the largest column set defined below.
                List<FistsAwardQsosListColumnId> lvwQsosCurrentColumns = new List<FistsAwardQsosListColumnId>(10);

                // Clearing the designer's sample row and columns matters. Those designer columns
                // carry no Tag, and the sort and copy code cast every header's Tag to a column id.
                lvwQsos.Items.Clear();
                lvwQsos.Columns.Clear();

                #region Column Definition
                // Each case adds its headers in display order. That order is also the order of the
                // column list given to every item, so the position of a header must match the
                // position of its value.
                switch (award.GroupId)
                {
                    case FistsAwardGroup.GroupId.Century:
                    case FistsAwardGroup.GroupId.Platinum:
                    case FistsAwardGroup.GroupId.Millionaire:
                    case FistsAwardGroup.GroupId.Spectrum:
                    case FistsAwardGroup.GroupId.DownUnder:
                    case FistsAwardGroup.GroupId.DownUnderPrestige:
                    case FistsAwardGroup.GroupId.DownUnderGold:
                        // Widths are in pixels. This set matches the designer's columns, except
                        // that Start and End are 48 wide here rather than 46.
                        addQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 79, lvwQsosCurrentColumns);
                        addQsoListColumn("Start", FistsAwardQsosListColumnId.Start, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("End", FistsAwardQsosListColumnId.End, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Callsign", FistsAwardQsosListColumnId.Callsign, 99, lvwQsosCurrentColumns);
                        addQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 56, lvwQsosCurrentColumns);
                        addQsoListColumn("CC", FistsAwardQsosListColumnId.Cc, 42, lvwQsosCurrentColumns);
                        addQsoListColumn("State", FistsAwardQsosListColumnId.State, 80, lvwQsosCurrentColumns);
                        addQsoListColumn("Area Code", FistsAwardQsosListColumnId.AreaCode, 69, lvwQsosCurrentColumns);
                        addQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 55, lvwQsosCurrentColumns);

                        break;

                    case FistsAwardGroup.GroupId.RagChewers:
                    case FistsAwardGroup.GroupId.RagChewersBand:
                        addQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 79, lvwQsosCurrentColumns);
                        addQsoListColumn("Start", FistsAwardQsosListColumnId.Start, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("End", FistsAwardQsosListColumnId.End, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Callsign", FistsAwardQsosListColumnId.Callsign, 99, lvwQsosCurrentColumns);
                        addQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 56, lvwQsosCurrentColumns);
                        addQsoListColumn("CC", FistsAwardQsosListColumnId.Cc, 42, lvwQsosCurrentColumns);
                        addQsoListColumn("State", FistsAwardQsosListColumnId.State, 80, lvwQsosCurrentColumns);
                        // Duration takes the place of Area Code, since these awards count QSOs by
                        // length.
                        addQsoListColumn("Duration", FistsAwardQsosListColumnId.Duration, 69, lvwQsosCurrentColumns);
                        addQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 55, lvwQsosCurrentColumns);

                        break;

                    case FistsAwardGroup.GroupId.OneXQrp:
                    case FistsAwardGroup.GroupId.TwoXQrp:
                        addQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 79, lvwQsosCurrentColumns);
                        addQsoListColumn("Start", FistsAwardQsosListColumnId.Start, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("End", FistsAwardQsosListColumnId.End, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Callsign", FistsAwardQsosListColumnId.Callsign, 99, lvwQsosCurrentColumns);
                        addQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 56, lvwQsosCurrentColumns);
                        addQsoListColumn("CC", FistsAwardQsosListColumnId.Cc, 42, lvwQsosCurrentColumns);
                        // The two power columns take the place of State and Area Code for the
                        // power-limited awards.
                        addQsoListColumn("My Power", FistsAwardQsosListColumnId.TxPower, 69, lvwQsosCurrentColumns);
                        addQsoListColumn("Power Rcvd", FistsAwardQsosListColumnId.RxPower, 80, lvwQsosCurrentColumns);
                        addQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 55, lvwQsosCurrentColumns);

                        break;

                    case FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos:
                        // This set has nine columns, with no End or Points column, and adds
                        // frequency, reports, name and DXCC.
                        addQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 79, lvwQsosCurrentColumns);
                        addQsoListColumn("Start", FistsAwardQsosListColumnId.Start, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("Callsign", FistsAwardQsosListColumnId.Callsign, 99, lvwQsosCurrentColumns);
                        addQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 48, lvwQsosCurrentColumns);
                        addQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, lvwQsosCurrentColumns);
                        addQsoListColumn("RST Rcvd", FistsAwardQsosListColumnId.RstRcvd, 70, lvwQsosCurrentColumns);
                        addQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 90, lvwQsosCurrentColumns);
                        addQsoListColumn("My Power", FistsAwardQsosListColumnId.TxPower, 69, lvwQsosCurrentColumns);
                        addQsoListColumn("DXCC", FistsAwardQsosListColumnId.Dxcc, 50, lvwQsosCurrentColumns);

                        break;

                    default:
                        // An unknown group leaves the list with no columns, and its items are
                        // built with an empty column list.
                        Logger.Log2("Unexpected Award GroupId: " + award.GroupId.ToString());
                        break;
                }
                #endregion

                #region Initialise Variables & Load Layout

                // Records the widths defined for this group before loadLayout replaces them with
                // saved ones.
                initialLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];

                // Copies the widths by position into a new array, one entry per column just added.
                for (int i = 0; i < lvwQsos.Columns.Count; i++)
                {
                    initialLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                }

                // Must run after the columns exist, so saved widths can be applied by position. It
                // must also run before the items are added, so a restored sorter orders them as
                // they arrive.
                loadLayout();

                #endregion


                #region Display the QSOs
                // Each item receives the column list so it builds its subitems in header order. An
                // empty QSO list leaves the list empty and the count label at 0.
                foreach (FistsAwardQso fistsAwardQso in award.QsoList)
                {
                    lvwQsos.Items.Add(new FistsAwardQsosListViewItem(fistsAwardQso, lvwQsosCurrentColumns));
                }

                // Puts keyboard focus in the list, so Ctrl+A, Ctrl+C and the arrow keys act on it
                // from the start.
                lvwQsos.Focus();
                #endregion


                #region Work out what callsign/m had to be next and let the user see the summary

                // The summary is built, and its button enabled, only while points are still short.
                // Otherwise the button keeps the disabled state set in the designer. This also
                // keeps the remaining count below positive.
                if (award.PointsAchieved < award.PointsRequired)
                {
                    // Local copies, so falling back to the group's dates does not change the award
                    // object.
                    DateTime awardValidFrom = award.ValidFrom;
                    DateTime awardValidTo = award.ValidTo;

                    // MinValue means the award sets no date of its own, so the group's date is
                    // used.
                    if (awardValidFrom == DateTime.MinValue)
                    {
                        awardValidFrom = award.Group.ValidFrom;
                    }

                    if (awardValidTo == DateTime.MinValue)
                    {
                        awardValidTo = award.Group.ValidTo;
                    }

                    #region Level Specific Information
                    switch (award.GroupId)
                    {
                        // In each case {0} is the points still missing and {1} is the start date
                        // in the current culture's long date format. The remaining count is
                        // positive, because this block runs only while achieved is below required.
                        case FistsAwardGroup.GroupId.Century:

                            // {0} is the points still missing. For example, 100 required with 63
                            // achieved gives 37.
                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for a FISTS member in the same DXCC country" +
                                                "\r\n  2 points for a FISTS member in a different DXCC country" +
                                                "\r\n  3 points for a FISTS-affiliated club callsign" +
                                                "\r\n  5 points for a FISTS national club Callsign" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        // Here {0} counts unique CC numbers still needed. For example, 50 required
                        // with 12 achieved asks for 38 more.
                        case FistsAwardGroup.GroupId.Platinum:

                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for each unique FISTS CC number received" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        // Both rag-chew groups share one text. Only the group's required total
                        // changes the number shown.
                        case FistsAwardGroup.GroupId.RagChewers:
                        case FistsAwardGroup.GroupId.RagChewersBand:

                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for each QSO with a FISTS member 30 minutes or longer" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        // Same points table as Century, with a 5 Watt limit on your own transmit
                        // power only.
                        case FistsAwardGroup.GroupId.OneXQrp:

                            wantedSummary = String.Format("- {0} points with your transmit power no more than 5 Watts:\r\n\r\n  1 point for a FISTS member in the same DXCC country" +
                                                "\r\n  2 points for a FISTS member in a different DXCC country" +
                                                "\r\n  3 points for a FISTS-affiliated club callsign" +
                                                "\r\n  5 points for a FISTS national club Callsign" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        // Same table again, but the 5 Watt limit covers both stations.
                        case FistsAwardGroup.GroupId.TwoXQrp:

                            wantedSummary = String.Format("- {0} points with both stations transmit power no more than 5 Watts:\r\n\r\n  1 point for a FISTS member in the same DXCC country" +
                                                "\r\n  2 points for a FISTS member in a different DXCC country" +
                                                "\r\n  3 points for a FISTS-affiliated club callsign" +
                                                "\r\n  5 points for a FISTS national club Callsign" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        case FistsAwardGroup.GroupId.Millionaire:

                            // Here {0} is the remaining sum of member numbers. For example,
                            // 1,000,000 required with 250,000 achieved shows 750000, because the
                            // plain ToString adds no group separators.
                            wantedSummary = String.Format("- {0} points from adding up FISTS member numbers" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        case FistsAwardGroup.GroupId.Spectrum:

                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for a member" +
                                                "\r\n  1 point for a FISTS-affiliated club callsign" +
                                                "\r\n  1 point for a FISTS national club Callsign" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                        // DownUnder and its Prestige level share the text that counts only members
                        // of FISTS Down Under.
                        case FistsAwardGroup.GroupId.DownUnder:
                        case FistsAwardGroup.GroupId.DownUnderPrestige:

                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for each QSO with a member of FISTS Down Under" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;

                         // The Gold level counts QSOs with any FISTS member, not only Down Under
                         // members.
                         case FistsAwardGroup.GroupId.DownUnderGold:

                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for each QSO with a member of FISTS" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString());

                            break;
                            
                        case FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos:

                            // {2} is the full requirement, used here as the number of consecutive
                            // days. With 5 required and 2 achieved, the text reads 3 points on 5
                            // consecutive days.
                            wantedSummary = String.Format("- {0} points with:\r\n\r\n  1 point for one QSO per day on {2} consecutive days with your output power set to 5 Watts or less" +
                                                "\r\n  QSOs on or after {1}", (award.PointsRequired - award.PointsAchieved).ToString(),
                                                awardValidFrom.ToLongDateString(), award.PointsRequired.ToString());

                            break;
                            
                        // An unknown group is logged, and wantedSummary keeps its empty value
                        // until the heading is added.
                        default:
                            Logger.Log2("Unexpected Award GroupId: " + award.GroupId.ToString());
                            break;
                    }
                    #endregion


                    // Prefixed after the switch, so an unexpected group still gets the heading
                    // with an empty list of needs.
                    wantedSummary = "What you need to complete the " + award.Title + " is:\r\n\r\n" + wantedSummary;

                    // This is the only place the button is enabled. For an award that is already
                    // complete, it stays disabled for the life of the window.
                    btnQsosNeeded.Enabled = true;
                }
                #endregion


                // Counts every listed QSO. This can differ from points, because a QSO can be worth
                // more than one point.
                lblNumberOfQsosNumber.Text = award.QsoList.Count.ToString();
                // The cast truncates, so 99.9 shows as 99% and 100% appears only at full progress.
                lblPercentageCompleteNumber.Text = ((int)award.Progress).ToString() + "%";

                // The tooltip shows the same URL that the link opens.
                toolTip.SetToolTip(lblAwardRules, "Go to the Award's rules at " + award.Group.WebUrl);

                // This first call sets the create-application button from the award, since the
                // designer leaves it disabled.
                enableControls(true);

                // Set only at the very end of a successful load. The resize, move and column-width
                // handlers ignore events until then, so widths and bounds applied by loadLayout
                // are not re-recorded. If loading throws, this stays false and closing the window
                // saves no layout.
                initialized = true;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// e.Column is a position, which indexes both the header collection and the direction
        /// array. With at most ten columns it never exceeds the array's eleven slots.
        /// </summary>
        void lvwQsos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                ColumnHeader columnHeader = lvwQsos.Columns[e.Column];
                // The cast relies on every header having a column id in Tag, which holds once Load
                // has replaced the designer headers.
                FistsAwardQsosListColumnId columnId = (FistsAwardQsosListColumnId)columnHeader.Tag;

                // The toggled direction is also what saveLayout will store for this column via the
                // fields below.
                lvwQsosColumnAscending[e.Column] = !lvwQsosColumnAscending[e.Column];



                // Assigning a new sorter re-sorts the list at once.
                lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(columnId, lvwQsosColumnAscending[e.Column]);


                // Recorded so the next close saves this sort for every award in the group.
                lvwQsosLastSortColumnAscending = lvwQsosColumnAscending[e.Column];
                lvwQsosLastSortColumnId = columnId;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The button is enabled only for an achieved award or under the program-wide override. The
        /// closing date is checked here, at click time.
        /// </summary>
        private void btnCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
                // Controls are disabled during the modal application dialog. The finally block
                // re-enables them and restores the cursor even if the dialog throws.
                enableControls(false);
                // The wait cursor covers the time to build and show the application form.
                this.Cursor = Cursors.WaitCursor;

                #region Check if still taking Applications
                // Compared by date in UTC and inclusive, so applications are still accepted on the
                // last submission day itself.
                if (DateTime.UtcNow.Date <= award.Group.LastSubmission)
                {
                    // OK to Proceed
                    using (FistsAwardCreateApplication awardApplicationForm = new FistsAwardCreateApplication(award, callsign, sourceDetails))
                    {
                        // The form is modal, so this window waits until it closes. The using block
                        // then disposes it.
                        awardApplicationForm.ShowDialog();
                    }
                }
                else
                {
                    // The yyyy/MM/dd pattern also takes the culture's date separator.
                    MessageBox.Show(String.Format("Applications for {0} Awards ceased being accepted after {1}", award.Group.Title,
                    award.Group.LastSubmission.ToString("yyyy/MM/dd")), "Award no longer available");
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                enableControls(true);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets the state of the list and the two selection-based buttons in one place. It runs
        /// after Load, on every selection change, and around the dialogs.
        /// </summary>
        private void enableControls(bool enable)
        {
            if (enable)
            {
                // The QSOs Needed button is not touched here, so its state from Load stays in
                // place.
                lvwQsos.Enabled = true;

                // Applying needs an achieved award, unless the program-wide override keeps the
                // button enabled. A null award never enables it.
                btnCreateApplication.Enabled = (award != null &&
                    (award.Achieved || Utilities.AlwaysEnableFistsAwardCreateApplicationButtons));

                // Details can be shown for exactly one selected QSO only.
                btnViewQsoDetails.Enabled = (lvwQsos.SelectedItems.Count == 1);
            }
            else
            {
                // Disabling the list also stops selection changes from re-enabling buttons while a
                // dialog is being opened.
                lvwQsos.Enabled = false;
                btnCreateApplication.Enabled = false;
                btnViewQsoDetails.Enabled = false;
            }
        }


        /// <summary>
        /// Opens the same topic as F1. The keyword and topic navigator are set on the form in
        /// InitializeComponent.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // HelpNamespace was set in Load, so this uses the program's help file path.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The LinkArea set in InitializeComponent makes only the word "Rules" clickable.
        /// </summary>
        private void lblAwardRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // There is no local catch here, so a failure to open the browser is not logged by this
            // handler.
            Utilities.OpenBrowserWindow(award.Group.WebUrl);
        }


        /// <summary>
        /// KeyPreview is on, so these keys reach the form even while the list or a button has
        /// focus.
        /// </summary>
        private void FistsAwardDetails_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only A and C are handled with Control. Other Control combinations fall through
                // unhandled.
                if (e.Control)
                {
                    if (e.KeyCode == Keys.A)
                    {
                        selectAllLvwQsos();
                        // Focus returns to the list so the shortcut's result stays visible.
                        lvwQsos.Focus();
                    }
                    else if (e.KeyCode == Keys.C)
                    {
                        copyLvwQsosToClipboard();
                        lvwQsos.Focus();
                    }
                }
                else
                {
                    // F4 goes through the button so it follows the same single-selection rule.
                    if (e.KeyCode == Keys.F4)
                    {
                        // Checking Enabled applies the single-selection rule without repeating it
                        // here.
                        if (btnViewQsoDetails.Enabled)
                        {
                            btnViewQsoDetails.PerformClick();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The menu items are not touched by enableControls, so their state is recomputed each time
        /// the menu opens.
        /// </summary>
        private void cmsList_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Follows the button, so the menu item obeys the same achieved, override and
                // null-award rules.
                tsmiCreateApplication.Enabled = btnCreateApplication.Enabled;
                tsmiViewQsoDetails.Enabled = (lvwQsos.SelectedItems.Count == 1);
                // Copy needs at least one selected row. Select All stays enabled even on an empty
                // list.
                tsmiCopy.Enabled = (lvwQsos.SelectedItems.Count > 0);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Goes through the button so that the closing date check and the control disabling run
        /// exactly as for a click.
        /// </summary>
        private void tsmiCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
                // Guarded so the menu cannot start an application the button would not allow.
                if (btnCreateApplication.Enabled)
                {
                    btnCreateApplication.PerformClick();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Errors from building or setting the clipboard text come back to this catch and are
        /// logged.
        /// </summary>
        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            try
            {
                copyLvwQsosToClipboard();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Selecting triggers SelectedIndexChanged, which updates the button states.
        /// </summary>
        private void tsmiSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                selectAllLvwQsos();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Used by both the menu item and Ctrl+A. On an empty list it does nothing between
        /// BeginUpdate and EndUpdate.
        /// </summary>
        private void selectAllLvwQsos()
        {
            // BeginUpdate avoids a repaint per item. SelectedIndexChanged still fires for each
            // newly selected item and re-runs enableControls.
            lvwQsos.BeginUpdate();

            foreach (ListViewItem lvi in lvwQsos.Items)
            {
                // Skipping items that are already selected avoids extra selection events for them.
                if (!lvi.Selected)
                {
                    lvi.Selected = true;
                }
            }

            // Must pair with BeginUpdate, or the list would stop repainting.
            lvwQsos.EndUpdate();
        }


        /// <summary>
        /// Builds tab-separated text: a header row of column titles, then one CRLF-ended row per
        /// selected item. Each cell keeps its column's position, so the text pastes into a
        /// spreadsheet with the columns lined up.
        /// </summary>
        private void copyLvwQsosToClipboard()
        {
            try
            {
                // The finally block restores the cursor even if the clipboard call throws.
                this.Cursor = Cursors.WaitCursor;

                // Capacity is a guess of 256 characters per selected row.
                System.Text.StringBuilder sb = new System.Text.StringBuilder(lvwQsos.SelectedItems.Count * 256);

                // Read once, so every row uses the same UTC or local choice.
                bool displayUtc = Utilities.DisplayUtc;

                // The same flag is reused for each row and reset before it, so no row starts with
                // a tab.
                bool firstCol = true;

                // Column ids are kept in collection order, which is the order of each item's
                // subitems.
                FistsAwardQsosListColumnId[] clipboardColumnIds = new FistsAwardQsosListColumnId[lvwQsos.Columns.Count];

                // The position in the header collection, which also serves as the index into
                // clipboardColumnIds.
                int clipboardColumnIdsIndex = 0;

                foreach (ColumnHeader header in lvwQsos.Columns)
                {
                    if (!firstCol)
                    {
                        sb.Append('\t');
                    }
                    else
                    {
                        firstCol = false;
                    }

                    sb.Append(header.Text);
                    // Caches the id for each position, so the row loop does not re-read Tag for
                    // every cell.
                    clipboardColumnIds[clipboardColumnIdsIndex++] = (FistsAwardQsosListColumnId)header.Tag;
                }

                // Ends the header row with CRLF, matching the data rows below.
                sb.Append("\r\n");

                // Walks every item in its current sorted order and keeps the selected ones. The
                // copied rows follow the on-screen order, not the order of selection.
                foreach (FistsAwardQsosListViewItem lvi in lvwQsos.Items)
                {
                    if (lvi.Selected)
                    {
                        // Both are reset for each row, so the first subitem maps to column 0.
                        clipboardColumnIdsIndex = 0;
                        firstCol = true;

                        // Column by Column
                        foreach (ListViewItem.ListViewSubItem subItem in lvi.SubItems)
                        {
                            // The tab goes before every cell but the first, so no row ends with a
                            // trailing tab.
                            if (!firstCol)
                            {
                                sb.Append('\t');
                            }
                            else
                            {
                                firstCol = false;
                            }

                            // Get the text into an appropriate independent format
                            string columnText = lvwQsos.Columns[clipboardColumnIdsIndex].Text;
                            // Always assigned by the switch below, since the default branch covers
                            // every other column.
                            string cellText;

                            // Looks up the column by the subitem's position. This works because
                            // items build one subitem per column, in column order.
                            switch (clipboardColumnIds[clipboardColumnIdsIndex])
                            {
                                // Date and times are rebuilt from the QSO rather than the cell
                                // text, so they use a fixed pattern. The '/' and ':' in a .NET
                                // custom format still become the current culture's separators.
                                case FistsAwardQsosListColumnId.Date:
                                    // StartTime is treated as UTC and converted only when local
                                    // display is chosen. For example, 23:10 UTC viewed at UTC+10
                                    // becomes 09:10 on the next day, so the copied date can differ
                                    // from the UTC date.
                                    cellText = displayUtc ? lvi.Qso.StartTime.ToString("yyyy/MM/dd") : lvi.Qso.StartTime.ToLocalTime().ToString("yyyy/MM/dd");
                                    break;

                                case FistsAwardQsosListColumnId.Start:
                                    cellText = displayUtc ? lvi.Qso.StartTime.ToString("HH:mm:ss") : lvi.Qso.StartTime.ToLocalTime().ToString("HH:mm:ss");
                                    break;

                                case FistsAwardQsosListColumnId.End:
                                    // The end time goes through the same UTC or local choice, so
                                    // Start and End stay consistent.
                                    cellText = displayUtc ? lvi.Qso.EndTime.ToString("HH:mm:ss") : lvi.Qso.EndTime.ToLocalTime().ToString("HH:mm:ss");
                                    break;

                                default:
                                    // All other columns copy the text shown in the cell.
                                    cellText = subItem.Text;
                                    break;
                            }

                            // Remove tabs and line breaks that can be introduced
                            sb.Append(cellText.Replace("\t", "").Replace("\r", "").Replace("\n", ""));

                            // Moves to the next column position for the next subitem.
                            clipboardColumnIdsIndex++;
                        }
                        // Ends each selected row with CRLF, including the last one.
                        sb.Append("\r\n");
                    }

                }


                // Empties the clipboard before the new text is placed on it.
                Clipboard.Clear();
                // Passing true keeps the text on the clipboard after the application exits. The 2
                // and 100 retry twice, 100 ms apart, if another process holds the clipboard. This
                // method has no catch, so a final failure reaches the caller's handler.
                Clipboard.SetDataObject(sb.ToString(), true, 2, 100);
            }
            finally
            {
                // Runs even when the clipboard call fails, so the wait cursor never stays on.
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Writes the layout to the group's settings, which every award in that group shares. Only
        /// FormClosed calls it, and only after a completed Load.
        /// </summary>
        private void saveLayout()
        {
            // The normal bounds, not the current ones, are stored. Closing while maximized saves
            // the restored size and location plus the maximized state.
            settings.FistsAwardsDetailsSize = normalSize;
            settings.FistsAwardsDetailsLocation = normalLocation;
            // A minimized state is saved as it is. loadLayout refuses to reapply it.
            settings.FistsAwardDetailsWindowState = this.WindowState;

            // May be null when no layout was saved and no column was resized. loadLayout treats
            // null as keep the default widths.
            settings.LvwQsosColumnWidths = normalLvwQsosColumnWidths;
            // The column id is stored as an int, and loadLayout casts it back to the enum.
            settings.LvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
            settings.LvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;

            // Persists the settings. Until this call, the assignments above exist only in memory.
            settings.Save();
        }


        /// <summary>
        /// Restores size, location, column widths, sort and window state for the award's group.
        /// Load calls it after the columns exist and before the items are added.
        /// </summary>
        private void loadLayout()
        {
            // Read up front. The -1 by -1 size check decides whether anything else is applied.
            Size formSize = settings.FistsAwardsDetailsSize;
            Point formLocation = settings.FistsAwardsDetailsLocation;
            FormWindowState formWindowState = settings.FistsAwardDetailsWindowState;


            // A size of -1 by -1 marks a group with no saved layout. The designer size and
            // position are then kept as the normal bounds, and saved widths, sort and window state
            // are not applied.
            if ((formSize.Height == -1) && (formSize.Width == -1))
            {
                normalSize = Size;
                normalLocation = Location;
            }
            else
            {
                // Setting bounds here, before the form is shown, fires LocationChanged. The
                // initialized flag is still false, so the handler ignores it.
                this.Size = formSize;
                this.Location = formLocation;

                if (settings.LvwQsosColumnWidths != null)
                {
                    lvwQsos.BeginUpdate();

                    // Saved widths are stored by position and bounded by both lengths, so a saved
                    // array that differs in length from the current column set neither overruns
                    // nor fails.
                    for (int index = 0; index < settings.LvwQsosColumnWidths.Length && index < lvwQsos.Columns.Count; index++)
                    {
                        // Each saved width replaces the group default at the same position.
                        lvwQsos.Columns[index].Width = settings.LvwQsosColumnWidths[index];
                    }

                    lvwQsos.EndUpdate();
                }

                // A failure while rebuilding the saved sort is only logged. The list is then left
                // unsorted, and the rest of the layout still applies.
                try
                {
                    // A negative stored id means no sort column was saved.
                    if (settings.LvwQsosSortColumnId >= 0)
                    {
                        lvwQsosLastSortColumnAscending = settings.LvwQsosSortColumnAscending;
                        lvwQsosLastSortColumnId = (FistsAwardQsosListColumnId)settings.LvwQsosSortColumnId;
                        // The stored int is cast back to a column id without a range check. A
                        // failure in this block is caught just below.
                        lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(lvwQsosLastSortColumnId, lvwQsosLastSortColumnAscending);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }

                // Normal bounds are taken after the saved size and location are applied but before
                // the window state changes. A window reopened maximized therefore still remembers
                // its restored bounds.
                normalSize = Size;
                normalLocation = Location;

                // Captures the widths actually applied, so saving without further resizes keeps
                // them.
                normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];

                for (int i = 0; i < lvwQsos.Columns.Count; i++)
                {
                    normalLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                }

                // A saved minimized state is never reapplied, so the window never opens minimized.
                if (formWindowState != FormWindowState.Minimized)
                {
                    // Maximized is restored as it was. This runs after the normal bounds were
                    // recorded above.
                    this.WindowState = formWindowState;
                }
            }
        }


        /// <summary>
        /// Bounds are tracked only in the Normal state, so maximized or minimized bounds never
        /// replace the remembered normal ones.
        /// </summary>
        private void FistsAwardDetails_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                // Ignores resizes before Load finishes, such as those caused by loadLayout.
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        normalSize = Size;
                        normalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Covers moves that do not end in ResizeEnd, such as moves made in code. The Normal-state
        /// rule is the same as above.
        /// </summary>
        private void FistsAwardDetails_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                // Same initialized gate, so the location applied by loadLayout is not recorded
                // twice.
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        normalSize = Size;
                        normalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Also fires while Load adds columns and restores widths. The initialized check makes
        /// those calls no-ops.
        /// </summary>
        private void lvwQsos_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                if (initialized)
                {
                    // Widths are captured when maximized too, since a column resized there is a
                    // deliberate change. Minimized is skipped.
                    if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
                    {
                        // A fresh array is built on each change, one entry per column, so its
                        // length always equals the current column count.
                        normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];

                        for (int index = 0; index < lvwQsos.Columns.Count; index++)
                        {
                            normalLvwQsosColumnWidths[index] = lvwQsos.Columns[index].Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Runs however the window closes: the Close button, Escape or the title bar.
        /// </summary>
        private void FistsAwardDetails_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Saving is skipped for a window whose load did not complete.
                if (initialized)
                {
                    // Any failure while saving is logged without a message box, so closing still
                    // completes.
                    saveLayout();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Double-clicking with several rows selected does nothing, because displayQsoDetails
        /// requires exactly one.
        /// </summary>
        private void lvwQsos_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                displayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                displayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Opens a details window for the single selected QSO. It has no catch of its own, so
        /// errors reach the calling handler, which logs and shows them.
        /// </summary>
        private void displayQsoDetails()
        {
            if (lvwQsos.SelectedItems.Count == 1)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    enableControls(false);

                    // Safe only because Load clears the designer sample row, leaving only
                    // FistsAwardQsosListViewItem entries.
                    FistsAwardQsosListViewItem fistsAwardQsosLvi = (FistsAwardQsosListViewItem)lvwQsos.SelectedItems[0];

                    // Each call creates a new window, so showing details for the same QSO twice
                    // opens two windows.
                    FistsAwardQsoDetails fistsAwardQsoDetailsDialog = new FistsAwardQsoDetails(callsign, award, fistsAwardQsosLvi.Qso);
                    // Opened modeless, so the finally block re-enables controls immediately and
                    // several detail windows can be open at once.
                    fistsAwardQsoDetailsDialog.Show();
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                    enableControls(true);
                }
            }
        }

        /// <summary>
        /// Shares displayQsoDetails with double-click, the menu item and F4.
        /// </summary>
        private void btnViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                displayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Recomputes the button states after each selection change, including changes made by
        /// Select All.
        /// </summary>
        private void lvwQsos_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                enableControls(true);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }
        #endregion


        /// <summary>
        /// The Tag holds the column id read back by sorting and copying. The items list grows in
        /// step with the columns, so list items can build their subitems in the same order. Numeric
        /// columns are right-aligned, and an unlisted id only asserts in debug builds.
        /// </summary>
        private void addQsoListColumn(string text, FistsAwardQsosListColumnId item, int width, List<FistsAwardQsosListColumnId> items)
        {
            // A new header each time. The designer's headers are never reused.
            ColumnHeader qho = new ColumnHeader();

            qho.Text = text;
            qho.Tag = item;
            qho.Width = width;

            // Only alignment depends on the id. Text columns keep the default left alignment.
            switch (item)
            {
                case FistsAwardQsosListColumnId.Date:
                case FistsAwardQsosListColumnId.Start:
                case FistsAwardQsosListColumnId.End:
                case FistsAwardQsosListColumnId.Callsign:
                case FistsAwardQsosListColumnId.State:
                case FistsAwardQsosListColumnId.AreaCode:
                case FistsAwardQsosListColumnId.RstSent:
                case FistsAwardQsosListColumnId.RstRcvd:
                case FistsAwardQsosListColumnId.Gridsquare:
                case FistsAwardQsosListColumnId.Name:
                case FistsAwardQsosListColumnId.Qth:
                case FistsAwardQsosListColumnId.Prefix:
                case FistsAwardQsosListColumnId.AlphaNumeric:
                case FistsAwardQsosListColumnId.Mode:
                case FistsAwardQsosListColumnId.Duration:
                case FistsAwardQsosListColumnId.Explain:
                    break;

                case FistsAwardQsosListColumnId.Band:
                case FistsAwardQsosListColumnId.Member:
                case FistsAwardQsosListColumnId.Cc:
                case FistsAwardQsosListColumnId.Points:
                case FistsAwardQsosListColumnId.TxPower:
                case FistsAwardQsosListColumnId.RxPower:
                case FistsAwardQsosListColumnId.Freq:
                case FistsAwardQsosListColumnId.Age:
                case FistsAwardQsosListColumnId.Dxcc:
                    // Numbers and band values line up on the right, so their digits align.
                    qho.TextAlign = HorizontalAlignment.Right;
                    break;

                default:
                    // In release builds an unlisted id is still added, left-aligned.
                    Debug.Assert(false);
                    break;
            }

            // Appends, so the call order in Load sets the display position.
            lvwQsos.Columns.Add(qho);

            // Keeps the id list in step with the headers, so each header's position matches an
            // entry here.
            items.Add(item);
        }

        /// <summary>
        /// Enabled only when Load built the summary, so the text is never empty here.
        /// </summary>
        private void btnQsosNeeded_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBox.Show(wantedSummary, "QSOs needed to complete the " + award.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Releases the container's components, then lets the base Form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the controls and wires every event handler, including Load,
        /// FormClosed, ResizeEnd, LocationChanged and KeyDown. The sample row and ten untagged
        /// columns exist only for the layout view and are replaced in Load. It also turns on
        /// KeyPreview, sets the Close button as CancelButton and disables three buttons until code
        /// enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ListViewItem sampleItem = new ListViewItem(new string[] { "10/08/2010", "23:10", "23:15", "KL9/M0EXA/MM", "70cm", "12345", "2064", "Missisippi", "01625", "14658" }, -1);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FistsAwardDetails));
            this.lblNumberOfQsos = new Label();
            this.btnClose = new Button();
            this.lvwQsos = new ListView();
            this.colQsosDate = new ColumnHeader();
            this.colQsosStartTime = new ColumnHeader();
            this.colQsosEndTime = new ColumnHeader();
            this.colQsosCallsign = new ColumnHeader();
            this.colQsosBand = new ColumnHeader();
            this.colQsosMemberNo = new ColumnHeader();
            this.colQsosCcNo = new ColumnHeader();
            this.colQsosState = new ColumnHeader();
            this.colQsosAreaCode = new ColumnHeader();
            this.colQsosPoints = new ColumnHeader();
            this.cmsList = new ContextMenuStrip(this.components);
            this.tsmiCreateApplication = new ToolStripMenuItem();
            this.tsmiViewQsoDetails = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.tsmiCopy = new ToolStripMenuItem();
            this.tsmiSelectAll = new ToolStripMenuItem();
            this.btnCreateApplication = new Button();
            this.toolTip = new ToolTip(this.components);
            this.btnHelp = new Button();
            this.btnViewQsoDetails = new Button();
            this.btnQsosNeeded = new Button();
            this.helpProvider = new HelpProvider();
            this.lblPercentageComplete = new Label();
            this.lblAwardRules = new LinkLabel();
            this.lblNumberOfQsosNumber = new Label();
            this.lblPercentageCompleteNumber = new Label();
            this.cmsList.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNumberOfQsos
            // 
            this.lblNumberOfQsos.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblNumberOfQsos.AutoSize = true;
            this.lblNumberOfQsos.Location = new Point(12, 418);
            this.lblNumberOfQsos.Name = "lblNumberOfQsos";
            this.lblNumberOfQsos.Size = new Size(90, 13);
            this.lblNumberOfQsos.TabIndex = 1;
            this.lblNumberOfQsos.Text = "Number of QSOs:";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(508, 436);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(58, 24);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.toolTip.SetToolTip(this.btnClose, "Close this window.");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lvwQsos
            // 
            this.lvwQsos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwQsos.Columns.AddRange(new ColumnHeader[] {
                this.colQsosDate,
                this.colQsosStartTime,
                this.colQsosEndTime,
                this.colQsosCallsign,
                this.colQsosBand,
                this.colQsosMemberNo,
                this.colQsosCcNo,
                this.colQsosState,
                this.colQsosAreaCode,
                this.colQsosPoints});
            this.lvwQsos.ContextMenuStrip = this.cmsList;
            this.lvwQsos.FullRowSelect = true;
            this.lvwQsos.HideSelection = false;
            this.lvwQsos.Items.AddRange(new ListViewItem[] { sampleItem });
            this.lvwQsos.Location = new Point(0, 0);
            this.lvwQsos.Name = "lvwQsos";
            this.lvwQsos.Size = new Size(643, 410);
            this.lvwQsos.TabIndex = 0;
            this.lvwQsos.UseCompatibleStateImageBehavior = false;
            this.lvwQsos.View = View.Details;
            this.lvwQsos.ColumnClick += new ColumnClickEventHandler(this.lvwQsos_ColumnClick);
            this.lvwQsos.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.lvwQsos_ColumnWidthChanged);
            this.lvwQsos.SelectedIndexChanged += new EventHandler(this.lvwQsos_SelectedIndexChanged);
            this.lvwQsos.DoubleClick += new EventHandler(this.lvwQsos_DoubleClick);
            // 
            // colQsosDate
            // 
            this.colQsosDate.Text = "Date";
            this.colQsosDate.Width = 79;
            // 
            // colQsosStartTime
            // 
            this.colQsosStartTime.Text = "Start";
            this.colQsosStartTime.Width = 46;
            // 
            // colQsosEndTime
            // 
            this.colQsosEndTime.Text = "End";
            this.colQsosEndTime.Width = 46;
            // 
            // colQsosCallsign
            // 
            this.colQsosCallsign.Text = "Callsign";
            this.colQsosCallsign.Width = 99;
            // 
            // colQsosBand
            // 
            this.colQsosBand.Text = "Band";
            this.colQsosBand.TextAlign = HorizontalAlignment.Right;
            this.colQsosBand.Width = 48;
            // 
            // colQsosMemberNo
            // 
            this.colQsosMemberNo.Text = "Member";
            this.colQsosMemberNo.TextAlign = HorizontalAlignment.Right;
            this.colQsosMemberNo.Width = 56;
            // 
            // colQsosCcNo
            // 
            this.colQsosCcNo.Text = "CC";
            this.colQsosCcNo.TextAlign = HorizontalAlignment.Right;
            this.colQsosCcNo.Width = 42;
            // 
            // colQsosState
            // 
            this.colQsosState.Text = "State";
            this.colQsosState.Width = 80;
            // 
            // colQsosAreaCode
            // 
            this.colQsosAreaCode.Text = "Area Code";
            this.colQsosAreaCode.Width = 69;
            // 
            // colQsosPoints
            // 
            this.colQsosPoints.Text = "Points";
            this.colQsosPoints.TextAlign = HorizontalAlignment.Right;
            this.colQsosPoints.Width = 55;
            // 
            // cmsList
            // 
            this.cmsList.Items.AddRange(new ToolStripItem[] {
                this.tsmiCreateApplication,
                this.tsmiViewQsoDetails,
                this.toolStripMenuItem1,
                this.tsmiCopy,
                this.tsmiSelectAll});
            this.cmsList.Name = "cmsList";
            this.cmsList.Size = new Size(165, 98);
            this.cmsList.Opening += new CancelEventHandler(this.cmsList_Opening);
            // 
            // tsmiCreateApplication
            // 
            this.tsmiCreateApplication.Name = "tsmiCreateApplication";
            this.tsmiCreateApplication.Size = new Size(164, 22);
            this.tsmiCreateApplication.Text = "Apply for Award";
            this.tsmiCreateApplication.Click += new EventHandler(this.tsmiCreateApplication_Click);
            // 
            // tsmiViewQsoDetails
            // 
            this.tsmiViewQsoDetails.Name = "tsmiViewQsoDetails";
            this.tsmiViewQsoDetails.Size = new Size(164, 22);
            this.tsmiViewQsoDetails.Text = "View QSO Details";
            this.tsmiViewQsoDetails.Click += new EventHandler(this.tsmiViewQsoDetails_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(161, 6);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Image = QuavaVan.Properties.Resources.Copy;
            this.tsmiCopy.ImageTransparentColor = Color.Magenta;
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.ShortcutKeys = Keys.Control | Keys.C;
            this.tsmiCopy.Size = new Size(164, 22);
            this.tsmiCopy.Text = "Copy";
            this.tsmiCopy.Click += new EventHandler(this.tsmiCopy_Click);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.ShortcutKeys = Keys.Control | Keys.A;
            this.tsmiSelectAll.Size = new Size(164, 22);
            this.tsmiSelectAll.Text = "Select All";
            this.tsmiSelectAll.Click += new EventHandler(this.tsmiSelectAll_Click);
            // 
            // btnCreateApplication
            // 
            this.btnCreateApplication.Anchor = AnchorStyles.Bottom;
            this.btnCreateApplication.Enabled = false;
            this.btnCreateApplication.Location = new Point(194, 430);
            this.btnCreateApplication.Name = "btnCreateApplication";
            this.btnCreateApplication.Size = new Size(75, 37);
            this.btnCreateApplication.TabIndex = 6;
            this.btnCreateApplication.Text = "Apply for\r\nAward";
            this.toolTip.SetToolTip(this.btnCreateApplication, "Create an application for the award.");
            this.btnCreateApplication.UseVisualStyleBackColor = true;
            this.btnCreateApplication.Click += new EventHandler(this.btnCreateApplication_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHelp.Location = new Point(572, 436);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(58, 24);
            this.btnHelp.TabIndex = 10;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // btnViewQsoDetails
            // 
            this.btnViewQsoDetails.Anchor = AnchorStyles.Bottom;
            this.btnViewQsoDetails.Enabled = false;
            this.btnViewQsoDetails.Location = new Point(284, 430);
            this.btnViewQsoDetails.Name = "btnViewQsoDetails";
            this.btnViewQsoDetails.Size = new Size(75, 37);
            this.btnViewQsoDetails.TabIndex = 7;
            this.btnViewQsoDetails.Text = "View QSO\r\nDetails";
            this.toolTip.SetToolTip(this.btnViewQsoDetails, "View the details of the selected QSO.");
            this.btnViewQsoDetails.UseVisualStyleBackColor = true;
            this.btnViewQsoDetails.Click += new EventHandler(this.btnViewQsoDetails_Click);
            // 
            // btnQsosNeeded
            // 
            this.btnQsosNeeded.Anchor = AnchorStyles.Bottom;
            this.btnQsosNeeded.Enabled = false;
            this.btnQsosNeeded.Location = new Point(374, 436);
            this.btnQsosNeeded.Name = "btnQsosNeeded";
            this.btnQsosNeeded.Size = new Size(90, 24);
            this.btnQsosNeeded.TabIndex = 8;
            this.btnQsosNeeded.Text = "QSOs Needed";
            this.toolTip.SetToolTip(this.btnQsosNeeded, "Show details of QSOs needed to complete the award/endorsement.");
            this.btnQsosNeeded.UseVisualStyleBackColor = true;
            this.btnQsosNeeded.Click += new EventHandler(this.btnQsosNeeded_Click);
            // 
            // lblPercentageComplete
            // 
            this.lblPercentageComplete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblPercentageComplete.AutoSize = true;
            this.lblPercentageComplete.Location = new Point(12, 436);
            this.lblPercentageComplete.Name = "lblPercentageComplete";
            this.lblPercentageComplete.Size = new Size(112, 13);
            this.lblPercentageComplete.TabIndex = 3;
            this.lblPercentageComplete.Text = "Percentage Complete:";
            // 
            // lblAwardRules
            // 
            this.lblAwardRules.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblAwardRules.AutoSize = true;
            this.lblAwardRules.LinkArea = new LinkArea(6, 5);
            this.lblAwardRules.Location = new Point(13, 453);
            this.lblAwardRules.Name = "lblAwardRules";
            this.lblAwardRules.Size = new Size(68, 17);
            this.lblAwardRules.TabIndex = 5;
            this.lblAwardRules.TabStop = true;
            this.lblAwardRules.Text = "Award Rules";
            this.lblAwardRules.UseCompatibleTextRendering = true;
            this.lblAwardRules.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblAwardRules_LinkClicked);
            // 
            // lblNumberOfQsosNumber
            // 
            this.lblNumberOfQsosNumber.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblNumberOfQsosNumber.AutoSize = true;
            this.lblNumberOfQsosNumber.Location = new Point(129, 418);
            this.lblNumberOfQsosNumber.Name = "lblNumberOfQsosNumber";
            this.lblNumberOfQsosNumber.Size = new Size(13, 13);
            this.lblNumberOfQsosNumber.TabIndex = 2;
            this.lblNumberOfQsosNumber.Text = "0";
            // 
            // lblPercentageCompleteNumber
            // 
            this.lblPercentageCompleteNumber.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblPercentageCompleteNumber.AutoSize = true;
            this.lblPercentageCompleteNumber.Location = new Point(129, 436);
            this.lblPercentageCompleteNumber.Name = "lblPercentageCompleteNumber";
            this.lblPercentageCompleteNumber.Size = new Size(21, 13);
            this.lblPercentageCompleteNumber.TabIndex = 4;
            this.lblPercentageCompleteNumber.Text = "0%";
            // 
            // FistsAwardDetails
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(642, 479);
            this.Controls.Add(this.btnQsosNeeded);
            this.Controls.Add(this.btnViewQsoDetails);
            this.Controls.Add(this.btnCreateApplication);
            this.Controls.Add(this.lvwQsos);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblPercentageCompleteNumber);
            this.Controls.Add(this.lblNumberOfQsosNumber);
            this.Controls.Add(this.lblAwardRules);
            this.Controls.Add(this.lblPercentageComplete);
            this.Controls.Add(this.lblNumberOfQsos);
            this.Controls.Add(this.btnHelp);
            this.helpProvider.SetHelpKeyword(this, "fistsawardqsolistwindow.htm");
            this.helpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FistsAwardDetails";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FISTS Award QSO List";
            this.FormClosed += new FormClosedEventHandler(this.FistsAwardDetails_FormClosed);
            this.Load += new EventHandler(this.FistsAwardQsoList_Load);
            this.ResizeEnd += new EventHandler(this.FistsAwardDetails_ResizeEnd);
            this.LocationChanged += new EventHandler(this.FistsAwardDetails_LocationChanged);
            this.KeyDown += new KeyEventHandler(this.FistsAwardDetails_KeyDown);
            this.cmsList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
