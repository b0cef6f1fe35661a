/*
 * Loads the form's saved user settings into its controls at startup and writes them back when the
 * form closes, using one settings object plus a separate logging-settings object for the grid
 * square. LoadActivityTitlesDates fills the activity radio buttons and date labels for the year
 * chosen in the date picker, and enables or disables the matching activity controls. Two fields
 * link the rest: formClosing lets the rows and columns validators stand aside while the form
 * shuts, and the three band lists feed SetBandBoxes whenever the band mode combo box changes.
 */
using Microsoft.VisualBasic;
using System;
using ControlLibrary;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace QuavaVan
{
	public partial class FISTSLogConv : System.Windows.Forms.Form
	{
		/// <summary>
		/// Refreshes each activity's title, dates and link for the year in dateTimePicker, then
		/// enables the control for that activity only when the calendar returns an activity for it.
		/// Call it again after the picker's date changes so the labels follow the new year.
		/// </summary>
		private void LoadActivityTitlesDates()
		{
			// The pairs of radio button and date label are built on the first call only, and later
			// calls reuse the same array.
			if (activityTitlesDates == null)
			{
				activityTitlesDates = new ActivityTitleDate[] { new ActivityTitleDate(FistsLadder, lblFistsLadder), new ActivityTitleDate(FistsMechanicalKey24HourSprints, lblFistsMechanicalKey24HourSprints), new ActivityTitleDate(FistsStraightKey24HourSprints, lblFistsStraightKey24HourSprints), new ActivityTitleDate(FistsBugKey24HourSprints, lblFistsBugKey24HourSprints), new ActivityTitleDate(FistsMechanicalKeyDays, lblFistsMechanicalKeyDays), new ActivityTitleDate(EucwQrsWeek, lblEucwQrsWeek), new ActivityTitleDate(EucwSnakesAndLadders, lblEucwSnakesAndLadders) };
			}
			foreach (ActivityTitleDate t in activityTitlesDates)
			{
				// A label's name without its first three characters is the activity key, so
				// "lblFistsLadder" gives "FistsLadder". That key is used both for the calendar
				// lookup and for finding the matching control on the activities tab.
				System.Windows.Forms.Label i = t.DateLabel;
				DCRadioButton r = t.TitleRadioButton;
				// Looks up the activity by key and year, with Utilities.Development passed as the
				// third argument; a null result means nothing is scheduled that year.
				FistsActivity activity = calendar.GetActivity(i.Name.Substring(3), dateTimePicker.Value.Year, Utilities.Development);
				// With no activity, both the radio button and the label are blanked and hidden,
				// along with any extra control tied to that label.
				if (activity == null)
				{
					r.Text = string.Empty;
					i.Text = string.Empty;
					r.Visible = false;
					i.Visible = false;
					if (i == lblFistsLadder)
					{
						lblFistsLadderNotEucw.Visible = false;
					}
					else if (i == lblFistsChadburnCup)
					{
						btnChadburnCupSettings.Visible = false;
					}
				}
				else
				{
					// Only a LinkLabel gets the title, tooltip and "More" link; a plain Label gets
					// just the date text, and its radio button is left as it was.
					System.Windows.Forms.LinkLabel link = i as System.Windows.Forms.LinkLabel;
					if (link != null)
					{
						r.Text = activity.Title;
						// A tooltip that is already present is kept, so this generic "Create a …
						// report" text fills in only where none exists.
						if (toolTip.GetToolTip(r).Length == 0)
						{
							toolTip.SetToolTip(r, "Create a " + activity.Title + " report.");
						}
						// The two spaces before "More" keep the link word apart from the dates,
						// and the link area set below depends on this exact four-letter suffix.
						link.Text = activity.ExpandDisplayDates() + "  More";
						r.Visible = true;
						link.Visible = true;
						toolTip.SetToolTip(link, "Open " + activity.WebUrl + " in a new window.");
						// Links is cleared first so that setting LinkArea leaves exactly one link,
						// which is what Links[0] refers to below.
						link.Links.Clear();
						// Covers the last four characters, the word "More". For example, a text of
						// length 20 gives a link from index 16 to the end.
						link.LinkArea = new LinkArea(link.Text.Length - 4, 4);
						// The URL is stored as LinkData so the link-click handler can read it from
						// the clicked link.
						link.Links[0].Description = "Open the Activities Calendar for this activity";
						link.Links[0].LinkData = activity.WebUrl;
						if (i == lblFistsLadder)
						{
							lblFistsLadderNotEucw.Visible = true;
						}
						else if (i == lblFistsChadburnCup)
						{
							btnChadburnCupSettings.Visible = true;
						}
					}
					else
					{
						i.Text = activity.ExpandDisplayDates();
					}
				}
				// Diagnostic checks run before the indexer lookup so a missing control is logged
				// by name instead of throwing; any other exception is logged and the loop goes on
				// to the next activity.
				try
				{
					if (i.Name == null)
					{
						Logger.Log("FISTSLogConv.LoadActivityTitlesDates", "Diag: label.Name is null");
					}
					else if (tabFISTSActivities.Controls == null)
					{
						Logger.Log("FISTSLogConv.LoadActivityTitlesDates", "Diag: tabFISTSActivities.Controls is null");
					}
					else if (tabFISTSActivities.Controls.ContainsKey(i.Name.Substring(3)) == false)
					{
						Logger.Log("FISTSLogConv.LoadActivityTitlesDates", "Diag: tabFISTSActivities.Controls does not contain key '" + i.Name.Substring(3) + "'");
					}
					else
					{
						bool haveActivity = activity != null;
						// The anniversary control counts as available only when the activity has
						// exactly one session in the month of the selected date, not just when it
						// exists that year.
						if (haveActivity && i == lblFistsAnniversary)
						{
							List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(dateTimePicker.Value.Month);
							haveActivity = sessions.Count == 1;
						}
						// Uses the same key as the calendar lookup, so the enabled control is the
						// one named after the label minus its prefix.
						tabFISTSActivities.Controls[i.Name.Substring(3)].Enabled = haveActivity;
					}
				}
				catch (Exception e)
				{
					Logger.Log2(e);
				}
			}
		}

		/// <summary>
		/// Puts a user copy of the members list in place from the installed copy, but only when the
		/// installed file exists and the user file does not yet exist.
		/// </summary>
		private void CopyMemlistFile()
		{
			if (File.Exists(Utilities.FistsMembersPathInstalled))
			{
				if (File.Exists(Utilities.FistsMembersPath))
				{
					// don't overwrite the existing members file
				}
				else
				{
					Logger.Log("copyMemlistFile", "Copying " + Utilities.FistsMembersPathInstalled + " to " + Utilities.FistsMembersPath);
					// File.Copy with no overwrite argument, which is safe to use here because the
					// target was just checked to be absent.
					File.Copy(Utilities.FistsMembersPathInstalled, Utilities.FistsMembersPath);
					// File.Copy carries the source's attributes across, so a read-only installed
					// file would otherwise give a read-only user copy.
					Utilities.ClearReadOnlyFlag(Utilities.FistsMembersPath);
				}
			}
		}

		/// <summary>
		/// Restores every saved choice to its control. Each read sits in its own try block so one
		/// bad or missing setting falls back to a default without stopping the rest. The order
		/// matters: the date picker is set before the report radio button and band lists, and the
		/// band lists are loaded before SetBandBoxes uses them.
		/// </summary>
		private void LoadSettings()
		{
			// In a development build the award "create application" buttons are always enabled and
			// the Cabrillo button is shown; otherwise both follow their normal rules.
			Utilities.AlwaysEnableFistsAwardCreateApplicationButtons = Utilities.Development;
			btnCabrillo.Visible = Utilities.Development;

			// default values
			string my_logbook_import_folder, my_logbook_import_file = "";
			string hrd_logbook_file;
			string default_extension = "adi";
			string my_logbook_folder_full_path, hrd_logbook_folder_full_path;

			// read the user's previous settings
			bool internal_logbook;
			// If reading the setting throws, neither logbook radio button is changed, so the
			// designer's default choice stays.
			try
			{
				// read the logbook to be used for report preparation
				internal_logbook = settings.logbookInternal;
				rbLogbookInternal.Checked = internal_logbook;
				rbLogbookExternal.Checked = !internal_logbook;
			}
			catch
			{
				// use the default values
			}
			// These defaults are set again here so the logbook search below always starts from an
			// empty file and the ADIF extension.
			my_logbook_import_folder = ""; // folder path
			my_logbook_import_file = ""; // full path
			default_extension = "adi";

			try
			{
				// load the previous logbook file, if any
				string file_name = settings.logbookFile;
				// A saved file is used only if it still exists on disk; a moved or deleted file
				// falls through to the search below.
				if (file_name != null && File.Exists(file_name))
				{
					my_logbook_import_folder = Path.GetDirectoryName(file_name);
					my_logbook_import_file = file_name;
					// Gives the lower-case extension without its dot, so "C:\logs\Log.ADIF" gives
					// "adif", which the switch below maps to filter 1.
					default_extension = Path.GetExtension(file_name).Replace(".", "").ToLowerInvariant();
				}
			}
			catch
			{
				// use the default folder
			}

			// if not previous logbon file name has been loaded, find the most likely file to use
			try
			{
				// Without a usable saved file, two fixed .mdb paths under the application data
				// folder are tried in turn; the first one found wins.
				if (my_logbook_import_file == "")
				{
					// find the application data folder
					string my_documents_folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); // folder path not including trailing slash

					// find the My Logbook folder and file
					my_logbook_folder_full_path = my_documents_folder + "\\Simon Brown, HB9DRV\\HRD Logbook";
					string my_logbook_file = my_logbook_folder_full_path + "\\HRD My Logbook.mdb";

					// check for a Ham Radio Deluxe Logbook
					hrd_logbook_folder_full_path = my_documents_folder + "\\Simon Brown, HB9DRV\\Ham Radio Deluxe";
					hrd_logbook_file = hrd_logbook_folder_full_path + "\\HRD Logbook.mdb";

					// use the most likely logbook import folder and file
					if (File.Exists(my_logbook_file))
					{
						// use "My Logbook if it exists
						my_logbook_import_folder = my_logbook_folder_full_path;
						my_logbook_import_file = my_logbook_file;
						default_extension = "mdb";
					}
					else if (File.Exists(hrd_logbook_file))
					{
						// otherwise use "Ham Radio Deluxe" if it exists
						my_logbook_import_folder = hrd_logbook_folder_full_path;
						my_logbook_import_file = hrd_logbook_file;
						default_extension = "mdb";
					}
					else
					{
						// otherwise default to the My Documents folder and adi file type
						my_logbook_import_folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
						default_extension = "adi";
					}
				}
			}
			catch
			{
				// use the default folder
			}

			// set up the logbook file selector
			try
			{
				fileSelectorBox1.Title = "Open Logbook";
				// FilterIndex is 1-based and counts description/pattern pairs in this order: ADIF
				// 1, MDB 2, CSV 3, Excel 4, All files 5. Keep the switch below in step with this
				// string.
				fileSelectorBox1.Filter = "ADIF files (*.adi; *.adif; *.adx)|*.adi;*.adif;*.adx|MDB files (*.mdb)|*.mdb|CSV (Comma Separated Value) files (*.csv)|*.csv|Excel files (*.xls; *.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";
				fileSelectorBox1.InitialDirectory = my_logbook_import_folder;
				fileSelectorBox1.FileName = my_logbook_import_file;
				fileSelectorBox1.DefaultExt = default_extension;
				switch (default_extension)
				{
					case "adi":
					case "adif":
					case "adx":
						fileSelectorBox1.FilterIndex = 1;
						break;
					case "mdb":
						fileSelectorBox1.FilterIndex = 2;
						break;
					case "csv":
						fileSelectorBox1.FilterIndex = 3;
						break;
					case "xls":
					case "xlsx":
						fileSelectorBox1.FilterIndex = 4;
						break;
					// Any other extension, such as "txt", selects "All files" so the saved file is
					// still listed.
					default:
						fileSelectorBox1.FilterIndex = 5;
						break;
				}
			}
			catch
			{
				// do nothing
			}

			// read the user's callsign
			string callsign = "";
			try
			{
				// A null callsign is passed through unchanged and assigned to the text box, which
				// shows it as empty.
				callsign = settings.callsign;
				if (!string.IsNullOrEmpty(callsign))
				{
					// remove surrounding spaces
					callsign = callsign.Trim();
				}
			}
			catch
			{
				// do nothing
			}
			txtCallsign.Text = callsign;

			// load MyGridSquare if it was saved from a previous run
			try
			{
				// The grid square lives in the logging settings, not in the main settings object,
				// and is restored only when MLocator accepts it.
				var loggingSettings = QuavaVan.QsoLogging.LoggingSettings.Default;
				string oldMyGridSquare = loggingSettings.lastMyGridSquare;
				if (oldMyGridSquare != null)
				{
					if (MLocator.GetMLocator(oldMyGridSquare) != null)
					{
						txtMyGridSquare.Text = oldMyGridSquare;
					}
				}
			}
			catch
			{
				// do nothing
			}

			// read the tab index of the last selected activity tab
			try
			{
				// The stored integer is cast to TcActivityTabIds; a value that matches no member
				// takes the default branch and opens the activities tab.
				TcActivityTabIds activityTab = (TcActivityTabIds)settings.tcConverter;
				switch (activityTab)
				{
					case TcActivityTabIds.FistsActivitiesTab:
						tcConverter.SelectedTab = tabFISTSActivities;
						break;

					case TcActivityTabIds.FistsAwardsTab:
						tcConverter.SelectedTab = tabFISTSAwards;
						break;

					case TcActivityTabIds.CallsignChecklistTab:
						tcConverter.SelectedTab = tabCallsignChecklist;
						break;

					case TcActivityTabIds.LoggingTab:
						// The logging tab is restored only when the internal logbook is in use;
						// otherwise the activities tab opens.
						if (settings.logbookInternal)
						{
							Logger.Log("FISTSLogConv.LoadSettings", "Diag: Setting tcConverter.SelectedTab to tabLogging");
							tcConverter.SelectedTab = tabLogging;
						}
						else
						{
							Logger.Log("FISTSLogConv.LoadSettings", "Diag: Setting tcConverter.SelectedTab to tabFISTSActivities");
							tcConverter.SelectedTab = tabFISTSActivities;
						}
						break;

					case TcActivityTabIds.RsgbVhfContestsTab:
						tcConverter.SelectedTab = tabRsgbVhfContests;
						break;

					default:
						// use the default tab
						tcConverter.SelectedTab = tabFISTSActivities;
						break;
				}
			}
			catch
			{
				// do nothing
			}

			// read the date and time for report.
			DateTime reportDateTime;
			try
			{
				reportDateTime = settings.reportDateTime;
				// A date from before the year in Utilities.FistsFormedDate, such as an unset value
				// with year 1, is replaced with the current date and time.
				if (reportDateTime.Year < Utilities.FistsFormedDate.Year)
				{
					reportDateTime = DateTime.Now;
				}
				dateTimePicker.Value = reportDateTime;
			}
			catch
			{
				dateTimePicker.Value = DateTime.Now;
			}

			// read the last report type
			try
			{
				// Ticks the radio button for the saved report type. An unknown value or a failed
				// read both fall back to the ladder button.
				switch ((ReportButton)settings.reportType)
				{
					case ReportButton.LadderButton:
						FistsLadder.Checked = true;
						break;

					case ReportButton.ExchangeYourAgeWeekButton:
						FistsExchangeYourAgeWeek.Checked = true;
						break;

					case ReportButton.FifthSundaysButton:
						FistsFifthSundays.Checked = true;
						break;

					case ReportButton.InternationalDaysButton:
						FistsInternationalDays.Checked = true;
						break;

					case ReportButton.TwoMetreButton:
						FistsTwoMetre.Checked = true;
						break;

					case ReportButton.DotDotDashButton:
						FistsDotDotDash.Checked = true;
						break;

					case ReportButton.StraightKeyWeekButton:
						FistsStraightKeyWeek.Checked = true;
						break;

					case ReportButton.WinterWarmerButton:
						FistsWinterWarmer.Checked = true;
						break;

					case ReportButton.BigBenButton:
						FistsBigBen.Checked = true;
						break;

					case ReportButton.What3WordsButton:
						FistsWhat3Words.Checked = true;
						break;

					case ReportButton.WinYearbookButton:
						FistsWinYearbook.Checked = true;
						break;

					case ReportButton.WinRogerSoFarButton:
						FistsWinRogerSoFar.Checked = true;
						break;

					case ReportButton.TopGunButton:
						FistsTopGun.Checked = true;
						break;

					case ReportButton.EuropeanTourButton:
						FistsEuropeanTour.Checked = true;
						break;

					case ReportButton.G0aydMemorialButton:
						FistsG0aydMemorial.Checked = true;
						break;

					case ReportButton.CallThatAnAerialButton:
						FistsCallThatAnAerial.Checked = true;
						break;

					case ReportButton.BonfireNightValvesButton:
						FistsBonfireNightValves.Checked = true;
						break;

					case ReportButton.BugKeyWeekButton:
						FistsBugKeyWeek.Checked = true;
						break;

					case ReportButton.ThreeHourSprintButton:
						FistsThreeHourSprint.Checked = true;
						break;

					case ReportButton.WordSearchCrosswordButton:
						FistsWordSearchCrossword.Checked = true;
						break;

					case ReportButton.MechanicalKey24HourSprintsButton:
						FistsMechanicalKey24HourSprints.Checked = true;
						break;

					case ReportButton.StraightKey24HourSprintsButton:
						FistsStraightKey24HourSprints.Checked = true;
						break;

					case ReportButton.BugKey24HourSprintsButton:
						FistsBugKey24HourSprints.Checked = true;
						break;

					case ReportButton.MechanicalKeyDaysButton:
						FistsMechanicalKeyDays.Checked = true;
						break;

					case ReportButton.AccuracyChallengeButton:
						FistsAccuracyChallenge.Checked = true;
						break;

					case ReportButton.ListenForLearnersButton:
						FistsListenForLearners.Checked = true;
						break;

					case ReportButton.WordSearchButton:
						FistsWordSearch.Checked = true;
						break;

					case ReportButton.WinterSportsButton:
						FistsWinterSports.Checked = true;
						break;

					case ReportButton.DunkirkMemorialButton:
						FistsDunkirkMemorial.Checked = true;
						break;

					case ReportButton.AnniversaryButton:
						FistsAnniversary.Checked = true;
						break;

					case ReportButton.ChadburnCupButton:
						FistsChadburnCup.Checked = true;
						break;

					case ReportButton.RoyalPlatinumJubileeButton:
						FistsRoyalPlatinumJubilee.Checked = true;
						break;

					case ReportButton.CumulativesButton:
						FistsCumulatives.Checked = true;
						break;

					case ReportButton.EucwQrsWeekButton:
						EucwQrsWeek.Checked = true;
						break;

					case ReportButton.EucwSnakesAndLaddersButton:
						EucwSnakesAndLadders.Checked = true;
						break;

					case ReportButton.SprintButton:
						FistsSprint.Checked = true;
						break;

					case ReportButton.G3zqsStraightKeyButton:
						FistsG3zqsStraightKey.Checked = true;
						break;

					case ReportButton.SprintQrsButton:
						FistsSprintQrs.Checked = true;
						break;

					default:
						FistsLadder.Checked = true;
						break;
				}
			}
			catch
			{
				FistsLadder.Checked = true;
			}

			// read the last callsign checklist period
			int period = 9;
			try
			{
				period = settings.callsignChecklistPeriod;
			}
			catch
			{
			}
			// Checks the saved index against the combo box's real item count; for example, the
			// default 9 with only 5 items becomes 0.
			if (period < 0 || period >= cbCallsignChecklistPeriod.Items.Count)
			{
				period = 0;
			}
			cbCallsignChecklistPeriod.SelectedIndex = period;

			// read the last callsign checklist rows
			try
			{
				// A failed read leaves numberRows at its current field value, and anything below 1
				// is then replaced by 63.
				numberRows = settings.callsignChecklistMaxRows;
			}
			catch
			{
			}
			if (numberRows < 1)
			{
				numberRows = 63;
			}
			rowsInput.Text = numberRows.ToString();

			// read the last callsign checklist oolumns
			try
			{
				numberColumns = settings.callsignChecklistMaxColumns;
			}
			catch
			{
			}
			if (numberColumns < 1)
			{
				numberColumns = 3;
			}
			columnsInput.Text = numberColumns.ToString();

			// read the list of selected bands
			try
			{
				// A null stored list becomes an empty collection, so SetBandBoxes never enumerates
				// null for the all-bands mode.
				callsignChecklistBandsListAllBands = settings.callsignChecklistBandsListAllBands ?? new System.Collections.Specialized.StringCollection();
			}
			catch
			{
			}
			try
			{
				// With no saved include list, every band box's text is used, so all bands start
				// out included.
				StringCollection storedSettings = settings.callsignChecklistBandsListIncludeSelectedBands;
				if (storedSettings == null)
				{
					storedSettings = new StringCollection();
					foreach (CheckBox box in BandBoxes)
					{
						storedSettings.Add(box.Text);
					}
				}
				callsignChecklistBandsListIncludeSelectedBands = storedSettings;
			}
			catch
			{
			}
			try
			{
				StringCollection storedSettings = settings.callsignChecklistBandsListExcludeSelectedBands;
				callsignChecklistBandsListExcludeSelectedBands = storedSettings ?? new System.Collections.Specialized.StringCollection();
			}
			catch
			{
			}

			// read the last check box checked setting
			int bandOption = 0;
			try
			{
				bandOption = settings.callsignChecklistBands;
			}
			catch
			{
			}
			// Any stored value of 0 or less, or one past the last item, selects index 0.
			if (bandOption <= 0 || bandOption >= cbCallsignChecklistBands.Items.Count)
			{
				bandOption = 0;
			}
			cbCallsignChecklistBands.SelectedIndex = bandOption;
			try
			{
				// Switches on the stored setting itself, not on the clamped bandOption, to pick
				// which list ticks the band boxes; values outside the enum fall to the all-bands
				// list.
				switch ((CallsignChecklistBands)settings.callsignChecklistBands)
				{
					case CallsignChecklistBands.includeSelectedBands:
						SetBandBoxes(callsignChecklistBandsListIncludeSelectedBands);
						break;

					case CallsignChecklistBands.excludeSelectedBands:
						SetBandBoxes(callsignChecklistBandsListExcludeSelectedBands);
						break;

					case CallsignChecklistBands.allBands:
					default:
						SetBandBoxes(callsignChecklistBandsListAllBands);
						break;
				}
			}
			catch
			{
				// do nothing
			}

			// if "Also tick exclude/nclude bands" is selected ensure at least one band is ticke
			if (cbCallsignChecklistBands.SelectedIndex == 1)
			{
				// When the combo box is at index 1 and no band box ended up ticked, every box is
				// ticked instead.
				bool bandsChecked = false;
				foreach (CheckBox box in BandBoxes)
				{
					if (box.Checked)
					{
						bandsChecked = true;
						break;
					}
				}
				if (!bandsChecked)
				{
					// no bands have been ticked, so tick them all
					foreach (CheckBox box in BandBoxes)
					{
						box.Checked = true;
					}
				}
			}

			// read the last FISTS award category
			try
			{
				// Stored 0 selects Any and 1 selects QRP; any other value is treated as Any.
				switch (settings.rbFistsAwardCategory)
				{
					case 0:
						rbFistsAwardCategoryAny.Checked = true;
						break;

					case 1:
						rbFistsAwardCategoryQrp.Checked = true;
						break;

					default:
						rbFistsAwardCategoryAny.Checked = true;
						break;
				}
			}
			catch
			{
				// do nothing
			}

			// if development environment then show the (usually hidden) develoer buttons
			try
			{
				// The developer-only buttons are made visible here, and nothing in this method
				// hides them again.
				if (Utilities.Development)
				{
					Control[] cc = { btnFistsAwardsCreateCountriesXml, btnFistsAwardsCreateFistsAwardsXml, btnCreateCalendar, btnCreateMemberList, btnCreateSnakesAndLaddersCountryList };
					foreach (Control c in cc)
					{
						c.Visible = true;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies each control's state into the settings object and ends with settings.Save().
		/// Values that fail a check, such as a missing logbook file, a blank callsign or an invalid
		/// grid square, are skipped, so the earlier stored value stays.
		/// </summary>
		private void SaveSettings()
		{
			//  find out wher the user wants to get their logbook data
			try
			{
				settings.logbookInternal = rbLogbookInternal.Checked;
			}
			catch
			{
				// do nothing
			}

			// save the logbook file folder information
			try
			{
				// Only a file that exists is stored, so the next LoadSettings sees a path it can
				// open.
				if (File.Exists(fileSelectorBox1.FileName))
				{
					settings.logbookFile = fileSelectorBox1.FileName;
				}
			}
			catch
			{
				// do nothing
			}

			// save the callsign as typed by the user
			if (txtCallsign.Text.Trim().Length > 0)
			{
				// A blank callsign box does not clear the stored callsign.
				settings.callsign = txtCallsign.Text.Trim();
			}

			// save the MyGridSquare text box value if it's a valid grid square
			try
			{
				// The grid square is saved through the logging settings' own Save call, separate
				// from the main settings.Save() at the end.
				var loggingSettings = QuavaVan.QsoLogging.LoggingSettings.Default;
				string gridSquare = txtMyGridSquare.Text.Trim();
				// Only a grid square that MLocator accepts is stored, which matches the check made
				// when loading it.
				if (MLocator.GetMLocator(gridSquare) != null)
				{
					loggingSettings.lastMyGridSquare = gridSquare;
					loggingSettings.Save();
				}
			}
			catch
			{
				// do nothing
			}

			// save the last selected activity tab
			try
			{
				// The tab control is mapped to a stable enum value instead of its index, so
				// reordering the tabs does not change what is stored; an unknown tab is saved as
				// the activities tab.
				TcActivityTabIds lastMainTab;
				if (tcConverter.SelectedTab == tabFISTSActivities)
				{
					lastMainTab = TcActivityTabIds.FistsActivitiesTab;
				}
				else if (tcConverter.SelectedTab == tabFISTSAwards)
				{
					lastMainTab = TcActivityTabIds.FistsAwardsTab;
				}
				else if (tcConverter.SelectedTab == tabCallsignChecklist)
				{
					lastMainTab = TcActivityTabIds.CallsignChecklistTab;
				}
				else if (tcConverter.SelectedTab == tabLogging)
				{
					lastMainTab = TcActivityTabIds.LoggingTab;
				}
				else if (tcConverter.SelectedTab == tabRsgbVhfContests)
				{
					lastMainTab = TcActivityTabIds.RsgbVhfContestsTab;
				}
				else
				{
					lastMainTab = TcActivityTabIds.FistsActivitiesTab;
				}
				settings.tcConverter = (int)lastMainTab;
			}
			catch
			{
				// do nothing
			}

			// save the date time picker value
			settings.reportDateTime = dateTimePicker.Value;

			// save the report button that the user has checked, if any
			ReportButton reportType;
			// The first ticked button in this chain decides the type, and when none is ticked the
			// ladder is saved.
			if (FistsLadder.Checked)
			{
				reportType = ReportButton.LadderButton;
			}
			else if (FistsExchangeYourAgeWeek.Checked)
			{
				reportType = ReportButton.ExchangeYourAgeWeekButton;
			}
			else if (FistsFifthSundays.Checked)
			{
				reportType = ReportButton.FifthSundaysButton;
			}
			else if (FistsInternationalDays.Checked)
			{
				reportType = ReportButton.InternationalDaysButton;
			}
			else if (FistsTwoMetre.Checked)
			{
				reportType = ReportButton.TwoMetreButton;
			}
			else if (FistsDotDotDash.Checked)
			{
				reportType = ReportButton.DotDotDashButton;
			}
			else if (FistsStraightKeyWeek.Checked)
			{
				reportType = ReportButton.StraightKeyWeekButton;
			}
			else if (FistsWinterWarmer.Checked)
			{
				reportType = ReportButton.WinterWarmerButton;
			}
			else if (FistsBigBen.Checked)
			{
				reportType = ReportButton.BigBenButton;
			}
			else if (FistsWhat3Words.Checked)
			{
				reportType = ReportButton.What3WordsButton;
			}
			else if (FistsWinYearbook.Checked)
			{
				reportType = ReportButton.WinYearbookButton;
			}
			else if (FistsWinRogerSoFar.Checked)
			{
				reportType = ReportButton.WinRogerSoFarButton;
			}
			else if (FistsTopGun.Checked)
			{
				reportType = ReportButton.TopGunButton;
			}
			else if (FistsEuropeanTour.Checked)
			{
				reportType = ReportButton.EuropeanTourButton;
			}
			else if (FistsG0aydMemorial.Checked)
			{
				reportType = ReportButton.G0aydMemorialButton;
			}
			else if (FistsCallThatAnAerial.Checked)
			{
				reportType = ReportButton.CallThatAnAerialButton;
			}
			else if (FistsBonfireNightValves.Checked)
			{
				reportType = ReportButton.BonfireNightValvesButton;
			}
			else if (FistsBugKeyWeek.Checked)
			{
				reportType = ReportButton.BugKeyWeekButton;
			}
			else if (FistsThreeHourSprint.Checked)
			{
				reportType = ReportButton.ThreeHourSprintButton;
			}
			else if (FistsWordSearchCrossword.Checked)
			{
				reportType = ReportButton.WordSearchCrosswordButton;
			}
			else if (FistsMechanicalKey24HourSprints.Checked)
			{
				reportType = ReportButton.MechanicalKey24HourSprintsButton;
			}
			else if (FistsStraightKey24HourSprints.Checked)
			{
				reportType = ReportButton.StraightKey24HourSprintsButton;
			}
			else if (FistsBugKey24HourSprints.Checked)
			{
				reportType = ReportButton.BugKey24HourSprintsButton;
			}
			else if (FistsMechanicalKeyDays.Checked)
			{
				reportType = ReportButton.MechanicalKeyDaysButton;
			}
			else if (FistsAccuracyChallenge.Checked)
			{
				reportType = ReportButton.AccuracyChallengeButton;
			}
			else if (FistsListenForLearners.Checked)
			{
				reportType = ReportButton.ListenForLearnersButton;
			}
			else if (FistsWordSearch.Checked)
			{
				reportType = ReportButton.WordSearchButton;
			}
			else if (FistsCumulatives.Checked)
			{
				reportType = ReportButton.CumulativesButton;
			}
			else if (FistsWinterSports.Checked)
			{
				reportType = ReportButton.WinterSportsButton;
			}
			else if (FistsDunkirkMemorial.Checked)
			{
				reportType = ReportButton.DunkirkMemorialButton;
			}
			else if (FistsAnniversary.Checked)
			{
				reportType = ReportButton.AnniversaryButton;
			}
			else if (FistsChadburnCup.Checked)
			{
				reportType = ReportButton.ChadburnCupButton;
			}
			else if (FistsRoyalPlatinumJubilee.Checked)
			{
				reportType = ReportButton.RoyalPlatinumJubileeButton;
			}
			else if (FistsCumulatives.Checked)
			{
				reportType = ReportButton.CumulativesButton;
			}
			else if (EucwQrsWeek.Checked)
			{
				reportType = ReportButton.EucwQrsWeekButton;
			}
			else if (EucwSnakesAndLadders.Checked)
			{
				reportType = ReportButton.EucwSnakesAndLaddersButton;
			}
			else if (FistsSprint.Checked)
			{
				reportType = ReportButton.SprintButton;
			}
			else if (FistsG3zqsStraightKey.Checked)
			{
				reportType = ReportButton.G3zqsStraightKeyButton;
			}
			else if (FistsSprintQrs.Checked)
			{
				reportType = ReportButton.SprintQrsButton;
			}
			else
			{
				// default to a ladder
				reportType = ReportButton.LadderButton;
			}
			// Stored as an integer so LoadSettings can cast it back to ReportButton.
			settings.reportType = (int)reportType;

			// save the last period in the callsign checklist, so the startup defaulst are more likely to be right
			if (cbCallsignChecklistPeriod.SelectedIndex >= 0)
			{
				// A combo box with no selection (index -1) leaves the stored period unchanged.
				settings.callsignChecklistPeriod = cbCallsignChecklistPeriod.SelectedIndex;
			}
			// These are the last values accepted by the rows and columns validators, not the raw
			// text in the boxes.
			settings.callsignChecklistMaxRows = numberRows;
			settings.callsignChecklistMaxColumns = numberColumns;

			// save a true/false array of bands, so the startup defaults are more likely to be right
			if (cbCallsignChecklistBands.SelectedIndex >= 0)
			{
				// As with the period, an index of -1 leaves the stored band mode alone.
				settings.callsignChecklistBands = cbCallsignChecklistBands.SelectedIndex;
			}
			try
			{
				settings.callsignChecklistBandsListAllBands = callsignChecklistBandsListAllBands;
				settings.callsignChecklistBandsListIncludeSelectedBands = callsignChecklistBandsListIncludeSelectedBands;
				settings.callsignChecklistBandsListExcludeSelectedBands = callsignChecklistBandsListExcludeSelectedBands;
			}
			catch
			{
			}

			// save whether the FISTS award report should be for any or QRP work
			settings.rbFistsAwardCategory = rbFistsAwardCategoryAny.Checked ? 0 : rbFistsAwardCategoryQrp.Checked ? 1 : 0;

			// save RSGB VHF contest settings
			SaveSettingsRsgbVhfContest();

			// write the user's settings
			settings.Save();
		}

		/// <summary>
		/// Validates the rows box when it loses focus. A value that is not an integer, or is 0 or
		/// less, shows an error and cancels the focus change. A valid value is copied into
		/// numberRows.
		/// </summary>
		private void RowsInput_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int newNumberRows = -1;

				// if not closing then see if the number of rows is valid
				if (!formClosing)
				{
					// rows must be a number greater than zero
					if (!int.TryParse(((TextBox)sender).Text, out newNumberRows) || newNumberRows <= 0)
					{
						// The cast with "as" assumes the sender is a TextBox, as the earlier
						// direct cast already requires.
						errorProvider1.SetError(sender as System.Windows.Forms.TextBox, "Rows must be a number greater than zero");
						// Cancelling keeps focus in the box until a valid number is typed.
						e.Cancel = true;
					}
					else
					{
						// select the new row number and redisplay the columns
						numberRows = newNumberRows;
						// Resets the columns box to the last accepted column count, which drops
						// any column edit that has not yet been validated.
						columnsInput.Text = numberColumns.ToString();

						// remove the error
						errorProvider1.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log("rowsInput_Validating", ex);
				MessageBox.Show("Exception " + ex.Message);
			}
		}

		/// <summary>
		/// Works the same way as the rows validator, but stores the accepted value in numberColumns
		/// and does not touch the rows box.
		/// </summary>
		private void ColumnsInput_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				int newNumberColumns = -1;

				// if not closing then see if the number of columns is valid
				if (!formClosing)
				{
					// columns must be a number greater than zero
					if (!int.TryParse(((TextBox)sender).Text, out newNumberColumns) || newNumberColumns <= 0)
					{
						// Example: "0", "-2" or "abc" all show this error, while "4" sets
						// numberColumns to 4.
						errorProvider1.SetError(sender as System.Windows.Forms.TextBox, "Columns must be a number greater than zero");
						e.Cancel = true;
					}
					else
					{
						// select the new columns and remove the error
						numberColumns = newNumberColumns;
						errorProvider1.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log("columnsInput_Validating", ex);
				MessageBox.Show("Exception " + ex.Message);
			}
		}

		/// <summary>
		/// Sets formClosing before Close() so the validators skip their checks when focus leaves an
		/// edit box, and an invalid entry cannot block the form from closing.
		/// </summary>
		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// attempt to close the form
				formClosing = true;
				// Close() raises FormClosing, where the settings are saved.
				this.Close();
			}
			catch (Exception ex)
			{
				Logger.Log("CloseButton_Click", ex);
				MessageBox.Show("Exception " + ex.Message);
			}
		}

		/// <summary>
		/// Makes sure the close goes ahead and saves the settings unless UpgradeMethodInProgress is
		/// set. A failure while saving is swallowed so the form still closes.
		/// </summary>
		private void FISTSLogConv_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// save settings when the user closes the form
			try
			{
				// allow the form to close
				e.Cancel = false;
				// Also set here because the form can be closed by means other than the Close
				// button, and the validators still need to stand aside.
				formClosing = true;

				// save user settings
				try
				{
					// don't save settings if a configuration upgrade is in progress
					if (!UpgradeMethodInProgress)
					{
						// Runs only when no configuration upgrade is in progress, so settings
						// being upgraded are not overwritten.
						SaveSettings();
					}
				}
				catch
				{
					// do nothing
				}
			}
			catch (Exception ex)
			{
				Logger.Log("FISTSLogConv.Form_FormClosing", ex);
				MessageBox.Show("Exception " + ex.Message);
			}
		}

		/// <summary>
		/// Ticks the band boxes from the list for the chosen mode. The band buttons are disabled
		/// for all bands and enabled for the include and exclude modes.
		/// </summary>
		private void CbCallsignChecklistBands_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				// The flag stays true while SetBandBoxes changes the boxes and is cleared after
				// the switch.
				changingCbCallsignChecklistBands = true;
				switch ((CallsignChecklistBands)cbCallsignChecklistBands.SelectedIndex)
				{
					case CallsignChecklistBands.allBands:
						EnableBandButtons(false);
						SetBandBoxes(callsignChecklistBandsListAllBands);
						break;

					case CallsignChecklistBands.includeSelectedBands:
						SetBandBoxes(callsignChecklistBandsListIncludeSelectedBands);
						EnableBandButtons(true);
						break;

					case CallsignChecklistBands.excludeSelectedBands:
						SetBandBoxes(callsignChecklistBandsListExcludeSelectedBands);
						EnableBandButtons(true);
						break;
				}
				// An index that matches none of the three cases changes nothing except this flag.
				changingCbCallsignChecklistBands = false;
			}
			catch (Exception ex)
			{
				Logger.Log("cbCallsignChecklistBands_SelectedIndexChanged", ex);
				MessageBox.Show("Exception " + ex.Message);
			}
		}

		/// <summary>
		/// Unticks every band box, then ticks each box whose text exactly matches an entry in the
		/// list. Names with no matching box are ignored, and repeated names just tick the same box
		/// again.
		/// </summary>
		private void SetBandBoxes(StringCollection list)
		{
			foreach (CheckBox box in BandBoxes)
			{
				box.Checked = false;
			}
			// For each name, only the first box with matching text is ticked.
			foreach (string call in list)
			{
				foreach (CheckBox box in BandBoxes)
				{
					if (box.Text == call)
					{
						box.Checked = true;
						break;
					}
				}
			}
		}
	}
}
