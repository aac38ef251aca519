/*
 * Holds the fixed strings and numbers that Main uses for command-line parsing, console messages
 * and process exit codes.
 */
namespace Norrevik.DocumentDeployer
{
    public class Constants
    {
        public const string ProgramUsage = "Usage:\nDocumentDeployer ScenarioFile RunName [results filename] <options>\n-or- \nDocumentDeployer ScenarioFile <options>";
        public const string DefaultConfigurationFilename = "DocumentDeployerConfig.xml";

        /// <summary>
        /// These are format strings for Console.WriteLine, where {0} takes the exception message
        /// and {1} the stack trace.
        /// </summary>
        public const string ErrorCoreExceptionOccured = "A DeployerCoreException has occurred: {0}";
        public const string ErrorGeneralExceptionOccured = "A general exception has occurred: {0}\n\n{1}";

        public const string DynamicArgumentError = "Dynamic arguments should be of the form --argumentName=argumentValue, user specified {0}";
        public const string ImportLogBadArgumentError = "ImportLog flag should be of the form -importLog=logPath, user specified {0}";

        /// <summary>
        /// Main returns these exit codes: 0 on success, 1 for a wrong count of positional
        /// arguments, and 2 or 3 for the two caught exception kinds.
        /// </summary>
        public const int ErrorLevelNormal = 0;
        public const int ErrorLevelBadArguments = 1;
        public const int ErrorLevelDeployerException = 2;
        public const int ErrorLevelGeneralException = 3;

        public const string DebugFlag = "-debug";
        public const string DumpVariablesFlag = "-vars";
        public const string ImportLogFlag = "-importLog";

        /// <summary>
        /// This line is written first in the results file, ahead of the results XML.
        /// </summary>
        public const string SavedFromString = "<!-- saved from url=(0022)http://vendor.example/ -->";

        public const string DynamicArgumentPrefix = "--";
        public const char DynamicArgumentSeparator = '=';
    }
}
