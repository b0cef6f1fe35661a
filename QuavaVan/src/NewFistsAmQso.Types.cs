/*
 * Nested helper types for the QSO entry form, mostly small value wrappers that translate between
 * letter codes such as "Y" or "N", enum members and ComboBox list indices. Each wrapper holds one
 * enum value and can be built from the enum, an int list index or a code string. ToListIndex and
 * ToString convert the value back. InitializeComboBox fills a ComboBox with display strings in the
 * same order as the enum, so list index N always means enum member N. The three QSL-style wrappers
 * implement QslValue, so they can be handled through one interface for list index and date
 * applicability.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AdifUtilities;

namespace QuavaVan
{
	public partial class NewFistsAmQso : System.Windows.Forms.Form
	{
		private enum DialogMode
		{
			New,
			Edit
		};

		private enum AdditionalFieldsTabId
		{
			Fists,
			MyStation,
			Qsl,
			SOTA,
            RsgbVhfContests,
            Eqsl,
            ClubLog
        };

		#region classes

        /// <summary>
        /// Pairs an inclusion id with its label; because ToString returns Text, a ComboBox without
        /// a DisplayMember shows the label while the selected item still carries Id.
        /// </summary>
        private class InclusionItem
        {
            public Utilities.QsoInclusion Id;
            public string Text;

            public InclusionItem(Utilities.QsoInclusion id, string text)
            {
                Id = id;
                Text = text;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Couples a control with a handler whose signature matches Control.Validating, so the pair
        /// can be kept and wired or unwired together.
        /// </summary>
        private struct validatingEvent
        {
            public Control	Control;
            public validating Handler;

            public validatingEvent(Control control, validating eventHandler)
            {
                Control = control;
                Handler = eventHandler;
            }
        }

        private delegate void validating(object sender, System.ComponentModel.CancelEventArgs e);

        #region QsoComplete

        /// <summary>
        /// The enum order Y, N, NIL, Q must match cboStrings ("Yes", "No", "Not heard", "Not
        /// sure"), because ToListIndex and the int constructor use the enum value directly as the
        /// list index.
        /// </summary>
        private class QsoComplete
        {
            public enum ListValue
            {
                Y,
                N,
                NIL,
                Q
            }

            private QsoComplete.ListValue value;		// this is a copy of the parameter

            public QsoComplete() : this(QsoComplete.ListValue.Y) { }
            public QsoComplete(QsoComplete.ListValue value)
            {
                this.value = value;
            }
            /// <summary>
            /// The int must be a list index from 0 to 3; the cast does not check the range.
            /// </summary>
            public QsoComplete(int value)
            {
                this.value = (QsoComplete.ListValue)value;
            }
            /// <summary>
            /// Accepts codes in any case, for example "" becomes Y (index 0, "Yes") and "?" becomes
            /// Q (index 3, "Not sure"). A null string fails at ToUpper, and an unknown code makes
            /// Enum.Parse throw ArgumentException.
            /// </summary>
            public QsoComplete(string value)
            {
                value = value.ToUpper();
                if (value.Length == 0)
                {
                    value = "Y";	// blank is OK
                }
                if (value == "?")
                {
                    value = "Q";
                }
                this.value = (QsoComplete.ListValue)Enum.Parse(typeof(QsoComplete.ListValue), value, true);
            }

            static QsoComplete()
            {
            }

            public int ToListIndex() { return (int)this.value; }

            /// <summary>
            /// Reverses the "?" to Q mapping of the string constructor, so new
            /// QsoComplete("?").ToString() gives "?" again rather than "Q".
            /// </summary>
            public override string ToString()
            {
                string value = Enum.GetName(typeof(QsoComplete.ListValue), this.value);
                return value == "Q" ? "?" : value;
            }

            public bool IsQsoComplete
            {
                get { return (this.value == QsoComplete.ListValue.Y); }
            }

            // these return the string values that are to be displayed in the combobox list
            #region combobox string values
            private static readonly string[] cboStrings = { "Yes", "No", "Not heard", "Not sure" };
            #endregion

            /// <summary>
            /// Clearing first means repeated calls leave no duplicates. Index 0 is "Yes", which
            /// matches the default constructor's Y. Setting SelectedIndex from -1 to 0 raises
            /// SelectedIndexChanged, so any attached handler runs here.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo)
            {
                cbo.Items.Clear();
                cbo.Items.AddRange(cboStrings);
                cbo.SelectedIndex = 0;
            }
        }
        #endregion

        #region QslRcvdValue
        private class QslRcvdValue : QslValue
        {
            public enum ListValue
            {
                N,
                Y,
                R,
                I
            }

            private QslRcvdValue.ListValue value;		// this is a copy of the parameter

            public QslRcvdValue() : this(QslRcvdValue.ListValue.N) { }
            public QslRcvdValue(QslRcvdValue.ListValue value)
            {
                this.value = value;
            }
            public QslRcvdValue(int value)
            {
                this.value = (QslRcvdValue.ListValue)value;
            }
            /// <summary>
            /// Case-insensitive parse, so "r" gives R (index 2). Enum.Parse also accepts numeric
            /// strings such as "1", and it throws on an unknown name.
            /// </summary>
            public QslRcvdValue(string value)
            {
                this.value = (QslRcvdValue.ListValue)Enum.Parse(typeof(QslRcvdValue.ListValue), value, true);
            }

            static QslRcvdValue()
            {
            }

            public int ToListIndex() { return (int)this.value; }

            public override string ToString()
            {
                return Enum.GetName(typeof(QslRcvdValue.ListValue), this.value);
            }

            public bool IsDateApplicable()
            {
                return this.value == ListValue.Y || this.value == ListValue.I;
            }

            // these return the string values that are to be displayed in the combobox list
            #region combobox string values
            private static readonly string[] cboStringsPaper = { "No", "Yes (Confirmed)", "Requested", "Ignore or Invalid" };
            private static readonly string[] cboStringsEqsl = { "No", "Yes (Confirmed)", "Requested", "Ignore or Invalid" };
            private static readonly string[] cboStringsLotw = { "No", "Yes (Confirmed)", "Requested", "Ignore or Invalid" };
            #endregion

            /// <summary>
            /// All three string sets are currently identical. Any other service value falls back to
            /// the paper strings. The list starts at index 0, "No", matching the default N.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo, QslService service)
            {
                string[] strings;
                switch (service)
                {
                    case QslService.Paper:
                        strings = cboStringsPaper;
                        break;
                    case QslService.Eqsl:
                        strings = cboStringsEqsl;
                        break;
                    case QslService.Lotw:
                        strings = cboStringsLotw;
                        break;

                    default:
                        strings = cboStringsPaper;
                        break;
                }

                cbo.Items.Clear();
                cbo.Items.AddRange(strings);
                cbo.SelectedIndex = 0;
            }
        }
        #endregion

        #region QslSentValue
        private class QslSentValue : QslValue
        {
            public enum ListValue
            {
                N,
                Y,
                R,
                Q,
                I
            }

            private QslSentValue.ListValue value;		// this is a copy of the parameter

            public QslSentValue() : this(QslSentValue.ListValue.N) { }
            /// <summary>
            /// Private, so outside callers use the parameterless, int or string constructors; the
            /// default constructor chains here with N.
            /// </summary>
            private QslSentValue(QslSentValue.ListValue value)
            {
                this.value = value;
            }
            public QslSentValue(int value)
            {
                this.value = (QslSentValue.ListValue)value;
            }
            public QslSentValue(string value)
            {
                this.value = (QslSentValue.ListValue)Enum.Parse(typeof(QslSentValue.ListValue), value, true);
            }

            static QslSentValue()
            {
            }

            public int ToListIndex() { return (int)this.value; }

            public override string ToString()
            {
                return Enum.GetName(typeof(QslSentValue.ListValue), this.value);
            }

            public bool IsDateApplicable()
            {
                return this.value == ListValue.Y || this.value == ListValue.Q || this.value == ListValue.I;
            }

            // these return the string values that are to be displayed in the combobox list
            #region combobox string values
            private static readonly string[] cboStringsPaper = { "No", "Yes", "Requested", "Queued", "Ignore or Invalid" };
            /// <summary>
            /// The eQSL labels are fetched per code in enum order N, Y, R, Q, I, so they must stay
            /// aligned with ListValue for index lookups to hold.
            /// </summary>
            private static readonly string[] cboStringsEqsl = { AdifQsl<AdifEqslSent>.GetDisplayValue( "N" ), AdifQsl<AdifEqslSent>.GetDisplayValue( "Y" ), AdifQsl<AdifEqslSent>.GetDisplayValue( "R" ), AdifQsl<AdifEqslSent>.GetDisplayValue( "Q" ), AdifQsl<AdifEqslSent>.GetDisplayValue( "I" ) };
            private static readonly string[] cboStringsLotw = { "No", "Yes", "Requested", "Queued", "Ignore or Invalid" };
            #endregion

            /// <summary>
            /// Same selection and fallback as the received variant. Index 0 corresponds to N, the
            /// default value.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo, QslService service)
            {
                string[] strings;
                switch (service)
                {
                    case QslService.Paper:
                        strings = cboStringsPaper;
                        break;
                    case QslService.Eqsl:
                        strings = cboStringsEqsl;
                        break;
                    case QslService.Lotw:
                        strings = cboStringsLotw;
                        break;

                    default:
                        strings = cboStringsPaper;
                        break;
                }

                cbo.Items.Clear();
                cbo.Items.AddRange(strings);
                cbo.SelectedIndex = 0;
            }
        }
        #endregion

		#region ClubLogUploadValue
		/// <summary>
		/// Three states: N at index 0, "Do not upload"; Y at 1, uploaded; M at 2, modified.
		/// </summary>
		private class ClubLogUploadValue : QslValue
		{
			public enum ListValue
			{
				N,
				Y,
				M
			}

			private ClubLogUploadValue.ListValue value;		// this is a copy of the parameter

			public ClubLogUploadValue() : this(ClubLogUploadValue.ListValue.N) { }
			private ClubLogUploadValue(ClubLogUploadValue.ListValue value)
			{
				this.value = value;
			}
			/// <summary>
			/// Accepts 0 to 2 only by convention; other ints are stored unchecked.
			/// </summary>
			public ClubLogUploadValue(int value)
			{
				this.value = (ClubLogUploadValue.ListValue) value;
			}
			public ClubLogUploadValue(string value)
			{
				this.value = (ClubLogUploadValue.ListValue) Enum.Parse(typeof(ClubLogUploadValue.ListValue), value, true);
			}

			static ClubLogUploadValue()
			{
			}

			public int ToListIndex() { return (int) this.value; }

			public override string ToString()
			{
				return Enum.GetName(typeof(ClubLogUploadValue.ListValue), this.value);
			}

			/// <summary>
			/// Both the uploaded and the modified states carry a date, and N does not.
			/// </summary>
			public bool IsDateApplicable()
			{
				return (this.value == ListValue.Y || this.value == ListValue.M);
			}

			// these return the string values that are to be displayed in the combobox list
			#region combobox string values
			private static readonly string[] cboStrings = { "Do not upload", "QSO has been uploaded", "QSO has been modified" };
			#endregion

			/// <summary>
			/// Selecting index 0 leaves the box showing "Do not upload", the same state as a
			/// default-constructed value.
			/// </summary>
			public static void InitializeComboBox(ComboBox cbo)
			{
				cbo.Items.Clear();
				cbo.Items.AddRange(cboStrings);
				cbo.SelectedIndex = 0;
			}
		}
        #endregion

        #endregion

        #region Values consumed
        /// <summary>
        /// A shared ten-minute span, created once because the field is static readonly.
        /// </summary>
        private static readonly TimeSpan t10Minutes = new TimeSpan(0, 10, 0);
        #endregion

        /// <summary>
        /// A custom numeric format with exactly six decimals. For example, 14.0705 formats as
        /// "14.070500", and 7 formats as "7.000000".
        /// </summary>
        private static readonly string freqFormat = "0.000000";

		/// <summary>
		/// Selects which label set the QSL InitializeComboBox methods use. Paper is also their
		/// fallback for any value outside these three.
		/// </summary>
		public enum QslService
		{
			Paper,
			Eqsl,
			Lotw
		}

		/// <summary>
		/// Shared by the received, sent and Club Log wrappers. Each wrapper implements both members
		/// against its own enum, so the same index means different states in each type.
		/// </summary>
		private interface QslValue
		{
			int ToListIndex();
			bool IsDateApplicable();
		}
	}
}
