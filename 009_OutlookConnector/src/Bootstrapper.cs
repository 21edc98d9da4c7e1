/*
 * On the first run of the add-in, fills Settings with default search folders, address lists and
 * phone fields, then marks the first run as done. Initialize returns the same instance, so the
 * call can be chained.
 */
using Microsoft.Office.Interop.Outlook;
using NLog;
using System;

namespace OutlookConnector
{
    public class Bootstrapper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly _Application outlookApp;

        public Settings Settings { get; set; }

        public FolderManager FolderManager { get; set; }

        public Bootstrapper(_Application outlookApp)
        {
            this.outlookApp = outlookApp;
        }

        public Bootstrapper Initialize()
        {
            try
            {
                logger.Trace("Bootstrapper:Initialize");

                // Both Settings and FolderManager must be assigned before Initialize is called.
                // The flag is cleared before the defaults are loaded.
                if (this.Settings.IsFirstRun)
                {
                    logger.Trace("First run");
                    this.Settings.IsFirstRun = false;

                    this.Settings.SearchFolders = this.FolderManager.GetDefaultContactFolders();
                    this.Settings.SearchAddressLists = this.FolderManager.GetDefaultAddressLists();
                    this.Settings.SearchFields = ContactController.GetDefaultPhoneNumberFields();
                }
            }
            catch (System.Exception)
            {
            }

            return this;
        }
    }
}
