/*
 * Runs three demonstrations in turn: logging to a module file in the temp folder, saving and
 * reloading a settings item in a registry key under the current user, and removing firewall
 * exceptions. Log forwards each line to the writer set on it, and the writer reads its settings
 * again before each line, so flipping the enable flag between writes decides which lines reach the
 * file. The settings item is saved, loaded back, changed and deleted, with a window item's
 * Settings property as its parent, and the key is printed after each step.
 */
using System;
using System.IO;
using Microsoft.Win32;
using FenteNor.Cafe.Logging;
using FenteNor.Cafe.Model;
using FenteNor.Cafe.Model.Serialize;
using FenteNor.Cafe.Platform;
using FenteNor.Cafe.Security;

namespace Example
{
    public static class Program
    {
        private const string RegistryBaseKey = @"Software\FenteNorCafeExample";
        private const string SettingsKey = RegistryBaseKey + @"\Settings";
        /// <summary>
        /// Id of an extra string property of the settings type; SettingsSerializer registers no
        /// serializer for it.
        /// </summary>
        private const string IdentifierId = "C9E7033A-C611-4213-B6E0-3E1B7329C92B";

        // Keeps a settings item in one registry key, the flag as a DWORD.
        private class SettingsSerializer : RegistryModelItemSerializer
        {
            /// <summary>
            /// Registers Title, Width and Visible, each under a registry value of the same name;
            /// Visible is a Boolean property but passes DataType.Integer for the form it is stored
            /// in.
            /// </summary>
            public SettingsSerializer(IModelItemType itemType)
                : base(itemType, Registry.CurrentUser, SettingsKey)
            {
                AddRegistryModelPropertySerializer("Title", "Title");
                AddRegistryModelPropertySerializer("Width", "Width");
                AddRegistryModelPropertySerializer("Visible", "Visible", null, false, DataType.Integer);
            }
        }

        public static void Main()
        {
            string logFolder = Path.Combine(Path.GetTempPath(), "FenteNorCafeExample");
            string logFile = Path.Combine(logFolder, "Module.log");
            // Removes the previous run's log, since the writer opens the file for appending; the
            // printout then holds only this run's lines.
            File.Delete(logFile);

            // Logging: turn it on for a module, write through Log, then turn it off.
            LogRegistry logRegistry = new LogRegistry(RegistryBaseKey + @"\Module", RegistryBaseKey);
            logRegistry.IsLoggingEnabled = true;
            LogWriterWin logWriter = new LogWriterWin("Module", logFolder, RegistryBaseKey, "Module", new PlatformProvider());
            Log.Writer = logWriter;
            Log.Write(LogImportance.High, "a warning");
            Log.Write(LogImportance.Medium, "some information");
            // Written at the Verbose level as "answer = 42", so it appears only if the writer's
            // level mask includes Verbose.
            Log.WriteInput("answer", 42);
            logRegistry.IsLoggingEnabled = false;
            Log.Write(LogImportance.High, "not written: logging is off");
            Console.WriteLine("Log file " + logFile + ":");
            Console.Write(File.ReadAllText(logFile));

            // Model items: save a new settings item, load it back, change it, delete its key.
            ModelItemType settingsType = new ModelItemType();
            settingsType.PropertyTypes.Add(new ModelPropertyType(IdentifierId, DataType.String, null));
            settingsType.PropertyTypes.Add(new ModelPropertyType("Title", DataType.String, ""));
            settingsType.PropertyTypes.Add(new ModelPropertyType("Width", DataType.Integer, 0));
            settingsType.PropertyTypes.Add(new ModelPropertyType("Visible", DataType.Boolean, false));
            ModelItemType windowType = new ModelItemType();
            windowType.PropertyTypes.Add(new ModelItemPropertyType("Settings", new ModelType("Example"), settingsType));
            // A committed window instance; its Settings property serves as the parent property for
            // every serializer call below.
            IModelPropertyInternal settingsProperty = ((ModelItem)windowType.CreateInstance(false)).GetProperty("Settings", null);
            SettingsSerializer serializer = new SettingsSerializer(settingsType);

            // With neverCommitted true, reading its properties never triggers a load, so the
            // values set below stay as set.
            ModelItem settings = (ModelItem)settingsType.CreateInstance(true);
            settingsProperty.Value = settings;
            settings.GetProperty("Title", null).Value = "Main window";
            settings.GetProperty("Width", null).Value = 800;
            settings.GetProperty("Visible", null).Value = true;
            serializer.CreateOrModify(settings, settingsProperty);
            PrintKey("Saved");

            // LoadPersistenceObject finds the stored object through the parent property, and
            // Create builds a fresh item from it.
            ModelItem loaded = (ModelItem)serializer.Create(settingsProperty, serializer.LoadPersistenceObject(settingsProperty));
            foreach (string id in new[] { "Title", "Width", "Visible", IdentifierId })
                Console.WriteLine("Loaded " + id + " = " + loaded.GetProperty(id, null).Value);
            loaded.GetProperty("Width", null).Value = 1024;
            serializer.CreateOrModify(loaded, settingsProperty);
            PrintKey("Changed");
            serializer.Delete(loaded, settingsProperty);
            PrintKey("Deleted");

            // Firewall: remove a port and a program exception (here the stand-in prints them).
            FirewallHelper firewallHelper = new FirewallHelper();
            firewallHelper.RemovePortException("Example port", 8080);
            firewallHelper.RemoveApplication("Example program", "/opt/example/Example.exe");
        }

        /// <summary>
        /// Opens the settings key read-only each time and prints every value with its registry
        /// kind; OpenSubKey returns null when the key does not exist, which is printed as gone.
        /// </summary>
        private static void PrintKey(string step)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                Console.Write(step + ": HKEY_CURRENT_USER\\" + SettingsKey);
                if (key == null)
                    Console.Write(" is gone");
                else
                    foreach (string name in key.GetValueNames())
                        Console.Write(" " + name + "=" + key.GetValue(name) + " (" + key.GetValueKind(name) + ")");
                Console.WriteLine();
            }
        }
    }
}
