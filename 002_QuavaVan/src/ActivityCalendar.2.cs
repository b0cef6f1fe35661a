using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QuavaVan
{
    public partial class ActivityCalendar
    {
        #region Fields and Properties

        public static readonly int FistsCalendarVersionInt = 0;
        private static readonly string vssCalendarVersion = " $Revision: 222 $";
        private static int intCalendarVersion = 0;

        private static Dictionary<string, int> _activityDisables = null;
        #endregion

        #region Static Methods

        /// <summary>
        /// Used as a utility function to create the activity calendar file.
        /// </summary>
        public static void SerializeCalendar()
        {
            // Writes the calendar built by InitializeCalendar, so the file always matches the
            // built-in calendar. The writer is disposed even if serialization throws.
            using (StreamWriter streamWrtr = new StreamWriter
                (@"C:\Documents and Settings\Beldatra\My Documents\Visual Studio 2005\Projects\QuavaVan\QuavaVan\" + Utilities.CalendarFileName))
            {
                ActivityCalendar acal = InitializeCalendar();
                XmlSerializer serializer = new XmlSerializer(typeof(ActivityCalendar));
                serializer.Serialize(streamWrtr, acal);
            }
        }

        /// <summary>
        /// Deserializes an activity calendar XML file.
        /// </summary>
        /// <returns></returns>
        public static ActivityCalendar LoadCalendar(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ActivityCalendar));
            ActivityCalendar calendar = null;

            try
            {
                using (StreamReader streamRdr = new StreamReader(fileName))
                {
                    calendar = (ActivityCalendar)serializer.Deserialize(streamRdr);
                }

                // Iterate through the activities and set the Group property in each FistsActivity object.
                foreach (ActivityGroup group in calendar.Groups)
                {
                    foreach (FistsActivity activity in group.Activities)
                    {
                        // The back-link from each activity to its group is set here after loading,
                        // not read from the file. Code that uses activity.Group relies on this
                        // loop having run.
                        activity.Group = group;
                    }
                }
            }
            catch
            {
                // Errors from a missing file or bad XML reach the caller unchanged, and no partial
                // calendar is returned.
                throw;
            }
            return calendar;
        }


        /// <summary>
        /// This overload reads no file. It returns the built-in calendar from InitializeCalendar.
        /// </summary>
        public static ActivityCalendar LoadCalendar()
        {
            return ActivityCalendar.InitializeCalendar();
        }
        #endregion
    }
}
