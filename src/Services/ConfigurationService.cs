/*
 * On first access, loads the application configuration from an XML file in the user's application
 * data folder, fills in any missing feature flags, and exposes the result as one shared model. A
 * successful load also replaces the palettes in ColorSchemeService with the colors stored in the
 * file. SaveConfiguration copies those palettes back into the model and then writes the whole
 * model over the same file. Feature flags are looked up by name without regard to case.
 */
using CurlyNotes.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CurlyNotes.Models;

namespace CurlyNotes.Services
{
    public class ConfigurationService
    {
        #region Fields

        // Stored main configuration
        private static string _configurationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Curly Notes Config.xml");

        #endregion
        #region Properties

        /// <summary>
        /// This backing field stays null until Configuration is first read, and all other members
        /// reach the model through that property.
        /// </summary>
        private static ConfigurationModel _configuration;
        public static ConfigurationModel Configuration
        {
            get
            {
                // Only the first read triggers a load. Later reads return the same instance, so
                // changes made through it are exactly what SaveConfiguration writes.
                if (_configuration == null)
                {
                    _configuration = LoadConfiguration();
                }

                return _configuration;
            }
        }

        #endregion
        // Load and save application configuration
        #region Configuration

        private static ConfigurationModel LoadConfiguration()
        {
            // Create XmlSerializer to deserialize configuration
            var serializer = new XmlSerializer(typeof(ConfigurationModel));

            // Create file info object to see if the file exists
            FileInfo fileInfo = new FileInfo(_configurationPath);

            // Stored configuration
            ConfigurationModel configuration = null;

            // Check for file existance
            if (fileInfo.Exists)
            {
                // It is declared outside the try block so the finally block can close it. The
                // null-conditional close covers the case where the StreamReader constructor itself
                // threw.
                TextReader readFile = null;

                // A corrupt or unreadable file is ignored and defaults are used. If opening or
                // deserializing fails, configuration stays null and gets replaced below.
                try
                {
                    // Create file tread
                    readFile = new StreamReader(fileInfo.FullName);

                    // Deserialize
                    configuration = (ConfigurationModel)serializer.Deserialize(readFile);

                    // Now load color schemes from config
                    LoadColorSchemes(configuration);
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Close file
                    readFile?.Close();
                }
            }

            // Default if necessary
            if (configuration == null)
            {
                // This fallback applies when the file is missing or failed to load. Its color
                // lists are empty, so LoadColorSchemes was not called and the built-in palettes
                // stay in place.
                configuration = new ConfigurationModel();
            }

            // Apply default configuration
            ApplyDefaultConfiguration(configuration);

            // The configuration returned here already has its feature flag defaults merged in,
            // whether it came from the file or from the fallback.
            return configuration;
        }

        /// <summary>
        /// Reading Configuration first loads it from disk if nothing has been loaded yet, so saving
        /// before any other access rewrites the file with the defaults added. StreamWriter replaces
        /// the file's previous contents.
        /// </summary>
        public static void SaveConfiguration()
        {
            var configuration = Configuration;

            // Save color schemes into configuration
            SaveColorSchemes(configuration);

            // Create XmlSerializer to serialize configuration
            var serializer = new XmlSerializer(typeof(ConfigurationModel));

            // Create file write
            TextWriter file = new StreamWriter(_configurationPath);

            // Serialize
            serializer.Serialize(file, configuration);

            // Close file
            file.Close();
        }
        #endregion
        #region Feature Flags

        public static bool IsFeatureEnabled(string name)
        {
            // The match ignores case, and if the list holds duplicate names, the first one wins.
            var featureFlag = Configuration.FeatureFlags.Where(x => string.Compare(x.Name, name, true) == 0).FirstOrDefault();
            if (featureFlag == null)
            {
                // An unknown flag name counts as disabled.
                return false;
            }

            return featureFlag.Enabled;
        }

        private static void ApplyDefaultConfiguration(ConfigurationModel configuration)
        {
            // Feature flag defaults
            var featureFlagDefaults = new List<FeatureFlag>()
            {
                new FeatureFlag()
                {
                    Name = FeatureFlagName.USE_CHROMELESS_NOTES,
                    Enabled = false
                },
                new FeatureFlag()
                {
                    Name = FeatureFlagName.USE_NOTE_UTILS,
                    Enabled = false
                },
                new FeatureFlag()
                {
                    Name = FeatureFlagName.USE_BETTER_NOTE_MANAGER,
                    Enabled = false
                },
            };

            // A default is added only when no stored flag matches its name ignoring case, so
            // stored Enabled values survive. For example, a file holding "useNoteUtils" set to
            // true keeps it true with no duplicate added, while a missing UseChromelessNotes is
            // appended as disabled. Stored flags that have no matching default are kept unchanged.
            foreach (var featureFlagDefault in featureFlagDefaults)
            {
                if (!configuration.FeatureFlags.Where(x => string.Compare(x.Name, featureFlagDefault.Name, true) == 0).Any())
                {
                    configuration.FeatureFlags.Add(featureFlagDefault);
                }
            }
        }
        #endregion
        #region Color Schemes

        private static void SaveColorSchemes(ConfigurationModel configuration)
        {
            // The list is cleared before refilling so the saved colors mirror the current palette
            // exactly instead of piling up across saves.
            configuration.NoteColors.Clear();
            configuration.NoteColors.AddRange(ColorSchemeService.NoteColors.Select(x => ColorModel.FromColor(x)));

            configuration.TextColors.Clear();
            configuration.TextColors.AddRange(ColorSchemeService.TextColors.Select(x => ColorModel.FromColor(x)));
        }

        private static void LoadColorSchemes(ConfigurationModel configuration)
        {
            // Load note colors if specified
            if (configuration.NoteColors.Any())
            {
                // This runs only when the file holds at least one note color, so an empty list
                // leaves the six built-in colors. The contents are replaced in place, so the
                // static list instance stays the same.
                ColorSchemeService.NoteColors.Clear();
                ColorSchemeService.NoteColors.AddRange(configuration.NoteColors.Select(x => x.ToColor()));
            }

            // Load text colors if specified
            if (configuration.TextColors.Any())
            {
                // This is independent of the note colors, so after loading, the two palettes can
                // hold different numbers of entries.
                ColorSchemeService.TextColors.Clear();
                ColorSchemeService.TextColors.AddRange(configuration.TextColors.Select(x => x.ToColor()));
            }
        }

        #endregion
    }
}
