using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Office.Tools;
using SOLNONEX.Office.IR4W.UserControls;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W
{
    /// <summary>
    /// The task pane of a connected document: the model's elements (Janus), the creation and
    /// editing of templates (CreateBuildingBlock) and the settings, one tab each, in a scroll
    /// viewer. It also keeps the state of the document's operations in progress and the timer of
    /// the automatic status refresh.
    /// </summary>
    public class InnoreqTaskPane : UserControl
    {
        private readonly DispatcherTimer _refreshTimer = new DispatcherTimer();

        public InnoreqTaskPane()
        {
            Janus = new JanusPanelControl();
            CreateBuildingBlock = new CreateBuildingBlock();
            Settings = new Settings();
            tabAddBuildingBlock = new TabItem { Header = Shared.Internationalization.Resources.RibbonFeaturesBg, Content = Janus };
            tabCreateBuildingBlock = new TabItem { Header = Shared.Internationalization.Resources.RibbonFeaturesLblCreate, Content = CreateBuildingBlock, Visibility = System.Windows.Visibility.Collapsed };
            tabSettings = new TabItem { Header = Shared.Internationalization.Resources.RibbonFeaturesLblSettings, Content = Settings };
            tabControl = new TabControl();
            tabControl.Items.Add(tabAddBuildingBlock);
            tabControl.Items.Add(tabCreateBuildingBlock);
            tabControl.Items.Add(tabSettings);
            var grid = new Grid();
            grid.Children.Add(tabControl);
            Content = new ScrollViewer { Content = grid, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            _refreshTimer.Tick += RefreshTimer_Tick;
        }

        public JanusPanelControl Janus { get; }

        public CreateBuildingBlock CreateBuildingBlock { get; }

        public Settings Settings { get; }

        public TabControl tabControl { get; }

        public TabItem tabAddBuildingBlock { get; }

        public TabItem tabCreateBuildingBlock { get; }

        public TabItem tabSettings { get; }

        /// <summary>
        /// The host's pane that shows this control.
        /// </summary>
        public CustomTaskPane Pane { get; set; }

        public bool IsInsertingRequirement { get; set; }
        public bool IsTemplateChanging { get; set; }
        public bool IsChangingTemplate { get; set; }
        public bool IsUpdateOfTemplate { get; set; }
        public bool IsReArrangeOfDocument { get; set; }
        public bool NewRequirementInProgress { get; set; }
        public bool IsBinding { get; set; }
        public bool IsBindingFromWord { get; set; }
        public bool IsSelectingInWord { get; set; }
        public bool IsSelectingEntireRequirement { get; set; }
        public bool IsConfigurator { get; set; }
        public bool IsDebugMode { get; set; }
        public bool AutoRefreshNotAllowed { get; set; }

        /// <summary>
        /// The value of the control the selection entered, to tell a change on leaving it.
        /// </summary>
        public string ValueOnEnter { get; set; }

        /// <summary>
        /// Start and end of the selection the last operation left.
        /// </summary>
        public KeyValuePair<int, int> SelectionLocation { get; set; } = new KeyValuePair<int, int>(-1, -1);

        /// <summary>
        /// The selection of an insertion and whether its paragraph mark must be trimmed.
        /// </summary>
        public Dictionary<KeyValuePair<int, int>, bool> TrimParagraphNeeded { get; set; }

        /// <summary>
        /// Stereotype -> stereotypes its elements may hold, for the offline converter.
        /// </summary>
        public Dictionary<IStereotype, List<IStereotype>> StereotypeRelations { get; set; }

        /// <summary>
        /// Elements stored in the document that the model does not hold.
        /// </summary>
        public Dictionary<string, ITableElementNode> OnlyInDocNodesFound { get; } = new Dictionary<string, ITableElementNode>();

        /// <summary>
        /// Names of the templates of the stereotype.
        /// </summary>
        public List<string> GetSupportedTemplatesName(string stereotypeUuid)
        {
            return Janus.BuildingBlockTemplates.Keys.Where(t => t.StereotypeUuid == stereotypeUuid).Select(t => t.Name).ToList();
        }

        #region Refresh timer

        /// <summary>
        /// Refreshes the status every given minutes; start starts the timer.
        /// </summary>
        public void SetTimerDuration(double minutes, bool start)
        {
            _refreshTimer.Interval = TimeSpan.FromMinutes(minutes);
            StateOfTimer(start);
        }

        public void StateOfTimer(bool running)
        {
            if (running && _refreshTimer.Interval > TimeSpan.Zero)
                _refreshTimer.Start();
            else
                _refreshTimer.Stop();
        }

        /// <summary>
        /// A refresh just happened: the next one is a full interval away.
        /// </summary>
        public void RefreshTimer()
        {
            if (!_refreshTimer.IsEnabled)
                return;
            _refreshTimer.Stop();
            _refreshTimer.Start();
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (AutoRefreshNotAllowed || IsInsertingRequirement || Janus.LoggedInModel == null)
                return;
            var session = DocumentSessionManager.Instance.AddInList.Values.FirstOrDefault(s => s != null && s.TaskPane == this);
            if (session != null)
                Globals.Ribbons.InnoreqRibbon.RefreshGrid(session, true);
        }

        #endregion
    }
}
