/*
 * Checks logged contacts against member and exchange rules, and gathers the callsigns a station
 * transmitted. ValidateMemberNo_2016 compares a logged member number with the lookup data, reports
 * through a MessageReporting and tells the caller whether to drop the contact. ValidateExchange
 * returns a comma-joined list of problems for the fields that a flag set requires, and
 * IsMultipartName tests whether a name has more than one word. TransmittedCallsignList builds a
 * distinct set of callsigns one QSO at a time and falls back to the entrant's callsign when none
 * were added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuavaVan.Properties;

using AdifUtilities;

namespace QuavaVan
{
    /// <summary>
    /// Declares only static helpers and a nested type, so it keeps no state of its own.
    /// </summary>
    public class ActivityCore
    {
        #region Activity Processor Core functions

        /// <summary>
        /// Checks run in order. A number above FistsLookup.MaxMemberNo is reported as incorrect and
        /// excluded. For a current member, -1 gives a list-only report, and a number that differs
        /// from callsign.FistsMemberNo is reported as incorrect and excluded. For anyone else, any
        /// number other than -1 gives a log-only report. List-only and log-only reports leave the
        /// contact in. Example: a current member listed as 1234 but logged as 1243 is excluded.
        /// </summary>
        public static void ValidateMemberNo_2016(DateTime startTime, Callsign callsign, int logFistsMemberNo, MessageReporting reporter, out bool excludeContact)
        {
            // Set first so that every path which does not exclude the contact leaves the out
            // parameter false.
            excludeContact = false;

            if (logFistsMemberNo > FistsLookup.MaxMemberNo)
            {
                reporter.AddMemberNoIncorrect2016(startTime, callsign, logFistsMemberNo);
                excludeContact = true;
            }
            else if (callsign.IsCurrentFistsMember)
            {
                // Here -1 marks that no number was logged, so the contact is kept and only
                // reported.
                if (logFistsMemberNo == -1)
                {
                    reporter.AddMemberNoListOnly2016(startTime, callsign);
                }
                else if (logFistsMemberNo != callsign.FistsMemberNo)
                {
                    reporter.AddMemberNoIncorrect2016(startTime, callsign, logFistsMemberNo);
                    excludeContact = true;
                }
            }
            else if (logFistsMemberNo != -1)
            {
                reporter.AddMemberNoLogOnly(startTime, callsign, logFistsMemberNo);
            }
        }

        /// <summary>
        /// Each flag set in exchange turns on one field check, and a flag counts only when all of
        /// its bits are present. Problems are appended in a fixed order, separated by ", ", so an
        /// empty result means every required field passed. Example: with Name and Qth set, a null
        /// name and an empty QTH give "Name not provided, QTH not provided". RST and locator values
        /// are first checked for presence, then for validity.
        /// </summary>
        public static string ValidateExchange(FistsActivity.ExchangeDetails exchange, string name, string qth, string rstRcvd, string rstSent, int age, string locator, string myLocator)
        {
            string message = string.Empty;

            if ((exchange & FistsActivity.ExchangeDetails.Name) == FistsActivity.ExchangeDetails.Name)
            {
                if (string.IsNullOrEmpty(name))
                {
                    // A separator goes in before every phrase except the first, so the result
                    // never starts with ", ".
                    if (message.Length != 0) { message += ", "; }
                    message += "Name not provided";
                }
            }

            if ((exchange & FistsActivity.ExchangeDetails.Qth) == FistsActivity.ExchangeDetails.Qth)
            {
                if (string.IsNullOrEmpty(qth))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "QTH not provided";
                }
            }

            if ((exchange & FistsActivity.ExchangeDetails.RstRcvd) == FistsActivity.ExchangeDetails.RstRcvd)
            {
                if (string.IsNullOrEmpty(rstRcvd))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "RST Received not provided";
                }
                else 
                {
                    if (!Utilities.IsValidRst(rstRcvd))
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "Received RST is invalid (" + rstRcvd + ")";
                    }
                }
            }

            // This variant checks presence only and skips Utilities.IsValidRst, so any non-empty
            // text passes.
            if ((exchange & FistsActivity.ExchangeDetails.RstRcvdAnyFormat) == FistsActivity.ExchangeDetails.RstRcvdAnyFormat)
            {
                if (string.IsNullOrEmpty(rstRcvd))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "RST Received not provided";
                }
            }
            
            if ((exchange & FistsActivity.ExchangeDetails.RstSent) == FistsActivity.ExchangeDetails.RstSent)
            {
                if (string.IsNullOrEmpty(rstSent))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "RST Sent not provided";
                }
                else
                {
                    if (!Utilities.IsValidRst(rstSent))
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "Sent RST is invalid (" + rstSent + ")";
                    }
                }
            }

            // Like the received variant, only an empty value is reported here.
            if ((exchange & FistsActivity.ExchangeDetails.RstSentAnyFormat) == FistsActivity.ExchangeDetails.RstSentAnyFormat)
            {
                if (string.IsNullOrEmpty(rstSent))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "RST Sent not provided";
                }
            }

            if ((exchange & FistsActivity.ExchangeDetails.FistsNoOrNm) == FistsActivity.ExchangeDetails.FistsNoOrNm)
            {
            }

            if ((exchange & FistsActivity.ExchangeDetails.Age) == FistsActivity.ExchangeDetails.Age)
            {
                // Age is reported only when Utilities.IsValidAge rejects it; -1 is then worded as
                // missing, and any other rejected value is quoted.
                if (!Utilities.IsValidAge(age))
                {
                    if (message.Length != 0) { message += ", "; }
                    if (age == -1)
                    {
                        message += "Age not provided";
                    }
                    else
                    {
                        message += "Age " + age.ToString() + " is invalid";
                    }
                }
            }

            if ((exchange & FistsActivity.ExchangeDetails.StateOrCountry) == FistsActivity.ExchangeDetails.StateOrCountry)
            {
            }

            if ((exchange & FistsActivity.ExchangeDetails.FistNoOrRxPower) == FistsActivity.ExchangeDetails.FistNoOrRxPower)
            {
            }

            // Length is tested only after Utilities.IsValidLocator accepts the text, so an invalid
            // locator gets one message, not two.
            if ((exchange & FistsActivity.ExchangeDetails.Locator4) == FistsActivity.ExchangeDetails.Locator4)
            {
                if (string.IsNullOrEmpty(locator))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "Locator not provided";
                }
                else
                {
                    if (!Utilities.IsValidLocator(locator))
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "Locator is invalid (" + locator + ")";
                    }
                    else if (locator.Length < 4)
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "Locator must be at least 4 characters long (" + locator + ")";
                    }
                }
            }

            // Example: with Locator6 set, a locator that passes validation but has only 4
            // characters gets the "at least 6 characters" message.
            if ((exchange & FistsActivity.ExchangeDetails.Locator6) == FistsActivity.ExchangeDetails.Locator6)
            {
                if (string.IsNullOrEmpty(locator))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "Locator not provided";
                }
                else
                {
                    if (!Utilities.IsValidLocator(locator))
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "Locator is invalid (" + locator + ")";
                    }
                    else if (locator.Length < 6)
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "Locator must be at least 6 characters long (" + locator + ")";
                    }
                }
            }

            // Applies the same checks as the contact's locator to myLocator, with "My Locator"
            // wording.
            if ((exchange & FistsActivity.ExchangeDetails.MyLocator4) == FistsActivity.ExchangeDetails.MyLocator4)
            {
                if (string.IsNullOrEmpty(myLocator))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "My Locator not provided";
                }
                else
                {
                    if (!Utilities.IsValidLocator(myLocator))
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "My Locator is invalid (" + myLocator + ")";
                    }
                    else if (myLocator.Length < 4)
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "My Locator must be at least 4 characters long (" + myLocator + ")";
                    }
                }
            }

            if ((exchange & FistsActivity.ExchangeDetails.MyLocator6) == FistsActivity.ExchangeDetails.MyLocator6)
            {
                if (string.IsNullOrEmpty(myLocator))
                {
                    if (message.Length != 0) { message += ", "; }
                    message += "My Locator not provided";
                }
                else
                {
                    if (!Utilities.IsValidLocator(myLocator))
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "My Locator is invalid (" + myLocator + ")";
                    }
                    else if (myLocator.Length < 6)
                    {
                        if (message.Length != 0) { message += ", "; }
                        message += "My Locator must be at least 6 characters long (" + myLocator + ")";
                    }
                }
            }

            // Empty when no check failed.
            return message;
        }

        /// <summary>
        /// A null separator array splits on every whitespace character, so tabs and newlines also
        /// separate words.
        /// </summary>
        public static bool IsMultipartName(string name)
        {
            // Splits on whitespace and ignores empty parts, so "Jo Ann" gives two parts and
            // returns true. A null name throws.
            return name.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length > 1;
        }

        #endregion

        #region Award Manager Core functions

        /// <summary>
        /// Collects the distinct callsigns used on transmitted QSOs for one entrant. The dictionary
        /// serves as a set, with each key equal to its value.
        /// </summary>
        public class TransmittedCallsignList
        {
            Dictionary<string, string> callsignList;

            string entrantCallsign;

            public TransmittedCallsignList(Callsign entrantCallsign)
            {
                // A null entrant is stored as an empty string, so an empty list later yields an
                // empty result.
                this.entrantCallsign = entrantCallsign == null ? string.Empty : entrantCallsign.ToString();

                // 10 is only the starting capacity; the dictionary grows as needed.
                callsignList = new Dictionary<string, string>(10);
            }

            public void AddCallsign(FistsAwardQso qso)
            {
                //
                // For a Multi-operator station the qso.OperatorCallsign
                // will contain the Single-operator callsign and we must
                // use the qso.StationCallsign when the Operator is the
                // entrantCallsign.
                //
                string callsign = qso.StationCallsign;
                // Takes the first non-empty value in the order station, operator, owner.
                if (callsign.Length == 0)
                {
                    callsign = qso.OperatorCallsign;
                }
                if (callsign.Length == 0)
                {
                    callsign = qso.OwnerCallsign;
                }

                // A QSO with all three callsigns empty adds nothing, and repeats are ignored, so
                // each callsign is held once.
                if ((callsign.Length > 0) && !callsignList.ContainsKey(callsign))
                {
                    callsignList.Add(callsign, callsign);
                }
            }

            public string GetCallsignList()
            {
                // When nothing was added, the entrant's callsign is inserted into the dictionary
                // itself, so later calls still include it.
                if (callsignList.Count == 0 && !callsignList.ContainsKey(entrantCallsign))
                {
                    callsignList.Add(entrantCallsign, entrantCallsign);
                }

                // Keys are joined with single spaces, and Trim drops the trailing one, so two
                // callsigns give "first second".
                string callsigns = string.Empty;
                foreach (string c in callsignList.Keys)
                {
                    callsigns += c + " ";
                }
                return callsigns.Trim();
            }
        }
    }
}
        #endregion
