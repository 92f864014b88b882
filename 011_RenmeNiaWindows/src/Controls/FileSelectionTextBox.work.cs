/*
 * Wraps a text box that holds a file path, plus a button that opens the standard open-file dialog,
 * and forwards the box's TextChanged to subscribers with this control as sender. Init sets the
 * label, the path and the dialog filter, and by default moves focus to the box. The path-part
 * properties are all derived from the current text through System.IO.Path. The button handler uses
 * them to prefill the dialog and writes the chosen file back into the box, which then raises
 * TextChangedEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace RenmeNia.Windows.Controls
{
    public delegate void FileSelectionTextBoxTextChangedEvent(object sender, TextChangedEventArgs e);

    public partial class FileSelectionTextBox : UserControl
    {
        public event FileSelectionTextBoxTextChangedEvent TextChangedEvent;

        /// <summary>
        /// Starts as the all-files filter and is replaced only when Init receives a non-empty
        /// expression.
        /// </summary>
        private string _filterExpression = RenmeNia.Nls.NlsDlg.FilterAllFilesSelection;
        public string FallbackDirectory { get; set; } = string.Empty;

        public FileSelectionTextBox()
        {
            InitializeComponent();
            uxTextBox.TextChanged += UxTextBox_TextChanged;
        }

        private void UxTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextChangedEvent?.Invoke(this, e);
        }

        public void Init(string tag, string fullFileName, string filterExpression, bool doNotSetFocus = false)
        {
            if (!string.IsNullOrEmpty(filterExpression))
            {
                _filterExpression = filterExpression;
            }
            // Setting Text here raises TextChangedEvent just like a user edit.
            uxTextBox.Text = fullFileName;
            uxTag.Text = tag;
            if (!doNotSetFocus)
            {
                FocusHelper.Set(uxTextBox);
            }
        }

        public void SetText(string fullFileName)
        {
            uxTextBox.Text = fullFileName;
        }


        #region properties

        /// <summary>
        /// False for null, empty or whitespace-only text, and also while uxTextBox is still null.
        /// </summary>
        public bool HasText => !string.IsNullOrWhiteSpace(uxTextBox?.Text);

        //  returns "DriveLetter" ie:   C
        public string Drive
        {
            get
            {
                // Returns everything before the first colon, so "C:\Temp\a.txt" gives "C"; text
                // without a colon gives null.
                if (uxTextBox.Text.Contains(":"))
                {
                    var values = uxTextBox.Text?.Split(':');
                    return values[0];
                }
                return null;
            }
        }

        //  returns "FullPath" using the BaseNamePath: ie:  C:\Temp\Window|PresentationFramework.aml
        public string FullPath
        {
            get { return uxTextBox.Text; }
        }

        // returns the directory without FileName: ie:  C:\Temp
        public string PathName
        {
            get { return Path.GetDirectoryName(uxTextBox.Text); }
        }

        // returns "FileName": ie:  Window|PresentationFramework.aml
        public string FileName
        {
            get { return Path.GetFileName(uxTextBox.Text); }
        }

        // returns "BaseName" without Extension: ie:  Window|PresentationFramework
        public string BaseName
        {
            get { return Path.GetFileNameWithoutExtension(uxTextBox.Text); }
        }

        // returns "Extenstion" of the file, ie: .aml
        public virtual string Extension
        {
            get { return Path.GetExtension(uxTextBox.Text); }
        }

        #endregion


        private void uxSelectButton_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = FullPath;
            // When the current path has no extension, for example an empty box, the localized
            // default extension is used.
            if (string.IsNullOrEmpty(Extension))
            {
                dlg.DefaultExt = RenmeNia.Nls.NlsDlg.FilterAobExtension;
            }
            else
            {
                dlg.DefaultExt = Extension;
            }
            // A filter without a pipe is not assigned, since the dialog only accepts filters made
            // of description|pattern pairs.
            if (!string.IsNullOrEmpty(_filterExpression) && _filterExpression.Contains("|"))
            {
                dlg.Filter = _filterExpression;
            }
            if (!string.IsNullOrEmpty(FullPath))
            {
                // GetDirectoryName returns null for a root such as "C:\", and FallbackDirectory is
                // used then.
                dlg.InitialDirectory = Path.GetDirectoryName(FullPath) ?? (FallbackDirectory ?? string.Empty);
            }
            else if (!string.IsNullOrEmpty(FallbackDirectory))
            {
                dlg.InitialDirectory = FallbackDirectory;
            }
            bool? result = dlg.ShowDialog();
            // ShowDialog returns false or null on cancel; only an explicit true replaces the text.
            if (result == true)
            {
                uxTextBox.Text = dlg.FileName;
            }
        }
    }
}
