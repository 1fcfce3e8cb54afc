/*
 * Works out and creates the licensing folders. The first access to any static member runs the
 * constructor. It sets a log folder under the user profile and a hidden storage folder under local
 * application data, and creates both if missing. The evaluation paths stay null until
 * CreateEvaluationFilePath is called with an application id.
 */
namespace Pritatro.Licensing.Util
{
    using System;
    using System.IO;

    public static class LicensingPaths
    {
        /// <summary>
        /// A constant is compiled into its callers, so reading it does not run the static
        /// constructor.
        /// </summary>
        public const string EVALUTION_PERIOD_FILE = "eval.dat";

        static LicensingPaths()
        {
            String userDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            LogPath = String.Format(@"{0}\Pritatro\Log\",userDirectory);

            String localApplicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            LocalStoragePath = String.Format(@"{0}\Pritatro\", localApplicationDataDirectory);
            CreatePath();
        }

        /// <summary>
        /// Gets or sets the log path.
        /// </summary>
        /// <value>
        /// The log path.
        /// </value>
        public static String LogPath { get; set; }

       
        private static void CreatePath()
        {
            if (!Directory.Exists(LogPath))
            {
                Directory.CreateDirectory(LogPath);
            }

            // The Hidden attribute is set only when this code creates the folder; an existing
            // folder keeps its attributes.
            if (!Directory.Exists(LocalStoragePath))
            {
                DirectoryInfo info = Directory.CreateDirectory(LocalStoragePath);
                info.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
        }

        /// <summary>
        /// Gets the local storage path.
        /// </summary>
        /// <value>
        /// The local storage path.
        /// </value>
        public static String LocalStoragePath { get; private set; }

        public static String EvaluationPeriodPath { get; private set; }

        public static String EvaluationPeriodFilePath { get; private set; }

        /// <summary>
        /// Each call overwrites both paths, so they reflect the last applicationID passed. The
        /// subfolder is created hidden only if it is absent.
        /// </summary>
        public static void CreateEvaluationFilePath(String applicationID)
        {
            EvaluationPeriodPath = String.Format(@"{0}\{1}", LocalStoragePath, applicationID);
            EvaluationPeriodFilePath = String.Format(@"{0}\{1}", EvaluationPeriodPath, EVALUTION_PERIOD_FILE);

            if (!Directory.Exists(EvaluationPeriodPath))
            {
                DirectoryInfo info = Directory.CreateDirectory(EvaluationPeriodPath);
                info.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
        }
    }
}
