/*
 * Keeps per-category debug flags and a write-to-file switch, saved as indented JSON in
 * debugtracer.json under the user's roaming app-data folder. Instance loads the file lazily once,
 * using double-checked locking. Load adds categories missing from the file and falls back to a
 * freshly saved default when the file is absent, unreadable or deserialises to null. The mutators
 * change only memory and raise the static ConfigChanged. Reload replaces the shared instance and
 * raises it as well.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace FendeVio.Core.Infrastructure.Diagnostics
{
    /// <summary>
    /// Configuration for DebugTracer output categories.
    /// </summary>
    public class DebugTracerConfig
    {
        /// <summary>
        /// %appdata% is expanded when ConfigFilePath is read, not here.
        /// </summary>
        private const string AppDataFolder = @"%appdata%\GDS Estimating\FendeVio\16.0";
        private static readonly object _lock = new object();
        
        private static DebugTracerConfig? _instance;
        public static DebugTracerConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            // Load catches its own exceptions, so the first Instance read always
                            // ends with a config.
                            _instance = Load();
                        }
                    }
                }
                return _instance;
            }
        }

        private static string ConfigFilePath => Path.Combine(Environment.ExpandEnvironmentVariables(AppDataFolder), "debugtracer.json");

        public Dictionary<string, bool> Categories { get; set; } = new Dictionary<string, bool>();
        public bool WriteToFile { get; set; }

        public static event EventHandler? ConfigChanged;

        /// <summary>
        /// Json.NET also uses this constructor, so deserialised objects start with every category
        /// seeded before the file's values are applied.
        /// </summary>
        public DebugTracerConfig()
        {
            WriteToFile = false;
            foreach (DebugCategory category in Enum.GetValues(typeof(DebugCategory)))
            {
                Categories[category.ToString()] = GetDefaultForCategory(category);
            }
        }

        private static bool GetDefaultForCategory(DebugCategory category)
        {
            // Every listed case and the discard return false, so all categories start disabled.
            return category switch
            {
                DebugCategory.AllErrors => false,
                DebugCategory.ConditionsAndAlerts => false,
                DebugCategory.NovaTable => false,
                DebugCategory.ExcelTable => false,
                DebugCategory.PartCalculation => false,
                DebugCategory.ProcessPart => false,
                DebugCategory.SaveParts => false,
                DebugCategory.Settings => false,
                _ => false
            };
        }

        public bool IsEnabled(DebugCategory category)
        {
            var key = category.ToString();
            // A key that is absent counts as disabled.
            return Categories.TryGetValue(key, out var value) && value;
        }

        public void SetEnabled(DebugCategory category, bool enabled)
        {
            // Nothing is written to disk here. Save must be called separately to persist the
            // change.
            Categories[category.ToString()] = enabled;
            ConfigChanged?.Invoke(this, EventArgs.Empty);
        }

        public void EnableAll()
        {
            foreach (DebugCategory category in Enum.GetValues(typeof(DebugCategory)))
            {
                Categories[category.ToString()] = true;
            }
            ConfigChanged?.Invoke(this, EventArgs.Empty);
        }

        public void DisableAll()
        {
            foreach (DebugCategory category in Enum.GetValues(typeof(DebugCategory)))
            {
                Categories[category.ToString()] = false;
            }
            ConfigChanged?.Invoke(this, EventArgs.Empty);
        }

        public static DebugTracerConfig Load()
        {
            try
            {
                if (File.Exists(ConfigFilePath))
                {
                    var json = File.ReadAllText(ConfigFilePath);
                    // Replace makes Json.NET build a new dictionary holding only the file's keys
                    // instead of merging into the constructor-seeded one. That is what lets the
                    // loop below spot categories the file lacks.
                    var config = JsonConvert.DeserializeObject<DebugTracerConfig>(json, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
                    if (config != null)
                    {
                        // Add any missing categories with defaults
                        bool needsSave = false;
                        foreach (DebugCategory category in Enum.GetValues(typeof(DebugCategory)))
                        {
                            var key = category.ToString();
                            if (!config.Categories.ContainsKey(key))
                            {
                                config.Categories[key] = GetDefaultForCategory(category);
                                needsSave = true;
                            }
                        }
                        // The file is rewritten only when at least one category was added.
                        if (needsSave)
                        {
                            config.Save();
                        }
                        return config;
                    }
                }
            }
            catch (Exception)
            {
                // Fall through to create default
            }
            
            var defaultConfig = new DebugTracerConfig();
            // The default is written out so a file exists to edit. A failed write is ignored and
            // the in-memory default is still returned.
            defaultConfig.Save();
            return defaultConfig;
        }

        public void Save()
        {
            try
            {
                var directory = Path.GetDirectoryName(ConfigFilePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                
                var settings = new JsonSerializerSettings
                {
                    Converters = new System.Collections.Generic.List<JsonConverter> { new StringEnumConverter() }
                };
                var json = JsonConvert.SerializeObject(this, Formatting.Indented, settings);
                File.WriteAllText(ConfigFilePath, json);
            }
            catch (Exception)
            {
            }
        }

        public static void Reload()
        {
            lock (_lock)
            {
                _instance = Load();
            }
            // Raised outside the lock with the new instance as sender. Handlers stay attached
            // across reloads because the event is static.
            ConfigChanged?.Invoke(_instance, EventArgs.Empty);
        }
    }
}
