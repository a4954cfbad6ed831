/*
 * Names of the logging subkey and its values, used by LogRegistry. Each of the six level names
 * maps to one LogLevel flag. Renaming any of them means settings already stored under the old name
 * are no longer found.
 */
using Microsoft.Win32;
using FenteNor.Cafe.DataTypes;
using FenteNor.Cafe.Windows;
namespace FenteNor.Cafe.Windows
{
    public static class CafeRegistryConstants
    {
        public const string KeyNameLogging = "Logging";
        //
        public const string ValueNameLogLevelProtocol = "LevelProtocol";
        public const string ValueNameLogLevelErrors = "LevelErrors";
        public const string ValueNameLogLevelWarnings = "LevelWarnings";
        public const string ValueNameLogLevelEnterLeave = "LevelEnterLeave";
        public const string ValueNameLogLevelInfo = "LevelInfo";
        public const string ValueNameLogLevelVerbose = "LevelVerbose";
        public const string ValueNameLogMaxFileSize = "MaxFileSize";
        public const string ValueNameLogChangeCounter = "LogChangeCounter";
        public const string ValueNameLogEnabled = "Enabled";
    }
}
