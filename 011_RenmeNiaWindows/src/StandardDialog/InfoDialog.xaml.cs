/*
 * Modal window that displays a block of read-only text with an optional header, a close button and
 * a save button that writes the text to a file. Texts longer than 64000 characters keep a busy
 * cursor registered until the window has rendered once.
 */
using Microsoft.Win32;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Windows;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls;

namespace RenmeNia.Windows.StandardDialog
{
  public partial class InfoDialog : ModalDialog
  {
    private readonly object UntimedBusyObject;

    private Button CloseBtn => this.uxButtonBar.Buttons[0];

    public InfoDialog(string text)
    {
      this.InitializeComponent();
      this.Loaded += new RoutedEventHandler(this.OnLoaded);
      if (text == null)
        return;
      // Large texts can take a while to lay out, so the busy cursor stays on from here until the
      // first ContentRendered.
      if (text.Length > 64000)
      {
        this.UntimedBusyObject = MouseCursor.RegisterUntimedBusyObject((object) this);
        this.ContentRendered += new EventHandler(this.OnContentRendered);
      }
      this.uxInfo.Text = text;
    }

    private void OnContentRendered(object sender, EventArgs e)
    {
      // The handler unregisters itself so the busy object is released only once.
      this.ContentRendered -= new EventHandler(this.OnContentRendered);
      MouseCursor.UnregisterUntimedBusyObject(this.UntimedBusyObject);
    }

    public InfoDialog(string title, string header, string text)
      : this(text)
    {
      this.Title = title;
      this.uxHeader.Text = header;
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      // An empty header is collapsed rather than leaving a blank space.
      this.uxHeader.Visibility = string.IsNullOrEmpty(this.uxHeader.Text) ? Visibility.Collapsed : Visibility.Visible;
      FocusHelper.SetKeyboard((Control) this.CloseBtn);
    }

    private void BtnClose_Click(object sender, RoutedEventArgs e) => this.Close();

    private void BtnSave_Click(object sender, RoutedEventArgs e)
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog()
      {
        Filter = NlsDlg.FilterTextFilesSelection + "|" + NlsDlg.FilterAllFilesSelection
      };
      // Text is written as UTF-8. The window closes whether or not a file was saved.
      if (saveFileDialog.ShowDialog().GetValueOrDefault())
        File.WriteAllText(saveFileDialog.FileName, this.uxInfo.Text, Encoding.UTF8);
      this.Close();
    }
  }
}
