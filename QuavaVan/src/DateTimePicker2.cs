using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// The date/time picker the QSO dialogs use (NewQso, NewFistsAmQso); only DateTimePicker's own members are called.
    /// </summary>
    public class DateTimePicker2 : DateTimePicker
    {
    }
}
