/*
 * Uses the public and private web services to check for and fetch a new member list, then brings
 * the entries list and the country list up to date. Progress is reported through the
 * NotifyProgress event. CheckForNewFile compares member counts and stores the server's activity
 * disables in settings. DownloadFile logs on, hands the session cookie to the private service, and
 * then imports the member list, updates the entries list and updates the country list, in that
 * order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Web.Services;
using System.Net;

using QuavaVan.Properties;
using AdifUtilities;

namespace QuavaVan
{
    class Download
    {
        public delegate void NotifyDelegate(int progress, string message);
        public event NotifyDelegate NotifyProgress;

        #region Constructors

        public Download()
        {
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raising is skipped when nothing has subscribed, so a Download can run without a
        /// listener.
        /// </summary>
        private void InvokeNotifyProgress(int progress, string message)
        {
            if (NotifyProgress != null)
            {
                NotifyProgress(progress, message);
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when FistsLookup.CreateMemberList imports the downloaded list. message
        /// then holds the logon error, the import result or the exception text. A failed logon
        /// returns false with the logon message and raises a progress event at 100.
        /// </summary>
        public bool DownloadFile(string userName, out string message)
        {
            InvokeNotifyProgress(0, "Checking for new version of member list");

            bool success = false;

            PublicService.PublicService publicService = Utilities.GetPublicService();
            
            publicService.CookieContainer = new System.Net.CookieContainer();

            try
            {
                InvokeNotifyProgress(33, "Logging on to web site");

                Cookie cookie;
                if (Utilities.Logon(userName, "00000000-0000-0000-0000-000000000000", out message, out cookie))
                {
                    InvokeNotifyProgress(0, "Downloading new version of member list");

                    Uri uri = new Uri(publicService.Url);

                    PrivateService.PrivateService privateService = Utilities.GetPrivateService();

                    // The logon cookie is the only cookie placed in this container, so the private
                    // calls below run under that session.
                    privateService.CookieContainer = new System.Net.CookieContainer();
                    privateService.CookieContainer.Add(cookie);

                    try
                    {
                        // The download is written beside the member list path with its extension
                        // changed to "new", and CreateMemberList reads that file.
                        string membersListFile = Path.ChangeExtension(Utilities.FistsMembersPath, "new");

                        privateService.CheckAccess();

                        if (File.Exists(membersListFile))
                        {
                            // A file left from an earlier run may be read-only, which would make
                            // WriteAllBytes fail.
                            Utilities.ClearReadOnlyFlag(membersListFile);
                        }

                        byte[] ba = privateService.MemlistCsvBytes(PrivateService.MemlistCsvVersion.V4);

                        File.WriteAllBytes(membersListFile, ba);

                        success = FistsLookup.CreateMemberList(membersListFile);
                        if (success)
                        {
                            message = "Success";
                        }
                        else
                        {
                            message = "Failed to import new member list";
                        }

                        #region Download entriesList if not already installed

                        // The full entries list is fetched only when no local file exists;
                        // DownloadEntriesList then tops it up either way.
                        if (!File.Exists(Utilities.FistsEntriesPath))
                        {
                            byte[] ea = privateService.EntriesListBytes();

                            Logger.Log("Download.DownloadFile", "Installing '" + Utilities.FistsEntriesPath + "' from downloaded file");
                            File.WriteAllBytes(Utilities.FistsEntriesPath, ea);
                        }

                        #endregion

                        #region Update entries list

                        DownloadEntriesList(privateService);                    // Need to get any entries added since the file was last distributed

                        #endregion

                        InvokeNotifyProgress(100, "Download new version of member list complete");

                        // An exception thrown here lands in the catch below, which replaces
                        // message while success keeps the import result.
                        DownloadCountryList(privateService);
                    }
                    catch(Exception ex)
                    {
                        Logger.Log("Download.DownloadFile", ex);
                        message = "Download failed: " + ex.Message;
                        InvokeNotifyProgress(100, message);
                    }
                }
                else
                {
                    Logger.Log("Download.DownloadFile", message);
                    InvokeNotifyProgress(100, message);
                }
            }
            catch(Exception ex)
            {
                Logger.Log("Download.DownloadFile", ex);
                message = "Download failed: " + ex.Message;
                InvokeNotifyProgress(100, message);
            }
            return success;
        }

		/// <summary>
		/// Merges newly fetched entries into the shared store while holding
		/// Utilities.FistsEntriesLock for the whole update, including the service call. Any
		/// exception, including a rejected download length, is logged and not rethrown, so
		/// DownloadFile carries on.
		/// </summary>
		private void DownloadEntriesList(PrivateService.PrivateService privateService)
		{
			try
			{
				HashStore entriesList = Utilities.FistsEntries;
				lock (Utilities.FistsEntriesLock)
				{
					if (entriesList == null)
					{
						return;
					}

					byte[] ba;
					// The count already held is sent to the service, and an empty reply leaves the
					// store and file unchanged.
					privateService.GetEntries(entriesList.Count, out ba);

					if (ba.Length > 0)
					{
						// The reply must be a whole number of 24-byte records; anything else is
						// rejected before the store changes.
						if (ba.Length % 24 != 0)
						{
							throw new ApplicationException(string.Format("{0}: Downloaded entries.Length {1:0} is invalid", "Download.DownloadEntriesList", ba.Length));
						}

						string tempFile = Path.GetTempFileName();
						try
						{

						int initialCount = entriesList.Count;
						// DeSerialize returns the new total, which the log line below reports
						// beside the starting count.
						int count = entriesList.DeSerialize(ba, true);
						// The merged store is written to a temp file first and then copied over
						// the entries file, so a failed Serialize leaves the entries file
						// untouched.
						entriesList.Serialize(tempFile);

						Utilities.SafeCopyFile(tempFile, Utilities.FistsEntriesPath);

						Logger.Log2(string.Format("{0}: entriesList updated from {1:0} to {2:0} entries", "Download.DownloadEntriesList", initialCount, count));

						}
						finally
						{
							// Failing to delete the temp file is only logged.
							try
							{
								File.Delete(tempFile);
							}
							catch (Exception ex)
							{
								Logger.Log2("Download.DownloadEntriesList: Exception deleting temporary file '" + tempFile + "'", ex);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log("Download.DownloadEntriesList", ex);
			}
		}

		private void DownloadCountryList(PrivateService.PrivateService privateService)
		{
			// Downloads only when the server's Club Log date is strictly later than the date read
			// from the local file; both dates go to UpdateCountryFile.
			DateTime countryListDate = CountryListCl2b.ClubLogDateFromFile();
            DateTime lastCountryListDateAvailable = privateService.GetCountryXmlClubLogDate();

			if (lastCountryListDateAvailable > countryListDate )
			{
                new CountryListCl2b().UpdateCountryFile(privateService.CountryListBytes(), lastCountryListDateAvailable, countryListDate);
			}
		}

        /// <summary>
        /// Decides on member count alone: a local count that differs from the server's means a new
        /// list, and updated then gets the server's list date; otherwise updated stays
        /// DateTime.MinValue. success is true in both cases and false only when an exception is
        /// thrown.
        /// </summary>
        public bool CheckForNewFile(string userName, out string message, out DateTime updated)
        {
            InvokeNotifyProgress(0, "Checking for new version of member list");

            PublicService.PublicService publicService = Utilities.GetPublicService();

            bool success = false;
            updated = DateTime.MinValue;

            publicService.CookieContainer = new System.Net.CookieContainer();

            try
            {
                DateTime membersListDate = DateTime.MinValue;
                DateTime serverMembersListDate = DateTime.MinValue;
                int currentCount = -1;
                int serverCount = -1;
                string serverState = string.Empty;
                string serverName = string.Empty;
                string serverDisables = string.Empty;

                Settings settings = Settings.Default;

                string previousDisables = settings.ActivityDisables;

                string disables;
                // Sends the running product version and gets back the server's list date, member
                // count and activity disables string.
                publicService.GetVersions3(Application.ProductVersion, out serverMembersListDate, out serverCount, out disables);

                try
                {
                    // A missing setting is saved as empty first, so the comparison below has a
                    // value to compare.
                    if (previousDisables == null)
                    {
                        settings.ActivityDisables = string.Empty;
                        settings.Save();
                        previousDisables = settings.ActivityDisables;
                    }

                    // Only a changed string is saved and logged; a failure while saving is logged
                    // and does not fail the check.
                    if (disables != previousDisables)
                    {
                        settings.ActivityDisables = disables;
                        settings.Save();
                        Logger.Log("Download.CheckForNewFile", "Updated Settings.ActivityDisables: " + (disables.Length == 0 ? "None" : disables));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("Download.CheckForNewFile", ex);
                }

                // Both the count and the date of the installed list are read, but only the count
                // is compared.
                Utilities.GetMembersListInfo(Utilities.FistsMembersPath, out currentCount, out membersListDate);

                if (currentCount != serverCount)
                {
                    InvokeNotifyProgress(100, "Check success: New member list is available");
                    message = "Check success: New member list is available";
                    updated = serverMembersListDate;
                    success = true;
                }
                else
                {
                    InvokeNotifyProgress(100, "Member list is up-to-date");
                    message = "Check success: Member list is up-to-date";
                    success = true;
                }
            }
            catch(Exception ex)
            {
                Logger.Log("Download.CheckForNewFile", ex);

                if (ex.InnerException != null)
                {
                    Logger.Log("Download.CheckForNewFile", ex.InnerException);
                }
                // A message that contains an "Object Moved" page is shortened to "Object moved";
                // any other message is kept as it is.
                message = "Check failed: " + (ex.Message.Contains("<h1>Object Moved</h1>") ? "Object moved" : ex.Message);
            }
            return success;
        }
    }
}
