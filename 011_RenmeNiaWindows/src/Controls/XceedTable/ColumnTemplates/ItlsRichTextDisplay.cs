using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using RenmeNia.Util;
using RenmeNia.Util.Document;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Controls.RichText;
using RenmeNia.Windows.Controls.XceedTable.Public;
using Xceed.Wpf.DataGrid;
using Color = System.Drawing.Color;
using Pen = System.Drawing.Pen;
using Rectangle = System.Drawing.Rectangle;
using SystemColors = System.Drawing.SystemColors;
using TextAlignment = System.Windows.TextAlignment;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    public class ItlsRichTextControl : PlainTextBox, RenmeNia.Windows.Controls.RichText.IIntellisenseInfo
    {
        #region IIntellisenseInfo Members
        IntellisenseList IIntellisenseInfo.GetList(Hyperlink prevLink) { return IntelliInfo.GetList(prevLink); }
        List<char> IIntellisenseInfo.Separators { get { return IntelliInfo.Separators; } }
        List<char> IIntellisenseInfo.WhiteSpaces { get { return IntelliInfo.WhiteSpaces; } }
        System.Action IIntellisenseInfo.EntryInsertedCallback { get { return IntelliInfo.EntryInsertedCallback; } }
        #endregion
    }

    internal class ItlsRichTextDisplay : BaseTemplate
    {
        #region Properties

        protected ItlsRichTextControl EditCtrl { get; set; }

        #endregion

        public ItlsRichTextDisplay()
        {
            EditCtrl = new ItlsRichTextControl();
            EditCtrl.IsReadOnly = true;
            EditCtrl.IsReadOnlyCaretVisible = true;
            EditCtrl.BorderThickness = new Thickness(0);
            EditCtrl.Background = Brushes.Transparent;
            EditCtrl.FontFamily = new FontFamily("Courier New");
            EditCtrl.ContextMenu = null;
            EditCtrl.MaxHeight = 160;
            EditCtrl.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

            /* MEMO, ItlsRichTextDisplay tried to resolve the giving problem of:
             *   When scrolled to end with the display being only one line height.
             *   There is a blank line displayed if row height is decreased after the scroll.
             * By:
             *   Overriding of the ScrollViewer.DesiredSize method to make it return a size smaller than the original one when there is a need to decrease the scrollviewer height.
             * However, this significantly violated the logic of original class, ScrollViewer, is destroyed and 
             * hence Xceed Table would be messed up and we need to leave the ScrollViewer alone.
             * Instead, we decided to do a simple work around that would not destroy the original control and logic.
             */

            Container.Children.Add(EditCtrl);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                try
                {
                    if (e.NewValue is XTblCell)
                    {
                        var xtblCell = (XTblCell)e.NewValue;//extract XTblCell
                        var value = (xtblCell).Value as string;//extract the string version of this XTblCell
                        if (!EditCtrl.Document.IsLoaded)
                            if (value != null && value.StartsWith("<FlowDocument"))
                                if (value.EndsWith("</FlowDocument>") || value.EndsWith("/>"))
                                { // only parse complete flow document XML structures
                                    var flowDoc = (System.Windows.Documents.FlowDocument)ParseDocumentXaml(value);
                                    EditCtrl.Document = flowDoc;
                                    DocumentParser.ParseFlowDocument(flowDoc, UpdateHyperlinksTravCb, null);
                                }
                    }
                }
                catch (Exception ex)
                {
                    Logger.ExceptionOut(ex);
                }
            }
        }

        /// <summary>
        /// Element types a stored document may hold besides text elements and brushes: text
        /// decorations, the grid and picture of an image link, and x:Null.
        /// </summary>
        private static readonly HashSet<Type> DocumentContentTypes = new HashSet<Type>
        {
            typeof(TextDecoration), typeof(TextDecorationCollection), typeof(Grid), typeof(Image), typeof(NullExtension)
        };

        /// <summary>
        /// Parses the cell text as before, once a first pass has found no element of any other
        /// type, so the text cannot create arbitrary objects.
        /// </summary>
        private static object ParseDocumentXaml(string xaml)
        {
            using (var reader = new System.Xaml.XamlXmlReader(System.Xml.XmlReader.Create(new System.IO.StringReader(xaml)), XamlReader.GetWpfSchemaContext()))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xaml.XamlNodeType.StartObject)
                    {
                        var type = reader.Type.UnderlyingType;
                        if (type == null || !(type.IsPrimitive || type == typeof(string) || DocumentContentTypes.Contains(type)
                            || type.Namespace == "System.Windows.Documents" || type.Namespace == "System.Windows.Media"))
                            throw new InvalidOperationException("Unsupported element in document content.");
                    }
                }
            }
            return XamlReader.Parse(xaml);
        }

        protected void UpdateHyperlinksTravCb(TextElement el, object unused)
        {
            var hl = el as Hyperlink;
            if (hl != null)
            {
                hl.PreviewMouseLeftButtonDown += this.HyperlinkClickedCb;
                hl.UpdateAttributes(false);
            }
        }

        protected virtual void HyperlinkClickedCb(object sender, MouseButtonEventArgs e)
        {
            //CTRL key should be down as well before a jump-to item is done.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                FrameworkAccess.JumpToUrl((sender as Hyperlink).GetHyperlinkUri(), null);
                e.Handled = true;
            }
        }
    }
}
