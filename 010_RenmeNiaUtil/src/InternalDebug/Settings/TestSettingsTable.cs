using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using RenmeNia.Util.ConfigurationFile;

namespace RenmeNia.Util.InternalDebug.Settings
{
    /// <summary>
    /// A switch for tests and diagnosis (name, group, value), kept in the file TestSettings.xml.
    /// </summary>
    public class TestSettingsEntry
    {
        public string Name { get; set; }
        public string Group { get; set; }
        public string Value { get; set; }
        public bool IsEditable => true;
    }

    /// <summary>
    /// The switches of TestSettings.xml (&lt;Root&gt;&lt;Setting Name="" Group="" Value=""/&gt;...); the test settings dialog edits them.
    /// </summary>
    public class TestSettingsTable : ObservableCollection<TestSettingsEntry>
    {
        private const string FILE_NAME = "TestSettings.xml";
        private const string TAG_SETTING = "Setting";
        private const string ALL_GROUPS = "<Alle Einträge>";

        private static TestSettingsTable _instance;

        public static TestSettingsTable Instance => _instance ?? (_instance = Load());

        /// <summary> the groups, led by the entry for all of them </summary>
        public static List<string> Groups => new[] { ALL_GROUPS }.Concat(Instance.Select(e => e.Group).Where(g => !string.IsNullOrEmpty(g)).Distinct()).ToList();

        /// <summary> true when the switch is set to "true" or "1" </summary>
        public static bool GetBoolValue(string name)
        {
            var value = Instance.FirstOrDefault(e => e.Name == name)?.Value?.Trim();
            return string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase) || value == "1";
        }

        private static TestSettingsTable Load()
        {
            var table = new TestSettingsTable();
            var file = new ConfigFile(ConfigFile.GetPath(FILE_NAME));
            if (file.Root != null)
            {
                foreach (var el in XmlHelper.GetXmlChildElements(file.Root, TAG_SETTING))
                    table.Add(new TestSettingsEntry { Name = el.GetAttribute("Name"), Group = el.GetAttribute("Group"), Value = el.GetAttribute("Value") });
            }
            return table;
        }

        public void Save()
        {
            var file = new ConfigFile();
            foreach (var entry in this)
            {
                var el = XmlHelper.CreateXmlElement(file.Root, TAG_SETTING);
                XmlHelper.CreateXmlAttribute(el, "Name", entry.Name);
                XmlHelper.CreateXmlAttribute(el, "Group", entry.Group);
                XmlHelper.CreateXmlAttribute(el, "Value", entry.Value);
            }
            file.Write(ConfigFile.GetPath(FILE_NAME));
        }
    }
}
