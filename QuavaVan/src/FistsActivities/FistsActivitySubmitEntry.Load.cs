/*
 * Sets up the activity submission form when it loads, and stops on the first failure. It works out
 * the activity type from the activity's group key, sets the title and picks the starting step from
 * the checker's messages. For the chosen activity it fills one panel of entrant details from saved
 * settings and builds the QSO list columns. From the default file name it sets up the save dialog,
 * then records the column widths, fills the list and the totals, and enables the controls. Any
 * exception is shown through Logger.Log2Box and the form is closed, so a partly loaded form is
 * never left open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
	public partial class FistsActivitySubmitEntry : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every step sits inside one try block. A failure anywhere, including an unknown activity
		/// key or an exception thrown by a setting, ends in the catch at the bottom, which reports
		/// the error and closes the form. In that case initialized is never set here and
		/// EnableControls is not called.
		/// </summary>
		private void FistsActivitySubmitEntry_Load(System.Object sender, System.EventArgs e)
		{
			try
			{
				// The parse ignores case, so a group key of "fiststopgun" still maps to
				// FistsTopGun. A key that matches no ActivityType member makes Enum.Parse throw,
				// and the form closes. Every later branch depends on this value.
				activityType = (ActivityType)System.Enum.Parse(typeof(ActivityType), activity.Group.Key, true);
				// This is the base title. Two activities append their category to it below, and
				// the save dialog title at the end is built from the final Text.
				Text = activityResultSet.Title;

				// done here because event may not be loaded before constructors are created
				if (activityType == ActivityType.FistsTopGun)
				{
					// string.Empty is passed as the fallback value. With that fallback the title
					// ends in "Category: " with nothing after it.
					string category = activityResultSet.GetDetail<string>(TopGunConverter.Details.Category, string.Empty);

					Text += " - Category: " + category;
				}
				else if (activityType == ActivityType.FistsG0aydMemorial)
				{
					string category = activityResultSet.GetDetail<string>(G0aydMemorialConverter.Details.Category, string.Empty);

					Text += " - Category: " + category;
				}
				else if (activityType == ActivityType.FistsWordSearchCrossword)
				{
					// A small progress window is shown while the answers control is built, because
					// that construction runs on the UI thread before the form appears. Failing to
					// show it is only logged. Loading goes on either way.
					WordSearchCrosswordPreparing preparingForm = new WordSearchCrosswordPreparing();
					try
					{
						FISTSLogConv mainForm = FISTSLogConv.MainForm;
						preparingForm.Show(mainForm);
						// The window is centred on the main form after Show. For example, a main
						// form at Left 100 and Width 800 with a window 200 wide gives X = 100 +
						// 400 - 100 = 400.
						preparingForm. Location = new System.Drawing.Point(mainForm.Left + mainForm.Width / 2 - preparingForm.Width / 2,
																		   mainForm.Top + mainForm.Height / 2 - preparingForm.Height / 2);
						// Refresh paints the window straight away. Without it the window would
						// stay blank, because the UI thread is busy building the answers control
						// next.
						preparingForm.Refresh();
					}
					catch (System.Exception ex)
					{
						Logger.Log2(ex);
					}

					try
					{
						// Only the first result's QSO list feeds the answers control, and an empty
						// Results collection makes the indexer throw. The finally block still
						// closes the progress window before the exception reaches the outer
						// handler.
						WordSearchCrosswordAnswersControl = new WordSearchCrosswordAnswers(WordSearchCrosswordAnswers.WordSearchPuzzle.PuzzleId.Live2025, activityResultSet.Results[0].QsoList);
						// The answers control takes the panel's size and sits on top. lvwQsos is
						// hidden, although it is still filled with QSOs further down.
						pnlQsoList.Controls.Add(WordSearchCrosswordAnswersControl);
						WordSearchCrosswordAnswersControl.Size = pnlQsoList.Size;
						WordSearchCrosswordAnswersControl.BringToFront();
						lvwQsos.Visible = false;
					}
					finally
					{
						preparingForm.Close();
					}
				}

				helpProvider.HelpNamespace = Utilities.HelpPath;

				// settings must be assigned before the activity switch, because every branch reads
				// its defaults from it.
				settings = FistsActivitySubmitEntrySettings.Default;

				string defaultFilename = string.Empty;
				// The save dialog starts in the stored directory if there is one. Otherwise it
				// starts in the user's Personal folder.
				string folder = settings.DefaultDirectory;
				string multiFilterFileExtensions = string.Empty;

				if (string.IsNullOrEmpty(folder))
				{
					try
					{
						// An exception from GetFolderPath is swallowed. folder then keeps whatever
						// empty or null value the setting held.
						folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					}
					catch { }
				}

				// show the detailed report
				txtReport.Text = reporter.Messages;

				// If the checker produced no messages, the report step is skipped and the form
				// opens on the QSO list. Any message at all makes the report the first step shown.
				if (txtReport.Text.Length == 0)
				{
					txtReport.Text = "No problems found";
					SetStep(Step.QsoList);
				}
				else
				{
					SetStep(Step.Report);
				}

				tsmiViewQsoDetails.Visible = false;
				tsmiLine1.Visible = false;

				// All four detail panels are moved into pnlUserText at the same origin. Each one
				// reaches down to the submit button, so they overlap exactly. Each branch of the
				// switch below sets all four Visible flags so that only one panel shows.
				foreach (System.Windows.Forms.Panel panel in new System.Windows.Forms.Panel[] { pnlUserTextEucwSnakesAndLadders, pnlUserTextEucwQrsWeek, pnlUserTextFists, pnlUserTextFistsAm })
				{
					panel.Left = 0;
					panel.Top = 0;
					panel.Width = pnlUserText.Width;
					panel.Height = btnUserTextSubmit.Top;
					panel.Parent = pnlUserText;
				}

				// The list is cleared before the switch. The columns then come only from the
				// AddQsoListColumn calls, in the order they are made.
				lvwQsos.Items.Clear();
				lvwQsos.Columns.Clear();

				// listColumns records the column ids in the same order as the headers. Each list
				// item is built from it at the end, so it must be complete before the QSOs are
				// added. The 10 is only the starting capacity. Some layouts add more columns and
				// the list grows to fit.
				List<FistsAwardQsosListColumnId> listColumns = new List<FistsAwardQsosListColumnId>(10);

				switch (activityType)
				{
					case ActivityType.EucwQrsWeek:
						{
							pnlUserTextEucwSnakesAndLadders.Visible = false;
							pnlUserTextEucwQrsWeek.Visible = true;
							pnlUserTextFists.Visible = false;
							pnlUserTextFistsAm.Visible = false;

							// For the station, the callsigns found in the log come first and the
							// saved setting is only a fallback. For name, QTH, email and address
							// the order is the other way round: the setting for this activity
							// comes first, then the last-used value.
							string stationUsedForThisEvent = activityResultSet.EntrantCallsigns.GetCallsignList();

							if (stationUsedForThisEvent.Length == 0)
								stationUsedForThisEvent = settings.EucwQrsWeekUserDetailsStation;

							string operatorsName = settings.EucwQrsWeekUserDetailsName;

							if (operatorsName.Length == 0)
								operatorsName = settings.LastUsedName;

							string operatorsQth = settings.EucwQrsWeekUserDetailsQth;

							if (operatorsQth.Length == 0)
								operatorsQth = settings.LastUsedQth;

							// Email, address and comments are stored in encoded form. Both the
							// activity setting and the last-used fallback go through SettingDecode
							// before use.
							string emailAddress = Utilities.SettingDecode(settings.EucwQrsWeekUserDetailsEmail);

							if (emailAddress.Length == 0)
								emailAddress = Utilities.SettingDecode(settings.LastUsedEmail);

							string postalAddress = Utilities.SettingDecode(settings.EucwQrsWeekUserDetailsAddress);

							if (postalAddress.Length == 0)
								postalAddress = Utilities.SettingDecode(settings.LastUsedAddress);

							string membershipOfClub = settings.EucwQrsWeekUserDetailsClub;

							// If no club or member number is saved, the value the converter placed
							// in the result set details is used instead.
							if (membershipOfClub.Length == 0)
								membershipOfClub = activityResultSet.GetDetailString(EucwQrsWeekConverter.Details.Club);

							string memberNo = settings.EucwQrsWeekUserDetailsMemberNo;

							if (memberNo.Length == 0)
								memberNo = activityResultSet.GetDetailString(EucwQrsWeekConverter.Details.MemberNo);


							txtEucwQrsWeekYear.Text = activityResultSet.DateTitle;
							txtEucwQrsWeekStation.Text = stationUsedForThisEvent;
							txtEucwQrsWeekName.Text = operatorsName;
							txtEucwQrsWeekQth.Text = operatorsQth;
							txtEucwQrsWeekEmail.Text = emailAddress;
							txtEucwQrsWeekAddress.Text = postalAddress;

							// The club match ignores case and looks for the word anywhere in the
							// text. "Fists club" selects "FISTS", "agcw e.V." selects "AGCW-DL",
							// and anything else is shown as typed. The combo is filled first so
							// that these texts can match its items.
							string upClubName = membershipOfClub.ToUpper();

							LoadEuCwQrsWeekClub(cboEucwQrsWeekClub);

							if (upClubName.Contains("FISTS"))
								cboEucwQrsWeekClub.Text = "FISTS";
							else if (upClubName.Contains("AGCW"))
								cboEucwQrsWeekClub.Text = "AGCW-DL";
							else
								cboEucwQrsWeekClub.Text = membershipOfClub;

							txtEucwQrsWeekMemberNo.Text = memberNo;

							try
							{
								// A stored index of -1 leaves nothing selected, so the finally
								// block falls back to the first class. An index outside the list
								// makes the setter throw, and the form closes after the finally
								// block has run.
								cboEucwQrsWeekClass.SelectedIndex = settings.EucwQrsWeekUserDetailsClass;
							}
							finally
							{
								if (cboEucwQrsWeekClass.SelectedIndex == -1)
									cboEucwQrsWeekClass.SelectedIndex = 0;
							}

							try
							{
								// The detail is cast to a string array. Any failure in this block
								// is shown to the user, but loading carries on with whatever items
								// were added.
								string[] readableMorseCallsigns = (string[])activityResultSet.GetDetail(EucwQrsWeekConverter.Details.MostReadAbleMorseCallsigns);

								// even when the QSO count is zero we expect the call to be returned back as an empty array 
								if (readableMorseCallsigns == null)
									readableMorseCallsigns = new string[] { "" };

								// The same callsign list feeds all three choice boxes.
								cboEucwQrsWeekMostReadableMorse1.Items.AddRange(readableMorseCallsigns);
								cboEucwQrsWeekMostReadableMorse2.Items.AddRange(readableMorseCallsigns);
								cboEucwQrsWeekMostReadableMorse3.Items.AddRange(readableMorseCallsigns);
							}
							catch (System.Exception ex)
							{
								Logger.Log2Box(ex);
							}

							try
							{
								// The three saved choices are restored after the items are in
								// place. Any exception here is shown and then ignored.
								cboEucwQrsWeekMostReadableMorse1.Text = settings.EucwQrsWeekUserDetailsMostReadableMorse1;
								cboEucwQrsWeekMostReadableMorse2.Text = settings.EucwQrsWeekUserDetailsMostReadableMorse2;
								cboEucwQrsWeekMostReadableMorse3.Text = settings.EucwQrsWeekUserDetailsMostReadableMorse3;
							}
							catch (System.Exception ex)
							{
								Logger.Log2Box(ex);
							}

							try
							{
								// As with the class, a stored index of -1 falls back to the first
								// preference.
								cboEucwQrsWeekAwardPreference.SelectedIndex = settings.EucwQrsWeekUserDetailsAwardPreference;
							}
							finally
							{
								if (cboEucwQrsWeekAwardPreference.SelectedIndex == -1)
									cboEucwQrsWeekAwardPreference.SelectedIndex = 0;
							}

							txtEucwQrsWeekComments.Text = Utilities.SettingDecode(settings.EucwQrsWeekUserDetailsComments);

							AddQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 75, listColumns);
							AddQsoListColumn("Time", FistsAwardQsosListColumnId.Start, 48, listColumns);
							AddQsoListColumn("Call", FistsAwardQsosListColumnId.Callsign, 75, listColumns);
							AddQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 40, listColumns);
							AddQsoListColumn("Mode", FistsAwardQsosListColumnId.Mode, 45, listColumns);
							AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 65, listColumns);
							AddQsoListColumn("RST Rcvd", FistsAwardQsosListColumnId.RstRcvd, 70, listColumns);
							AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
							AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);

							defaultFilename = activityResultSet.DefaultFileName;

							break;
						}
					// The snakes and ladders panel needs only the period, callsigns, name, email
					// and comments.
					case ActivityType.EucwSnakesAndLadders:
						{
							pnlUserTextEucwSnakesAndLadders.Visible = true;
							pnlUserTextEucwQrsWeek.Visible = false;
							pnlUserTextFists.Visible = false;
							pnlUserTextFistsAm.Visible = false;

							string callsignsUsed = activityResultSet.EntrantCallsigns.GetCallsignList();

							// The log's callsigns come first, and the saved callsigns are used
							// only when the log gave none.
							if (callsignsUsed.Length == 0)
								callsignsUsed = settings.EucwSnakesAndLaddersUserDetailsCallsigns;

							string myName = settings.EucwSnakesAndLaddersUserDetailsName;

							if (myName.Length == 0)
								myName = settings.LastUsedName;

							string myEmail = Utilities.SettingDecode(settings.EucwSnakesAndLaddersUserDetailsEmail);

							if (myEmail.Length == 0)
								myEmail = Utilities.SettingDecode(settings.LastUsedEmail);

							txtEucwSnakesAndLaddersPeriod.Text = activityResultSet.DateTitle;
							txtEucwSnakesAndLaddersCallsigns.Text = callsignsUsed;
							txtEucwSnakesAndLaddersName.Text = myName;
							txtEucwSnakesAndLaddersEmail.Text = myEmail;

							txtEucwSnakesAndLaddersComments.Text = Utilities.SettingDecode(settings.EucwSnakesAndLaddersUserDetailsComments);

							// The older layout, chosen from the start month, has a locator column
							// but no frequency, points or explanation. The newer layout adds
							// those, and its scoring column depends on entryYear.
							if (EucwSnakesAndLaddersConverter.Is2014Activity(activityResultSet.StartMonth))
							{
								AddQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 75, listColumns);
								AddQsoListColumn("Time", FistsAwardQsosListColumnId.Start, 48, listColumns);
								AddQsoListColumn("End", FistsAwardQsosListColumnId.End, 48, listColumns);
								AddQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 40, listColumns);
								AddQsoListColumn("Call", FistsAwardQsosListColumnId.Callsign, 75, listColumns);
								AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 65, listColumns);
								AddQsoListColumn("RST Rcvd", FistsAwardQsosListColumnId.RstRcvd, 70, listColumns);
								AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
								AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
								AddQsoListColumn("Locator", FistsAwardQsosListColumnId.Gridsquare, 55, listColumns);
							}
							else
							{
								AddQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 75, listColumns);
								AddQsoListColumn("Time", FistsAwardQsosListColumnId.Start, 48, listColumns);
								AddQsoListColumn("End", FistsAwardQsosListColumnId.End, 48, listColumns);
								AddQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 40, listColumns);
								AddQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 55, listColumns);
								AddQsoListColumn("Call", FistsAwardQsosListColumnId.Callsign, 75, listColumns);
								AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 40, listColumns);
								AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 45, listColumns);
								AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
								AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
								AddQsoListColumn("Loc", FistsAwardQsosListColumnId.Gridsquare, 45, listColumns);

								// entryYear is read here but is not assigned in this method, so it
								// must already hold the entry's year when the form loads. For
								// example, 2015 gives a Mult column and 2016 gives Points.
								if (entryYear >= 2016)
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
								else
									AddQsoListColumn("Mult", FistsAwardQsosListColumnId.Multiplier, 45, listColumns);

								AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 220, listColumns);
							}

							// Before 2016 this branch leaves lblPoints as it was. The point total
							// is still added to its text at the end.
							if (entryYear >= 2016)
								lblPoints.Visible = true;

							defaultFilename = activityResultSet.DefaultFileName;

							break;
						}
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
						{
							// In this group the points label is shown by default. A few activities
							// below hide it again.
							pnlUserTextEucwSnakesAndLadders.Visible = false;
							pnlUserTextEucwQrsWeek.Visible = false;
							pnlUserTextFists.Visible = true;
							pnlUserTextFistsAm.Visible = false;
							lblPoints.Visible = true;

							// The callsign comes only from the log, with no fallback from
							// settings. It is trimmed before display.
							string operatorsCall = activityResultSet.EntrantCallsigns.GetCallsignList();

							string operatorsName = settings.FistsUserDetailsName;

							if (operatorsName.Length == 0)
								operatorsName = settings.LastUsedName;

							string operatorsEmail = Utilities.SettingDecode(settings.FistsUserDetailsEmail);

							if (operatorsEmail.Length == 0)
								operatorsEmail = Utilities.SettingDecode(settings.LastUsedEmail);

							txtFistsDate.Text = activityResultSet.DateTitle;
							txtFistsCallsign.Text = operatorsCall.Trim();
							txtFistsName.Text = operatorsName;
							txtFistsEmail.Text = operatorsEmail;

							txtFistsComments.Text = Utilities.SettingDecode(settings.FistsUserDetailsComments);

							AddQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 75, listColumns);
							AddQsoListColumn("Time", FistsAwardQsosListColumnId.Start, 48, listColumns);

							// Only these two activities get an End time column, placed between
							// Time and Freq.
							if (activityType == ActivityType.FistsCumulatives || activityType == ActivityType.FistsListenForLearners)
								AddQsoListColumn("End", FistsAwardQsosListColumnId.End, 48, listColumns);

							// Every activity in this group gets a Freq column. Only its width
							// changes: 45 for Winter Sports and Royal Platinum Jubilee, 55 for Two
							// Metre and the three key-week types, and 65 for all the others.
							switch (activityType)
							{
								case ActivityType.FistsWinterSports:
									AddQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 45, listColumns);
									break;
								case ActivityType.FistsTwoMetre:
									AddQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 55, listColumns);
									break;
								case ActivityType.FistsRoyalPlatinumJubilee:
									AddQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 45, listColumns);
									break;
								default:
									if (activityType == ActivityType.FistsStraightKeyWeek ||
										activityType == ActivityType.FistsBugKeyWeek ||
										activityType == ActivityType.FistsMechanicalKeyDays
									)
										AddQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 55, listColumns);
									else
										AddQsoListColumn("Freq", FistsAwardQsosListColumnId.Freq, 65, listColumns);

									break;
							}

							// The Call column is 75 wide for these five activities and 65 for the
							// rest.
							AddQsoListColumn("Call", FistsAwardQsosListColumnId.Callsign,
								activityType == ActivityType.FistsChadburnCup ||
								activityType == ActivityType.FistsExchangeYourAgeWeek ||
								activityType == ActivityType.FistsMechanicalKey24HourSprints ||
								activityType == ActivityType.FistsStraightKey24HourSprints ||
								activityType == ActivityType.FistsBugKey24HourSprints ?
								75 : 65, listColumns);

							// Each header is display text only. The column id decides which QSO
							// field fills the column, so some headers reuse ids. "Chapter", "Day"
							// and "FISTS" show the Explain field, "W3W Locator" shows Comment,
							// "MyRig" and "Rig" show Country and State, and Chadburn's call
							// columns use Name and Qth. The total at the end always sums the QSOs'
							// Points.
							switch (activityType)
							{
								case ActivityType.FistsLadder:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST Rcvd", FistsAwardQsosListColumnId.RstRcvd, 75, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 90, listColumns);
									break;
								case ActivityType.FistsFifthSundays:
									{
										// From 2016 onward Fifth Sundays drops the Member and
										// Explain columns. The other columns are the same.
										if (entryYear >= 2016)
										{
											AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
											AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
											AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
											AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
											AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
										}
										else
										{
											AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
											AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
											AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
											AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
											AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
											AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
											AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 70, listColumns);
										}
										break;
									}
								case ActivityType.FistsInternationalDays:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Day", FistsAwardQsosListColumnId.Explain, 70, listColumns);
									break;
								case ActivityType.FistsExchangeYourAgeWeek:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("Age", FistsAwardQsosListColumnId.Age, 40, listColumns);
									AddQsoListColumn("Bonus", FistsAwardQsosListColumnId.SubPoints, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsStraightKeyWeek:
								case ActivityType.FistsBugKeyWeek:
								case ActivityType.FistsWordSearchCrossword:
								case ActivityType.FistsMechanicalKeyDays:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 70, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Chapter", FistsAwardQsosListColumnId.Explain, 75, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									// The Comment column is added only for entries from 2025
									// onward.
									if ( entryYear >= 2025 )
										AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 75, listColumns);

									// The crossword shares this layout but has no points total to
									// show, so it hides the label that was shown above.
									if (activityType == ActivityType.FistsWordSearchCrossword)
										lblPoints.Visible = false;

									break;
								case ActivityType.FistsThreeHourSprint:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsMechanicalKey24HourSprints:
								case ActivityType.FistsStraightKey24HourSprints:
								case ActivityType.FistsBugKey24HourSprints:
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 80, listColumns);
									break;
								case ActivityType.FistsWinterWarmer:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Chapter", FistsAwardQsosListColumnId.Explain, 100, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsBigBen:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Chapter", FistsAwardQsosListColumnId.Explain, 100, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsWhat3Words:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("W3W Locator", FistsAwardQsosListColumnId.Comment, 400, listColumns);
									break;
								case ActivityType.FistsTwoMetre:
									// Before 2019 the per-QSO score is shown from SubPoints under
									// the "Points" header, followed by distance and multiplier,
									// and Points appears as "Total". From 2019 onward the points
									// label is hidden and a country and DXCC layout is used.
									if(entryYear < 2019)
									{ 
										AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
										AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
										AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
										AddQsoListColumn("My Loc.", FistsAwardQsosListColumnId.MyGridsquare, 55, listColumns);
										AddQsoListColumn("Locator", FistsAwardQsosListColumnId.Gridsquare, 55, listColumns);
										AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
										AddQsoListColumn("Points", FistsAwardQsosListColumnId.SubPoints, 45, listColumns);
										AddQsoListColumn("Distance", FistsAwardQsosListColumnId.Distance, 60, listColumns);
										AddQsoListColumn("Multiplier", FistsAwardQsosListColumnId.Multiplier, 60, listColumns);
										AddQsoListColumn("Total", FistsAwardQsosListColumnId.Points, 40, listColumns);
									}
									else
									{
										lblPoints.Visible = false;
										AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 50, listColumns);
										AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 50, listColumns);
										AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
										AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
										AddQsoListColumn("Country", FistsAwardQsosListColumnId.Country, 75, listColumns);
										AddQsoListColumn("DXCC", FistsAwardQsosListColumnId.Dxcc, 45, listColumns);
										AddQsoListColumn("FISTS", FistsAwardQsosListColumnId.Member, 50, listColumns);
										AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
										AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 90, listColumns);
									}
									break;
								case ActivityType.FistsDotDotDash:
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Temp", FistsAwardQsosListColumnId.Temperature, 55, listColumns);
									AddQsoListColumn("RX Pwr", FistsAwardQsosListColumnId.RxPower, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsWinYearbook:
									AddQsoListColumn("RSGB Member", FistsAwardQsosListColumnId.Member, 90, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsWinRogerSoFar:
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 90, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									break;
								case ActivityType.FistsTopGun:
									AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 45, listColumns);
									AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 45, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("FISTS", FistsAwardQsosListColumnId.Explain, 60, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("MyRig", FistsAwardQsosListColumnId.Country, 72, listColumns);
									AddQsoListColumn("Rig", FistsAwardQsosListColumnId.State, 72, listColumns);
									break;
								case ActivityType.FistsEuropeanTour:
									AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 50, listColumns);
									AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 50, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("DXCC", FistsAwardQsosListColumnId.Country, 85, listColumns);
									AddQsoListColumn("FISTS", FistsAwardQsosListColumnId.Member, 50, listColumns);
									AddQsoListColumn("Pts", FistsAwardQsosListColumnId.Points, 30, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 80, listColumns);
									break;
								case ActivityType.FistsG0aydMemorial:
									AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 50, listColumns);
									AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 50, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 80, listColumns);
									break;
								case ActivityType.FistsCallThatAnAerial:
									// Only this activity shows the extra text field. It starts
									// empty, and its label marks it with an asterisk.
									lblFistsExtra.Text = "Antenna Descriptions: *";
									lblFistsExtra.Visible = true;
									txtFistsExtra.Text = string.Empty;
									toolTip.SetToolTip(txtFistsExtra, "Please type description(s) of the antenna(s) you used.");
									txtFistsExtra.Visible = true;
									AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 50, listColumns);
									AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 50, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 80, listColumns);
									break;
								case ActivityType.FistsBonfireNightValves:
									AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 50, listColumns);
									AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 50, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 80, listColumns);
									break;
								case ActivityType.FistsAccuracyChallenge:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Explain, 100, listColumns);
									break;
								case ActivityType.FistsListenForLearners:
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 350, listColumns);
									break;
								case ActivityType.FistsWordSearch:
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("My Power", FistsAwardQsosListColumnId.TxPower, 65, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 90, listColumns);
									break;
								case ActivityType.FistsWinterSports:
									AddQsoListColumn("FISTS", FistsAwardQsosListColumnId.Member, 50, listColumns);
									AddQsoListColumn("My Pwr", FistsAwardQsosListColumnId.TxPower, 50, listColumns);
									AddQsoListColumn("Locator", FistsAwardQsosListColumnId.Gridsquare, 55, listColumns);
									AddQsoListColumn("Country", FistsAwardQsosListColumnId.Country, 95, listColumns);
									AddQsoListColumn("DXCC", FistsAwardQsosListColumnId.Dxcc, 45, listColumns);
									AddQsoListColumn("Distance", FistsAwardQsosListColumnId.Distance, 60, listColumns);
									AddQsoListColumn("Comment", FistsAwardQsosListColumnId.Comment, 130, listColumns);
									lblPoints.Visible = false;
									break;
								case ActivityType.FistsDunkirkMemorial:
									AddQsoListColumn("Locator", FistsAwardQsosListColumnId.Gridsquare, 55, listColumns);
									AddQsoListColumn("Distance", FistsAwardQsosListColumnId.Distance, 60, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 270, listColumns);
									break;
								case ActivityType.FistsAnniversary:
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 320, listColumns);
									break;
								case ActivityType.FistsChadburnCup:
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Station Call", FistsAwardQsosListColumnId.Name, 70, listColumns);
									AddQsoListColumn("Operator Call", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 85, listColumns);
									// Chadburn Cup fixes the callsign to the value taken from the
									// log.
									txtFistsCallsign.ReadOnly = true;
									break;
								case ActivityType.FistsRoyalPlatinumJubilee:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST", FistsAwardQsosListColumnId.RstRcvd, 40, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 320, listColumns);
									break;
								case ActivityType.FistsCumulatives:
									AddQsoListColumn("RST Sent", FistsAwardQsosListColumnId.RstSent, 70, listColumns);
									AddQsoListColumn("RST Rcvd", FistsAwardQsosListColumnId.RstRcvd, 75, listColumns);
									AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 60, listColumns);
									AddQsoListColumn("QTH", FistsAwardQsosListColumnId.Qth, 80, listColumns);
									AddQsoListColumn("Member", FistsAwardQsosListColumnId.Member, 55, listColumns);
									AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);
									AddQsoListColumn("Explain", FistsAwardQsosListColumnId.Explain, 90, listColumns);
									break;
							}

							defaultFilename = activityResultSet.DefaultFileName;

							break;
						}
					case ActivityType.FistsSprint:
					case ActivityType.FistsSprintQrs:
					case ActivityType.FistsG3zqsStraightKey:
						{
							pnlUserTextEucwSnakesAndLadders.Visible = false;
							pnlUserTextEucwQrsWeek.Visible = false;
							pnlUserTextFists.Visible = false;
							pnlUserTextFistsAm.Visible = true;
							lblPoints.Visible = true;

							txtFistsAmDate.Text = activityResultSet.DateTitle;

							// This panel takes the saved call first and the log's callsigns only
							// as a fallback. That is the reverse of the station order used for QRS
							// Week.
							string callUsedForThisEvent = settings.FistsAmUserDetailsCallUsedForThisEvent;

							if (callUsedForThisEvent.Length == 0)
								callUsedForThisEvent = activityResultSet.EntrantCallsigns.GetCallsignList();

							string operatorsCall = settings.FistsAmUserDetailsOperatorsCall;

							if (operatorsCall.Length == 0)
								operatorsCall = activityResultSet.EntrantCallsigns.GetCallsignList();

							string operatorsName = settings.FistsAmUserDetailsOperatorsName;

							// The name is filled in three steps: the saved name for this panel,
							// then the last-used name, then the member name looked up from the
							// operator's call. The lookup is used only when that call belongs to a
							// current member.
							if (operatorsName.Length == 0)
							{
								operatorsName = settings.LastUsedName;

								if (operatorsName.Length == 0)
								{
									Callsign c = Callsign.GetCallsign(operatorsCall);

									if (c.IsCurrentFistsMember)
										operatorsName = c.FistsName;
								}
							}

							string fistsNumber = string.Empty;

							int fn = settings.FistsAmUserDetailsFistsNumber;

							// A stored number of zero or less counts as unset, so the member
							// number is looked up from the call used for this event.
							if (fn <= 0)
								fn = Callsign.GetCallsign(callUsedForThisEvent).FistsMemberNo;

							// A looked-up or stored number that passes the validity check is shown
							// as it is.
							if (Utilities.IsValidFistsMemberNo(fn))
							{
								fistsNumber = fn.ToString();
							}
							else
							{
								double tmp = activityResultSet.GetDetail(AmericasContestConverter.Details.MaxTxPwr, 0d);

								if (tmp > 0)
									fistsNumber = tmp.ToString();
							}

							string postalAddress = Utilities.SettingDecode(settings.FistsAmUserDetailsAddress);

							if (postalAddress.Length == 0)
								postalAddress = Utilities.SettingDecode(settings.LastUsedAddress);

							string emailAddress = Utilities.SettingDecode(settings.FistsAmUserDetailsEmail);

							if (emailAddress.Length == 0)
								emailAddress = Utilities.SettingDecode(settings.LastUsedEmail);

							// The class defaults to Club only when the event call is known and the
							// lookup marks it as a club.
							bool isClub = false;

							if (callUsedForThisEvent.Length != 0)
							{
								Callsign c = Callsign.GetCallsign(callUsedForThisEvent);

								isClub = c.IsFistsClub;
							}

							// The items are added in the order QRP, QRO, Club. The selection below
							// turns the enum value straight into an index, so this order must
							// match the numeric values of FistsAmClassType.
							cboFistsAmClass.Items.AddRange(
									new FistsAmClass[] {
									new FistsAmClass("QRP: 5 Watts output power or less", "QRP", FistsAmClassType.FistsAmClassQrp),
									new FistsAmClass("QRO: Over 5 Watts -100 Watts output power. 100 Watts is the maximum output power allowed.", "QRO", FistsAmClassType.FistsAmClassQro),
									new FistsAmClass("Club: (regardless of power)", "Club", FistsAmClassType.FistsAmClassClub) });

							try
							{
								FistsAmClassType selectClass;

								if (isClub)
								{
									selectClass = FistsAmClassType.FistsAmClassClub;
								}
								else
								{
									// A missing detail counts as 0. If the stored detail is not a
									// boxed double, the cast throws. The finally block below still
									// runs, but the exception then reaches the outer handler and the
									// form closes.
									double tmp = activityResultSet.GetDetail(AmericasContestConverter.Details.MaxTxPwr, 0d);

									// For example, a maximum power of 5 selects QRP, 5.5 selects
									// QRO, and 0 or a missing detail selects QRO.
									if (tmp > 0)
										selectClass = tmp <= 5 ? FistsAmClassType.FistsAmClassQrp : FistsAmClassType.FistsAmClassQro;
									else
										selectClass = FistsAmClassType.FistsAmClassQro; // Default to QRO if we don't know
								}
								
								cboFistsAmClass.SelectedIndex = (int)selectClass;
							}
							finally
							{
								// If no class ended up selected, QRO is selected as the fallback.
								if (cboFistsAmClass.SelectedIndex == -1)
								{
									cboFistsAmClass.SelectedIndex = (int)FistsAmClassType.FistsAmClassQro;  // Default to QRO
								}
							}

							// The club member number always starts empty on this panel.
							string fistsClubNumber = string.Empty;

							txtFistsAmCallUsedForThisEvent.Text = callUsedForThisEvent;
							txtFistsAmOperatorsCall.Text = operatorsCall;
							txtFistsAmOperatorsName.Text = operatorsName;
							txtFistsAmFistsNumber.Text = fistsNumber;
							txtFistsAmAddress.Text = postalAddress;
							txtFistsAmEmail.Text = emailAddress;
							txtFistsAmTypeOfKeyUsed.Text = settings.FistsAmUserDetailsTypeOfKeyUsed;
							txtFistsAmClubName.Text = settings.FistsAmUserDetailsClubName;
							txtFistsAmClubFistsNumber.Text = fistsClubNumber;
							txtFistsAmComments.Text = Utilities.SettingDecode(settings.FistsAmUserDetailsComments);

							AddQsoListColumn("Date", FistsAwardQsosListColumnId.Date, 75, listColumns);
							AddQsoListColumn("Time", FistsAwardQsosListColumnId.Start, 48, listColumns);
							AddQsoListColumn("Call", FistsAwardQsosListColumnId.Callsign, 75, listColumns);
							AddQsoListColumn("Band", FistsAwardQsosListColumnId.Band, 40, listColumns);
							AddQsoListColumn("Sent", FistsAwardQsosListColumnId.RstSent, 40, listColumns);
							AddQsoListColumn("Rcvd", FistsAwardQsosListColumnId.RstRcvd, 45, listColumns);
							AddQsoListColumn("State/Prov/Country", FistsAwardQsosListColumnId.Qth, 115, listColumns);
							AddQsoListColumn("Name", FistsAwardQsosListColumnId.Name, 100, listColumns);
							AddQsoListColumn("FISTS#", FistsAwardQsosListColumnId.Member, 55, listColumns);
							AddQsoListColumn("RX Pwr", FistsAwardQsosListColumnId.RxPower, 55, listColumns);
							AddQsoListColumn("Mult", FistsAwardQsosListColumnId.Explain, 35, listColumns);
							AddQsoListColumn("Points", FistsAwardQsosListColumnId.Points, 45, listColumns);

							defaultFilename = activityResultSet.DefaultFileName;
							break;
						}
					default:
						throw new System.ApplicationException("Unexpected activityType: " + ((int)activityType).ToString());
				}

				// The dialog filter follows the default file's extension. Path.GetExtension
				// returns ".adi", and removing the dot leaves "adi". The match is case-sensitive,
				// so "ADI", or any other extension, leaves the filter empty.
				switch (System.IO.Path.GetExtension(defaultFilename).Replace(".", ""))
				{
					case "adi":
						multiFilterFileExtensions = "Official ADIF entry format (*.adi)|*.adi|CSV suitable for spreadsheets (*.csv)|*.csv";
						break;
					case "csv":
						multiFilterFileExtensions = "CSV suitable for spreadsheets (*.csv)|*.csv";
						break;
					case "txt":
						multiFilterFileExtensions = "Official text entry format (*.txt)|*.txt|CSV suitable for spreadsheets (*.csv)|*.csv";
						break;
				}

				saveFileDialog.Title = "Save " + Text;
				saveFileDialog.InitialDirectory = folder;
				saveFileDialog.Filter = multiFilterFileExtensions;
				// FilterIndex counts from 1, so the first filter is preselected. That is the
				// official format where one is offered, otherwise CSV.
				saveFileDialog.FilterIndex = 1;
				// Every ".adi", ".txt" and ".csv" is removed from anywhere in the name, so
				// "entry.adi" becomes "entry". The extension then comes from the selected filter.
				saveFileDialog.FileName = defaultFilename.Replace(".adi", "").Replace(".txt", "").Replace(".csv", "");

				// The column widths are recorded before LoadLayout runs, so they hold the widths
				// set by AddQsoListColumn in this method.
				initialLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];

				for (int i = 0; i < lvwQsos.Columns.Count; i++)
				{
					initialLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
				}

				LoadLayout();

				// The answers control exists only for the crossword. It is resized to the list's
				// final size once the layout has been applied.
				WordSearchCrosswordAnswersControl?.ResizeEnd(lvwQsos.Size);

				// add to QSO list
				int totalPoints = 0;

				// QSOs from every result go into one list. Each item builds its cells from
				// listColumns. The total sums each QSO's Points, so three QSOs worth 2, 2 and 5
				// add " 9" to the label.
				foreach (FistsActivityResult result in activityResultSet.Results)
				{
					foreach (FistsAwardQso q in result.QsoList)
					{
						lvwQsos.Items.Add(new FistsAwardQsosListViewItem(q, listColumns));
						totalPoints += q.Points;
					}
				}

				lblPoints.Text += " " + totalPoints.ToString();

				// Accuracy Challenge also shows its bonus. If the detail is missing or is not a
				// boxed int, the cast throws and is ignored, so the label simply has no bonus.
				if (activityType == ActivityType.FistsAccuracyChallenge)
				{
					try
					{
						int bonusPoints = (int)activityResultSet.GetDetail(AccuracyChallengeConverter.Details.BonusPoints);

						lblPoints.Text += "  Bonus: " + bonusPoints.ToString();
					}
					catch { }
				}

				lvwQsos.Focus();

				// The count covers all results, including QSOs in a list hidden behind the
				// crossword answers.
				lblNumberOfQsos.Text += " " + lvwQsos.Items.Count.ToString();

				lblActivityRules.Links[0].LinkData = activity.WebUrl;

				// initialized is set only after every step above has succeeded.
				initialized = true;

				EnableControls(true);
			}
			catch (System.Exception ex)
			{
				// This is the single exit for any failure during loading. The error is shown to
				// the user and the form closes instead of opening half set up.
				Logger.Log2Box(ex);
				Close();
			}
		}
	}
}
