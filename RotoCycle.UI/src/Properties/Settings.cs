/*
 * User settings that last between runs, built on ApplicationSettingsBase. One shared instance is
 * reached through Default. Each property reads and writes the base indexer under a key spelled
 * exactly like the property, because the base class finds each setting's value by the property
 * name. The language code and the part counts are both kept as strings.
 */
using System.Configuration;

namespace RotoCycle.UI.Properties
{
    /// <summary>
    /// User settings, kept between runs once Save is called. The part counts are numbers held as
    /// text, "0" when unset.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that calls to it from several threads go through one
        /// lock; every caller shares this single wrapped object.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// "en", "it", "de", "fr" or "es".
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("en")]
        public string Langauge
        {
            // The key must stay identical to the property name, odd spelling included, or the
            // indexer will find no setting by that name.
            get { return (string)this["Langauge"]; }
            set { this["Langauge"] = value; }
        }

        /// <summary>
        /// The part counts are held as text, so callers must parse them; an unset count reads as
        /// the default "0".
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string Arm1Parts
        {
            get { return (string)this["Arm1Parts"]; }
            set { this["Arm1Parts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string Arm2Parts
        {
            get { return (string)this["Arm2Parts"]; }
            set { this["Arm2Parts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string Arm3Parts
        {
            get { return (string)this["Arm3Parts"]; }
            set { this["Arm3Parts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string Arm4Parts
        {
            get { return (string)this["Arm4Parts"]; }
            set { this["Arm4Parts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string TotalNumberOfparts
        {
            get { return (string)this["TotalNumberOfparts"]; }
            set { this["TotalNumberOfparts"] = value; }
        }
    }
}
