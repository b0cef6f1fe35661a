/*
 * Runs the one-time settings and data migration that brings stored user settings up to the current
 * build. A single saved version number decides whether any work is needed. The migration first
 * carries earlier user settings forward into every settings group used here, then refreshes
 * bundled data files. It then applies a chain of steps, older ones guarded by boolean flags and
 * newer ones by version thresholds. Settings are saved only once every step has finished, so a
 * failure exits the application without persisting a partly migrated state. A progress window
 * stays open throughout and is returned to the caller through the out parameter.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using QuavaVan.FistsActivities;
using QuavaVan.FistsAwards;
using QuavaVan.QsoLogging;

using AdifUtilities;

using ControlLibrary;

namespace QuavaVan
{
	public partial class FISTSLogConv : Form
	{
        /// <summary>
        /// Performs the migration once per new build, reports progress through the Upgrading window
        /// it creates, and shows the About dialog after a successful upgrade. On any uncaught
        /// exception it shows an error, calls Application.Exit and returns. The out value is null
        /// only when no upgrade was needed.
        /// </summary>
        private void Upgrade(out Upgrading upgrading)
        {
            // The out parameter must be assigned before the early return below; null tells the
            // caller that no progress window was opened.
            upgrading = null;
			try
			{
				// 40903 is the same threshold that the last version block sets, so a settings
				// store that has already finished the chain returns here and does no further work.
				if (settings.Version >= 40903)
				{
					// Already upgraded
					return;
				}

				// ApplicationSettingsBase.Upgrade copies values from the previous application
				// version's user configuration, so from here on settings.Version holds the version
				// that is being upgraded from. The log line below reports that old value.
				settings.Upgrade();
				Logger.Log(UpgradeMethodName, string.Format("Upgrade to {0} from {1} on {2}",
					Application.ProductVersion, Utilities.UpgradeVersionIntToString(settings.Version), Utilities.WindowsVersionNumber));
				upgrading = new Upgrading();
				upgrading.Show();
				upgrading.SetStage("Preparing...");
				// The main form stays disabled while the migration runs and is re-enabled only
				// after the final save; the failure path exits without re-enabling it.
				Enabled = false;

				// A stored version of 0 after the copy makes this a first run: the key-type
				// introduction is marked as shown so that it does not appear.
				bool upgradeFromNothing = settings.Version == 0;
				LoggingSettings loggingSettings = LoggingSettings.Default;
				loggingSettings.Upgrade();
                Logger.Log("Upgrade", string.Format("loggingSettings.MorseKeyTypeIntroductionShown = {0}",
                    loggingSettings.MorseKeyTypeIntroductionShown));
				// The loggingSettings changes here and in later blocks stay in memory until the
				// loggingSettings.Save near the end.
				if (upgradeFromNothing)
				{
					loggingSettings.MorseKeyTypeIntroductionShown = true;
					Logger.Log("Upgrade", "Set loggingSettings.MorseKeyTypeIntroductionShown = true");
				}

				FistsActivityCreateEntrySettings fistsActivityCreateEntrySettings = FistsActivityCreateEntrySettings.Default;
				fistsActivityCreateEntrySettings.Upgrade();
				FistsActivitySubmitEntrySettings fistsActivitySubmitEntrySettings = FistsActivitySubmitEntrySettings.Default;
				fistsActivitySubmitEntrySettings.Upgrade();
				NewQsoSheetLayoutSettings newQsoSheetLayoutSettings = NewQsoSheetLayoutSettings.Default;
				newQsoSheetLayoutSettings.Upgrade();
				FistsAwardCreateApplicationSettings fistsAwardCreateApplicationSettings =
					FistsAwardCreateApplicationSettings.Default;
				fistsAwardCreateApplicationSettings.Upgrade();
				FistsAwardQsoDetailsSettings fistsAwardQsoDetailsSettings =
					FistsAwardQsoDetailsSettings.Default;
				fistsAwardQsoDetailsSettings.Upgrade();
				List<ApplicationSettingsBase> detailsSettingsList = new List<ApplicationSettingsBase>(maxProgress);
				FistsAwardDetailsSettings centurySettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.Century);
                detailsSettingsList.Add(centurySettings);
				FistsAwardDetailsSettings platinumSettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.Platinum);
                detailsSettingsList.Add(platinumSettings);
				FistsAwardDetailsSettings ragChewersSettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.RagChewers);
                detailsSettingsList.Add(ragChewersSettings);
				FistsAwardDetailsSettings oneXQrpSettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.OneXQrp);
                detailsSettingsList.Add(oneXQrpSettings);
                FistsAwardDetailsAlphaNumericSettings fistsAwardDetailsAlphaNumericSettings =
                    FistsAwardDetailsAlphaNumericSettings.Default;
				detailsSettingsList.Add(fistsAwardDetailsAlphaNumericSettings);
				FistsAwardDetailsSettings millionaireSettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.Millionaire);
                detailsSettingsList.Add(millionaireSettings);
				FistsAwardDetailsUsaWasSettings fistsAwardDetailsUsaWasSettings =
					FistsAwardDetailsUsaWasSettings.Default;
				detailsSettingsList.Add(fistsAwardDetailsUsaWasSettings);
				FistsAwardDetailsPrefixSettings fistsAwardDetailsPrefixSettings =
					FistsAwardDetailsPrefixSettings.Default;
				detailsSettingsList.Add(fistsAwardDetailsPrefixSettings);
				FistsAwardDetailsSettings spectrumSettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.Spectrum);
                detailsSettingsList.Add(spectrumSettings);
                FistsAwardDetailsSettings downUnderSettings =
                    FistsAward.GetSettings(FistsAwardGroup.GroupId.DownUnder);
                detailsSettingsList.Add(downUnderSettings);
				FistsAwardDetailsFduAlphaNumericSettings fistsAwardDetailsFduAlphaNumericSettings =
					FistsAwardDetailsFduAlphaNumericSettings.Default;
				detailsSettingsList.Add(fistsAwardDetailsFduAlphaNumericSettings);
                FistsAwardDetailsSettings downUnderGoldSettings =
                    FistsAward.GetSettings(FistsAwardGroup.GroupId.DownUnderGold);
                detailsSettingsList.Add(downUnderGoldSettings);
                FistsAwardDetailsSettings downUnderFiveDayQrpQsosSettings =
                    FistsAward.GetSettings(FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos);
                detailsSettingsList.Add(downUnderFiveDayQrpQsosSettings);
				FistsAwardDetailsSettings feaSettings =
					FistsAward.GetSettings(FistsAwardGroup.GroupId.Fea);
                detailsSettingsList.Add(feaSettings);
                string message;
                // Guards against the list above getting out of step with the 14 settings objects
                // added to it. A mismatch is reported to the user and logged, but the upgrade
                // continues.
                if (detailsSettingsList.Count != 14)
                {
                    message = string.Format("FISTSLogConv.Upgrade: Error: detailsSettings detailsSettingsList.Count expected {0:0}, actual {1:0}",
                        14, detailsSettingsList.Count);
                    MessageBox.Show(message, "Upgrade Code Error: Unexpected Count");
                    Logger.Log2(message);
                }
                // Each award settings group must carry its old values forward before the version
                // steps below read or overwrite them, for example the 2.8.0 step that writes
                // window state into oneXQrpSettings.
                foreach (ApplicationSettingsBase details in detailsSettingsList)
                {
                    details.Upgrade();
				}
				upgrading.SetStage("Copying any previous settings...");

				float versionExcel = 12.0F;
				try
				{
					// If reading ExcelVersion.Version throws, the empty catch keeps the upgrade
					// running and versionExcel stays at 12.0. Otherwise the TryParse result is
					// stored below.
					float.TryParse(ExcelVersion.Version, out versionExcel);
				}
				catch
				{
				}
				loggingSettings.excelVersion = versionExcel;

				// Remove obsolete files;  log results in any case
				DirectoryInfo dir;
				try
				{
					// The outer catch covers failures to open or list the application folder; the
					// inner catch covers each file on its own, so one file that cannot be removed
					// does not stop the others.
					dir = new DirectoryInfo(Utilities.ProductNameAppPath);
					foreach (FileInfo fileInfo in dir.GetFiles())
					{
						try
						{
							// The prefixes are matched case-sensitively against the file name
							// only, so a name such as "countries.xml" matches, while a name in
							// another case such as "Countries.xml" does not.
							if (fileInfo.Name.StartsWith("fistsmembersv2") ||
                                fileInfo.Name.StartsWith("fistsmembersv3") ||
								fileInfo.Name.StartsWith("calendar") ||
								fileInfo.Name.StartsWith("fistscalendar") ||
								fileInfo.Name.StartsWith("fistsawards") ||
								fileInfo.Name.StartsWith("countries"))
							{
								// Files longer than one byte have their first byte overwritten
								// with 0 before they are deleted; files of length 0 or 1 are
								// deleted directly.
								if (fileInfo.Length > 1)
								{
									using (FileStream fs = fileInfo.OpenWrite())
									{
										fs.WriteByte(0);
									}
								}
								fileInfo.Delete();
							}
						}
						catch (Exception ex2)
						{
							// The failure is logged with the full path and the loop moves on to
							// the next file.
							Logger.Log("Upgrade", "Removing obsolete file: " + fileInfo.FullName, ex2);
						}
					}
				}
				catch (Exception ex1)
				{
					Logger.Log("Upgrade", "Tidying member files", ex1);
				}

				// Update fists members if issued file is newer
				int versionFileInstalled, versionFile;
				DateTime dateFileInstalled, filedateFile;
				try
				{
					upgrading.SetStage("Checking members list...");
					// The -1 defaults mean that a missing local members file compares lower than
					// any positive bundled version.
					versionFile = -1;
					versionFileInstalled = -1;
					dateFileInstalled = DateTime.MinValue;
					filedateFile = DateTime.MinValue;
					if (File.Exists(Utilities.FistsMembersPath))
					{
						Utilities.GetMembersListInfo(Utilities.FistsMembersPath, out versionFile,
							out filedateFile);
					}
					Utilities.GetMembersListInfo(Utilities.FistsMembersPathInstalled, out versionFileInstalled,
						out dateFileInstalled);
					// The bundled list is copied only when its version is positive and strictly
					// greater. For example, a bundled 12 replaces a local 11 or a missing file
					// (-1), but not a local 12.
					if (versionFileInstalled > 0 && versionFileInstalled > versionFile)
					{
						upgrading.SetStage("Installing new members list...");
						Logger.Log2(string.Format("Replacing member list version {0} with bundled version {1}",
                            versionFile.ToString(), versionFileInstalled.ToString()));
						// Any failure in reading either file's info or in the copy is caught below
						// and logged, and the upgrade continues.
						Utilities.SafeCopyFile(Utilities.FistsMembersPathInstalled, Utilities.FistsMembersPath);
					}
				}
				catch (Exception ex)
				{
					Logger.Log2("Exception while checking/replacing member list with issued version", ex);
				}

				// Update or install fists entries if issued file is newer
				HashStore hash;
				try
				{
					upgrading.SetStage("Checking entries list...");
					// Only the property read happens here; the value is not used later in this
					// method. Any exception is logged and the upgrade carries on.
					hash = Utilities.FistsEntries;
				}
				catch (Exception ex)
				{
					Logger.Log2("Exception while checking/replacing fists entries with issued version", ex);
				}

				// Update eucw countries file if issued file is newer
				try
				{
					// Each of the two country-file updates has its own try block, so a failure in
					// one is logged and does not prevent the other.
					upgrading.SetStage("Checking Snakes and Ladders countries file...");
					EucwSnakesAndLaddersConverter_2014.UpdateCountriesFileFromInstall();
				}
				catch (Exception ex)
				{
					Logger.Log2("Upgrading EuCW Snakes & Ladders countries file", ex);
				}

				// Update country.xml file if issued file is newer
				try
				{
					upgrading.SetStage("Checking country.xml...");
					new CountryListCl2b().UpdateCountryFile();
				}
				catch (Exception ex)
				{
					Logger.Log2("Updating country.xml", ex);
				}

				// Each UpgradedTo flag marks a step as done. The blocks run in release order, so
				// later steps see the values written by earlier ones. Flags set here are persisted
				// only by settings.Save at the end.
				if (!settings.UpgradedTo_2_5_0)
				{
					// From 2.4.0 to 2.5.0
					loggingSettings.lastExportFilterIndex = 1;
					settings.UpgradedTo_2_5_0 = true;
				}
				if (!settings.UpgradedTo_2_5_1)
				{
					// From 2.5.0 to 2.5.1
					settings.reportType = 0;
					settings.UpgradedTo_2_5_1 = true;
				}
				if (!settings.UpgradedTo_2_5_3)
				{
					// From 2.5.1 to 2.5.3
					loggingSettings.lastAdditionalFieldsNewQso = loggingSettings.lastAdditionalFields;
					settings.UpgradedTo_2_5_3 = true;
				}
				if (!settings.UpgradedTo_2_6_0)
				{
					// From 2.5.3 to 2.6.0
					upgrading.SetStage("Preparing logbook...");
					// The form is hidden during the logbook table upgrade and shown again
					// afterwards. If the table upgrade throws, the outer catch exits with the form
					// still hidden.
					Visible = false;
					QsoLogbook.DbTable.Upgrade_2_6_0();
					Visible = true;
					settings.UpgradedTo_2_6_0 = true;
				}
				if (!settings.UpgradedTo_2_7_1)
				{
					try
					{
						// The null check keeps a missing callsign from throwing here; the option
						// is switched on only when the callsign matches one hard-coded value,
						// ignoring case.
						if (settings.callsign != null && settings.callsign.ToUpper() == "CYMERIA")
						{
							loggingSettings.changeNameQTHFirstLetterToCap = true;
						}
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while setting changeNameQTHFirstLetterToCap", ex);
					}
					settings.UpgradedTo_2_7_1 = true;
				}
				if (!settings.UpgradedTo_2_7_2)
				{
					try
					{
						// Moves a stored report type of 11 to 12 and leaves every other value as
						// it is.
						if (settings.reportType == 11)
						{
							settings.reportType = 12;
						}
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while setting reportType", ex);
					}
					settings.UpgradedTo_2_7_2 = true;
				}
				if (!settings.UpgradedTo_2_8_0)
				{
					// From 2.7.2 to 2.8.0
					upgrading.SetStage("Setting up awards windows...");
					// The window state, location, size and list column settings are copied from
					// the old QRP award settings into oneXQrpSettings. The old group is then reset
					// and saved, so its persisted values go back to defaults and are not copied
					// again.
					FistsAwardDetailsQrpSettings fistsAwardDetailsQrpSettings =
						FistsAwardDetailsQrpSettings.Default;
					fistsAwardDetailsQrpSettings.Upgrade();
					oneXQrpSettings.FistsAwardDetailsWindowState =
						fistsAwardDetailsQrpSettings.FistsAwardDetailsWindowState;
					oneXQrpSettings.FistsAwardsDetailsLocation =
						fistsAwardDetailsQrpSettings.FistsAwardsDetailsLocation;
					oneXQrpSettings.FistsAwardsDetailsSize =
						fistsAwardDetailsQrpSettings.FistsAwardsDetailsSize;
					oneXQrpSettings.LvwQsosColumnWidths =
						fistsAwardDetailsQrpSettings.LvwQsosColumnWidths;
					oneXQrpSettings.LvwQsosSortColumnAscending =
						fistsAwardDetailsQrpSettings.LvwQsosSortColumnAscending;
					oneXQrpSettings.LvwQsosSortColumnId =
						fistsAwardDetailsQrpSettings.LvwQsosSortColumnId;
					fistsAwardDetailsQrpSettings.Reset();
					fistsAwardDetailsQrpSettings.Save();

					// The same copy, reset and save is applied to the old rag chewers settings,
					// this time into ragChewersSettings.
					FistsAwardDetailsRagChewersSettings fistsAwardDetailsRagChewersSettings =
						FistsAwardDetailsRagChewersSettings.Default;
					fistsAwardDetailsRagChewersSettings.Upgrade();
					ragChewersSettings.FistsAwardDetailsWindowState =
						fistsAwardDetailsRagChewersSettings.FistsAwardDetailsWindowState;
					ragChewersSettings.FistsAwardsDetailsLocation =
						fistsAwardDetailsRagChewersSettings.FistsAwardsDetailsLocation;
					ragChewersSettings.FistsAwardsDetailsSize =
						fistsAwardDetailsRagChewersSettings.FistsAwardsDetailsSize;
					ragChewersSettings.LvwQsosColumnWidths =
						fistsAwardDetailsRagChewersSettings.LvwQsosColumnWidths;
					ragChewersSettings.LvwQsosSortColumnAscending =
						fistsAwardDetailsRagChewersSettings.LvwQsosSortColumnAscending;
					ragChewersSettings.LvwQsosSortColumnId =
						fistsAwardDetailsRagChewersSettings.LvwQsosSortColumnId;
					fistsAwardDetailsRagChewersSettings.Reset();
					fistsAwardDetailsRagChewersSettings.Save();

					List<FistsAwardDetailsSettings> fistsAwardDetailsSettingsList =
						new List<FistsAwardDetailsSettings>(12);
					// One shared set of old window and list values, read from
					// FistsAwardDetailsSettings.Default, is copied into the five award groups
					// added below, so all five start out with identical layouts.
					FistsAwardDetailsSettings fistsAwardDetailsSettingsQrp =
						FistsAwardDetailsSettings.Default;
					fistsAwardDetailsSettingsQrp.Upgrade();
					fistsAwardDetailsSettingsList.Add(centurySettings);
					fistsAwardDetailsSettingsList.Add(platinumSettings);
					fistsAwardDetailsSettingsList.Add(millionaireSettings);
					fistsAwardDetailsSettingsList.Add(spectrumSettings);
					fistsAwardDetailsSettingsList.Add(downUnderSettings);
					foreach (FistsAwardDetailsSettings detailsSettings in fistsAwardDetailsSettingsList)
					{
						detailsSettings.FistsAwardDetailsWindowState =
							fistsAwardDetailsSettingsQrp.FistsAwardDetailsWindowState;
						detailsSettings.FistsAwardsDetailsLocation =
							fistsAwardDetailsSettingsQrp.FistsAwardsDetailsLocation;
						detailsSettings.FistsAwardsDetailsSize =
							fistsAwardDetailsSettingsQrp.FistsAwardsDetailsSize;
						detailsSettings.LvwQsosColumnWidths =
							fistsAwardDetailsSettingsQrp.LvwQsosColumnWidths;
						detailsSettings.LvwQsosSortColumnAscending =
							fistsAwardDetailsSettingsQrp.LvwQsosSortColumnAscending;
						detailsSettings.LvwQsosSortColumnId =
							fistsAwardDetailsSettingsQrp.LvwQsosSortColumnId;
					}
					// The shared defaults object is reset only after the loop, because the loop
					// reads its values; saving it then persists the reset.
					fistsAwardDetailsSettingsQrp.Reset();
					upgrading.SetStage("Removing any old awards window settings...");
					fistsAwardDetailsSettingsQrp.Save();

					string userSettingsTabId;
					// Turns the old numeric tab index into a tab control name. MemberLists and any
					// unrecognised value both map to "tabMemberLists".
					switch ((UserSettings.TabId_2_7_9)settings.userSettingsTab)
					{
						case UserSettings.TabId_2_7_9.General:
							userSettingsTabId = "tabGeneral";
							break;
						case UserSettings.TabId_2_7_9.Logging:
							userSettingsTabId = "tabLogging";
							break;
						case UserSettings.TabId_2_7_9.MemberLists:
						default:
							userSettingsTabId = "tabMemberLists";
							break;
					}
					settings.userSettingsTab = (int)UserSettings.TabId_2_8_0.General;
					// Substring(3) strips the "tab" prefix, so "tabLogging" is stored as
					// "Logging". The numeric tab setting is pinned to the General value of the new
					// enumeration.
					settings.UserSettingsTabId = userSettingsTabId.Substring(3);
					// This set of values (size and location of -1, Normal state, null column
					// widths, ascending sort, sort column -1) is the reset pattern used for
					// activity windows throughout this method.
					fistsActivitySubmitEntrySettings.Size = new Size(-1, -1);
					fistsActivitySubmitEntrySettings.Location = new Point(-1, -1);
					fistsActivitySubmitEntrySettings.WindowState = FormWindowState.Normal;
					fistsActivitySubmitEntrySettings.EucwQrsWeekLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.EucwQrsWeekLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.EucwQrsWeekLvwQsosSortColumnId = -1;

					try
					{
						// Shifts every report type above 3 up by one: a stored 5 becomes 6, while
						// 0 to 3 stay the same.
						if (settings.reportType > 3)
						{
							settings.reportType++;
						}
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while setting reportType", ex);
					}
					settings.UpgradedTo_2_8_0 = true;
				}
				if (!settings.UpgradedTo_3_0_1)
				{
					// Update from 3.0.0 to 3.0.1 - change column widths as they are now image only
					try
					{
						// The old width array is converted into the LvwQsosColumns string. The
						// widths are cleared only after a successful conversion; if the conversion
						// throws, the old widths are kept. The flag is set either way, so the step
						// is not retried.
						loggingSettings.LvwQsosColumns =
							QsoLogbook.UpgradeDefaultColumnWidthsTo_3_0_1(
							loggingSettings.LvwQsosColumnWidths);
						loggingSettings.LvwQsosColumnWidths = null;
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while calling UpgradeDefaultColumnWidthsTo_3_0_1", ex);
					}
					settings.UpgradedTo_3_0_1 = true;
				}
				if (!settings.UpgradedTo_3_0_2)
				{
					// Update from 3.0.1 to 3.0.2 - set logbook first use.
					loggingSettings.QsoLogbookFirstUse = true;
					try
					{
						// Shifts every report type above 4 up by one: 5 becomes 6, while 4 stays
						// the same. This shift comes after the 2.8.0 shift, so a stored 4 from
						// before 2.8.0 ends up as 6.
						if (settings.reportType > 4)
						{
							settings.reportType++;
						}
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while setting reportType", ex);
					}
					settings.UpgradedTo_3_0_2 = true;
				}
				// The old boolean becomes the enumerated source: true selects the Current value,
				// false selects LastLogged.
				if (!settings.UpgradedTo_3_0_5)
				{
					// Convert new QSO start date and time from boolean to enumerated values
					loggingSettings.DefaultQsoStartDateTimeSource =
						loggingSettings.useCurrentTime
						? (int)UserSettingsLogging.QsoStartDateTimeSource.Current
						: (int)UserSettingsLogging.QsoStartDateTimeSource.LastLogged;
					settings.UpgradedTo_3_0_5 = true;
				}
				if(!settings.UpgradedTo_3_1_3)
				{
					// Convert stored address from version pre 3.6.3 - only used for email text
					// replacement file
					string address =
						Utilities.SettingDecodePre_3_6_3(fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsAddress);
					// LastUsedAddress is written only when the decoded old address has text, so an
					// empty or missing old value leaves the current one untouched.
					if (!string.IsNullOrEmpty(address))
					{
						fistsActivitySubmitEntrySettings.LastUsedAddress = Utilities.SettingEncode(address);
					}
					settings.UpgradedTo_3_1_3 = true;
				}
				if (!settings.UpgradedTo_3_1_6)
				{
					// Default Activities column widths
					upgrading.SetStage("Reseting activities column widths...");
					// Every activity list view listed in this block gets the standard column and
					// sort reset.
					fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersV2LvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersV2LvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersV2LvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsLadderLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsLadderLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsLadderLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsFifthSundaysLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsFifthSundaysLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsFifthSundaysLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsInternationalDaysLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsInternationalDaysLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsInternationalDaysLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsExchangeYourAgeWeekLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsExchangeYourAgeWeekLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsExchangeYourAgeWeekLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsTwoMetreLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsTwoMetreLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsTwoMetreLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsDotDotDashLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsDotDotDashLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsDotDotDashLvwQsosSortColumnId = -1;
					settings.UpgradedTo_3_1_6 = true;
				}
				if (!settings.UpgradedTo_3_2_1)
				{
					// The last export dialect goes back to index 0.
					loggingSettings.lastExportDialect = 0;
					settings.UpgradedTo_3_2_1 = true;
				}
				if (!settings.UpgradedTo_3_2_5)
				{
					// Update 30m switch setting from string setting to boolean setting
					if (settings.callsign.ToUpper().Contains("OBVOVIO"))
					{
						// Turns the new 30m option on only for callsigns that contain one
						// hard-coded string. settings.callsign is used here without a null check.
						settings.Allow30mFrequenciesBelow10x1MHz = true;
					}
					settings.UpgradedTo_3_2_5 = true;
				}

				// Update the QSL Sent and QSL Received column widths in the Qso List View stored widths
				if (!settings.UpgradedTo_3_2_7)
				{
					try
					{
						string columns;
						string[] cols;
						string cols2;
						char[] id;
						int ctr;
						string[] parts;

						// LvwQsosColumns holds comma-separated "Name:width" pairs. Only the
						// QslSent and QslRcvd widths are rewritten; every other pair is rebuilt
						// unchanged.
						columns = loggingSettings.LvwQsosColumns;
						cols2 = string.Empty;
						if (!string.IsNullOrEmpty(columns))
						{
							id = new char[1] { ':' };
							// Empty entries are dropped, so "Call:60,,QslSent:40" is treated as
							// two pairs.
							cols = columns.Split(
								new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
							for (ctr = 0; ctr < cols.Length; ctr++)
							{
								parts = cols[ctr].Split(
									id, StringSplitOptions.RemoveEmptyEntries);
								// An entry without a width part, such as "Call", has no parts[1]
								// and throws here. The catch below logs the error, and the stored
								// string stays unchanged because it is written only after the
								// loop.
								switch (parts[0])
								{
									case "QslSent":

										parts[1] = "85";
										break;

									case "QslRcvd":

										parts[1] = "90";
										break;
								}
								// Only the first two colon-separated parts are kept. For example,
								// "Call:60,QslSent:40,QslRcvd:40" is rebuilt as
								// "Call:60,QslSent:85,QslRcvd:90," before the trailing comma is
								// removed.
								cols2 += string.Format("{0}:{1},", parts[0], parts[1]);
							}
							if (cols2.EndsWith(","))
							{
								cols2 = cols2.Substring(0, cols2.Length - 1);
							}
							loggingSettings.LvwQsosColumns = cols2;
						}
					}
					catch (Exception ex)
					{
						Logger.Log("FISTSLogConv.upgrade", "Changing the QSL Sent and QSL Rcvd column widths", ex);
					}
					settings.UpgradedTo_3_2_7 = true;
				}
				if (!settings.UpgradedTo_3_4_2)
				{
					// Remove Stamp display option
					upgrading.SetStage("Preparing logbook...");
					Visible = false;
					// The same hide, table upgrade and show sequence as the 2.6.0 step.
					QsoLogbook.DbTable.Upgrade_3_4_2();
					Visible = true;
					settings.UpgradedTo_3_4_2 = true;
				}
				if (!settings.UpgradedTo_3_4_5)
				{
					// Delete invalid EuCW Countries.xml file - the quote key words got corrupted
					string countriesPath = EucwSnakesAndLaddersConverter_2016.EucwCountriesPath;
					// The read-only flag is cleared first so that File.Delete does not fail on a
					// read-only file. Any error here is not caught locally and reaches the outer
					// catch, which aborts the whole upgrade.
					if (File.Exists(countriesPath))
					{
						Utilities.ClearReadOnlyFlag(countriesPath);
						File.Delete(countriesPath);
					}
					settings.UpgradedTo_3_4_5 = true;
				}
				if (!settings.UpgradedTo_3_4_6)
				{
					// Reset bad settings
					try
					{
						// Keeps the report type only when it is 0, 7, 8, 12 or 17; any other value
						// is set back to 0.
						if (settings.reportType != 0 &&
							settings.reportType != 17 &&
							settings.reportType != 7 &&
							settings.reportType != 8 &&
							settings.reportType != 12)
						{
							settings.reportType = 0;
						}
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while setting reportType", ex);
					}
					settings.UpgradedTo_3_4_6 = true;
				}
				// Each stored personal detail is decoded with the old scheme and then re-encoded
				// with the current SettingEncode, so all these fields end up in a single format.
				if (!settings.UpgradedTo_3_7_0)
				{
					// Convert stored settings from version pre 3.6.3
					fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsEmail =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsEmail));
					fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsAddress =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsAddress));
					fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsComments =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.EucwQrsWeekUserDetailsComments));
					fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersUserDetailsEmail =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersUserDetailsEmail));
					fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersUserDetailsComments =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.EucwSnakesAndLaddersUserDetailsComments));
					fistsActivitySubmitEntrySettings.FistsUserDetailsEmail =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.FistsUserDetailsEmail));
					fistsActivitySubmitEntrySettings.FistsUserDetailsComments =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.FistsUserDetailsComments));
					fistsActivitySubmitEntrySettings.FistsAmUserDetailsAddress =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.FistsAmUserDetailsAddress));
					fistsActivitySubmitEntrySettings.FistsAmUserDetailsEmail =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.FistsAmUserDetailsEmail));
					fistsActivitySubmitEntrySettings.FistsAmUserDetailsComments =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.FistsAmUserDetailsComments));
					fistsActivitySubmitEntrySettings.LastUsedEmail =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.LastUsedEmail));
					fistsActivitySubmitEntrySettings.LastUsedAddress =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsActivitySubmitEntrySettings.LastUsedAddress));
					fistsAwardCreateApplicationSettings.txtName =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsAwardCreateApplicationSettings.txtName));
					fistsAwardCreateApplicationSettings.txtPostalAddress =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsAwardCreateApplicationSettings.txtPostalAddress));
					fistsAwardCreateApplicationSettings.txtEmailAddress =
							Utilities.SettingEncode(
							Utilities.SettingDecodePre_3_6_3(
							fistsAwardCreateApplicationSettings.txtEmailAddress));
					// Ensure Fists 2m Weekend fields are what is expected
					fistsActivitySubmitEntrySettings.FistsTwoMetreLvwQsosColumnWidths = null;
					// The 2m weekend list view gets the standard reset a second time here, after
					// the 3.1.6 step.
					fistsActivitySubmitEntrySettings.FistsTwoMetreLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsTwoMetreLvwQsosSortColumnId = -1;
					settings.UpgradedTo_3_7_0 = true;
				}
				// From here on the steps are keyed on the numeric version, not on flags. Each
				// block raises settings.Version to its own threshold, so the next block's check
				// sees the new value. The logbook calls use matching names, for example 40203 goes
				// with Upgrade_4_2_3.
				if (settings.Version < 40101)
				{
					// Changes include alpha/numeric cleanup
					QsoLogbook.DbTable.Upgrade_4_1_1();
					settings.Version = 40101;
				}
				if (settings.Version < 40203)
				{
					upgrading.SetStage("Preparing logbook...");
					Visible = false;
					QsoLogbook.DbTable.Upgrade_4_2_3();
					Visible = true;
					settings.Version = 40203;
				}
				if (settings.Version < 40300)
				{
					// Reset stored settings
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosSortColumnId = -1;
					try
					{
						// Both NoCheck and NoAuto are switched to Automatic and the change is
						// logged; every other method is left as it is. A failure here is logged
						// and the version still advances.
						UserSettings.MemlistDownloadMethod method = (UserSettings.MemlistDownloadMethod)settings.SettingsDownloadMethod;
						switch (method)
						{
							case UserSettings.MemlistDownloadMethod.NoCheck:
							case UserSettings.MemlistDownloadMethod.NoAuto:
								UserSettings.MemlistDownloadMethod methodNew = UserSettings.MemlistDownloadMethod.Automatic;
								Logger.Log2(string.Format(
									"Changing download method from {0} to {1}",
									method.ToString(),
									methodNew.ToString()));
								settings.SettingsDownloadMethod = (int)methodNew;
								break;
						}
					}
					catch (Exception ex)
					{
						Logger.Log2("Exception while updating download method", ex);
					}
					settings.Version = 40300;
				}
				if (settings.Version < 40303)
				{
					// Reset fists exchange your age stored settings
					fistsActivitySubmitEntrySettings.FistsExchangeYourAgeWeekLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsExchangeYourAgeWeekLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsExchangeYourAgeWeekLvwQsosSortColumnId = -1;
					settings.Version = 40303;
				}
				if (settings.Version < 40400)
				{
					// Reset mechanical key days stored settings
					fistsActivitySubmitEntrySettings.FistsMechanicalKeyDaysLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsMechanicalKeyDaysLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsMechanicalKeyDaysLvwQsosSortColumnId = -1;
					settings.Version = 40400;
				}
				if (settings.Version < 40407)
				{
					// Down Under Net requires periodic updates to the files.  Check every 7 days (maximum
					// 1 week!)

					settings.MemberListDownloadCheckedDate = DateTime.UtcNow.AddDays(-7);
					// The member list check date is set to seven days before the current UTC time.
					settings.Version = 40407;
				}
				if (settings.Version < 40501)
				{
					// Changes include additional of indication of new FISTS Activities, new award entries
					try
					{
						// Decides which feature-update notices to turn on, based on how recently
						// the user submitted activity entries. The variable
						// listpreviousfistsladderentries is reused for all three entry lists.
						Utilities.FeatureUpdates feature = Utilities.FeatureUpdates.None;
						bool showFeatureEucw = false;
						bool showFeatureFists = false;
						FistsActivitySubmitEntrySettings fistsActivitiesEntrySettings =
							FistsActivitySubmitEntrySettings.Default;
						DateTime dateActivity;
						SubmittedEntryList listpreviousfistsladderentries =
							new SubmittedEntryList(
							fistsActivitiesEntrySettings.EucwSnakesAndLaddersPreviousEntries);
						dateActivity = listpreviousfistsladderentries.MostRecentActivityDate();
						// Snakes and ladders entries count when the latest one is within 6 months
						// of now. QRS week entries, below, use a 13-month window.
						if (dateActivity.AddMonths(6) > DateTime.UtcNow)
						{
							showFeatureEucw = true;
						}
						listpreviousfistsladderentries =
							new SubmittedEntryList(
							fistsActivitiesEntrySettings.EucwQrsWeekPreviousEntries);
						dateActivity = listpreviousfistsladderentries.MostRecentActivityDate();
						if (dateActivity.AddMonths(13) > DateTime.UtcNow)
						{
							showFeatureEucw = true;
						}
						listpreviousfistsladderentries =
							new SubmittedEntryList(
							fistsActivitiesEntrySettings.FistsLadderPreviousEntries);
						dateActivity = listpreviousfistsladderentries.MostRecentActivityDate();
						if (dateActivity.AddMonths(6) > DateTime.UtcNow)
						{
							showFeatureFists = true;
						}
						// With no recent activity in either group, every notice is turned on. For
						// example, a QRS week entry from 10 months ago and no recent ladder entry
						// gives only EucwActivities, while a recent ladder entry adds both FISTS
						// flags.
						if (!showFeatureFists && !showFeatureEucw)
						{
							feature = Utilities.FeatureUpdates.All;
						}
						else
						{
							if (showFeatureEucw)
							{
								feature |= Utilities.FeatureUpdates.EucwActivities;
							}
							if (showFeatureFists)
							{
								feature |= Utilities.FeatureUpdates.FistsActivities;
								feature |= Utilities.FeatureUpdates.FistsAwards;
							}
						}
						// The combined flags are stored as an unsigned integer. If anything above
						// throws, the notices keep their previous value and the version still
						// advances.
						settings.ShowFeatureUpdates = (uint)feature;
					}
					catch (Exception ex)
					{
						Logger.Log2(ex);
					}
					settings.Version = 40501;
				}
				if (settings.Version < 40600)
				{
					// Update DxccConflictAction to DXCCConflictActions.AlwaysWarn
					LoggingSettings.Default.DxccConflictAction = (int)Utilities.DxccConflictOption.Ask;
					// The DXCC conflict action is written through LoggingSettings.Default
					// directly, not through the loggingSettings local, before the logging control
					// runs its own step. The NewQsoSheet step after it has its own try, so a
					// failure there is logged and the column resets below still run.
					this.qlLogging.Upgrade_4_6_0();
					try
					{
						QuavaVan.QsoLogging.NewQsoSheet.Upgrade_4_6_0();
					}
					catch (Exception ex)
					{
						Logger.Log2(ex);
					}
					try
					{
						foreach (object details in detailsSettingsList)
						{
							// Each entry is matched against the listed settings types in order,
							// and only the first match has its column widths cleared; any entry
							// that matches none is logged by type name.
							FistsAwardDetailsSettings FADetailsSett = details as FistsAwardDetailsSettings;
							FistsAwardDetailsAlphaNumericSettings FADetailsANSett = details as FistsAwardDetailsAlphaNumericSettings;
							FistsAwardDetailsUsaWasSettings FADetailsUSWSett = details as FistsAwardDetailsUsaWasSettings;
							FistsAwardDetailsPrefixSettings FADetailsPxSett = details as FistsAwardDetailsPrefixSettings;
							FistsAwardDetailsFduAlphaNumericSettings FADetailsFduANSett = details as FistsAwardDetailsFduAlphaNumericSettings;
							if (FADetailsSett != null)
							{
								FADetailsSett.LvwQsosColumnWidths = null;
							}
							else if (FADetailsANSett != null)
							{
								FADetailsANSett.LvwQsosColumnWidths = null;
							}
							else if (FADetailsUSWSett != null)
							{
								FADetailsUSWSett.LvwQsosColumnWidths = null;
							}
							else if (FADetailsPxSett != null)
							{
								FADetailsPxSett.LvwQsosColumnWidths = null;
							}
							else if (FADetailsFduANSett != null)
							{
								FADetailsFduANSett.LvwQsosColumnWidths = null;
							}
							else
							{
								Logger.Log(UpgradeMethodName, "Unexpected FistsAwardDetails details settings type: " +
									details.GetType().Name);
							}
						}
					}
					catch (Exception ex)
					{
						Logger.Log2(ex);
					}
					try
					{
						fistsActivitySubmitEntrySettings.Size = new Size(-1, -1);
						int[] activityColumnWidthsFields = fistsActivitySubmitEntrySettings.EucwQrsWeekLvwQsosColumnWidths;
						int colUpgradeCtr = 0;
						// Reset all the columns widths for all the activity settings
						foreach (SettingsPropertyValue tmpActivityColProperty in fistsActivitySubmitEntrySettings.PropertyValues)
						{
							// Instead of naming each activity, every property of the submit-entry
							// settings whose name ends in LvwQsosColumnWidths is cleared and
							// counted. Properties added later are therefore covered automatically,
							// and the count goes to the log.
							if (tmpActivityColProperty.Name.EndsWith("LvwQsosColumnWidths"))
							{
								tmpActivityColProperty.PropertyValue = null;
								colUpgradeCtr++;
							}
						}
						Logger.Log(UpgradeMethodName, string.Format(
							"Reset {0} xxxLvwQsosColumnWidths properties", colUpgradeCtr));
					}
					catch (Exception ex)
					{
						Logger.Log2(ex);
					}
					// Times switch to 24-hour format whatever the user had chosen before.
					settings.ShowTimesIn24HourFormat = true;
					settings.Version = 40600;
				}
				if (settings.Version < 40701)
				{
					// The straight key week previous entries are emptied.
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekPreviousEntries = string.Empty;
					settings.Version = 40701;
				}
				if (settings.Version < 40800)
				{
					QsoLogbook.DbTable.Upgrade_4_8_0();
					// Update Additional/Activity columns widths settings to correspond to revised enumeration settings
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsStraightKeyWeekLvwQsosSortColumnId = -1;
					fistsActivitySubmitEntrySettings.FistsMechanicalKeyDaysLvwQsosColumnWidths = null;
					fistsActivitySubmitEntrySettings.FistsMechanicalKeyDaysLvwQsosSortColumnAscending = true;
					fistsActivitySubmitEntrySettings.FistsMechanicalKeyDaysLvwQsosSortColumnId = -1;
					settings.Version = 40800;
				}
				if (settings.Version < 40804)
				{
					QsoLogbook.DbTable.Upgrade_4_8_4();
					settings.Version = 40804;
				}
				if (settings.Version < 40805)
				{
					// This block and several below only advance the version number and do no other
					// work.
					settings.Version = 40805;
				}
				if (settings.Version < 40806)
				{
					settings.Version = 40806;
				}
				if (settings.Version < 40807)
				{
					QsoLogbook.DbTable.Upgrade_4_8_7();
					// The extra NewQsoSheet and state-column steps run only when the callsign
					// contains one hard-coded string. Each has its own try, so one failing does
					// not skip the other.
					if (settings.callsign.ToUpper().Contains("EVNENIA"))
					{
						try
						{
							NewQsoSheet.Upgrade_4_8_7_EVNENIA();
						}
						catch (Exception ex)
						{
							Logger.Log2(ex);
						}

						try
						{
							QsoLogbook.UpgradeStateColumn_4_8_7_EVNENIA();
						}
						catch (Exception ex)
						{
							Logger.Log2(ex);
						}
					}
					settings.Version = 40807;
				}
				if (settings.Version < 40808)
				{
					settings.Version = 40808;
				}
				if (settings.Version < 40900)
				{
					settings.Version = 40900;
				}
				if (settings.Version < 40901)
				{
					settings.Version = 40901;
				}
				if (settings.Version < 40902)
				{
					// The stored main window keeps its width, while its height is set to the
					// standard logbook height.
					settings.QuavaVanSize = new Size(settings.QuavaVanSize.Width,
						defaultSizeLogbookStandard.Height);
					settings.Version = 40902;
				}
				if (settings.Version < 40903)
				{
					settings.Version = 40903;
				}

				// Update default report button
				SetDefaultReportButton(
					new ReportButton[]{
						ReportButton.LadderButton,
						ReportButton.MechanicalKey24HourSprintsButton,
						ReportButton.StraightKey24HourSprintsButton,
						ReportButton.BugKey24HourSprintsButton,
						ReportButton.EucwQrsWeekButton,
						ReportButton.EucwSnakesAndLaddersButton,
						ReportButton.CallsignCheckListButton});

				// Save data in case we get through this OK ;-)
				foreach (ApplicationSettingsBase details in detailsSettingsList)
				{
					// All settings groups are saved only here, after every step has succeeded; an
					// exception before this point leaves the persisted settings as they were
					// before the upgrade.
					details.Save();
				}
				// Each remaining group is saved separately, because ApplicationSettingsBase.Save
				// persists only the instance it is called on.
				loggingSettings.Save();
				fistsActivityCreateEntrySettings.Save();
				fistsActivitySubmitEntrySettings.Save();
				newQsoSheetLayoutSettings.Save();
				fistsAwardCreateApplicationSettings.Save();
				fistsAwardQsoDetailsSettings.Save();
                // Clearing this flag before the save makes the About dialog below appear once
                // after each successful upgrade.
                settings.shownAboutDialog = false;
				upgrading.SetStage("Saving new configuration...");
				// settings is saved last, so the version number reaches the store together with
				// the values that its steps wrote.
				settings.Save();
				upgrading.SetStage("New configuration saved");
				Enabled = true;
			}
			catch (Exception ex)
			{
				// The failure is logged with the product version the user was trying to reach. The
				// progress window is hidden before the error message box is shown.
				Logger.Log("FISTSLogConv.QuavaVan_Load",
					"Unable to upgrade settings to " + Application.ProductVersion, ex);
				string titleBar = Application.ProductName + " " + Application.ProductVersion;
				if (upgrading != null)
				{
					upgrading.Visible = false;
				}
				MessageBox.Show(titleBar +
					": Unable to upgrade settings.  Please ask for help.\r\n\r\n" + ex.Message,
					titleBar + ": Unable to upgrade settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Application.Exit asks the message loops to close and then returns, so the return
				// is still needed to skip the About dialog code that follows.
				Application.Exit();
				return;
			}
            // Reached only after a completed upgrade, because the early return sits inside the
            // try. The progress window is hidden while the modal About dialog is open and shown
            // again afterwards.
            if (!settings.shownAboutDialog)
            {
                if (upgrading != null)
                {
                    upgrading.Visible = false;
                }
                Logger.Log2("Showing AboutDialog...");
                new About().ShowDialog();
                settings.shownAboutDialog = true;
                Logger.Log2("AboutDialog closed");
                // The shown flag is saved straight away, so the dialog does not appear again on
                // the next start.
                settings.Save();
                if (upgrading != null)
                {
                   upgrading.Visible = true;
                }
            }
            if (upgrading != null)
            {
                upgrading.SetStartTime();
            }
        }
    }
}
