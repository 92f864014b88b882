using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SOLNONEX.Office.Shared.FlowDocumentRelated;

namespace SOLNONEX.Office.RichTextControl
{
    /// <summary>
    /// The editor of one value of the conflict editor. <see cref="Text"/> is shown in <see cref="Editor"/>,
    /// flow-document XAML as rich text and any other string as plain text, and an edit is written back to it
    /// in the same form. The box is read-only; it takes input while it has the keyboard focus, unless
    /// <see cref="IsReadOnly"/> is set.
    /// </summary>
    public class TextEditor : UserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEditor)d).OnTextChanged()));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextEditor));

        /// <summary>
        /// Set while an edit writes <see cref="Text"/>, so the box is not loaded again from it.
        /// </summary>
        private bool _isWritingText;

        public TextEditor()
        {
            Editor = new BindableRichTextBox { IsReadOnly = true };
            Editor.GotKeyboardFocus += Editor_GotKeyboardFocus;
            Editor.TextChanged += Editor_TextChanged;
            Content = Editor;
        }

        public BindableRichTextBox Editor { get; private set; }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private void OnTextChanged()
        {
            if (!_isWritingText)
            {
                ShowText();
            }
        }

        /// <summary>
        /// Loads <see cref="Text"/> into a new document of the box; updates stay off meanwhile.
        /// </summary>
        private void ShowText()
        {
            bool disableUpdate = Editor.DisableUpdate;
            Editor.DisableUpdate = true;
            try
            {
                FlowDocument document = FlowDocumentConverter.ExtractFlowDocumentFromXAML(Text, false);
                if (document == null)
                {
                    document = new FlowDocument();
                    new TextRange(document.ContentStart, document.ContentEnd).Text = Text ?? string.Empty;
                }
                Editor.Document = document;
            }
            finally
            {
                Editor.DisableUpdate = disableUpdate;
            }
        }

        /// <summary>
        /// An edit starts from the value without the difference shading, so the colours never reach it.
        /// The conflict editor makes the box read-only again when it loses the focus.
        /// </summary>
        private void Editor_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (IsReadOnly || !Editor.IsReadOnly)
            {
                return;
            }
            ShowText();
            Editor.IsReadOnly = false;
        }

        /// <summary>
        /// Writes an edit to <see cref="Text"/> and to the box's Tag, from which the conflict editor
        /// reloads and saves the value.
        /// </summary>
        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Editor.DisableUpdate)
            {
                return;
            }
            string value;
            if (FlowDocumentConverter.IsFlowFormat(Text))
            {
                value = FlowDocumentConverter.ExtractXAMLFromFlowDocument(Editor.Document, false);
            }
            else
            {
                // The last paragraph's end is read as a line break that the value does not hold.
                value = new TextRange(Editor.Document.ContentStart, Editor.Document.ContentEnd).Text;
                if (value.EndsWith(Environment.NewLine))
                {
                    value = value.Substring(0, value.Length - Environment.NewLine.Length);
                }
            }
            _isWritingText = true;
            try
            {
                Text = value;
            }
            finally
            {
                _isWritingText = false;
            }
            Editor.Tag = value;
        }
    }
}
