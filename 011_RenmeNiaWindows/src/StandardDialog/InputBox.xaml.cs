/*
 * Modal prompt for one line of text, whose current contents are read through Value. Each
 * constructor fills the title, header image and initial text, then focuses the input and selects
 * its contents so that typing replaces them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using RenmeNia.Windows.Controls;

namespace RenmeNia.Windows.StandardDialog
{
  public partial class InputBox : ModalDialog
  {
    /// <summary>
    /// Read live from the text box, so it reflects the box's current text whether or not the dialog
    /// was accepted.
    /// </summary>
    public virtual string Value => this.getValue();

    public InputBox(string dialogTitle, string dialogText, string dialogPrompt, string initValue, ImageSource titleImage = null)
    {
      this.InitializeComponent();
      this.Title = dialogTitle;
      this.uxHeader.Text = dialogText;
      this.uxPrompt.Text = dialogPrompt;
      this.input.Text = initValue;
      this.uxHeader.Image = titleImage;
      this.Init();
    }

    /// <summary>
    /// This form leaves the header text and prompt untouched and sets an empty title.
    /// </summary>
    public InputBox(string content, ImageSource titleImage = null)
    {
      this.InitializeComponent();
      this.input.Text = content;
      this.Title = "";
      this.uxHeader.Image = titleImage;
      FocusHelper.Set((Control) this.input);
      this.input.SelectAll();
    }

    public InputBox(string content, string title, ImageSource titleImage = null)
    {
      this.InitializeComponent();
      this.input.Text = content;
      this.Title = title;
      this.uxHeader.Image = titleImage;
      this.Init();
    }

    private void Init()
    {
      FocusHelper.Set((Control) this.input);
      this.input.SelectAll();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      // Any button wired to this handler closes the dialog as accepted.
      this.DialogResult = new bool?(true);
      this.Close();
    }

    private string getValue() => this.input.Text;
  }
}
