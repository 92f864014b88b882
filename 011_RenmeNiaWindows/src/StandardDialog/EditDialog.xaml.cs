/*
 * Modal dialog for editing one line of text, with optional validation and an optional browse
 * button, both supplied by the caller through delegates. On load the browse button is made visible
 * only when a browse delegate is set, and the input is focused and selected once the application
 * is idle. After the first render the window height is fixed. Pressing the default button runs the
 * check delegate, and InputText is stored only if no error text comes back.
 */
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Document;
using RenmeNia.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace RenmeNia.Windows.StandardDialog
{
  public partial class EditDialog : ModalDialog
  {
    private string _bitmapName;

    public string BitmapName
    {
      // Falls back to "EditHyperlink_32" while no name has been set, or after it is set to null.
      get => this._bitmapName != null ? this._bitmapName : "EditHyperlink_32";
      set => this._bitmapName = value;
    }

    /// <summary>
    /// A new image is built on each read from the name, resolved inside the RenmeNia.Util
    /// assembly.
    /// </summary>
    public BitmapImage BitmapImg => new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/" + this.BitmapName + ".png"));

    public EditDialog()
    {
      this.InitializeComponent();
      this.Loaded += new RoutedEventHandler(this.LoadedCb);
      this.ContentRendered += new EventHandler(this.ContentRenderedCb);
    }

    private void LoadedCb(object sender, RoutedEventArgs e)
    {
      Button button = this.uxButtonBar.GetButton(NlsDlg.BtnBrowse);
      if (this.BrowseButtonText != null)
        button.Content = (object) this.BrowseButtonText;
      if (this.BrowseButtonDelegate != null)
        button.Visibility = Visibility.Visible;
      // Focus and selection are deferred until the dispatcher is idle, so they apply to the fully
      // loaded window.
      DispatcherHelper.ApplicationIdle((CallbackAction) (() =>
      {
        FocusHelper.SetKeyboard((Control) this.uxInput);
        this.uxInput.SelectAll();
      }));
    }

    private void ContentRenderedCb(object sender, EventArgs e)
    {
      double actualHeight = this.ActualHeight;
      // Pinning MinHeight and MaxHeight to the rendered height stops vertical resizing while the
      // width stays free.
      this.MinHeight = this.MaxHeight = actualHeight;
    }

    private void ButtonClickCb(object sender, RoutedEventArgs e)
    {
      Button button = sender as Button;
      // Only the default button accepts. Any other button closes with DialogResult false and
      // leaves InputText unchanged.
      if (button.IsDefault)
      {
        if (this.CheckResultDelegate != null)
        {
          string errorText = this.CheckResultDelegate(this.uxInput.Text);
          // Non-empty error text is shown as an error and the dialog stays open for another try;
          // null or empty text passes.
          if (!string.IsNullOrEmpty(errorText))
          {
            Msg.Error((Window) this, NlsDlg.TitleError, errorText);
            return;
          }
        }
        this.InputText = this.uxInput.Text;
      }
      this.DialogResult = new bool?(button.IsDefault);
      this.Close();
    }

    private void BrowseButtonClickCb(object sender, RoutedEventArgs e)
    {
      if (this.BrowseButtonDelegate == null)
        return;
      // The delegate receives the current text, and its return value replaces it.
      this.uxInput.Text = this.BrowseButtonDelegate(this.uxInput.Text);
      FocusHelper.Set((Control) this.uxInput);
    }

    public virtual string HeaderText { get; set; }

    public virtual string LabelText { get; set; }

    public virtual string InputText { get; set; }

    public virtual CheckResultCallback CheckResultDelegate { get; set; }

    public virtual string BrowseButtonText { get; set; }

    public virtual BrowseButtonCallback BrowseButtonDelegate { get; set; }
  }
}
