/*
 * Manages the QSO list view on the activity entry form: it builds its columns, sorts it, sets
 * which buttons are enabled, handles select-all and copy from the keyboard and context menu, and
 * saves the form layout. Each ColumnHeader.Tag holds a FistsAwardQsosListColumnId, set by
 * AddQsoListColumn. The sort handler and the clipboard copy read that Tag back, so every column
 * must be added through AddQsoListColumn. The sort handler records the last sort column and
 * direction in lvwQsosLastSortColumnId and lvwQsosLastSortColumnAscending, and SaveLayout later
 * writes them into the settings for the current activity. Each event handler shown catches
 * exceptions and passes them to Logger.Log2Box instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;


namespace QuavaVan.FistsActivities {
   /// <summary>
   /// Used to enter qso data for each of the FISTS activities
   /// </summary>
   public partial class FistsActivitySubmitEntry : Form {
      #region Controls
      #region Designer
      /// <summary>
      /// Add a column to lvwQsos
      /// </summary>
      private void AddQsoListColumn(string text, FistsAwardQsosListColumnId item, int width, List<FistsAwardQsosListColumnId> items) {
         // The column id goes into Tag so that later code can map a clicked or copied column back
         // to its meaning without relying on header text. The id is also appended to items in the
         // same order as the columns are added, so index i in items matches column i of lvwQsos.
         var col = new ColumnHeader {Text = text, Tag = item, Width = width};

         // Numeric, time and count columns get right alignment so their digits line up. Text
         // columns keep the default left alignment. An id in neither group fails Debug.Assert in
         // debug builds only, and the column is still added with left alignment.
         switch (item) {
            // Right aligned columns
            case FistsAwardQsosListColumnId.Age:
            case FistsAwardQsosListColumnId.Band:
            case FistsAwardQsosListColumnId.Distance:
            case FistsAwardQsosListColumnId.Dxcc:
            case FistsAwardQsosListColumnId.Freq:
            case FistsAwardQsosListColumnId.Member:
            case FistsAwardQsosListColumnId.Multiplier:
            case FistsAwardQsosListColumnId.Points:
            case FistsAwardQsosListColumnId.RxPower:
            case FistsAwardQsosListColumnId.SubPoints:
            case FistsAwardQsosListColumnId.Temperature:
            case FistsAwardQsosListColumnId.End:
            case FistsAwardQsosListColumnId.Start:
            case FistsAwardQsosListColumnId.TxPower:
               col.TextAlign = HorizontalAlignment.Right;
               break;

               // Left aligned columns
            case FistsAwardQsosListColumnId.Callsign:
            case FistsAwardQsosListColumnId.Comment:
            case FistsAwardQsosListColumnId.Country:
            case FistsAwardQsosListColumnId.Date:
            case FistsAwardQsosListColumnId.Explain:
            case FistsAwardQsosListColumnId.Gridsquare:
            case FistsAwardQsosListColumnId.Mode:
            case FistsAwardQsosListColumnId.MyGridsquare:
            case FistsAwardQsosListColumnId.Name:
            case FistsAwardQsosListColumnId.Qth:
            case FistsAwardQsosListColumnId.RstRcvd:
            case FistsAwardQsosListColumnId.RstSent:
            case FistsAwardQsosListColumnId.State:
               break;

               // Not expected
            default:
               Debug.Assert(false);
               break;
         }

         // The column is added and its id appended to items as a pair, so the two lists stay the
         // same length and in the same order.
         lvwQsos.Columns.Add(col);
         items.Add(item);
      }

      /// <summary>
      /// Each header click flips the stored direction for that column index and then sorts with it.
      /// For example, if lvwQsosColumnAscending[2] is false, a click on column 2 sets it to true
      /// and sorts ascending, and a second click sorts descending. Assigning a new
      /// ListViewItemSorter makes the ListView sort at once, so no explicit Sort call is needed.
      /// lvwQsosColumnAscending must have at least as many entries as there are columns. An index
      /// or Tag failure is caught and logged.
      /// </summary>
      private void lvwQsos_ColumnClick(object sender, ColumnClickEventArgs e) {
         try {
            var columnHeader = lvwQsos.Columns[e.Column];
            var columnId = (FistsAwardQsosListColumnId)columnHeader.Tag;
            lvwQsosColumnAscending[e.Column] = !lvwQsosColumnAscending[e.Column];
            lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(columnId, lvwQsosColumnAscending[e.Column]);
            // The last sort choice is kept apart from the per-column flags because SaveLayout
            // stores only this one column and direction.
            lvwQsosLastSortColumnAscending = lvwQsosColumnAscending[e.Column];
            lvwQsosLastSortColumnId = columnId;
         } catch (Exception ex) {
            Logger.Log2Box(ex);
         }
      }
      #endregion
      #endregion
      #region Control events
      /// <summary>
      /// Does nothing until initialized is set, so calls made while the form is still being built
      /// leave the controls as they are.
      /// </summary>
      private void EnableControls(bool enable) {
         if (!initialized) {
            return;
         }

         // When enabling, the list itself is always enabled. View details needs exactly one
         // selected row. The four submit, save, preview and copy buttons need
         // ValidateUserDetails(false) to return true and at least one QSO in the list. If the word
         // search crossword control exists, they also need at least one complete word. For
         // example, with three QSOs and valid details but CompleteWordsCount of 0, those four
         // buttons stay disabled.
         if (enable) {
            lvwQsos.Enabled = true;
            btnViewQsoDetails.Enabled = lvwQsos.SelectedItems.Count == 1;
            var enableButtons = ValidateUserDetails(false) && lvwQsos.Items.Count > 0;

            if (WordSearchCrosswordAnswersControl != null) {
               if (WordSearchCrosswordAnswersControl.CompleteWordsCount == 0) {
                  enableButtons = false;
               }
            }

            btnUserTextSubmit.Enabled =
               btnUserTextSaveAs.Enabled =
                  btnUserTextPreview.Enabled =
                     btnUserTextCopyToClipboard.Enabled = enableButtons;
         } else {
            // When disabling, all six controls are switched off in one chained assignment,
            // regardless of selection or validation.
            lvwQsos.Enabled =
               btnViewQsoDetails.Enabled =
                  btnUserTextCopyToClipboard.Enabled =
                     btnUserTextPreview.Enabled =
                        btnUserTextSaveAs.Enabled =
                           btnUserTextSubmit.Enabled = false;
         }
      }

      private void btnHelp_Click(object sender, EventArgs e) {
         try {
            // Opens help with the namespace, navigator and keyword that helpProvider holds for
            // this form, so the page shown depends on how the provider was set up.
            Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this),
                          helpProvider.GetHelpKeyword(this));
         } catch (Exception ex) {
            Logger.Log2Box(ex);
         }
      }

       /// <summary>
       /// Copy selected text or all text for report or qso list
       /// </summary>
       private void FistsActivitySubmitEntry_KeyDown(object sender, KeyEventArgs e) {
         try {
            // Ctrl+A and Ctrl+C act on the first visible panel, checked in the order report, then
            // QSO list, then user text. The user text branches do nothing, so the keys have no
            // effect from this handler while that panel is the one visible. Focus is moved to the
            // control that was acted on so later keystrokes go there.
            if (e.Control) {
               if (e.KeyCode == Keys.A) {
                  // Ctrl A, select all
                  if (pnlReport.Visible) {
                     txtReport.SelectAll();
                     txtReport.Focus();
                  } else if (pnlQsoList.Visible) {
                     SelectAllLvwQsos();
                     lvwQsos.Focus();
                  } else if (pnlUserText.Visible) {

                  }
               } else if (e.KeyCode == Keys.C) {
                  // Ctrl C, copy
                  if (pnlReport.Visible) {
                     txtReport.Copy();
                     txtReport.Focus();
                  } else if (pnlQsoList.Visible) {
                     CopyLvwQsosToClipboard();
                     lvwQsos.Focus();
                  } else if (pnlUserText.Visible) {

                  }
               }
            } else
                if (e.KeyCode == Keys.F4) {
                if (lvwQsos.Visible) {
                  if (btnViewQsoDetails.Enabled) {
                     btnViewQsoDetails.PerformClick();
                  }
               }
            }
         } catch (Exception ex) {
            Logger.Log2Box(ex);
         }
      }

      private void cmsList_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
         try {
            // Menu items are re-evaluated each time the menu opens. Details needs exactly one
            // selected row and Copy needs at least one. Select all is left enabled even when the
            // list is empty.
            tsmiViewQsoDetails.Enabled = lvwQsos.SelectedItems.Count == 1;
            tsmiCopy.Enabled = lvwQsos.SelectedItems.Count > 0;
         } catch (Exception ex) {
            Logger.Log2Box(ex);
         }
      }

      private void tsmiCopy_Click(object sender, EventArgs e) {
         try {
            CopyLvwQsosToClipboard();
         } catch (Exception ex) {
            Logger.Log2Box(ex);
         }
      }

      private void tsmiSelectAll_Click(object sender, EventArgs e) {
         try {
            SelectAllLvwQsos();
         } catch (Exception ex) {
            Logger.Log2Box(ex);
         }
      }

      /// <summary>
      /// BeginUpdate and EndUpdate suspend redrawing, so selecting many rows repaints once at the
      /// end instead of once per row. Rows that are already selected are skipped to avoid setting
      /// Selected again.
      /// </summary>
      private void SelectAllLvwQsos() {
         lvwQsos.BeginUpdate();

         foreach (ListViewItem item in lvwQsos.Items) {
            if (!item.Selected) {
               item.Selected = true;
            }
         }

         lvwQsos.EndUpdate();
      }

      // Copy to clipboard as tab separated
      private void CopyLvwQsosToClipboard() {
         // Builds tab-separated text with a header row naming every column, then one row for each
         // selected QSO in the list's current sorted order, with CRLF after each row. The wait
         // cursor is reset in the finally block even when building the text or the clipboard call
         // throws. The exception itself reaches the calling handler, which logs it.
         try {
            Cursor = Cursors.WaitCursor;
            // The initial capacity is only an estimate of 256 characters per selected row, for
            // example 2560 for ten rows. StringBuilder grows if the text is longer.
            var sb = new StringBuilder(lvwQsos.SelectedItems.Count * 256);    // Have to guess length of string
            // The UTC setting is read once, so every copied row uses the same time basis even if
            // the setting changes during the copy.
            var displayUtc = Utilities.DisplayUtc;
            var isFirstColumn = true;
            // Holds the column id for each index in the Columns collection, so each row can choose
            // a formatting rule by position. Sub-item i of a row is paired with column i.
            var columnIds = new FistsAwardQsosListColumnId[lvwQsos.Columns.Count];
            var colIndex = 0;

            // Header
            foreach (ColumnHeader header in lvwQsos.Columns) {
               if (!isFirstColumn) {
                  sb.Append('\t');
               } else {
                  isFirstColumn = false;
               }

               sb.Append(header.Text);
               // The cast requires every header Tag to be a FistsAwardQsosListColumnId, as
               // AddQsoListColumn sets it. A missing or different Tag throws.
               columnIds[colIndex++] = (FistsAwardQsosListColumnId)header.Tag;
            }

            sb.Append("\r\n");

            // Items
            foreach (FistsAwardQsosListViewItem item in lvwQsos.Items) {
               // Only selected rows are written, but the header row above is written whether or
               // not any row is selected. With no selection the clipboard gets just the header
               // line.
               if (item.Selected) {
                  colIndex = 0;
                  isFirstColumn = true;

                  foreach (ListViewItem.ListViewSubItem subitem in item.SubItems) {
                     if (!isFirstColumn) {
                        sb.Append('\t');
                     } else {
                        isFirstColumn = false;
                     }

                     var header = lvwQsos.Columns[colIndex].Text;

                     // Date, Start and End are formatted again from the QSO times instead of taken
                     // from the cell text, so the copy has a fixed layout. The escaped separators
                     // make / and : literal whatever the culture, so a time is always written like
                     // 09:05:07. ToLocalTime treats an Unspecified Kind as UTC. All other columns
                     // copy the displayed text. Tabs, CR and LF are removed next so that each
                     // value stays in one cell and each QSO on one line.
                     var txt = 
                        columnIds[colIndex] switch {
                            FistsAwardQsosListColumnId.Date => displayUtc ? item.Qso.StartTime.ToString(@"yyyy\/MM\/dd") : item.Qso.StartTime.ToLocalTime().ToString(@"yyyy\/MM\/dd"),
                            FistsAwardQsosListColumnId.Start => displayUtc ? item.Qso.StartTime.ToString(@"HH\:mm\:ss") : item.Qso.StartTime.ToLocalTime().ToString(@"HH\:mm\:ss"),
                            FistsAwardQsosListColumnId.End => displayUtc ? item.Qso.EndTime.ToString(@"HH\:mm\:ss") : item.Qso.EndTime.ToLocalTime().ToString(@"HH\:mm\:ss"),
                            _ => subitem.Text,
                        };

                     // No tab, line feed or carriage return
                     sb.Append(txt.Replace("\t", "").Replace("\r", "").Replace("\n", ""));
                     colIndex++;
                  }

                  sb.Append("\r\n");
               }
            }

            // The clipboard is cleared first so no earlier formats stay alongside the new text.
            // SetDataObject with true keeps the text after the application exits. If the clipboard
            // is busy it retries twice, 100 ms apart, and after that the exception goes to the
            // caller.
            Clipboard.Clear();
            Clipboard.SetDataObject(sb.ToString(), true, 2, 100);
         } finally {
            Cursor = Cursors.Default;
         }
      }
      #endregion
      #region Settings
      private void SaveLayout() {
         // The word search crossword activity returns here, so it saves no size, location, window
         // state or list layout.
         if (activityType == ActivityType.FistsWordSearchCrossword) {
            return;
         }

         // Size and location come from the normalSize and normalLocation fields rather than the
         // form's current bounds, while WindowState is the current state. This lets a maximised or
         // minimised form still record a usable restore size.
         settings.Size = normalSize;
         settings.Location = normalLocation;
         settings.WindowState = WindowState;

         // Each activity has its own set of three settings: column widths, sort direction, and
         // sort column id stored as an int. Most activities write them only when entryYear reaches
         // the threshold shown in their case. For example, a FistsLadder entry with entryYear 2015
         // is below its 2016 threshold, so it keeps the stored list layout and saves only size,
         // location and state.
         switch (activityType) {
            case ActivityType.EucwQrsWeek:
               settings.EucwQrsWeekLvwQsosColumnWidths = normalLvwQsosColumnWidths;
               settings.EucwQrsWeekLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
               settings.EucwQrsWeekLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               break;

            case ActivityType.EucwSnakesAndLadders:
               if (entryYear >= 2016) {
                  settings.EucwSnakesAndLaddersV2LvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.EucwSnakesAndLaddersV2LvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.EucwSnakesAndLaddersV2LvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsLadder:
               if (entryYear >= 2016) {
                  settings.FistsLadderLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsLadderLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsLadderLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsFifthSundays:
               if (entryYear >= 2016) {
                  settings.FistsFifthSundaysLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsFifthSundaysLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsFifthSundaysLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsInternationalDays:
               if (entryYear >= 2016) {
                  settings.FistsInternationalDaysLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsInternationalDaysLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsInternationalDaysLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsExchangeYourAgeWeek:
               if (entryYear >= 2016) {
                  settings.FistsExchangeYourAgeWeekLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsExchangeYourAgeWeekLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsExchangeYourAgeWeekLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsStraightKeyWeek:
               if (entryYear >= 2016) {
                  settings.FistsStraightKeyWeekLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsStraightKeyWeekLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsStraightKeyWeekLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

             case ActivityType.FistsWinterWarmer:
               if (entryYear >= 2023) {
                  settings.FistsWinterWarmerLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsWinterWarmerLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsWinterWarmerLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

             case ActivityType.FistsBigBen:
               if (entryYear >= 2023) {
                  settings.FistsBigBenLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsBigBenLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsBigBenLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsWhat3Words:
               if (entryYear >= 2016) {
                  settings.FistsWhat3WordsLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsWhat3WordsLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsWhat3WordsLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsTwoMetre:
               if (entryYear >= 2016) {
                  settings.FistsTwoMetreLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsTwoMetreLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsTwoMetreLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsDotDotDash:
               if (entryYear >= 2016) {
                  settings.FistsDotDotDashLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsDotDotDashLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsDotDotDashLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

             case ActivityType.FistsWinYearbook:
                 if (entryYear >= 2023) {
                     settings.FistsWinYearbookLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsWinYearbookLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsWinYearbookLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsWinRogerSoFar:
                 if (entryYear >= 2024) {
                     settings.FistsWinRogerSoFarLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsWinRogerSoFarLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsWinRogerSoFarLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsTopGun:
                 if (entryYear >= 2024) {
                     settings.FistsTopGunLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsTopGunLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsTopGunLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsEuropeanTour:
                 if (entryYear >= 2024) {
                     settings.FistsEuropeanTourLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsEuropeanTourLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsEuropeanTourLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsG0aydMemorial:
                 if (entryYear >= 2024) {
                     settings.FistsG0aydMemorialLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsG0aydMemorialLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsG0aydMemorialLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsCallThatAnAerial:
                 if (entryYear >= 2024) {
                     settings.FistsCallThatAnAerialLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsCallThatAnAerialLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsCallThatAnAerialLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;

                    // The antenna text from txtFistsExtra is saved trimmed, and only when
                    // entryYear is exactly 2024. Later years write the list layout but leave this
                    // setting unchanged.
                    if (entryYear == 2024) {
                        settings.FistsCallThatAnAerialMyAntennas2024 = txtFistsExtra.Text.Trim();
                    }
                }
                break;

             case ActivityType.FistsBonfireNightValves:
                 if (entryYear >= 2024) {
                     settings.FistsBonfireNightValvesLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsBonfireNightValvesLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsBonfireNightValvesLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsBugKeyWeek:
                 if (entryYear >= 2025) {
                     settings.FistsBugKeyWeekLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsBugKeyWeekLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsBugKeyWeekLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsThreeHourSprint:
                 if (entryYear >= 2025) {
                     settings.FistsThreeHourSprintLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsThreeHourSprintLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsThreeHourSprintLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsWordSearchCrossword:
                 if (entryYear >= 2025) {
                     settings.FistsWordSearchCrosswordLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsWordSearchCrosswordLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsWordSearchCrosswordLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsMechanicalKey24HourSprints:
                 if (entryYear >= 2025) {
                     settings.FistsMechanicalKey24HourSprintsLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsMechanicalKey24HourSprintsLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsMechanicalKey24HourSprintsLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsStraightKey24HourSprints:
                 if (entryYear >= 2025) {
                     settings.FistsStraightKey24HourSprintsLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsStraightKey24HourSprintsLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsStraightKey24HourSprintsLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsBugKey24HourSprints:
                 if (entryYear >= 2025) {
                     settings.FistsBugKey24HourSprintsLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                     settings.FistsBugKey24HourSprintsLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                     settings.FistsBugKey24HourSprintsLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
                 }
                 break;

             case ActivityType.FistsMechanicalKeyDays:
               if (entryYear >= 2016) {
                  settings.FistsMechanicalKeyDaysLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsMechanicalKeyDaysLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsMechanicalKeyDaysLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsAccuracyChallenge:
               if (entryYear >= 2016) {
                  settings.FistsAccuracyChallengeLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsAccuracyChallengeLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsAccuracyChallengeLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsListenForLearners:
               if (entryYear >= 2018) {
                  settings.FistsListenForLearnersLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsListenForLearnersLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsListenForLearnersLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsWordSearch:
               if (entryYear >= 2018) {
                  settings.FistsWordSearchLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsWordSearchLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsWordSearchLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsWinterSports:
               if (entryYear >= 2019) {
                  settings.FistsWinterSportsLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsWinterSportsLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsWinterSportsLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsDunkirkMemorial:
               if (entryYear >= 2020) {
                  settings.FistsDunkirkMemorialLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsDunkirkMemorialLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsDunkirkMemorialLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsAnniversary:
               if (entryYear >= 2022) {
                  settings.FistsAnniversaryLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsAnniversaryLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsAnniversaryLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

             case ActivityType.FistsChadburnCup:
               if (entryYear >= 2023) {
                  settings.FistsChadburnCupLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsChadburnCupLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsChadburnCupLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            case ActivityType.FistsRoyalPlatinumJubilee:
               // This activity, G3zqs straight key and the sprints save their list layout whatever
               // the entry year.
               settings.FistsRoyalPlatinumJubileeLvwQsosColumnWidths = normalLvwQsosColumnWidths;
               settings.FistsRoyalPlatinumJubileeLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
               settings.FistsRoyalPlatinumJubileeLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               break;

            case ActivityType.FistsCumulatives:
               if (entryYear >= 2016) {
                  settings.FistsCumulativesLvwQsosColumnWidths = normalLvwQsosColumnWidths;
                  settings.FistsCumulativesLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
                  settings.FistsCumulativesLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               }
               break;

            // Sprint and Sprint QRS share one set of settings, so a sort or column width saved by
            // one is the layout the other restores.
            case ActivityType.FistsSprint:
            case ActivityType.FistsSprintQrs:
               settings.FistsSprintLvwQsosColumnWidths = normalLvwQsosColumnWidths;
               settings.FistsSprintLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
               settings.FistsSprintLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               break;

            case ActivityType.FistsG3zqsStraightKey:
               settings.FistsG3zqsStraightKeyLvwQsosColumnWidths = normalLvwQsosColumnWidths;
               settings.FistsG3zqsStraightKeyLvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
               settings.FistsG3zqsStraightKeyLvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
               break;

            // An activity type not listed throws with its numeric value. The values already
            // assigned to settings above are then left unsaved, because Save is skipped.
            default:
               throw new ApplicationException("Unexpected activityType: " + (int)activityType);
         }

         // Persists everything assigned above in one call. This runs only when the switch matched
         // an activity type.
         settings.Save();
      }
      #endregion
   }
}
