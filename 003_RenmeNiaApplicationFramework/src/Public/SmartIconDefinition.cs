namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// A kind of smart icon a component (<see cref="ISmartIconsSource"/>) offers: shown as a toggle
    /// in the ribbon's smart icon group when ShowInRibbon is set.
    /// </summary>
    public class SmartIconDefinition
    {
        public string ID { get; set; }
        public string Label { get; set; }
        public string ToolTip { get; set; }
        /// <summary> a URI (containing "://") or the name of an icon of the icon library </summary>
        public string IconURI { get; set; }
        public bool ShowInRibbon { get; set; }
    }
}
