/*
 * Drives a WPF model picker that lists the models reachable through a license server, either as a
 * tree or, while a search is active, as two flat lists split into plain models and version models.
 * A background worker, held in a field shared by every instance, fills three static lists from the
 * server list, and its completion handler rebuilds the tree or the filtered lists from them. Every
 * loader first checks that worker and returns while it is busy, because the worker clears and
 * refills the lists the views read. The search box, the breadcrumb bar and the project combo box
 * all switch between tree mode and list mode, and each change ends by pushing the current item
 * into SelectedModel and raising SelectionChanged. A recent-use table read from the log ini file
 * supplies the last login time and role shown for each model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using RenmeNia.API.client;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Dialog.Public.Login.ModelData;
using RenmeNia.Nls;
using RenmeNia.Util;
using LicenseManager = RenmeNia.Util.LicenseManager;
using RenmeNia.Util.ConfigurationFile.LogIniFile;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Versioning;
using RenmeNia.Util.Versioning.Classes;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using RenmeNia.Windows.Adorners;
using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.Dialog.Public.Login
{
	/// <summary>
	/// Carries the double-clicked model in its Model member to SelectionDoubleClick handlers;
	/// HandleDoubleClick is the only place that raises it here.
	/// </summary>
	public class PrivateCloudModelEventArgs: PrivateCloudModelEventArgsBase
	{
			
	}
	public delegate void PrivateCloudModelDoubleClickEventHandler(object pSender, PrivateCloudModelEventArgs pEvtArgs);

	/// <summary>
	///   Interaction logic for PrivateCloudModelSelector.work.xaml
	/// </summary>
	public partial class PrivateCloudModelSelector
	{
		#region Public Objects/Properties
		
		/// <summary>
		/// Raised by ListSelectionChanged and TreeSelectionChanged right after SelectedModel is
		/// updated, so handlers can read the new value.
		/// </summary>
		public event       EventHandler                  SelectionChanged;
		/// <summary>
		/// Static, so the search history is shared by every selector in the process;
		/// UpdateFilterHistory keeps the newest entry at index 0.
		/// </summary>
		static readonly    ObservableCollection<string>  FilterHistoryList = new ObservableCollection<string>();

		/// <summary>
		/// True only when the framework debug level equals 100; it turns off the pruning of empty
		/// or login-blocked nodes and the LoginAllowed filter in the loader.
		/// </summary>
		public static bool ShowAllModels => RenmeNia.ApplicationFramework.Public.Ino.DebugLevel == 100;

		/// <summary>
		/// Exposes the static recent-use table keyed "ModelName@RepName"; it stays null until
		/// ReadConfig has run once.
		/// </summary>
		public Dictionary<string, LogEntry> MruList
		{
			get
			{
				return _mruList;
			}
		}

		public event PrivateCloudModelDoubleClickEventHandler SelectionDoubleClick;//2020-11-20

		/// <summary>
		/// SelectVersion, SelectModel and SelectRep name a model that RefreshTreeFromData searches
		/// for and selects after building the tree; an empty SelectVersion matches any version.
		/// </summary>
		public string                       SelectVersion
		{
			get;
			set;
		}

		public string SelectModel
		{
			get;
			set;
		}

		public string SelectRep
		{
			get;
			set;
		}

		/// <summary>
		/// Cached license server; the LicSrv getter falls back to the license manager's server when
		/// it is null.
		/// </summary>
		LicenseServer               _licServer;
		string                      _pattern;
		/// <summary>
		/// Set once the control has become visible; until then RefreshTreeFromData always searches
		/// for the preset model, and SetProjectList never skips a reload.
		/// </summary>
		bool                        _firstVisible;
		/// <summary>
		/// When false, list building and result mode leave keyboard focus alone; typing a filter
		/// and RefreshWithoutFocus clear it.
		/// </summary>
		bool                        _doFocus;
		/// <summary>
		/// Set by Refresh and cleared when the lists or tree are rebuilt, so selection events fired
		/// by the rebuild do not overwrite SelectedModel.
		/// </summary>
		bool                        _inRefresh;
		/// <summary>
		/// Tick count of the last finished full load, stored by GetModelsCompletedCb; it is static,
		/// so one instance's load affects the throttle in every other.
		/// </summary>
		static long                 _lastRefreshTime;
		/// <summary>
		/// Static worker shared by all instances; it is checked before starting a load and before
		/// reading the static lists.
		/// </summary>
		static BackgroundWorker     _modelWorker;
		
		public         LicenseServer LicSrv
		{
			get
			{
				// Lazily takes the license manager's server the first time LicSrv is read without
				// having been set.
				return _licServer ?? (_licServer = OwnLicSrv);
			}

			set
			{
				_licServer = value;
				// Zeroing the stamp makes the next SetProjectList call reload even if a load
				// finished moments ago.
				_lastRefreshTime = 0; // needed to refresh single project combobox
			}
		}

		private LicenseServer OwnLicSrv
		{
			get
			{
				return LicenseManager.Instance.LicenseServer;
			}
		}


		// ReSharper disable once InconsistentNaming
		static List<LogRepository> AllRepList { get; } = new List<LogRepository>();

		/// <summary>
		/// Flat list of every loaded model; search mode and the tree read it.
		/// </summary>
		static List<LogModel>       AllModelsList { get; } = new List<LogModel>();

		/// <summary>
		/// Top-level list for the breadcrumb view: every loaded model plus placeholder entries
		/// built from the directory parts of repository names, with nested entries kept in Sons.
		/// </summary>
		static List<LogModel>       ModelList     { get; } = new List<LogModel>();

		/// <summary>
		/// Agent data built from LicSrv before each load; VersionModelsAsTree reads models for
		/// version repositories from it.
		/// </summary>
		static AgentListData        AgentListData { get;    set; }

		private ICollectionView     Source        { get;    set; }

		/// <summary>
		/// Gets or sets the SelectedModel property.  This dependency property indicates the currently selected model.
		/// </summary>
		public LogModel SelectedModel
		{
			get => (LogModel)GetValue(SelectedModelProperty);
			set => SetValue(SelectedModelProperty, value);
		}

		/// <summary>
		/// Identifies the SelectedModel dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedModelProperty = DependencyProperty.Register("SelectedModel", typeof(LogModel), typeof(PrivateCloudModelSelector));

		#endregion Public Objects/Properties

		#region Constructor
		/// <summary>
		/// Makes the next tree build expand every top-level node once; a project switch to a
		/// different server sets it again.
		/// </summary>
		bool _expandFirstLevel = true;

		/// <summary>
		///   Initializes a new instance of the <see cref="PrivateCloudModelSelector" /> class.
		/// </summary>
		public PrivateCloudModelSelector()
		{
			// In that mode the method returns before InitializeComponent, so none of the parts
			// exist and no handler is wired.
			if(ApplicationFramework.Public.Ino.PrintDiagramSvgOnly) //2020-06-22
				return;

			InitializeComponent();

			// Register handler
			Loaded       += WhenLoaded;
			IsVisibleChanged += PrivateCloudModelSelector_IsVisibleChanged;
			PART_ModelList.PreviewKeyDown += ListViewItemPreviewKeyDown;
			PART_ModelList.PreviewMouseLeftButtonDown += ListViewItemPreviewMouseLeftButtonDown; // suppress group change
			PART_ModelTree.VerticalGridLinesBrush = Brushes.LightGray;
		}

		#endregion Constructor

		#region Getter Methods
		/// <summary>
		/// Unhooks itself first, so the body runs only on the first Loaded event.
		/// </summary>
		private void WhenLoaded(object sender, RoutedEventArgs e)
		{
			Loaded -= WhenLoaded;
			_isLoaded = true;

			// tough: don't call uxSearch.Text = , this will clear the filter history
			uxSearch.ItemsSource = FilterHistoryList.Clone();

			// The sorter gets ShowPrivateModels as it is at load time; a later change of that
			// property does not reach this sorter.
			PART_ModelTree.SortHandler = new PrivateCloudSorter(uxColName, this.ShowPrivateModels);
			PART_ModelTree.Sort(uxColName);

			// On next launch we see the text changes from select item (e.g. searching for goto)
			// Therefore we init filter event if user gets control (work with them)
			if (!_filterTextBoxKeyUpEventInitialized && FilterTextBox != null)
			{
				FilterTextBox.TextChanged += FilterTextBox_TextChanged;
				_filterTextBoxKeyUpEventInitialized = true;
			}
			
			// When loaded while hidden, models are loaded without reading the ini file here;
			// GetActiveModelsInitial reads it itself, so the recent-use table is filled on both
			// paths.
			if (IsVisible)
			{
				ReadConfig();

				if (!AreModelsInitiallyLoaded)
					GetActiveModelsInitial();
			}
			else
				GetActiveModelsInitial();
		}

		/// <summary>
		/// Set to true in the worker's finally block, or in the catch of GetActiveModelsInitial if
		/// starting fails; the visibility handler polls it.
		/// </summary>
		public static bool AreModelsInitiallyLoaded
		{
			get;
			private set;
		}

		/// <summary>
		/// Rebuilds the recent-use table from the log ini file; for duplicate keys the first entry
		/// read wins, so later entries for the same model and repository are ignored.
		/// </summary>
		private void ReadConfig()
		{
			_mruList = new Dictionary<string, LogEntry>();

			LogIniFile liniFile = new LogIniFile(true);

			foreach (LogEntry logEntry in liniFile.LogEntry)
			{
				string key = logEntry.ModelName + "@" + logEntry.RepName;
				if (!_mruList.ContainsKey(key))
				{
					_mruList.Add(key, logEntry);
				}
			}
		}
		#endregion Getter Methods

		#region Setter Methods

		/// <summary>
		/// Runs only when the control becomes visible; a hidden control never refreshes its project
		/// list here.
		/// </summary>
		private void PrivateCloudModelSelector_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (!(bool) e.NewValue)
				return;

			// Loads the project list, which in turn starts a model reload through Refresh or the
			// project combo box handler.
			SetProjectList();

			_firstVisible = true;

			// waiting is important, if not the StartDialog can't find the right selected model record
			if (_isLoaded && !_filterTextBoxKeyUpEventInitialized)
			{
				if (!AreModelsInitiallyLoaded)
				{
					// Blocks this thread in 100 ms steps until the loader's finally block sets the
					// flag, with the busy cursor shown while it waits.
					object wrtOwn = MouseCursor.RegisterUntimedBusyObject(this); 
					
					do Thread.Sleep(100);
					while (!AreModelsInitiallyLoaded);
					
					MouseCursor.UnregisterUntimedBusyObject(wrtOwn);
				}

				_doFocus = true;

				// Hooked at application idle, after the template of the editable combo box exists,
				// so FilterTextBox can find its inner text box.
				DispatcherHelper.ApplicationIdle(new CallbackAction(() => {
					if (FilterTextBox != null)
					{
						FilterTextBox.TextChanged += FilterTextBox_TextChanged;

						_filterTextBoxKeyUpEventInitialized = true;
						this.uxSearchGrid.Width = 150;
						this.uxSearchGrid.HorizontalAlignment = HorizontalAlignment.Right;
					}
				}));
			}
		}


		/// <summary>
		/// Takes the model from the tree when it is shown, otherwise from the model list, then from
		/// the version list; only entries with a RepModel raise SelectionDoubleClick.
		/// </summary>
		internal void HandleDoubleClick()
		{
			LogModel logModel;

			if (this.IsTreeVisible)
			{
				logModel = (this.PART_ModelTree.SelectedItem?.Data as StartModelTreeDataModel)?.LogModel;
			}
			else
			{
				logModel = this.PART_ModelList.SelectedItem as LogModel ?? this.PART_VersionList.SelectedItem as LogModel;
			}

			if (logModel?.RepModel != null)
			{
				SelectionDoubleClick?.Invoke(this, new PrivateCloudModelEventArgs { Model = logModel });//2020-11-20
			}
		}

		/// <summary>
		/// Swallows Ctrl+click so the list keeps a single selection; the constructor wires it to
		/// the model list only.
		/// </summary>
		private static void ListViewItemPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				e.Handled = true;
		}

		/// <summary>
		/// Ignored in tree mode; Return in list mode acts like a double-click, passing null sender
		/// and args, which that handler does not read.
		/// </summary>
		private void ListViewItemPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (IsTreeVisible)
				return;

			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				e.Handled = true;

			if (e.Key == Key.Return || e.Key == Key.Return)
				ListViewItemMouseDoubleClick(null, null);
		}

		/// <summary>
		/// Entries that have Sons are directory placeholders and are not opened.
		/// </summary>
		private void ListViewItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			LogModel logModel = this.PART_ModelList.SelectedItem as LogModel ?? (this.PART_VersionList.SelectedItem as LogModel);
			if (logModel == null)
			{
				return;
			}

			if (logModel.Sons != null)
			{
				return;
			}

			this.HandleDoubleClick();
		}

		/// <summary>
		/// Both list handlers ignore events while the tree is shown, since a hidden list can still
		/// change selection during a rebuild.
		/// </summary>
		private void ModelListSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!IsTreeVisible)
				ListSelectionChanged(e, true);
		}

		private void VersionListSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!IsTreeVisible)
				ListSelectionChanged(e, false);
		}

		private void ModelTreeRowDoubleClick(object sender, RenmeNia.Windows.Controls.TreeGrid.Events.TreeGridNodeEventArgs args)
		{
			this.HandleDoubleClick();
		}

		private void ModelTreeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			TreeSelectionChanged(e);
		}

		private void ClearFilterClicked(object sender, RoutedEventArgs e)
		{
			UpdateFilterHistory();
			uxSearch.Text = String.Empty;
			ClearResultMode();
			e.Handled = true;
		}

		/// <summary>
		/// Looks up the inner text box of the editable combo box by template part name; it is null
		/// before the template is applied, so callers test for null.
		/// </summary>
		private TextBox FilterTextBox => (TextBox)uxSearch.Template.FindName("PART_EditableTextBox", uxSearch);

		/// <summary>
		/// Escape records the text and leaves search mode; Return only records it, because the
		/// search already runs as the text changes.
		/// </summary>
		private void FilterKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				UpdateFilterHistory();
				ClearResultMode();
				e.Handled = true;
				return;
			}

			if (e.Key == Key.Return)
			{
				UpdateFilterHistory();
				e.Handled = true;
			}
		}
		
		/// <summary>
		/// The guard matters because SetResultMode and ClearResultMode write uxSearch.Text, which
		/// raises this handler again.
		/// </summary>
		private void FilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Do not process when events when programmatically change text
			if (_inFiltering)
				return;

			// A non-blank trimmed pattern enters result mode; an empty or all-blank text returns
			// to the tree.
			_inFiltering = true;
			{
				_pattern = uxSearch.Text?.Trim();
				if (!string.IsNullOrWhiteSpace(_pattern))
				{
					_doFocus = false;
					SetResultMode();
				}
				else
				{
					ClearResultMode();
				}
			}
			_inFiltering = false;
		}
		
		/// <summary>
		/// Picking a history entry sets _pattern from the chosen item; a null or blank item leaves
		/// the current mode unchanged.
		/// </summary>
		private void UxSearch_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Do not process when events when programmatically change text
			if (_inFiltering)
				return;

			_inFiltering = true;
			{
				// SelectedItem is cast to string, which holds because the items source is the
				// string history list.
				_pattern = (string)((ComboBox)sender).SelectedItem;
				if (!string.IsNullOrWhiteSpace(_pattern))
				{
					SetResultMode();
				}
			}
			_inFiltering = false;
		}

		/// <summary>
		/// The guard keeps the text and selection changes made by UpdateFilterHistory from
		/// re-running the search.
		/// </summary>
		private void UxSearch_OnLostFocus(object sender, RoutedEventArgs e)
		{
			_inFiltering = true;

			// Write new search text to the filter history!
			UpdateFilterHistory();

			_inFiltering = false;
		}

		/// <summary>
		/// Moves the current text to the front of the history, for example [b, a] with text "a"
		/// becomes [a, b]; empty text changes nothing.
		/// </summary>
		private void UpdateFilterHistory()
		{
			string txt = FilterTextBox?.Text;
			if (!string.IsNullOrEmpty(txt))
			{
				// Removing before inserting keeps each text in the history only once.
				FilterHistoryList.Remove(txt);
				FilterHistoryList.Insert(0, txt);

				uxSearch.ItemsSource = FilterHistoryList.Clone();
				// Select the recent used filter text
				uxSearch.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// The sender is a breadcrumb menu item, or another element such as the home button, which
		/// IndexOf reports as -1.
		/// </summary>
		private void BreadcrumbMouseUp(object sender, MouseEventArgs e)
		{
			int last = this.PART_Breadcrumb.Items.Count - 1;
			int index = this.PART_Breadcrumb.Items.IndexOf(sender);

			// If we are not in a hyperlink - e.g. home button was clicked
			if (index == -1)
			{
				((UIElement)this.PART_ModelTree).Visibility = Visibility.Visible;
				this.PART_ModelList.Visibility   = Visibility.Collapsed;
				this.PART_VersionList.Visibility = Visibility.Collapsed;

				// Force update!
				_lastRefreshTime = 0;
				Refresh(true);

				return;
			}

			// If we are already in current directory - do nothing
			if (last == index)
				return;

			// Remove all elements that are greater than the clicked one
			for (int i = index+1; i <= last; i++)
				this.PART_Breadcrumb.Items.RemoveAt(index + 1);

			// Set list of models
			List<LogModel> modelList = GetFilteredModels();
			// Crumbs past the clicked one have been removed, so with items 0..3 and a click on 1,
			// two removals at index 2 leave items 0 and 1; these loops then descend from the
			// top-level list into each crumb's Sons, matching the crumb Tag to DisplayName.
			foreach (MenuItem menuItem in this.PART_Breadcrumb.Items)
			{
				foreach (LogModel model in modelList)
				{
					if (model.Sons == null || !((string)menuItem.Tag).Equals(model.DisplayName))
						continue;

					modelList = (List<LogModel>)model.Sons;
					break;
				}
			}

			// The four visibility branches below repeat the ones in SetResultMode and
			// RefreshTreeFromData; the tree is not hidden here.
			VisibleTable vis = SetListAndGroup(modelList);

			if (vis == VisibleTable.Models)
			{
				this.PART_ModelList.Visibility   = Visibility.Visible;
				this.PART_VersionList.Visibility = Visibility.Collapsed;
			}
			else if (vis == VisibleTable.Versions)
			{
				this.PART_ModelList.Visibility   = Visibility.Collapsed;
				this.PART_VersionList.Visibility = Visibility.Visible;
			}
			else if (vis == VisibleTable.Both)
			{
				this.PART_ModelList.Visibility   = Visibility.Visible;
				this.PART_VersionList.Visibility = Visibility.Visible;
			}
			else
			{
				this.PART_ModelList.Visibility   = Visibility.Collapsed;
				this.PART_VersionList.Visibility = Visibility.Collapsed;
			}
		}

		
		/// <summary>
		/// Splits the given models by RepModel.IsVersionModel into two sorted lists and reports
		/// which of them are non-empty; every entry must have a RepModel, since it is read without
		/// a null check.
		/// </summary>
		private VisibleTable SetListAndGroup(List<LogModel> l)
		{
			// Repositories
			List<LogModel> modelsAsList = l.Where(m => !m.RepModel.IsVersionModel).ToList(); // Model-Files are not IBSModels anymore!
			// Sorts by the LogModel comparison; the header sort later adds sort descriptions on
			// top of the views.
			modelsAsList.Sort();
			// Source ends up holding the version list view, because it is assigned again below;
			// GridViewColumnHeaderSort works on that view.
			Source = CollectionViewSource.GetDefaultView(modelsAsList);
			PART_ModelList.DataContext = Source;

			// Repositories with Versions
			List<LogModel> versionsAsList = l.Where(m => m.RepModel.IsVersionModel).ToList();
			versionsAsList.Sort();
			Source = CollectionViewSource.GetDefaultView(versionsAsList);
			PART_VersionList.DataContext = Source;

			// Cleared before the index change below, so that change reaches ListSelectionChanged
			// and updates SelectedModel.
			_inRefresh = false;
			// A new data context can leave the list without a selection; index 0 then selects the
			// first model.
			if (PART_ModelList.SelectedIndex == -1)
				PART_ModelList.SelectedIndex = 0;
			PART_ModelList.ScrollIntoView(PART_ModelList.SelectedItem);
			if (_doFocus)
				FocusHelper.SetDelayed(PART_ModelList);

			// With 3 models and 0 versions the result is Models; with 0 and 0 it is None, which
			// hides both lists.
			if (modelsAsList.Count > 0 && versionsAsList.Count == 0)
				return VisibleTable.Models;
			if (modelsAsList.Count == 0 && versionsAsList.Count > 0)
				return VisibleTable.Versions;
			if (modelsAsList.Count > 0 && versionsAsList.Count > 0)
				return VisibleTable.Both;

			return VisibleTable.None;
		}

		/// <summary>
		/// Updates SelectedModel from the list the event came from and sets the other list's index
		/// to -1; refresh and tree mode are ignored.
		/// </summary>
		private void ListSelectionChanged(SelectionChangedEventArgs e, bool isModelList)
		{
			if (_inRefresh || IsTreeVisible)
				return;

			if (isModelList)
			{
				this.SelectedModel = this.PART_ModelList.SelectedItem as LogModel;
				SelectionChanged?.Invoke(this, e);
				this.PART_VersionList.SelectedIndex = -1;
			}
			else
			{
				this.SelectedModel = this.PART_VersionList.SelectedItem as LogModel;
				SelectionChanged?.Invoke(this, e);
				this.PART_ModelList.SelectedIndex = -1;
			}
		}
		#endregion Setter Methods

		#region Tree Work

		/// <summary>
		/// Tree mode and list mode are told apart only by the tree's Visibility, so every mode
		/// switch must set it.
		/// </summary>
		private bool IsTreeVisible => ((UIElement)PART_ModelTree).Visibility == Visibility.Visible;
		/// <summary>
		/// Gets whether the private models are shown.
		/// If false, the Private Models are ignored.
		/// </summary>
		public bool ShowPrivateModels { get; internal set; }//2021-04-06

		/// <summary>
		/// Callers pass null args when they only need SelectedModel synced with the tree after a
		/// rebuild or mode switch.
		/// </summary>
		private void TreeSelectionChanged(SelectionChangedEventArgs e)
		{
			if (_inRefresh)
				return;

			if (!IsTreeVisible)
				return;

			StartModelTreeDataModel data = this.PART_ModelTree.SelectedItem?.Data as StartModelTreeDataModel;

			this.SelectedModel = data?.LogModel;
			SelectionChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Builds up to three sections: private local model files (only with ShowPrivateModels),
		/// repositories, and version models. Empty sections are dropped unless ShowAllModels is
		/// set.
		/// </summary>
		private ITreeGridRootNode ModelsAsTree()
		{
			// Server status reads during the build use a 30 second cache; the finally block sets
			// it back to 0 even if the build throws.
			RepositoryServer.SetStatusCacheTime(30);

			try
			{
				ITreeGridRootNode root = new TreeGridRootNode(this.PART_ModelTree);

				ITreeGridNode modelRoot;

				// Create the top node of a list of models that are derived from a models file
				if (ShowPrivateModels)
				{
					modelRoot = root.CreateChild
					(
						new StartModelTreeDataRootNode(NlsName.ModelFiles)
					);
					// Set the top node to expanded
					modelRoot.IsExpanded = true;

					// Only models whose server is both private and local go into the model files
					// section; a model with a null Server is skipped.
					foreach (LogModel model in AllModelsList)
					{
						RepositoryServer rep = model.RepModel.Server;
						if (rep           != null
						    && rep.IsPrivate && rep.IsLocal)
						{
							var data = new StartModelTreeDataModel(model)
									   {
										   SortName = ("Model" + model.ModelName) // only within models
									   };
							modelRoot.CreateChild(data);
						}
					}

					// Now delete if there no Models
					if (!ShowAllModels && modelRoot.AllChildren.Count == 0)
						root.DeleteChild(modelRoot);
				}

				// Create the top node of a list of models that are derived from the running repositories
				modelRoot = root.CreateChild
				(
					new StartModelTreeDataRootNode(NlsDlg.BckModelHomeButton01)
				);
				// One node per repository server, so models of the same server share a parent
				// however many of them there are.
				Dictionary<RepositoryServer, ITreeGridNode> repIbsModelRepsDic = new Dictionary<RepositoryServer, ITreeGridNode>();
				foreach (LogRepository lRep in AllRepList)
				{
					RepositoryServer r = lRep.RepServer;
					if (string.IsNullOrEmpty(r.Name)
					    || r.FullName.StartsWith("ivm") // internal agents
					    || r.IsPrivate
					    || r.IsVersionModel)
						continue;

					// Repositories get a node only when running or accessible; other repositories
					// still get one later if one of their models is listed.
					bool isAccessible = r.Status.HasFlag(ServerStatus.Running)
									    || r.Status.HasFlag(ServerStatus.IsAccessible);

					if (isAccessible)
					{
						ITreeGridNode rootRep;
						if (!repIbsModelRepsDic.TryGetValue(r, out rootRep))
							repIbsModelRepsDic[r] = CreateTreeGridNode(modelRoot, lRep);
					}
				}

				// Models of repositories without a node yet create one here, so each listed model
				// ends up under its server's node.
				foreach (LogModel model in AllModelsList)
				{
					if (string.IsNullOrEmpty(model.RepName)
					    || model.RepModel.Server.IsVersionModel
					    || model.RepModel.Server.IsPrivate)
						continue;

					LogRepository lRep = model.Repository;
					ITreeGridNode rootRep;
					if (!repIbsModelRepsDic.TryGetValue(lRep.RepServer, out rootRep))
					{
						rootRep                            = CreateTreeGridNode(modelRoot, lRep);
						repIbsModelRepsDic[lRep.RepServer] = rootRep;
					}

					var data = new StartModelTreeDataModel(model)
							   {
								   SortName = ("Model" + model.ModelName) // local within models
							   };

					rootRep.CreateChild(data);
				}

				// Now delete if there no Models
				if (!ShowAllModels && modelRoot.AllChildren.Count == 0)
					root.DeleteChild(modelRoot);

				// Create a list of models that are derived from the running agents
				modelRoot = root.CreateChild
				(
					new StartModelTreeDataRootNode(NlsDlg.BckModelHomeButton02)
				);

				// Each version model becomes a folder, and the version repositories recursively
				// fill it; a folder left with no children is removed.
				foreach (var kvp in VersModelVersRepsDictionary)
				{
					VersionModel vModel = kvp.Key;
					List<VersionRepository> versReps = kvp.Value;

					var     data       = new StartModelTreeDataFolder(vModel)
										 {
											 SortName = ("Folder" + vModel.ModelName)
										 };
					ITreeGridNode vsRoot = modelRoot.CreateChild(data);

					foreach (VersionRepository versRep in versReps)
						VersionModelsAsTree(AgentListData, versRep, vsRoot);

					if (!ShowAllModels && vsRoot.AllChildren.Count == 0)
						modelRoot.DeleteChild(vsRoot);
				}

				if (!ShowAllModels && modelRoot.AllChildren.Count == 0)
					root.DeleteChild(modelRoot);

				// Expand the first level if registered
				if (_expandFirstLevel)
				{
					// Cleared after the first build, so later refreshes keep the expansion
					// restored by TreeGridUpdatingArgs.RestoreExpanded.
					_expandFirstLevel = false; //only once

					foreach (ITreeGridNode child in root.AllChildren)
						child.Expand();
				}

				// Promote sons of only root node
				if (root.AllChildren.Count == 1)
				{
					// With one section left, its children are moved to the root to save a level;
					// the section node itself is kept when ShowAllModels is set.
					ITreeGridNode onlyRoot = root.AllChildren[0];
					// The iterator steps back and forth, so i stays 0 and each pass takes the
					// first remaining child; the loop runs until onlyRoot has no children.
					for (int i = 0; i < onlyRoot.AllChildren.Count; i--, i++)
					{
						ITreeGridNode son = onlyRoot.AllChildren[i];
						son.ChangeParent(root);
					}

					if (!ShowAllModels)
						root.DeleteChild(onlyRoot);
				}

				return root;
			}
			finally // set the default, more dynamic behavior again in case of later request from somewhere else
			{
				RepositoryServer.SetStatusCacheTime(0);
			}
		}

		/// <summary>
		/// Adds a repository node under modelRoot, making folder nodes for the directory parts of
		/// the repository name and reusing folders that already exist.
		/// </summary>
		private ITreeGridNode CreateTreeGridNode(ITreeGridNode modelRoot, LogRepository lRep)
		{
			ITreeGridNode dataNode;

			string name = lRep.Name;
			// A name without separators becomes a direct child of modelRoot in the else branch.
			if (name.Contains(Path.DirectorySeparatorChar)) //2020-04-28
			{
				ITreeGridNode parent = modelRoot;

				string[] path = name.Split(Path.DirectorySeparatorChar);

				bool startInForSearch = true;
				var sb = new StringBuilder();

				// With name "a<sep>b<sep>rep" and an existing folder "a", pass 0 finds "a", pass 1
				// misses "b" and creates folder "b" with path "a<sep>b", and "rep" becomes the
				// repository node.
				for (int i = 0; i < path.Length - 1; i++) // Especially for files but also for the general cases
				{
					string mdlDirName = path[i];
					sb.Append(mdlDirName);

					// Once a part is missing, every later part is created new, since no existing
					// folder can sit under a folder that was just made.
					if (startInForSearch)
					{
						bool found = false;
						foreach (ITreeGridNode child in parent.AllChildren)
						{
							StartModelTreeDataFolder fd = child.Data as StartModelTreeDataFolder;
							if (fd != null && fd.Name.Equals(mdlDirName))
							{
								parent = child;
								found = true;
								break;
							}
						}

						// Stop search
						if (!found)
							startInForSearch = false;
					}

					if (!startInForSearch)
					{
						// folder data node
						var folderData = new StartModelTreeDataFolder(sb.ToString())
						                 {
							                 Name     = mdlDirName,
							                 SortName = ("Folder" + mdlDirName)
						                 };

						parent = parent.CreateChild(folderData);
					}

					// The separator is appended after each part, so the next folder's path is its
					// parent's path plus its own name.
					sb.Append(Path.DirectorySeparatorChar);
				}

				// actual repository data node
				var repData = new StartModelTreeDataRepository(lRep.RepServer)
							  {
								  Name     = path[path.Length-1],
								  SortName = ("Repository" + path[path.Length - 1])
							  };

				// The last path part names the repository node, under the deepest folder found or
				// created.
				dataNode = parent.CreateChild(repData);
			}
			else
			{
				// repository data node
				var repData = new StartModelTreeDataRepository(lRep.RepServer)
							  {
								  Name     = name, 
								  SortName = ("Repository" + name)
							  };

				dataNode = modelRoot.CreateChild(repData);
			}

			return dataNode;
		}

		#endregion Tree Work
		
		#region Filtering
		private void SetResultMode()
		{
			// A single breadcrumb makes GetFilteredModels search AllModelsList instead of the
			// top-level ModelList.
			var item = new MenuItem { Tag = NlsName.SearchResults, IsHitTestVisible = false };
			item.SetValue(TextBlock.ForegroundProperty, this.TryFindResource("DarkBlueTextBrush") as Brush);
			this.PART_Breadcrumb.Items.Clear();
			this.PART_Breadcrumb.Items.Add(item);

			// Get filtered models
			VisibleTable vis = SetListAndGroup(GetFilteredModels());
			if (vis == VisibleTable.Models)
			{
				this.PART_ModelList.Visibility   = Visibility.Visible; 
				this.PART_VersionList.Visibility = Visibility.Collapsed;
			}
			else if (vis == VisibleTable.Versions)
			{
				this.PART_ModelList.Visibility   = Visibility.Collapsed;
				this.PART_VersionList.Visibility = Visibility.Visible;
			}
			else if (vis == VisibleTable.Both)
			{
				this.PART_ModelList.Visibility   = Visibility.Visible; 
				this.PART_VersionList.Visibility = Visibility.Visible;
			}
			else
			{
				this.PART_ModelList.Visibility   = Visibility.Collapsed;
				this.PART_VersionList.Visibility = Visibility.Collapsed;
			}

			((UIElement)this.PART_ModelTree).Visibility = Visibility.Collapsed;
			
			if (_doFocus)
				PART_ModelList.Focus();

			// force to set current model to list
			ListSelectionChanged(null, true);
		}

		/// <summary>
		/// Writing the empty text raises TextChanged, which callers suppress with _inFiltering;
		/// then the top-level list is rebuilt, both lists are hidden and the tree is shown.
		/// </summary>
		private void ClearResultMode()
		{
			uxSearch.Text = String.Empty;
			this.PART_Breadcrumb.Items.Clear();

			// This restores the old state (before search was active)
			SetListAndGroup(ModelList);
			this.PART_ModelList.Visibility   = Visibility.Collapsed;
			this.PART_VersionList.Visibility = Visibility.Collapsed;
			
			((UIElement)this.PART_ModelTree).Visibility = Visibility.Visible;

			// force to set current model to tree
			TreeSelectionChanged(null);
		}
		#endregion Filtering

		#region Header Sort

		/// <summary>
		/// Sort handler for column header
		/// </summary>
		private void GridViewColumnHeaderSort(object sender, RoutedEventArgs e)
		{
			// Clicks on the padding column or on nothing that is a header are swallowed without
			// sorting.
			GridViewColumnHeader column = (e.OriginalSource as GridViewColumnHeader);
			if (column == null)
			{
				e.Handled = true;
				return;
			}

			if (column.Role == GridViewColumnHeaderRole.Padding)
			{
				e.Handled = true;
				return;
			}

			// The previous direction is kept only to toggle it when the same column is clicked
			// twice.
			ListSortDirection? lastDirection = null;

			if (_listViewSortAdorner != null)
			{
				lastDirection = _listViewSortAdorner.Direction;
				_listViewSortAdorner = _listViewSortAdorner.Off();
				Source.SortDescriptions.Clear();
			}

			ListSortDirection direction;
			// A repeated click flips the direction; a first click on last login or last role sorts
			// newest first, and any other column sorts ascending.
			if (column.Equals(_listViewSortCol) && lastDirection != null)
				direction = lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
			else
			if (column.Column.Header.Equals(NlsName.MdlLastLogin) || column.Column.Header.Equals(NlsName.MdlLastRole))
				direction = ListSortDirection.Descending;
			else
				direction = ListSortDirection.Ascending;

			_listViewSortCol = column;
			this._listViewSortAdorner = new TableSortAdorner(_listViewSortCol, direction);

			String header = column.Content.ToString();
			if (header != null && header.Equals(NlsName.MdlLastLogin))
				Source.SortDescriptions.Add(new SortDescription("LastKnownLoginTimeAsNumber", direction));
			else
			if (header != null && header.Equals(NlsName.MdlLastRole))
				Source.SortDescriptions.Add(new SortDescription("LastKnownLoginRole", direction));

			// DisplayName is always added last, so it is the only key for plain columns and breaks
			// ties for the login columns.
			Source.SortDescriptions.Add(new SortDescription("DisplayName", direction));

			e.Handled = true;
		}
		
		#endregion Header Sort

		#region Get Filtered Models
		/// <summary>
		/// Returns the models whose names match every word typed in the search box; an empty search
		/// text yields no patterns, so every model that has a RepModel passes.
		/// </summary>
		private List<LogModel> GetFilteredModels()
		{
			List<LogModel> listMdl;

			
			// With a breadcrumb present (search mode) the flat list of all models is used,
			// otherwise the top-level list.
			listMdl = (PART_Breadcrumb.Items.Count > 0) ? AllModelsList : ModelList; 
			// Filter the incoming string
			string[] inputFilterText  = uxSearch.Text.Split(' ');

			List<string> preparedInputFilterText = new List<string>();
			// Each word is wrapped in '*' on the sides where it lacks one: "abc" becomes "*abc*"
			// and "d*" becomes "*d*", so words match anywhere in a name.
			foreach (string filter in inputFilterText)
			{
				if (string.IsNullOrWhiteSpace(filter))
					continue;
				string prepared = filter;
				if (prepared[0] != '*')
					prepared = "*" + prepared;
				if (prepared.Last() != '*')
					prepared = prepared + "*";
				preparedInputFilterText.Add(prepared);
			}

			inputFilterText = preparedInputFilterText.ToArray(); 

			var retList = new List<LogModel>();
			// While a load fills the static lists, nothing is listed; the completed load filters again.
			BackgroundWorker loadWorker = _modelWorker;
			if (loadWorker != null && loadWorker.IsBusy)
				return retList;
			foreach (LogModel logmodel in listMdl)
			{
				if (logmodel.RepModel == null)
					continue;
				// Version models match on model or version name; others match on model or
				// repository name, and every pattern has to match one of the two.
				if (logmodel.RepModel.IsVersionModel)
				{
					string modelName   = logmodel.ModelName;
					string versionName = logmodel.VersionName;

					// Check if all are matching
					bool isOk = true;
					foreach (string filter in inputFilterText)
					{
						if (!(Globber.Glob(modelName,   filter) 
							||  Globber.Glob(versionName, filter)))
						{
							isOk = false;
							break;
						}
					}

					// Only accept if everything is ok
					if (isOk)
						retList.Add(logmodel);
				}
				else
				{
					string modelName = logmodel.ModelName;
					string repName   = logmodel.Repository.Name;

					// Check if all are matching
					bool isOk = true;
					foreach (string filter in inputFilterText)
					{
						if (!(Globber.Glob(modelName, filter) 
							  || Globber.Glob(repName, filter)))
						{
							isOk = false;
							break;
						}
					}

					// Only accept if everything is ok
					if (isOk)
						retList.Add(logmodel);
				}
			}

			return retList;
		}
		#endregion Get Filtered Models

		#region Refresh

		/// <summary>
		/// Resets the breadcrumb and reloads models; with refreshProjectList the project list is
		/// rebuilt instead, and that path reaches Refresh(false) itself through SetProjectList or
		/// the project combo box handler.
		/// </summary>
		public void Refresh(bool refreshProjectList = false)
		{
			_inRefresh = true;
			_pattern = uxSearch.Text.Trim();

			LicenseManager.Instance.SetCacheTime(lastAction => DispatcherHelper.ApplicationIdle(new CallbackAction(() => lastAction())), 30, true);

			PART_Breadcrumb.Items.Clear();

			// Setting the index to -1 first makes SetProjectList's later index assignment raise
			// the project selection handler even when the same project is chosen again.
			if (refreshProjectList)
			{
				uxProjectList.SelectedIndex = -1;
				SetProjectList();
				return;
			}

			GetActiveModelsForRefresh();
		}

		/// <summary>
		/// Lets a caller reload without the model list taking keyboard focus.
		/// </summary>
		public void RefreshWithoutFocus()
		{
			_doFocus = false;
			Refresh(true);
		}

		/// <summary>
		/// A lighter reload that shows no progress bar, does not reread the ini file and does not
		/// stamp _lastRefreshTime.
		/// </summary>
		public void GetActiveModelsAfterChange()
		{
			BackgroundWorker worker = _modelWorker;
			if (worker != null && worker.IsBusy)
				return;

			if (!LicSrv.IsRunning)
			{
				Msg.Error(NlsErr.LicenseServerNotRunning);
				SetProjectList();
				return;
			}

			AgentListData = new AgentListData(LicSrv);
			VersModelVersRepsDictionary = AgentListData.VersModelVersRepsDictionary;

			// A new worker is made for each load; the busy check above keeps two loads from
			// clearing the static lists at the same time.
			_modelWorker = new BackgroundWorker { WorkerReportsProgress = false };
			_modelWorker.DoWork += GetModelsDoWorkCb;
			_modelWorker.RunWorkerCompleted += AfterChangeCompletedCb;
			_modelWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Rebuilds the views from the freshly loaded lists; the bar and the refresh stamp are left
		/// alone.
		/// </summary>
		private void AfterChangeCompletedCb(object sender, RunWorkerCompletedEventArgs e)
		{
			RefreshTreeFromData();
		}

		/// <summary>
		/// The full reload: it rereads the recent-use table, shows the progress bar and stamps the
		/// refresh time on completion.
		/// </summary>
		private void GetActiveModelsForRefresh()
		{
			BackgroundWorker worker = _modelWorker;
			if (worker != null && worker.IsBusy)
				return;

			if (!LicSrv.IsRunning)
			{
				Msg.Error(NlsErr.LicenseServerNotRunning);
				SetProjectList();
				return;
			}

			// A missing bus only raises a warning; the load goes on.
			if (LicSrv.Bus == null)
				Msg.WarningIfAppIdle(null, NlsDlg.TitleWarning, NlsErr.BusConnectionFailedHint);

			MouseCursor.SetWaitCursorUntilApplIsIdle();
			PerformanceTest.AddTimeWhenApplIsIdle("PrivateCloudModelSelector::GetActiveModelsForRefresh");

			ReadConfig();

			AgentListData = new AgentListData(LicSrv);
			VersModelVersRepsDictionary = AgentListData.VersModelVersRepsDictionary;

			PART_ProgressBar.Value = 0;
			PART_ProgressBar.Visibility = Visibility.Visible;

			_modelWorker = new BackgroundWorker { WorkerReportsProgress = true };
			_modelWorker.DoWork += GetModelsDoWorkCb;
			_modelWorker.ProgressChanged += GetModelsProgressCb;
			_modelWorker.RunWorkerCompleted += GetModelsCompletedCb;
			_modelWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Used on the first show; if setting up the load throws, the catch sets
		/// AreModelsInitiallyLoaded so the polling loop in the visibility handler can end.
		/// </summary>
		internal void GetActiveModelsInitial()
		{
			try
			{
				BackgroundWorker worker = _modelWorker;
				if (worker != null && worker.IsBusy)
					return;

				ReadConfig();

				AgentListData = new AgentListData(LicSrv);
				VersModelVersRepsDictionary = AgentListData.VersModelVersRepsDictionary;

				_modelWorker = new BackgroundWorker { WorkerReportsProgress = false };
				_modelWorker.DoWork += GetModelsDoWorkCb;
				_modelWorker.RunWorkerCompleted += GetModelsCompletedCb;
				_modelWorker.RunWorkerAsync();
			}
			catch
			{
				AreModelsInitiallyLoaded = true;
			}
		}

		/// <summary>
		/// Runs on the worker thread and replaces the contents of the three static lists; the
		/// finally block marks the initial load done even when nothing was found or an exception
		/// ends the loop.
		/// </summary>
		private void GetModelsDoWorkCb(object sender, DoWorkEventArgs e)
		{
			try
			{
				AllRepList.Clear();
				AllModelsList.Clear();
				ModelList.Clear();

				var worker = sender as BackgroundWorker;

				// Hint: with >= v4.2.0.2843 of the L-Server the repositories also contain the models (and versions)
				List<RepositoryServer> servers = LicSrv.GetServerList(new InoVersion((string)null), true); // IMPORTANT CONTACTS BUS!!
				// With no servers and no version models the lists are left empty.
				if (servers.Count == 0 && VersModelVersRepsDictionary.Count == 0)
					return;

				// Counts servers for progress; with 4 servers the reports are 25, 50, 75 and 100,
				// followed by a last 100.
				double counter = 0;
				foreach (RepositoryServer repServer in servers)
				{
					if (worker != null && worker.WorkerReportsProgress)
						worker.ReportProgress((int)((counter += 1) / servers.Count * 100));

					// This accepts more states than ModelsAsTree does, so maintenance or pending
					// repositories still load their models.
					bool isAccessible = repServer.Status.HasFlag(ServerStatus.Running)
										|| repServer.Status.HasFlag(ServerStatus.IsAccessible)
										|| repServer.Status.HasFlag(ServerStatus.Maintenance)
										|| repServer.Status.HasFlag(ServerStatus.PrivateCloudPending)
										|| repServer.Status.HasFlag(ServerStatus.HBiR);

					if (isAccessible)
					{
						LogRepository lRep = new LogRepository(repServer);
						AllRepList.Add(lRep);

						foreach (Model ibsModel in repServer.Models)
						{
							// Models that block login are skipped unless ShowAllModels is set.
							if (!ShowAllModels && !ibsModel.LoginAllowed)
								continue;

							LogModel logModel = new LogModel(ibsModel, lRep, true);

							// The recent-use key uses only the last part of the repository name,
							// so "dir<sep>rep" is looked up as "Model@rep".
							string[] dirFileNames = logModel.RepName.Split(Path.DirectorySeparatorChar);
							LogEntry logEntry;
							// mru
							if (_mruList.TryGetValue(logModel.ModelName + "@" + dirFileNames[dirFileNames.Length - 1], out logEntry))
							{
								logModel.LastKnownLoginTime = logEntry.TimeStamp;
								logModel.LastKnownLoginRole = logEntry.RoleName;
							}
							else
							{
								// A non-breaking space fills models with no recent-use entry.
								logModel.LastKnownLoginTime = "\u00A0";
								logModel.LastKnownLoginRole = "\u00A0";
							}						
							ModelList.Add(logModel);
							AllModelsList.Add(logModel);

							// handle sub models
							if (dirFileNames.Length > 1)
							{
								// The directory parts of the repository name become the chain of
								// placeholder entries the breadcrumb view walks.
								List<string> modelHierarchyNames = new List<string>();
								for (int i = 0; i < dirFileNames.Length - 1; i++)
								{
									modelHierarchyNames.Add(dirFileNames[i]);
								}
									
								LogModel searchingParent = null;

								// An existing placeholder with the same display name and no
								// repository name is reused; otherwise a new one is created under
								// the previous level or at the top.
								foreach (string sonName in modelHierarchyNames)
								{
									bool found = false;
									foreach (LogModel logmodel in ModelList)
									{
										if (logmodel.DisplayName.Equals(sonName) && string.IsNullOrEmpty(logmodel.RepName))
										{
											found = true;
											searchingParent = logmodel;
										}
									}
									if (!found)
									{
										LogModel newModel = new LogModel(sonName) {Repository = lRep};
										if (searchingParent != null)
										{
											List<LogModel> son = (List<LogModel>)searchingParent.Sons ?? new List<LogModel>();
											son.Add(newModel);
										}
										else
										{
											ModelList.Add(newModel);
										}
										searchingParent = newModel;
									}
								}

								// The model is added once more, as a new LogModel, under the
								// deepest placeholder, so the breadcrumb can reach it through
								// Sons.
								if (searchingParent != null)
								{
									List<LogModel> son = (List<LogModel>)searchingParent.Sons ?? new List<LogModel>();
									son.Add(new LogModel(ibsModel, lRep, true));
									searchingParent.Sons = son;
								}
							}
						}
					}
				}

				if (worker != null && worker.WorkerReportsProgress)
					worker.ReportProgress(100);
			}
			finally
			{
				// Reaching here from any path releases the thread polling this flag in the
				// visibility handler.
				AreModelsInitiallyLoaded = true;
			}
		}

		private void GetModelsProgressCb(object sender, ProgressChangedEventArgs e)
		{
			PART_ProgressBar.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// Stamps the load time, hides the progress bar and rebuilds the views from the loaded
		/// lists.
		/// </summary>
		private void GetModelsCompletedCb(object sender, RunWorkerCompletedEventArgs e)
		{
			_lastRefreshTime = DateTime.Now.Ticks;						// A change within 10 seconds will not result in a refresh (IP change!)
			PART_ProgressBar.Visibility = Visibility.Collapsed;
			RefreshTreeFromData();
		}


		/// <summary>
		/// With no search pattern the tree is rebuilt and the preset model selected; with a pattern
		/// the filtered lists are rebuilt and result mode entered again.
		/// </summary>
		public void RefreshTreeFromData()
		{
			// While a load fills the static lists, the tree is not built; the completed load refreshes it.
			BackgroundWorker loadWorker = _modelWorker;
			if (loadWorker != null && loadWorker.IsBusy)
				return;
			//Search is done within the list as normal
			if (string.IsNullOrEmpty(_pattern))
			{
				ITreeGridNode foundNode = null;
				this.PART_ModelTree.Updating(() => {
					this.PART_ModelTree.Root = ModelsAsTree();
					PART_ModelList.Visibility = Visibility.Collapsed;

					// Search for default model in tree (right at first start)
					if (!_firstVisible || PART_ModelTree.SelectedItem == null && SelectModel != null && SelectRep != null)
					{
						// The condition reads as !_firstVisible || (no selection && SelectModel
						// and SelectRep set), since && binds tighter than ||; before the first
						// show the search runs even if SelectModel is null.
						foundNode = PART_ModelTree.Root.FindFirst(node => {
							StartModelTreeDataModel model = node.Data as StartModelTreeDataModel;
							if (model == null)
								return false;

							LogModel logModel = model.LogModel;
							if (logModel.ModelName.Equals(SelectModel) && logModel.Repository.RepServer.Name.Equals(SelectRep))
								if (string.IsNullOrEmpty(SelectVersion) || SelectVersion.Equals(logModel.VersionName))
									return true;

							return false;
						}, false);
					}
				}, new TreeGridUpdatingArgs(true) {RestoreExpanded = true});

				// The parent is expanded before the node is selected and scrolled to.
				if (foundNode != null)
				{
					foundNode.Parent?.Expand();
					
					((ITreeGrid)PART_ModelTree).BeginUpdateSelectedItems();
					PART_ModelTree.SelectedItem = foundNode;
					((ITreeGrid)PART_ModelTree).EndUpdateSelectedItems();
					((ITreeGrid)PART_ModelTree).BeginScrollToItem(foundNode);
				}
					
			}
			else
			{
				// Always filter the lists
				VisibleTable vis = SetListAndGroup(GetFilteredModels());
				if (vis == VisibleTable.Models)
				{
					this.PART_ModelList.Visibility   = Visibility.Visible;
					this.PART_VersionList.Visibility = Visibility.Collapsed;
				}
				else if (vis == VisibleTable.Versions)
				{
					this.PART_ModelList.Visibility   = Visibility.Collapsed;
					this.PART_VersionList.Visibility = Visibility.Visible;
				}
				else if (vis == VisibleTable.Both)
				{
					this.PART_ModelList.Visibility   = Visibility.Visible;
					this.PART_VersionList.Visibility = Visibility.Visible;
				}
				else
				{
					this.PART_ModelList.Visibility   = Visibility.Collapsed;
					this.PART_VersionList.Visibility = Visibility.Collapsed;
				}

				uxSearch.Text = _pattern;
				SetResultMode();
			}

			// restore states
			_inRefresh = false;
			// Rebuilding with _inRefresh set blocked selection events, so the selection is synced
			// explicitly now.
			if (!IsTreeVisible)
			{
				// Forced to index 0 when models exist, as the comment says.
				if (ModelList.Count > 0)
					PART_ModelList.SelectedIndex = 0; //force: if current item is 0 there is no selection changed
			}
			else
			{
				TreeSelectionChanged(null);
			}
		}

		/// <summary>
		///  used by start dialog to receive focus for the current open list
		/// </summary>
		/// <returns></returns>
		public bool ReceiveFocus()
		{
			// In list mode the first model is selected before focusing; in tree mode SelectedModel
			// is synced with the tree first; the result is always true.
			if (!IsTreeVisible)
			{
				PART_ModelList.SelectedIndex = 0;
				FocusHelper.SetDelayed(PART_ModelList);
			}
			else
			{
				TreeSelectionChanged(null);

				FocusHelper.SetDelayed(PART_ModelTree);
			}
			return true;
		}
		#endregion Refresh
		#region Static helpers

		/// <summary>
		/// Version models with their repositories, taken from AgentListData before each load and
		/// read by ModelsAsTree.
		/// </summary>
		private static SortedDictionary<VersionModel, List<VersionRepository>> VersModelVersRepsDictionary { get; set; }

		/// <summary>
		/// Recursively adds a version repository and its sorted sons under parent; children are
		/// added before the keep-or-drop check, so empty branches are removed from the bottom up.
		/// </summary>
		private static void VersionModelsAsTree(AgentListData agentListData, VersionRepository versRep, ITreeGridNode parent)
		{
			ITreeGridNode ibsModelRootNode;

			Model        ibsModel    = agentListData.GetModel(versRep);
			// The login-allowed state decides below whether a leaf without children is kept.
			bool         loginAllowed = ibsModel  != null && ibsModel.LoginAllowed; // => is start col

			if (ibsModel != null)
			{
				LogRepository lRep    = new LogRepository(ibsModel.Server);
				LogModel      logModel = new LogModel(ibsModel, lRep, true);

				LogEntry logEntry;
				// The key here uses the full repository name, unlike the loader, which uses only
				// its last path part.
				if (_mruList.TryGetValue(logModel.ModelName + "@" + logModel.RepName, out logEntry))
				{
					logModel.LastKnownLoginTime = logEntry.TimeStamp;
					logModel.LastKnownLoginRole = logEntry.RoleName;
				}
				else
				{
					logModel.LastKnownLoginTime = "\u00A0";
					logModel.LastKnownLoginRole = "\u00A0";
				}

				// The version name in the sort key keeps two versions of the same model apart.
				var dataNode = new StartModelTreeDataModel(logModel, versRep)
							   {
								   SortName = ("Model" + versRep.VersionName) // include version name in case of double version models
							   };
				ibsModelRootNode = parent.CreateChild(dataNode);
				ibsModelRootNode.ToolTip = dataNode.Tooltip;
			}
			else
			{
				// Without a model the repository is shown as a folder, which is kept only if
				// something below it survives.
				var data = new StartModelTreeDataFolder(versRep);
				ibsModelRootNode = parent.CreateChild(data);
				ibsModelRootNode.ToolTip = data.Tooltip;
			}

			// vertical
			foreach (VersionRepository versRepSon in versRep.SortedSons)
				VersionModelsAsTree(agentListData, versRepSon, ibsModelRootNode);

			// Filter or accept?
			if (!ShowAllModels
			    && !versRep.StateIsStarting
			    && !versRep.StateIsStopping
			    && !versRep.StateIsRecovering
			    && !versRep.StateIsUpdating
			    && !loginAllowed
			    && ibsModelRootNode.AllChildren.Count == 0)
			{
				// Dropped unless ShowAllModels is set, the repository is starting, stopping,
				// recovering or updating, login is allowed, or children remain.
				parent.DeleteChild(ibsModelRootNode);
			}
		}

		#endregion Static helpers

		
		/// <summary>
		/// Picks the projects to offer: the own main license server always, and other reachable
		/// ones that have a non-private repository with a model that allows login.
		/// </summary>
		private void SetProjectList()
		{
			try
			{
				// The project list is requested from the server of the own main host, not from the
				// currently selected LicSrv.
				List<LSrvProjectData> prjDataList = LicenseServer.GetLicenseServer(OwnLicSrv.MainInohost).ProjectGetDataList(true, new InoVersion((string)null));

				_prjDataList = new List<LSrvProjectData>();
				foreach (LSrvProjectData data in prjDataList)
				{
					bool isAccessible = false;
					// Always show our own main lic srv
					if (data.InoHost.IsEqual(OwnLicSrv.InoHost))
						isAccessible = true;
					// If we can reach it and it has started repositories, we show it as well
					else
						if (data.IsReachable)
						{
							foreach (RepositoryServer repServer in data.RepositoryList)
							{
								if (repServer.IsPrivate)
									continue;

								foreach (Model ibsModel in repServer.Models)
								{
									if (!ibsModel.LoginAllowed)
										continue;

									isAccessible = true;
									break;
								}

								if (isAccessible)
									break;
							}
						}

					if (isAccessible)
						_prjDataList.Add(data);
				}

				// The comparer puts the main license server first and sorts the others by name.
				_prjDataList.Sort(new LSrvProjectDataComparer());
			}
			catch
			{
				// If any step of the query throws, a single default project from the own server is
				// used, so the code below always has one entry.
				_prjDataList = new List<LSrvProjectData>(1){ OwnLicSrv.ProjectGetData(" Default Project ") };
			}

			// simple solution
			if (_prjDataList.Count <= 1)
			{
				// With one project or none the combo box is hidden and the models are loaded
				// directly from that project or from the own server.
				uxProjectGrid.Visibility = Visibility.Collapsed;

				// The reload is skipped when the control is not on its first visible pass, there
				// is exactly one project and _lastRefreshTime.Seconds() is below 10; the LicSrv
				// setter resets the stamp to 0 to force a reload.
				if (!_firstVisible && _prjDataList.Count == 1 && _lastRefreshTime.Seconds() < 10) // same project will be refreshed in this time
					return;

				LicSrv = (_prjDataList.Count == 1) ? _prjDataList[0].LicSrv : OwnLicSrv;

				Refresh(false);
				return;
			}

			// multi project is used
			var lstLog = new List<string>();
			// The entry whose host equals the current LicSrv host is preselected; without one, the
			// first project is selected.
			int curSel = 0;
			for (int i = 0; i < _prjDataList.Count; i++)
			{
				LSrvProjectData prjData = _prjDataList[i];
				string log = prjData.DisplayName;
				lstLog.Add(log);

				if (prjData.InoHost.IsEqual(LicSrv.InoHost))
					curSel = i;
			}

			uxProjectGrid.Visibility = Visibility.Visible;
			uxProjectList.ItemsSource = lstLog;
			// Assigning the index raises UxProjectList_OnSelectionChanged, which performs the
			// actual reload.
			uxProjectList.SelectedIndex = curSel; 
		}

		List<LSrvProjectData> _prjDataList = new List<LSrvProjectData>();

		/// <summary>
		/// Switching projects clears the search, shows the tree and reloads the models of the
		/// chosen project's license server.
		/// </summary>
		void UxProjectList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int index = ((ComboBox) sender).SelectedIndex;
			if (index == -1)
				return;

			LicenseServer licSrv = _prjDataList[index].LicSrv;
			// Only a different server expands the first level again; reselecting the same one
			// keeps the restored expansion.
			if (!ReferenceEquals(licSrv, LicSrv))
			{
				_expandFirstLevel = true;
			}
			// The search box and _pattern are both cleared, so RefreshTreeFromData takes the tree
			// branch.
			_pattern = uxSearch.Text = string.Empty;

			((UIElement)PART_ModelTree).Visibility = Visibility.Visible;
			PART_ModelList.Visibility   = Visibility.Collapsed;

			LicSrv = licSrv;
			Refresh(false);
		}

		/// <summary>
		/// The context menu item's Tag holds the node to expand; a missing node is ignored.
		/// </summary>
		void UxMnuExpand_OnClick(object sender, RoutedEventArgs e)
		{
			var mnu = (MenuItem)sender;
			var inode = mnu.Tag as ITreeGridNode;
			ExpandAll(inode);
		}

		/// <summary>
		/// Expands the node, then every node below it, depth first.
		/// </summary>
		void ExpandAll(ITreeGridNode inode)
		{
			if (inode == null) return;
			inode.Expand();
			
			foreach (ITreeGridNode child in inode.AllChildren)
				ExpandAll(child);
		}

		void UxMnuCollapse_OnClick(object sender, RoutedEventArgs e)
		{
			var mnu   = (MenuItem) sender;
			var inode = mnu.Tag as ITreeGridNode;
			CollapseAll(inode);
		}

		/// <summary>
		/// Collapses the node and everything below it, so reopening a node shows its children
		/// collapsed.
		/// </summary>
		void CollapseAll(ITreeGridNode inode)
		{
			if (inode == null)
				return;

			inode.IsExpanded = false;

			foreach (ITreeGridNode child in inode.AllChildren)
				CollapseAll(child);
		}//2019-02-21


		#region Hidden Fields

		/// <summary>
		/// Static, so every instance reads the table last built by any instance's ReadConfig.
		/// </summary>
		static Dictionary<string, LogEntry> _mruList;
		private TableSortAdorner      _listViewSortAdorner;
		private GridViewColumnHeader  _listViewSortCol;
		/// <summary>
		/// Set once the text change handler is hooked, so it is hooked only once by either
		/// WhenLoaded or the idle callback.
		/// </summary>
		bool            _filterTextBoxKeyUpEventInitialized;

		bool            _isLoaded;
		bool            _inFiltering;

		/// <summary>
		/// Which of the two flat lists SetListAndGroup found non-empty.
		/// </summary>
		enum VisibleTable
		{
			Models, Versions, Both, None
		}

		/// <summary>
		/// Orders projects with the main license server first and the rest by name in the current
		/// culture.
		/// </summary>
		private class LSrvProjectDataComparer : IComparer<LSrvProjectData>
		{
			public int Compare(LSrvProjectData prjData1, LSrvProjectData prjData2)
			{
				// A null on either side compares as equal.
				if (prjData1 == null || prjData2 == null)
					return 0;

				// Inos Licsrv always first
				if (prjData1.IsMainLicSrv)
					return -1;
				if (prjData2.IsMainLicSrv)
					return 1;
				// ... and than alphabetic
				return string.Compare(prjData1.Name, prjData2.Name, StringComparison.CurrentCulture);
			}
		}
		#endregion Hidden Fields
		
	}
}
