/*
 * Lets the user pick a model from a selector control fed by the license server. On OK it copies
 * the chosen model, repository and icon names into public properties and sets DialogResult to
 * true. The selector is configured in the Loaded handler with the optional preselection values.
 * The first button-bar button starts disabled and follows the selection. When own models are not
 * allowed, the currently open model is refused.
 */
namespace RenmeNia.Dialog.Public.Login
{
	using RenmeNia.Util;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using RenmeNia.Nls;
	using RenmeNia.Util.Help;
	using RenmeNia.Util.ConfigurationFile.LogIniFile;
	using RenmeNia.Util.Windows;
	using RenmeNia.Windows;
	using RenmeNia.Windows.Controls;
	using RenmeNia.Windows.StandardDialog;
	using static RenmeNia.ApplicationFramework.Public.Ino;
	
	/// <summary>
	/// Dialog to select a Model
	/// </summary>
	public partial class SelectModelDlg : ModalDialog
	{
		private readonly string _selectModel;
		private readonly string _selectRep;
		/// <summary>
		/// When false, OK refuses a selection that matches both the open model's name and its
		/// server name.
		/// </summary>
		private readonly bool _allowOwnModel;

		public virtual string ModelName { get; private set; }
		public virtual string RepositoryName { get; private set; }
		public virtual string IconName { get; private set; }
		

		/// <summary>
		/// Constructor
		/// </summary>
		public SelectModelDlg(bool allowOwnModel, string selectModel = null, string selectRep = null)
		{
			HelpStarter.CreateHelpStarter(this, "DLG_SELECT_MODEL");
			
			_allowOwnModel = allowOwnModel;
			_selectModel   = selectModel;
			_selectRep     = selectRep;
			
			this.InitializeComponent();
			this.Loaded += this.SelectModelDlg_Loaded;

			// Binding expressions in the markup resolve against this dialog's own properties.
			this.DataContext = this;

		}


		/// <summary>
		/// Invoked when the window is loaded, which is after the layout is initialized.
		/// </summary>
		/// <include file='include.xml' path='comments/inherite'/>
		private void SelectModelDlg_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				this.UxSelector.LicSrv       = LicenseManager.Instance.LicenseServer;
				this.UxSelector.SelectModel  = this._selectModel;
				this.UxSelector.SelectRep    = this._selectRep;
				
				UxSelector.RefreshTreeFromData();

				FocusHelper.SetDelayed(this.UxSelector);
				// The first button is the one enabled again by ModelListSelectionChanged, so OK
				// stays unusable until a model is selected.
				this.uxButtonBar.Buttons[0].IsEnabled = false;
			}
			catch(Exception ex)
			{
				// Any setup failure is only reported, and the dialog stays open.
				Msg.Error(ex.Message);
			}
		}

		/// <summary>
		/// OnClick - OK button
		/// </summary>
		/// <include file='include.xml' path='comments/inherite'/>
		private void uxOK_Click(object sender, RoutedEventArgs e)
		{
		    // Not null-checked here; the OK button is enabled only while a selection exists.
		    var selectedModel = this.UxSelector.SelectedModel;
			
			// Check: the currently open model may not be selected.
			if(! _allowOwnModel
			   && Model.Name.Equals(selectedModel.ModelName)
			   && Model.Server.Name.Equals(selectedModel.RepName))
			{
				Msg.Info(NlsDlg.SelectModelOwnModelInvalid);
				return;
			}
			
			// OK
			ModelName   = selectedModel.ModelName;
			RepositoryName = selectedModel.RepName;
			IconName = selectedModel.IconName;
			// Callers should read the three properties only when the dialog result is true; on
			// Cancel they stay null.
			this.DialogResult = true;
			Close();
		}

		/// <summary>
		/// OnClick - Cancel
		/// </summary>
		/// <include file='include.xml' path='comments/inherite'/>
		private void uxCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			Close();
		}

		private void ModelListSelectionChanged(object sender, EventArgs e)
		{
			// Runs on every selection change, so clearing the selection disables OK again.
			this.uxButtonBar.Buttons[0].IsEnabled = this.UxSelector.SelectedModel != null;
		}
	}
}
