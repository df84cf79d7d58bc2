using System;
using PCAT.UI;

namespace PCAT.Settings
{
    /// <summary>
    /// Holds the process-wide settings, loaded on the first read of Instance.
    /// </summary>
    public static class ApplicationSettingsManager
    {
        #region Singleton Access
        static ApplicationSettings _settings;

        /// <summary>
        /// The application's global instance of the ApplicationSettings object
        /// </summary>
        public static ApplicationSettings Instance
        {
            get
            {
                // On first access, makes sure the file exists, then loads it.
                if (_settings == null)                                  // Initialised yet?
                {
                    try
                    {
                        ApplicationSettings.Validate();                 // Ensure the settings file exists
                        _settings = ApplicationSettings.Load();         // Now try to load, no exception should arise
                    }
                    catch (Exception ex)                                // Problem?
                    {
                        MessageBoxes.ErrorBox(ex.Message);              // ..make sure the user see's the error
                        // Any failure shows the message and ends the process with code -1, so a
                        // failed load never returns to the caller.
                        Environment.Exit(-1);                           // ..and exit the application
                    }
                }

                return _settings;
            }
        }
        #endregion
    }
}
