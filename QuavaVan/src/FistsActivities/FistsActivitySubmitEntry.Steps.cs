/*
 * Restores and saves this submission form's window bounds and its QSO list layout for each
 * activity type. It also tracks the layout the user sets while the form is open, runs a three-step
 * wizard (report, QSO list, user text), and writes the user's details back to settings on close.
 * LoadLayout reads the settings and seeds the shared fields normalSize, normalLocation and
 * normalLvwQsosColumnWidths. Later resize, move and column-width events refresh those fields, but
 * only once initialized is true. When the form closes, SaveLayout runs first, then
 * SaveUserDetailsSettings, whose final settings.Save call persists whatever both have written.
 */
namespace QuavaVan.FistsActivities
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.XPath;

    using AdifUtilities;
    using static QuavaVan.Utilities;
    using ControlLibrary;

    using QuavaVan.Properties;

    using PairTuple = System.Tuple<int, int>;
    using StringTuple = System.Tuple<string, string>;
    using ImageFileTuple = System.Tuple<string, System.IO.MemoryStream>;
    using static ControlLibrary.ControlUtilities;
    using System.Runtime.Serialization.Json;

    public partial class FistsActivitySubmitEntry : Form
    {
        /// <summary>
        /// Applies the saved layout for the current activityType to the form and the lvwQsos list.
        /// The crossword activity is handled separately and returns early. Otherwise the saved
        /// window state is applied last, after Size, Location, column widths and sort order have
        /// been restored.
        /// </summary>
        private void LoadLayout()
        {
            // The crossword activity takes its size from the puzzle rather than from settings. It
            // needs the answers control to exist, so a crossword form without that control falls
            // through to the per-activity settings path.
            if ((activityType == ActivityType.FistsWordSearchCrossword) && (WordSearchCrosswordAnswersControl != null))
            {
                MinimumSize = new Size(580, 700);
                // Size.Empty means the puzzle carries no stored size, so the form keeps its
                // current size above the minimum just set.
                if (WordSearchCrosswordAnswersControl.Puzzle.FormSize != Size.Empty)
                {
                    this.Size = WordSearchCrosswordAnswersControl.Puzzle.FormSize;
                }
                // The answers control is sized to match pnlQsoList, the panel it is shown in
                // during the QSO list step.
                WordSearchCrosswordAnswersControl.Size = pnlQsoList.Size;
                CenterToScreen();
                // This return skips the snapshot of normalSize, normalLocation and column widths
                // at the end of the method, so in this branch those fields are filled only by the
                // later event handlers.
                return;
            }
            Size normalSizeFromSettings = settings.Size;
            Point normalLocationFromSettings = settings.Location;
            FormWindowState normalWindowStateFromSettings = settings.WindowState;
            // A saved size of -1 by -1 marks "no layout saved yet". The designer size and location
            // are kept and recorded as the normal bounds, and no column widths or sort order are
            // restored.
            if ((normalSizeFromSettings.Height == -1) && (normalSizeFromSettings.Width == -1))
            {
                normalSize = this.Size;
                normalLocation = this.Location;
                return;
            }
            // These defaults mean "nothing to restore": a null width array skips the width loop,
            // and a sort id of -1 skips the sorter below.
            int[] lvwQsosColumnWidths = null;
            bool lvwQsosLastSortColumnAscending = false;
            int lvwQsosLastSortColumnId = -1;
            // Each activity type keeps its own set of column widths and sort settings, so changing
            // the layout for one activity does not change it for another.
            switch (activityType)
            {
                case ActivityType.EucwQrsWeek:
                    lvwQsosColumnWidths = settings.EucwQrsWeekLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.EucwQrsWeekLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.EucwQrsWeekLvwQsosSortColumnId;
                    break;
                case ActivityType.EucwSnakesAndLadders:
                    lvwQsosColumnWidths = settings.EucwSnakesAndLaddersV2LvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.EucwSnakesAndLaddersV2LvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.EucwSnakesAndLaddersV2LvwQsosSortColumnId;
                    break;
                case ActivityType.FistsLadder:
                    lvwQsosColumnWidths = settings.FistsLadderLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsLadderLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsLadderLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsFifthSundays:
                    lvwQsosColumnWidths = settings.FistsFifthSundaysLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsFifthSundaysLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsFifthSundaysLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsInternationalDays:
                    lvwQsosColumnWidths = settings.FistsInternationalDaysLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsInternationalDaysLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsInternationalDaysLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsExchangeYourAgeWeek:
                    lvwQsosColumnWidths = settings.FistsExchangeYourAgeWeekLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsExchangeYourAgeWeekLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsExchangeYourAgeWeekLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsStraightKeyWeek:
                    lvwQsosColumnWidths = settings.FistsStraightKeyWeekLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsStraightKeyWeekLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsStraightKeyWeekLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWinterWarmer:
                    lvwQsosColumnWidths = settings.FistsWinterWarmerLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWinterWarmerLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWinterWarmerLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsBigBen:
                    lvwQsosColumnWidths = settings.FistsBigBenLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsBigBenLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsBigBenLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWhat3Words:
                    lvwQsosColumnWidths = settings.FistsWhat3WordsLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWhat3WordsLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWhat3WordsLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsTwoMetre:
                    lvwQsosColumnWidths = settings.FistsTwoMetreLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsTwoMetreLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsTwoMetreLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsDotDotDash:
                    lvwQsosColumnWidths = settings.FistsDotDotDashLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsDotDotDashLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsDotDotDashLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWinYearbook:
                    lvwQsosColumnWidths = settings.FistsWinYearbookLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWinYearbookLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWinYearbookLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWinRogerSoFar:
                    lvwQsosColumnWidths = settings.FistsWinRogerSoFarLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWinRogerSoFarLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWinRogerSoFarLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsTopGun:
                    lvwQsosColumnWidths = settings.FistsTopGunLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsTopGunLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsTopGunLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsEuropeanTour:
                    lvwQsosColumnWidths = settings.FistsEuropeanTourLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsEuropeanTourLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsEuropeanTourLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsG0aydMemorial:
                    lvwQsosColumnWidths = settings.FistsG0aydMemorialLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsG0aydMemorialLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsG0aydMemorialLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsCallThatAnAerial:
                    lvwQsosColumnWidths = settings.FistsCallThatAnAerialLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsCallThatAnAerialLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsCallThatAnAerialLvwQsosSortColumnId;
                    // The saved antenna text is reloaded into txtFistsExtra only when the entry
                    // year is 2024; for any other year the field keeps whatever it already holds.
                    if (entryYear == 2024)
                    {
                        txtFistsExtra.Text = settings.FistsCallThatAnAerialMyAntennas2024;
                    }
                    break;
                case ActivityType.FistsBonfireNightValves:
                    lvwQsosColumnWidths = settings.FistsBonfireNightValvesLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsBonfireNightValvesLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsBonfireNightValvesLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsBugKeyWeek:
                    lvwQsosColumnWidths = settings.FistsBugKeyWeekLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsBugKeyWeekLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsBugKeyWeekLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsThreeHourSprint:
                    lvwQsosColumnWidths = settings.FistsThreeHourSprintLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsThreeHourSprintLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsThreeHourSprintLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWordSearchCrossword:
                    lvwQsosColumnWidths = settings.FistsWordSearchCrosswordLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWordSearchCrosswordLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWordSearchCrosswordLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsMechanicalKey24HourSprints:
                    lvwQsosColumnWidths = settings.FistsMechanicalKey24HourSprintsLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsMechanicalKey24HourSprintsLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsMechanicalKey24HourSprintsLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsStraightKey24HourSprints:
                    lvwQsosColumnWidths = settings.FistsStraightKey24HourSprintsLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsStraightKey24HourSprintsLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsStraightKey24HourSprintsLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsBugKey24HourSprints:
                    lvwQsosColumnWidths = settings.FistsBugKey24HourSprintsLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsBugKey24HourSprintsLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsBugKey24HourSprintsLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsMechanicalKeyDays:
                    lvwQsosColumnWidths = settings.FistsMechanicalKeyDaysLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsMechanicalKeyDaysLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsMechanicalKeyDaysLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsAccuracyChallenge:
                    lvwQsosColumnWidths = settings.FistsAccuracyChallengeLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsAccuracyChallengeLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsAccuracyChallengeLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsListenForLearners:
                    lvwQsosColumnWidths = settings.FistsListenForLearnersLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsListenForLearnersLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsListenForLearnersLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWordSearch:
                    lvwQsosColumnWidths = settings.FistsWordSearchLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWordSearchLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWordSearchLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsWinterSports:
                    lvwQsosColumnWidths = settings.FistsWinterSportsLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsWinterSportsLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsWinterSportsLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsDunkirkMemorial:
                    lvwQsosColumnWidths = settings.FistsDunkirkMemorialLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsDunkirkMemorialLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsDunkirkMemorialLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsAnniversary:
                    lvwQsosColumnWidths = settings.FistsAnniversaryLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsAnniversaryLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsAnniversaryLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsChadburnCup:
                    lvwQsosColumnWidths = settings.FistsChadburnCupLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsChadburnCupLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsChadburnCupLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsRoyalPlatinumJubilee:
                    lvwQsosColumnWidths = settings.FistsRoyalPlatinumJubileeLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsRoyalPlatinumJubileeLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsRoyalPlatinumJubileeLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsCumulatives:
                    lvwQsosColumnWidths = settings.FistsCumulativesLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsCumulativesLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsCumulativesLvwQsosSortColumnId;
                    break;
                // The two sprint variants fall through to one shared group of settings, so they
                // also share one column and sort layout.
                case ActivityType.FistsSprint:
                case ActivityType.FistsSprintQrs:
                    lvwQsosColumnWidths = settings.FistsSprintLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsSprintLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsSprintLvwQsosSortColumnId;
                    break;
                case ActivityType.FistsG3zqsStraightKey:
                    lvwQsosColumnWidths = settings.FistsG3zqsStraightKeyLvwQsosColumnWidths;
                    lvwQsosLastSortColumnAscending = settings.FistsG3zqsStraightKeyLvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = settings.FistsG3zqsStraightKeyLvwQsosSortColumnId;
                    break;
                default:
                    // An activity type with no case here throws before any size, location or
                    // column is applied. A new ActivityType therefore needs a case both here and
                    // in SaveUserDetailsSettings.
                    throw new ApplicationException("Unexpected activityType: " + ((int)activityType).ToString());
            }
            // Size and location are set while the form is still in its designer window state, so
            // they become the normal bounds that a later maximize restores to.
            this.Size = normalSizeFromSettings;
            this.Location = normalLocationFromSettings;
            if (lvwQsosColumnWidths != null)
            {
                // BeginUpdate and EndUpdate hold off repainting the list until every width in the
                // loop has been set.
                lvwQsos.BeginUpdate();
                // The loop stops at the shorter of the saved array and the current column list.
                // For example, 6 saved widths against 5 columns applies the first 5; 4 saved
                // widths leaves the fifth column at its designer width.
                for (int i = 0; (i < lvwQsosColumnWidths.Length) && (i < lvwQsos.Columns.Count); i++)
                {
                    lvwQsos.Columns[i].Width = lvwQsosColumnWidths[i];
                }
                lvwQsos.EndUpdate();
            }
            // The saved integer is cast to FistsAwardQsosListColumnId and handed to the comparer.
            // Any exception from that is logged so that the rest of the layout still loads.
            try
            {
                if (lvwQsosLastSortColumnId >= 0)
                {
                    this.lvwQsosLastSortColumnAscending = lvwQsosLastSortColumnAscending;
                    this.lvwQsosLastSortColumnId = (FistsAwardQsosListColumnId)lvwQsosLastSortColumnId;
                    // Assigning ListViewItemSorter makes the list sort its items with this
                    // comparer. The comparer uses the same column and direction stored in the form
                    // fields, so later header clicks can continue from them.
                    lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(this.lvwQsosLastSortColumnId, this.lvwQsosLastSortColumnAscending);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
            // These snapshot values are what the resize, move and column handlers update later,
            // and what the closing path reads back. Taking them here ensures they match the
            // restored layout even if the user changes nothing.
            normalSize = this.Size;
            normalLocation = this.Location;
            normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];
            for (int i = 0; i < lvwQsos.Columns.Count; i++)
            {
                normalLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
            }

            // A saved Minimized state is ignored so the form never opens minimized. Normal or
            // Maximized is applied last, after the normal bounds have been set.
            if (normalWindowStateFromSettings != FormWindowState.Minimized)
            {
                WindowState = normalWindowStateFromSettings;
            }
        }

        /// <summary>
        /// Records the form's normal bounds once the user finishes resizing. Bounds taken while
        /// maximized or minimized would not be the size to restore, so they are ignored.
        /// </summary>
        private void FistsActivitySubmitEntry_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                // Before initialized is set, size changes come from setup code such as LoadLayout
                // rather than from the user, and must not overwrite the normal bounds.
                if (!initialized)
                {
                    return;
                }

                if (WindowState == FormWindowState.Normal)
                {
                    normalSize = this.Size;
                    normalLocation = this.Location;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Applies the same rule as ResizeEnd to every location change, so a move is recorded as
        /// soon as it happens, even when no ResizeEnd event follows it.
        /// </summary>
        private void FistsActivitySubmitEntry_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initialized)
                {
                    return;
                }

                if (WindowState == FormWindowState.Normal)
                {
                    normalSize = this.Size;
                    normalLocation = this.Location;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Captures all column widths whenever any one column changes. The array is rebuilt to the
        /// current column count each time. Widths set while maximized count too, because column
        /// widths do not depend on the window bounds.
        /// </summary>
        private void lvwQsos_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                if (!initialized)
                {
                    return;
                }

                // Column events raised while the form is minimized are ignored, so widths the list
                // reports in that state do not replace the user's layout.
                if ((WindowState == FormWindowState.Normal) || (WindowState == FormWindowState.Maximized))
                {
                    normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];
                    for (int i = 0; i < lvwQsos.Columns.Count; i++)
                    {
                        normalLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Sets formClosing before the form goes away, so validate returns false and field
        /// validation does not hold up the close.
        /// </summary>
        private void FistsActivitySubmitEntry_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
            formClosing = true;
        }

        /// <summary>
        /// Returns true only when validation should run. It returns false when Previous, Close or
        /// Help has focus, so the user can step back, close or get help with invalid input still
        /// present. It also returns false while this form, or the static formClosing flag on
        /// FISTSLogConv, shows a close in progress.
        /// </summary>
        private bool validate()
        {
            return (!btnPrevious.Focused && !btnClose.Focused && !btnHelp.Focused && !this.formClosing && !FISTSLogConv.formClosing);
        }

        private void FistsActivitySubmitEntry_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // If setup never finished, the controls may not hold the saved values, so nothing
                // is written back to settings.
                if (!initialized)
                {
                    return;
                }

                // SaveLayout must run before SaveUserDetailsSettings, because the settings.Save
                // call at the end of the latter is what persists the layout values too.
                SaveLayout();
                SaveUserDetailsSettings();
                // The null-conditional call covers activities other than the crossword, which have
                // no answers control.
                WordSearchCrosswordAnswersControl?.Closing();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Double-clicking a QSO, the context menu item and the button all route to
        /// DisplayQsoDetails. Errors in these user actions go to Log2Box, whereas the layout event
        /// handlers use Log2.
        /// </summary>
        private void lvwQsos_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                DisplayQsoDetails();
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
                DisplayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void DisplayQsoDetails()
        {
        }

        private void btnViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Selection changes alter which controls make sense, so EnableControls is re-run with the
        /// new selection.
        /// </summary>
        private void lvwQsos_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(true);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Report is the first step, so Previous does nothing there. Its button is also disabled at
        /// that step by EnableStepButtons.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                switch (currentStep)
                {
                    case Step.Report:
                        break;
                    case Step.QsoList:
                        SetStep(Step.Report);
                        break;
                    case Step.UserText:
                        SetStep(Step.QsoList);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// UserText is the last step, so Next has nowhere to go. EnableStepButtons disables the
        /// button there.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                switch (currentStep)
                {
                    case Step.Report:
                        SetStep(Step.QsoList);
                        break;
                    case Step.QsoList:
                        SetStep(Step.UserText);
                        break;
                    case Step.UserText:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Shows exactly one of the three step panels and sets the step caption. It then records
        /// the step and updates the Previous and Next buttons. Every step change, forward or back,
        /// goes through here.
        /// </summary>
        private void SetStep(Step step)
        {
            switch(step)
            {
                case Step.Report:
                    pnlReport.Visible = true;
                    pnlQsoList.Visible = false;
                    pnlUserText.Visible = false;
                    lblStep.Text = "Step 1 of 3: Review Report";
                    break;
                case Step.QsoList:
                    pnlReport.Visible = false;
                    pnlQsoList.Visible = true;
                    pnlUserText.Visible = false;
                    // The crossword activity shows its answer grid in this panel instead of the
                    // QSO list, so the step caption changes to match.
                    lblStep.Text = (activityType == ActivityType.FistsWordSearchCrossword ? "Step 2 of 3: Fill in Crossword" : "Step 2 of 3: Review QSOs");
                    if ((activityType == ActivityType.FistsWordSearchCrossword) && (WordSearchCrosswordAnswersControl != null))
                    {
                        // The answers control is refreshed and resized each time its panel becomes
                        // visible, using the size of lvwQsos. This keeps it in line with any
                        // resizing that happened while the panel was hidden.
                        WordSearchCrosswordAnswersControl.Refresh();
                        WordSearchCrosswordAnswersControl.ResizeEnd(lvwQsos.Size);
                    }
                    break;
                case Step.UserText:
                    pnlReport.Visible = false;
                    pnlQsoList.Visible = false;
                    pnlUserText.Visible = true;
                    lblStep.Text = "Step 3 of 3: Submit Log";
                    // For the crossword, the controls on the final step are re-evaluated on
                    // arrival. Answers entered in the previous step may change what can be
                    // submitted.
                    if (activityType == ActivityType.FistsWordSearchCrossword)
                    {
                        EnableControls(true);
                    }
                    break;
            }
            // currentStep must be assigned before EnableStepButtons, which reads it to decide
            // which buttons to enable.
            currentStep = step;
            EnableStepButtons();
        }

        /// <summary>
        /// Previous is enabled on every step except the first, and Next on every step except the
        /// last. For example, at QsoList both are enabled.
        /// </summary>
        private void EnableStepButtons()
        {
            btnPrevious.Enabled = (currentStep != Step.Report);
            btnNext.Enabled = (currentStep != Step.UserText);
        }

        /// <summary>
        /// Copies the user-details fields shown for the current activity into settings, then saves
        /// them. Email, address and comments are stored through SettingEncode. The name, qth, email
        /// and address locals also feed the LastUsed values shared across activities. An activity
        /// with no case throws before settings.Save runs, so nothing is persisted.
        /// </summary>
        private void SaveUserDetailsSettings()
        {
            string name;
            string qth;
            string email;
            string address;

            switch (activityType)
            {
                // This is the only group that collects a QTH. Every other group sets qth to empty,
                // so only this activity can update LastUsedQth.
                case ActivityType.EucwQrsWeek:
                    name = txtEucwQrsWeekName.Text.Trim();
                    qth = txtEucwQrsWeekQth.Text.Trim();
                    email = txtEucwQrsWeekEmail.Text.Trim();
                    address = txtEucwQrsWeekAddress.Text.Trim();
                    settings.EucwQrsWeekUserDetailsStation = txtEucwQrsWeekStation.Text.Trim();
                    settings.EucwQrsWeekUserDetailsName = name;
                    settings.EucwQrsWeekUserDetailsQth = qth;
                    settings.EucwQrsWeekUserDetailsEmail = SettingEncode(email);
                    settings.EucwQrsWeekUserDetailsAddress = SettingEncode(address);
                    // The club is stored as the combo box's text rather than its index, so a typed
                    // value that is not in the list is kept.
                    settings.EucwQrsWeekUserDetailsClub = cboEucwQrsWeekClub.Text;
                    settings.EucwQrsWeekUserDetailsMemberNo = txtEucwQrsWeekMemberNo.Text.Trim();
                    // SelectedIndex is stored as is, so an empty selection is saved as -1 and a
                    // later load must accept that value.
                    settings.EucwQrsWeekUserDetailsClass = cboEucwQrsWeekClass.SelectedIndex;
                    // The three readable-Morse choices are trimmed and upper-cased before saving,
                    // so differences in case do not produce different stored values.
                    settings.EucwQrsWeekUserDetailsMostReadableMorse1 = cboEucwQrsWeekMostReadableMorse1.Text.Trim().ToUpper();
                    settings.EucwQrsWeekUserDetailsMostReadableMorse2 = cboEucwQrsWeekMostReadableMorse2.Text.Trim().ToUpper();
                    settings.EucwQrsWeekUserDetailsMostReadableMorse3 = cboEucwQrsWeekMostReadableMorse3.Text.Trim().ToUpper();
                    settings.EucwQrsWeekUserDetailsAwardPreference = cboEucwQrsWeekAwardPreference.SelectedIndex;
                    settings.EucwQrsWeekUserDetailsComments = SettingEncode(txtEucwQrsWeekComments.Text.Trim());
                    break;
                case ActivityType.EucwSnakesAndLadders:
                    name = txtEucwSnakesAndLaddersName.Text.Trim();
                    // Snakes and Ladders has no QTH or address fields, so both are empty here and
                    // leave the LastUsed values untouched.
                    qth = string.Empty;
                    email = txtEucwSnakesAndLaddersEmail.Text.Trim();
                    address = string.Empty;
                    settings.EucwSnakesAndLaddersUserDetailsCallsigns = txtEucwSnakesAndLaddersCallsigns.Text.Trim();
                    settings.EucwSnakesAndLaddersUserDetailsName = name;
                    settings.EucwSnakesAndLaddersUserDetailsEmail = SettingEncode(email);
                    settings.EucwSnakesAndLaddersUserDetailsComments = SettingEncode(txtEucwSnakesAndLaddersComments.Text.Trim());
                    break;
                // Every activity in this group writes the same FistsUserDetails settings, so the
                // most recently closed one of them sets the stored values for all.
                case ActivityType.FistsExchangeYourAgeWeek:
                case ActivityType.FistsFifthSundays:
                case ActivityType.FistsInternationalDays:
                case ActivityType.FistsLadder:
                case ActivityType.FistsStraightKeyWeek:
                case ActivityType.FistsWinterWarmer:
                case ActivityType.FistsBigBen:
                case ActivityType.FistsTwoMetre:
                case ActivityType.FistsDotDotDash:
                case ActivityType.FistsWinYearbook:
                case ActivityType.FistsWinRogerSoFar:
                case ActivityType.FistsTopGun:
                case ActivityType.FistsEuropeanTour:
                case ActivityType.FistsG0aydMemorial:
                case ActivityType.FistsCallThatAnAerial:
                case ActivityType.FistsBonfireNightValves:
                case ActivityType.FistsBugKeyWeek:
                case ActivityType.FistsThreeHourSprint:
                case ActivityType.FistsWordSearchCrossword:
                case ActivityType.FistsMechanicalKey24HourSprints:
                case ActivityType.FistsStraightKey24HourSprints:
                case ActivityType.FistsBugKey24HourSprints:
                case ActivityType.FistsMechanicalKeyDays:
                case ActivityType.FistsAccuracyChallenge:
                case ActivityType.FistsListenForLearners:
                case ActivityType.FistsWordSearch:
                case ActivityType.FistsWinterSports:
                case ActivityType.FistsAnniversary:
                case ActivityType.FistsChadburnCup:
                case ActivityType.FistsRoyalPlatinumJubilee:
                case ActivityType.FistsCumulatives:
                case ActivityType.FistsDunkirkMemorial:
                case ActivityType.FistsWhat3Words:
                    name = txtFistsName.Text.Trim();
                    qth = string.Empty;
                    email = txtFistsEmail.Text.Trim();
                    address = string.Empty;
                    settings.FistsUserDetailsCallsign = txtFistsCallsign.Text.Trim();
                    settings.FistsUserDetailsName = name;
                    settings.FistsUserDetailsEmail = SettingEncode(email);
                    settings.FistsUserDetailsComments = SettingEncode(txtFistsComments.Text.Trim());
                    break;
                // The sprint group uses its own FistsAm settings, which include an address. That
                // makes it the second group able to update LastUsedAddress.
                case ActivityType.FistsSprint:
                case ActivityType.FistsSprintQrs:
                case ActivityType.FistsG3zqsStraightKey:
                    name = txtFistsAmOperatorsName.Text.Trim();
                    qth = string.Empty;
                    email = txtFistsAmEmail.Text.Trim();
                    address = txtFistsAmAddress.Text.Trim();
                    settings.FistsAmUserDetailsCallUsedForThisEvent = txtFistsAmCallUsedForThisEvent.Text.Trim();
                    settings.FistsAmUserDetailsOperatorsCall = txtFistsAmOperatorsCall.Text.Trim();
                    settings.FistsAmUserDetailsOperatorsName = name;
                    // TryParse leaves fistsNumber at 0 when the text is not a number. For example,
                    // "abc" gives 0, which is stored only if IsValidFistsMemberNo accepts it;
                    // otherwise -1 is stored.
                    int.TryParse(txtFistsAmFistsNumber.Text.Trim(), out int fistsNumber);
                    if (!IsValidFistsMemberNo(fistsNumber))
                    {
                        fistsNumber = -1;
                    }
                    settings.FistsAmUserDetailsFistsNumber = fistsNumber;
                    settings.FistsAmUserDetailsAddress = SettingEncode(address);
                    settings.FistsAmUserDetailsEmail = SettingEncode(email);
                    settings.FistsAmUserDetailsTypeOfKeyUsed = txtFistsAmTypeOfKeyUsed.Text.Trim();
                    settings.FistsAmUserDetailsClass = cboFistsAmClass.SelectedIndex;
                    settings.FistsAmUserDetailsClubName = txtFistsAmClubName.Text.Trim();
                    settings.FistsAmUserDetailsComments = SettingEncode(txtFistsAmComments.Text.Trim());
                    break;
                default:
                    throw new ApplicationException("Unexpected activityType: " + ((int)activityType).ToString());
            }
            
            // Each LastUsed value changes only when the new value is non-empty and different, so a
            // blank field never erases a value remembered from another activity.
            if ((name.Length > 0) && (name != settings.LastUsedName))
            {
                settings.LastUsedName = name;
            }
            if ((qth.Length > 0) && (qth != settings.LastUsedQth))
            {
                settings.LastUsedQth = qth;
            }
            // The stored email is encoded, so it is decoded before comparing with the field's
            // value. The email must also pass IsValidEmAdr, so an invalid address entered for one
            // activity is not carried over to the others.
            if ((email.Length > 0) && (email != SettingDecode(settings.LastUsedEmail)) && IsValidEmAdr(email))
            {
                settings.LastUsedEmail = SettingEncode(email);
            }
            // The address is compared in decoded form, the same way as the email, but without a
            // validity check; any non-empty changed address replaces the remembered one.
            if ((address.Length > 0) && (address != SettingDecode(settings.LastUsedAddress)))
            {
                settings.LastUsedAddress = SettingEncode(address);
            }

            // This single Save persists the user details above together with the layout values
            // that SaveLayout wrote earlier in the closing path.
            settings.Save();
        }
    }
}
