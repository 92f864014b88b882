/*
 * Modal dialog with an abort button; clicking it sets IsAborted and closes, so the caller can
 * check IsAborted afterward.
 */
namespace RenmeNia.Windows.StandardDialog
{
  public partial class AbortDialog
  : Controls.ModalDialog
  {
    public bool IsAborted;
    private string _Text;

    public AbortDialog()
      {
        InitializeComponent();
      }

    public virtual string Text
      {
        get
          {
            return _Text;
          }
        set
          {
            _Text = value;
          }
      }

    void AbortButtonClickCb(
      object sender,
      System.Windows.RoutedEventArgs e)
      {
        // Set before Close so the flag is already true when the caller resumes after the dialog.
        IsAborted = true;
        Close();
      }
  }
}
