using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using RenmeNia.Windows.Controls.RichText;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// The rich text of the display, editable. The cell's data is the intellisense provider; the
    /// text is written back as the FlowDocument XAML the display reads.
    /// </summary>
    internal class ItlsRichTextEditor : ItlsRichTextDisplay
    {
        public ItlsRichTextEditor()
        {
            EditCtrl.IsReadOnly = false;
            EditCtrl.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            EditCtrl.TextChanged += EditCtrl_TextChanged;
        }

        void EditCtrl_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (IsLoaded) Value = XamlWriter.Save(EditCtrl.Document);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == DataProperty && e.NewValue is IIntellisenseInfo)
            {
                EditCtrl.AttachIntellisenseInfoProvider((IIntellisenseInfo)e.NewValue);
            }
        }
    }

    /// <summary>
    /// Shows read-only flow text like rich text.
    /// </summary>
    internal class ReadOnlyFlowTextDisplay : ItlsRichTextDisplay
    {
    }

    /// <summary>
    /// The rich text editor kept read-only: the text can be selected and its links followed.
    /// </summary>
    internal class ReadOnlyFlowTextEditor : ItlsRichTextEditor
    {
        public ReadOnlyFlowTextEditor()
        {
            EditCtrl.IsReadOnly = true;
        }
    }
}
