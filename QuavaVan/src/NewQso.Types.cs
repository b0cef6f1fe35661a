/*
 * Nested helper types for the NewQso form: value classes that turn single-letter QSO and QSL
 * status codes into combo box list indexes and back, a delegate and struct that pair a control
 * with a validating handler, tab ids, two shared constants, and a display item for inclusion
 * choices. In each value class the enum is declared in the same order as the display strings that
 * its InitializeComboBox adds, so an enum value's integer is the item's index. A status can
 * therefore be built from a stored letter, from SelectedIndex or from the default, and written
 * back through ToListIndex or ToString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuavaVan.QsoLogging;
using ControlLibrary;

namespace QuavaVan
{
    public partial class NewQso : Form
    {
        #region Helper stuff: IQslValue interface and simple enum classes
        /// <summary>
        /// New has the value 0, so a DialogMode field left at its default reads as New.
        /// </summary>
        enum DialogMode { New = 0, Edit }

        public enum QslService { Paper = 0, Eqsl, Lotw }

        /// <summary>
        /// QslRcvdValue, QslSentValue and ClubLogUploadValue implement this; QsoComplete has
        /// ToListIndex but not IsDateApplicable and does not implement it.
        /// </summary>
        interface IQslValue
        {
            int ToListIndex();
            bool IsDateApplicable();
        }

        class QsoComplete
        {
            /// <summary>
            /// Order matches cboStrings: Y is "Yes", N "No", NIL "Not heard", Q "Not sure"; Q holds
            /// the "?" code.
            /// </summary>
            public enum ListValue { Y = 0, N, NIL, Q };
            private readonly ListValue value;

            public QsoComplete()
                : this(ListValue.Y)
            {
            }

            public QsoComplete(ListValue value)
            {
                this.value = value;
            }

            /// <summary>
            /// Takes a combo box SelectedIndex and casts it straight to the enum, so index 2
            /// becomes NIL.
            /// </summary>
            public QsoComplete(int value)
            {
                this.value = (ListValue)value;
            }

            /// <summary>
            /// Input is uppercased, an empty string becomes Y and "?" becomes Q; for example "nil"
            /// ends as NIL and "?" as Q with index 3. Text matching no enum name makes Enum.Parse
            /// throw ArgumentException, and null fails at ToUpper.
            /// </summary>
            public QsoComplete(string value)
            {
                value = value.ToUpper();
                if (value.Length == 0)
                {
                    value = "Y";
                }
                if (value == "?")
                {
                    value = "Q";
                }
                this.value = (ListValue)Enum.Parse(typeof(ListValue), value, true);
            }

            public int ToListIndex()
            {
                return (int)this.value;
            }

            /// <summary>
            /// Reverses the constructor's mapping so Q prints as "?" and the string round-trips
            /// through the string constructor.
            /// </summary>
            public override string ToString()
            {
                string displayValue = Enum.GetName(typeof(ListValue), this.value);
                return (displayValue == "Q") ? "?" : displayValue;
            }

            /// <summary>
            /// Only Y counts as complete; N, NIL and Q all give false.
            /// </summary>
            public bool IsQsoComplete
            {
                get { return (this.value == ListValue.Y); }
            }

            private static readonly string[] cboStrings = new string[] {
                    "Yes",
                    "No",
                    "Not heard",
                    "Not sure",
                };

            /// <summary>
            /// Items are added in enum order and index 0 ("Yes") is selected, which matches the
            /// default constructor's Y.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo)
            {
                cbo.Items.Clear();
                cbo.Items.AddRange(cboStrings);
                cbo.SelectedIndex = 0;
            }
        }

        class QslRcvdValue : IQslValue
        {
            /// <summary>
            /// Order matches the display strings: N "No", Y "Yes (Confirmed)", R "Requested", I
            /// "Ignore or Invalid".
            /// </summary>
            public enum ListValue { N = 0, Y, R, I };
            private readonly ListValue value;

            public QslRcvdValue()
                : this(ListValue.N)
            {
            }

            public QslRcvdValue(ListValue value)
            {
                this.value = value;
            }

            public QslRcvdValue(int value)
            {
                this.value = (ListValue)value;
            }

            public QslRcvdValue(string value)
            {
                this.value = (ListValue)Enum.Parse(typeof(ListValue), value, true);
            }

            public int ToListIndex()
            {
                return (int)this.value;
            }

            public override string ToString()
            {
                return Enum.GetName(typeof(ListValue), this.value);
            }

            public bool IsDateApplicable()
            {
                return (this.value == ListValue.Y || this.value == ListValue.I);
            }

            /// <summary>
            /// The three received-status arrays hold the same text, so the chosen service does not
            /// change this list.
            /// </summary>
            private static readonly string[] cboStringsPaper = new string[] {
                    "No",
                    "Yes (Confirmed)",
                    "Requested",
                    "Ignore or Invalid",
                };

            private static readonly string[] cboStringsEqsl = new string[] {
                    "No",
                    "Yes (Confirmed)",
                    "Requested",
                    "Ignore or Invalid",
                };

            private static readonly string[] cboStringsLotw = new string[] {
                    "No",
                    "Yes (Confirmed)",
                    "Requested",
                    "Ignore or Invalid",
                };

            /// <summary>
            /// Any service value outside the three cases falls back to the paper list.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo, QslService service)
            {
                string[] cboStrings;
                switch (service)
                {
                    case QslService.Paper:
                        cboStrings = cboStringsPaper;
                        break;
                    case QslService.Eqsl:
                        cboStrings = cboStringsEqsl;
                        break;
                    case QslService.Lotw:
                        cboStrings = cboStringsLotw;
                        break;
                    default:
                        cboStrings = cboStringsPaper;
                        break;
                }
                cbo.Items.Clear();
                cbo.Items.AddRange(cboStrings);
                cbo.SelectedIndex = 0;
            }
        }

        class QslSentValue : IQslValue
        {
            /// <summary>
            /// Order matches the display strings: N "No", Y "Yes", R "Requested", Q "Queued", I
            /// "Ignore or Invalid".
            /// </summary>
            public enum ListValue { N = 0, Y, R, Q, I };
            private readonly ListValue value;

            public QslSentValue()
                : this(ListValue.N)
            {
            }

            /// <summary>
            /// Private, so outside code builds a value from an index, a letter or the default N.
            /// </summary>
            private QslSentValue(ListValue value)
            {
                this.value = value;
            }

            public QslSentValue(int value)
            {
                this.value = (ListValue)value;
            }

            public QslSentValue(string value)
            {
                this.value = (ListValue)Enum.Parse(typeof(ListValue), value, true);
            }

            public int ToListIndex()
            {
                return (int)this.value;
            }

            public override string ToString()
            {
                return Enum.GetName(typeof(ListValue), this.value);
            }

            /// <summary>
            /// A sent date goes with Y, Q and I; N and R give false.
            /// </summary>
            public bool IsDateApplicable()
            {
                return (this.value == ListValue.Y || this.value == ListValue.Q || this.value == ListValue.I);
            }

            private static readonly string[] cboStringsPaper = new string[] {
                    "No",
                    "Yes",
                    "Requested",
                    "Queued",
                    "Ignore or Invalid",
                };

            /// <summary>
            /// eQSL labels come from AdifQsl&lt;AdifEqslSent&gt;.GetDisplayValue for each code,
            /// called in enum order once when the class is first initialised, so each index still
            /// lines up with its code.
            /// </summary>
            private static readonly string[] cboStringsEqsl = new string[] {
                    AdifQsl<AdifEqslSent>.GetDisplayValue("N"),
                    AdifQsl<AdifEqslSent>.GetDisplayValue("Y"),
                    AdifQsl<AdifEqslSent>.GetDisplayValue("R"),
                    AdifQsl<AdifEqslSent>.GetDisplayValue("Q"),
                    AdifQsl<AdifEqslSent>.GetDisplayValue("I")
                };

            private static readonly string[] cboStringsLotw = new string[] {
                    "No",
                    "Yes",
                    "Requested",
                    "Queued",
                    "Ignore or Invalid",
                };

            /// <summary>
            /// Same selection as the received list; an unlisted service uses the paper strings, and
            /// index 0 (N) is selected.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo, QslService service)
            {
                string[] cboStrings;
                switch (service)
                {
                    case QslService.Paper:
                        cboStrings = cboStringsPaper;
                        break;
                    case QslService.Eqsl:
                        cboStrings = cboStringsEqsl;
                        break;
                    case QslService.Lotw:
                        cboStrings = cboStringsLotw;
                        break;
                    default:
                        cboStrings = cboStringsPaper;
                        break;
                }
                cbo.Items.Clear();
                cbo.Items.AddRange(cboStrings);
                cbo.SelectedIndex = 0;
            }
        }

        class ClubLogUploadValue : IQslValue
        {
            /// <summary>
            /// Order matches cboStrings: N "Do not upload", Y "QSO has been uploaded", M "QSO has
            /// been modified".
            /// </summary>
            public enum ListValue { N = 0, Y, M };
            private readonly ListValue value;

            public ClubLogUploadValue()
                : this(ListValue.N)
            {
            }

            /// <summary>
            /// Private, so outside code builds a value from an index, a letter or the default N.
            /// </summary>
            private ClubLogUploadValue(ListValue value)
            {
                this.value = value;
            }

            public ClubLogUploadValue(int value)
            {
                this.value = (ListValue)value;
            }

            public ClubLogUploadValue(string value)
            {
                this.value = (ListValue)Enum.Parse(typeof(ListValue), value, true);
            }

            public int ToListIndex()
            {
                return (int)this.value;
            }

            public override string ToString()
            {
                return Enum.GetName(typeof(ListValue), this.value);
            }

            /// <summary>
            /// An upload date goes with Y and M; N gives false.
            /// </summary>
            public bool IsDateApplicable()
            {
                return (this.value == ListValue.Y || this.value == ListValue.M);
            }

            private static readonly string[] cboStrings = new string[] {
                "Do not upload",
                "QSO has been uploaded",
                "QSO has been modified",
            };

            /// <summary>
            /// Selecting index 0 matches the default constructor's N.
            /// </summary>
            public static void InitializeComboBox(ComboBox cbo)
            {
                cbo.Items.Clear();
                cbo.Items.AddRange(cboStrings);
                cbo.SelectedIndex = 0;
            }
        }
        #endregion

        #region Validating function declarations for automatically investigating & changing another control using validating event of other control (syntax: control, new eventhandler(this.validate().method))
        /// <summary>
        /// Has the same shape as CancelEventHandler, so any Validating handler method of the form
        /// can be stored in it.
        /// </summary>
        private delegate void validating(object sender, System.ComponentModel.CancelEventArgs e);
        #endregion

        #region tab page IDs
        /// <summary>
        /// Values are numbered from 0 in declaration order, Fists through ClubLog ending at 6.
        /// </summary>
        private enum AdditionalFieldsTabId { Fists = 0, MyStation, Qsl, SOTA, RsgbVhfContests, Eqsl, ClubLog };
        #endregion

        #region Struct for validating event
        /// <summary>
        /// Holds a control with the validating method that goes with it; both fields are public and
        /// can be replaced after construction.
        /// </summary>
        private struct validatingEvent
        {
            public Control Control;
            public validating Handler;
            public validatingEvent(Control control, validating eventHandler)
            {
                this.Control = control;
                this.Handler = eventHandler;
            }
        }
        #endregion

        /// <summary>
        /// Zero hours, ten minutes, zero seconds.
        /// </summary>
        static readonly TimeSpan t10Minutes = new TimeSpan(0,10,0);
        /// <summary>
        /// Formats frequencies with exactly six decimals, so 14.074 becomes "14.074000" and 7.0255
        /// becomes "7.025500".
        /// </summary>
        static readonly string freqFormat = "0.000000";

        /// <summary>
        /// A ComboBox or ListBox holding these shows the Text through ToString, while the selected
        /// item still carries its QsoInclusion Id.
        /// </summary>
        class InclusionItem
        {
            public Utilities.QsoInclusion Id;
            public string Text;
            public InclusionItem(Utilities.QsoInclusion id, string text)
            {
                this.Id = id;
                this.Text = text;
            }

            public override string ToString()
            {
                return this.Text;
            }
        }
    }
}
