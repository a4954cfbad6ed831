/*
 * Stores and reads per-user logging settings under HKEY_CURRENT_USER, using two keys: a
 * change-counter key given at construction, and a logging key formed by appending the logging
 * subkey name to the module key. Writers bump the counter whenever they change the enabled flag.
 * Readers compare the counter to decide whether to re-read the full set of settings through
 * ReadLogSettingsFromRegistry. Each access opens and closes its own key handle, so no handle is
 * held between calls. Values are written as DWORDs and read back only when they come back as int;
 * anything else yields the supplied default.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using FenteNor.Cafe.DataTypes;
using FenteNor.Cafe.Model;
using FenteNor.Cafe.Platform;
using FenteNor.Cafe.Windows;
namespace FenteNor.Cafe.Logging
{
    public class LogRegistry
    {
        /// <summary>
        /// Path, relative to HKEY_CURRENT_USER, of the key holding the module's settings; the
        /// logging key sits beneath it.
        /// </summary>
        private string moduleRegistryKeyFullName;
        /// <summary>
        /// Key whose LogChangeCounter value signals setting changes; it need not be the module key.
        /// </summary>
        private string changeCounterKeyFullName;
        private string logRegistryKeyFullName;
        public LogRegistry(string moduleRegistryKeyFullName, string changeCounterKeyFullName)
        {
            this.moduleRegistryKeyFullName = moduleRegistryKeyFullName;
            this.changeCounterKeyFullName = changeCounterKeyFullName;
            // Example: module key Software\A\B gives logging key Software\A\B\Logging.
            logRegistryKeyFullName = this.moduleRegistryKeyFullName + "\\" + CafeRegistryConstants.KeyNameLogging;
        }
        public int ChangeCounter
        {
            get
            {
                // Stays 0 when the counter key is missing, or when its value is absent or not a
                // DWORD.
                int result = 0;
                RegistryKey registryHive = Registry.CurrentUser;
                RegistryKey registryKey = registryHive.OpenSubKey(changeCounterKeyFullName, true);
                if(registryKey!=null)
                {
                    result = GetIntRegValue(registryKey, CafeRegistryConstants.ValueNameLogChangeCounter, 0);
                    registryKey.Close();
                }
                return result;
            }
            set
            {
                // Writes only if the counter key already exists; the setter never creates it, so
                // on a missing key the assignment has no effect.
                RegistryKey registryHive = Registry.CurrentUser;
                RegistryKey registryKey = registryHive.OpenSubKey(changeCounterKeyFullName, true);
                if(registryKey!=null)
                {
                    registryKey.SetValue(CafeRegistryConstants.ValueNameLogChangeCounter, value, RegistryValueKind.DWord);
                    registryKey.Close();
                }
            }
        }
        public bool IsLoggingEnabled
        {
            get
            {
                // False when the logging key does not exist.
                bool result = false;
                RegistryKey registryHive = Registry.CurrentUser;
                RegistryKey registryKey = registryHive.OpenSubKey(logRegistryKeyFullName, true);
                if(registryKey!=null)
                {
                    result = GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogEnabled, false);
                    registryKey.Close();
                }
                return result;
            }
            set
            {
                // The stored flag is read first so that a write, and the counter bump, happen only
                // on an actual change.
                bool loadedValue = false;
                RegistryKey registryHive = Registry.CurrentUser;
                RegistryKey registryKey = registryHive.OpenSubKey(logRegistryKeyFullName, true);
                if(registryKey!=null)
                    loadedValue = GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogEnabled, false);
                if(value!=loadedValue)
                {
                    if(value==true)
                    {
                        // Enabling with no logging key creates it with every level on.
                        if(registryKey==null)
                            CreateLogRegistrySettings();
                        else
                            registryKey.SetValue(CafeRegistryConstants.ValueNameLogEnabled, 1, RegistryValueKind.DWord);
                        // ChangeCounter++ reads the counter through the counter key and writes it
                        // back plus one, which is how readers such as LogWriterWin notice the
                        // change.
                        ChangeCounter++;
                    }
                    else
                    {
                        // Reaching this branch means the stored flag was true, which required the
                        // key to open, so registryKey is not null here.
                        registryKey.SetValue(CafeRegistryConstants.ValueNameLogEnabled, 0, RegistryValueKind.DWord);
                        ChangeCounter++;
                    }
                }
                if(registryKey!=null)
                    registryKey.Close();
            }
        }
        /// <summary>
        /// Builds LogLevel by OR-ing in one flag per level value; for example, LevelErrors=1 and
        /// LevelInfo=1 with all others 0 give Errors | Info. A missing key yields disabled, None
        /// and size 0, whereas an existing key with no MaxFileSize value yields 10000000.
        /// </summary>
        public void ReadLogSettingsFromRegistry(out bool enabled, out LogLevel logLevel, out int maxLogFileSize)
        {
            RegistryKey registryHive = Registry.CurrentUser;
            RegistryKey registryKey = registryHive.OpenSubKey(logRegistryKeyFullName, false);
            if(registryKey!=null)
            {
                enabled = GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogEnabled, false);
                logLevel = LogLevel.None;
                logLevel |= (GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogLevelProtocol, false) ? LogLevel.Protocol : LogLevel.None);
                logLevel |= (GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogLevelErrors, false) ? LogLevel.Errors : LogLevel.None);
                logLevel |= (GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogLevelWarnings, false) ? LogLevel.Warnings : LogLevel.None);
                logLevel |= (GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogLevelEnterLeave, false) ? LogLevel.EnterLeave : LogLevel.None);
                logLevel |= (GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogLevelInfo, false) ? LogLevel.Info : LogLevel.None);
                logLevel |= (GetBoolRegValue(registryKey, CafeRegistryConstants.ValueNameLogLevelVerbose, false) ? LogLevel.Verbose : LogLevel.None);
                maxLogFileSize = GetIntRegValue(registryKey, CafeRegistryConstants.ValueNameLogMaxFileSize, 10000000);
                registryKey.Close();
            }
            else
            {
                enabled = false;
                logLevel = LogLevel.None;
                maxLogFileSize = 0;
            }
        }
        /// <summary>
        /// Creates or reuses the logging key and writes the enabled flag, all six level flags set
        /// to that same value, the size limit, and a LogChangeCounter of 1. That counter value goes
        /// into the logging key, not into the change-counter key that the ChangeCounter property
        /// reads.
        /// </summary>
        private void CreateLogRegistrySettings(bool enabled = true, int maxFileSize = 10000000)
        {
            RegistryKey registryHive = Registry.CurrentUser;
            RegistryKey registryKey = registryHive.OpenSubKey(logRegistryKeyFullName, true);
            if(registryKey==null)
                registryKey = registryHive.CreateSubKey(logRegistryKeyFullName);
            if(registryKey!=null)
            {
                int isTrue = (enabled ? 1 : 0);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogEnabled, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogLevelProtocol, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogLevelErrors, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogLevelWarnings, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogLevelEnterLeave, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogLevelInfo, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogLevelVerbose, isTrue, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogMaxFileSize, maxFileSize, RegistryValueKind.DWord);
                registryKey.SetValue(CafeRegistryConstants.ValueNameLogChangeCounter, 1, RegistryValueKind.DWord);
                registryKey.Close();
            }
        }
        /// <summary>
        /// Only REG_DWORD data, which GetValue returns as int, is used, and any nonzero value is
        /// true; a string "1" or a QWORD falls back to defaultValue.
        /// </summary>
        private bool GetBoolRegValue(RegistryKey registryKey, string regValueName, bool defaultValue)
        {
            bool result = defaultValue;
            if(registryKey!=null)
            {
                object regValue = registryKey.GetValue(regValueName);
                if(regValue!=null&&regValue is int)
                    result=(int)regValue!=0;
            }
            return result;
        }
        /// <summary>
        /// Follows the same int-only rule as GetBoolRegValue; DWORDs with the high bit set come
        /// back as negative ints.
        /// </summary>
        private int GetIntRegValue(RegistryKey registryKey, string regValueName, int defaultValue)
        {
            int result = defaultValue;
            if(registryKey!=null)
            {
                object regValue = registryKey.GetValue(regValueName);
                if(regValue!=null&&regValue is int)
                    result=(int)regValue;
            }
            return result;
        }
    }
}
