/*
 * The user-scoped application settings that Settings/General.cs loads and saves by name, as the
 * settings designer generates them from Settings.settings, and the interface language that the
 * Settings window keeps and ThisAddIn restores at start. They are kept in the user configuration
 * file whose presence General.LoadSettings checks, wherever the runtime puts that file.
 */
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ZenteVex.Properties
{
    [SettingsProvider(typeof(UserConfigSettingsProvider))]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The cast relies on Synchronized returning the same instance it was given; Default is the
        /// one shared instance that the rest of the add-in reads and saves.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The indexer key must equal the property name, because the provider stores and looks up
        /// values by SettingsProperty.Name; the DefaultSettingValue text is used when the file has
        /// no entry for that name.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            // The stored text is converted back to the property's type before this cast, so a
            // value such as "True" unboxes here as a bool.
            get { return (bool)this["UpgradeRequired"]; }
            set { this["UpgradeRequired"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool IsUseSystemProxy
        {
            get { return (bool)this["IsUseSystemProxy"]; }
            set { this["IsUseSystemProxy"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string HttpProxyHost
        {
            get { return (string)this["HttpProxyHost"]; }
            set { this["HttpProxyHost"] = value; }
        }

        /// <summary>
        /// A port of 0 is the default when nothing has been saved.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int HttpProxyPort
        {
            get { return (int)this["HttpProxyPort"]; }
            set { this["HttpProxyPort"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string HttpsProxyHost
        {
            get { return (string)this["HttpsProxyHost"]; }
            set { this["HttpsProxyHost"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int HttpsProxyPort
        {
            get { return (int)this["HttpsProxyPort"]; }
            set { this["HttpsProxyPort"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SocksProxyHost
        {
            get { return (string)this["SocksProxyHost"]; }
            set { this["SocksProxyHost"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int SocksProxyPort
        {
            get { return (int)this["SocksProxyPort"]; }
            set { this["SocksProxyPort"] = value; }
        }

        /// <summary>
        /// Kept as a plain int; this class gives the number no meaning of its own.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int SocksProxyType
        {
            get { return (int)this["SocksProxyType"]; }
            set { this["SocksProxyType"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool IsNeedAuthorizationOnProxy
        {
            get { return (bool)this["IsNeedAuthorizationOnProxy"]; }
            set { this["IsNeedAuthorizationOnProxy"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyLogin
        {
            get { return (string)this["ProxyLogin"]; }
            set { this["ProxyLogin"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProxyPassword
        {
            get { return (string)this["ProxyPassword"]; }
            set { this["ProxyPassword"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool IsDeveloperMode
        {
            get { return (bool)this["IsDeveloperMode"]; }
            set { this["IsDeveloperMode"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string BaseAuthLogin
        {
            get { return (string)this["BaseAuthLogin"]; }
            set { this["BaseAuthLogin"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string BaseAuthPassword
        {
            get { return (string)this["BaseAuthPassword"]; }
            set { this["BaseAuthPassword"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool IsSaveAuth
        {
            get { return (bool)this["IsSaveAuth"]; }
            set { this["IsSaveAuth"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string UserLogin
        {
            get { return (string)this["UserLogin"]; }
            set { this["UserLogin"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string UserPassword
        {
            get { return (string)this["UserPassword"]; }
            set { this["UserPassword"] = value; }
        }

        /// <summary>
        /// Empty by default, so a first start finds no saved language.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }
        }

    /// <summary>
    /// Хранит настройки в файле ConfigurationManager.OpenExeConfiguration(PerUserRoamingAndLocal)
    /// </summary>
    internal sealed class UserConfigSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// Element name of the section written under userSettings; reading does not check it, since
        /// GetPropertyValues takes every setting element in the file.
        /// </summary>
        private const string SectionName = "ZenteVex.Properties.Settings";

        public override string ApplicationName { get; set; } = "ZenteVex";

        /// <summary>
        /// ProviderBase.Initialize rejects a null name, so the class name is used when none is
        /// given.
        /// </summary>
        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
        {
            base.Initialize(name ?? nameof(UserConfigSettingsProvider), config);
        }

        /// <summary>
        /// Recomputed on every access via OpenExeConfiguration, giving the local per-user
        /// configuration file path.
        /// </summary>
        private static string FilePath =>
            ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            // Maps each setting's name attribute to its value text, for example name
            // "HttpProxyPort" with value "8080" gives "HttpProxyPort" to "8080"; ToDictionary
            // throws if a name repeats or the attribute is missing, and a setting without a value
            // element maps to null.
            var stored = File.Exists(FilePath)
                ? XDocument.Load(FilePath).Descendants("setting").ToDictionary(c => (string)c.Attribute("name"), c => (string)c.Element("value"))
                : new System.Collections.Generic.Dictionary<string, string>();

            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                // A value whose SerializedValue is never set falls back to the property's default,
                // so names absent from the file still get their DefaultSettingValue.
                var value = new SettingsPropertyValue(property);
                if (stored.TryGetValue(property.Name, out var serialized))
                {
                    value.SerializedValue = serialized;
                    // Cleared so that values just read from the file do not count as changes.
                    value.IsDirty = false;
                }
                // Every requested property gets an entry, whether or not the file had it.
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            // All values passed in are written, changed or not; a SerializedValue that is not a
            // string is written as "".
            var section = new XElement(SectionName, collection.Cast<SettingsPropertyValue>().Select(c =>
                new XElement("setting", new XAttribute("name", c.Name), new XAttribute("serializeAs", "String"),
                    new XElement("value", c.SerializedValue as string ?? ""))));

            // XDocument.Save needs the folder to exist; on a first save it does not.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // The configSections declaration lets ConfigurationManager read the userSettings
            // section back, and MachineToLocalUser permits defining it in a per-user file.
            var declaration = new XElement("configSections", new XElement("sectionGroup",
                new XAttribute("name", "userSettings"), new XAttribute("type", typeof(UserSettingsGroup).AssemblyQualifiedName),
                new XElement("section", new XAttribute("name", SectionName),
                    new XAttribute("type", typeof(ClientSettingsSection).AssemblyQualifiedName),
                    new XAttribute("allowExeDefinition", "MachineToLocalUser"), new XAttribute("requirePermission", "false"))));
            // The whole file is rewritten, so after a save it holds only this declaration and this
            // one section.
            new XDocument(new XElement("configuration", declaration, new XElement("userSettings", section))).Save(FilePath);
        }
    }
}
