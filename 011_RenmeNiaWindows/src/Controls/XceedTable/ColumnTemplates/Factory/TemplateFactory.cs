/*
 * Builds the WPF templates that show and edit table cells, picking a display or editor control
 * type from the cell's column type. Every template's root element comes from one shared element
 * factory that centres the control vertically. Display templates bind the control's Value to the
 * data context. Editor templates route Value through a CellEditorBindingExtension with
 * CellValueConverter, which hands back a cloned cell on write-back. Per-type extras such as image,
 * list, options or indentation are then added as two-way bindings whose source is the XTblCell
 * itself rather than the data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Markup;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates.Factory
{
    internal class TemplateFactory
    {
        /// <summary>
        /// The empty Binding ties Value to the data context of the generated element. With no cell,
        /// as for invalid cells, the read-only, options and data bindings are skipped, leaving only
        /// the value.
        /// </summary>
        private DataTemplate createCellContentTemplate(Type templateType, XTblCell cell = null)
        {
            var template = new DataTemplate();
            var ed = createFrameWorkElementFactory(templateType);

            // Set up the value
            ed.SetBinding(BaseTemplate.ValueProperty, new Binding());
            template.VisualTree = ed;

            // Set up the cell properties
            if (cell != null)
            {
                // These bindings use the given cell as an explicit source, so each template is
                // tied to that one cell instance.
                setBinding(template, XTblCell.IsReadOnlyProperty, BaseTemplate.IsReadOnlyProperty, cell);
                setBinding(template, XTblCell.OptionsProperty, BaseTemplate.OptionsProperty, cell);
                setBinding(template, XTblCell.DataProperty, BaseTemplate.DataProperty, cell);
            }
            return template;
        }

        /// <summary>
        /// Wraps an editor template in an Xceed CellEditor. CreateCellEditor adds further per-type
        /// bindings afterwards through the returned EditTemplate.
        /// </summary>
        private CellEditor createCellEditor(Type templateType, XTblCell cell)
        {
            var CellEditor = new CellEditor();
            CellEditor.EditTemplate = createCellEditorTemplate(templateType, cell);
            return CellEditor;
        }

        /// <summary>
        /// Unlike the display template, Value is set through a CellEditorBindingExtension rather
        /// than a plain Binding. The cell goes in as converter parameter so
        /// CellValueConverter.ConvertBack can clone it with the edited value. Only Value is bound
        /// here; every other cell property is left to the caller.
        /// </summary>
        private DataTemplate createCellEditorTemplate(Type templateType, XTblCell cell)
        {
            var template = new DataTemplate();

            var ed = createFrameWorkElementFactory(templateType);

            // Set up the value
            CellEditorBindingExtension b = new CellEditorBindingExtension();
            b.Converter = new CellValueConverter();
            b.ConverterParameter = cell;
            ed.SetValue(BaseTemplate.ValueProperty, b);
            template.VisualTree = ed;
            return template;
        }

        /// <summary>
        /// Adds a two-way binding from a property of the given cell to a property of the template's
        /// root element. It writes to VisualTree, so it can only run after VisualTree has been
        /// assigned; both template builders assign it before returning.
        /// </summary>
        private void setBinding(DataTemplate template, DependencyProperty cellProperty, DependencyProperty templateProperty, XTblCell bindingSource)
        {
            var binding = new Binding();
            var cp = new PropertyPath(cellProperty);
            binding.Source = bindingSource;
            binding.Mode = BindingMode.TwoWay;
            binding.Path = cp;
            template.VisualTree.SetValue(templateProperty, binding);
        }

        /// <summary>
        /// Every cell control, display or editor, gets its vertical centring from this factory.
        /// </summary>
        private FrameworkElementFactory createFrameWorkElementFactory(Type templateType)
        {
            var f = new FrameworkElementFactory(templateType);
            f.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            return f;
        }

        /// <summary>
        /// Returns null when the cell or its column is missing. An invalid cell gets an
        /// InvalidCellDisplay without cell bindings, before the column type is looked at. Example:
        /// a valid String cell yields a StringDisplay template bound to the cell's read-only flag,
        /// options and data.
        /// </summary>
        internal DataTemplate CreateCellContentTemplate(XTblCell cell)
        {
            DataTemplate t = null;
            if (cell != null && cell.Column != null)
            {
                if (cell.CellState == XTblCellState.Invalid)
                {
                    return createCellContentTemplate(typeof(InvalidCellDisplay));
                }
                // StringList shares StringDisplay with String. StringStereo and PlainText both
                // show only the first line through StringStereoDisplay. Types not listed, PProp
                // among them, fall back to StringDisplay.
                switch (cell.Column.CellType)
                {
                    case XTblCellType.String:
                        t = createCellContentTemplate(typeof(StringDisplay), cell);
                        break;
                    case XTblCellType.Integer:
                        t = createCellContentTemplate(typeof(IntegerDisplay), cell);
                        break;
                    case XTblCellType.Decimal:
                        t = createCellContentTemplate(typeof(DecimalDisplay), cell);
                        break;
                    case XTblCellType.Date:
                        t = createCellContentTemplate(typeof(DateDisplay), cell);
                        break;
                    case XTblCellType.DateTime:
                        t = createCellContentTemplate(typeof(DateTimeDisplay), cell);
                        break;
                    case XTblCellType.Time:
                        t = createCellContentTemplate(typeof(TimeDisplay), cell);
                        break;
                    case XTblCellType.Bool:
                        t = createCellContentTemplate(typeof(BoolDisplay), cell);
                        break;
                    case XTblCellType.Enum:
                        t = createCellContentTemplate(typeof(EnumDisplay), cell);
                        break;
                    case XTblCellType.StringList:
                        t = createCellContentTemplate(typeof(StringDisplay), cell);
                        setBinding(t, XTblCell.IsReadOnlyProperty, BaseTemplate.IsReadOnlyProperty, cell);
                        break;
                    case XTblCellType.StringStereo:
                    case XTblCellType.PlainText:
                        t = createCellContentTemplate(typeof(StringStereoDisplay), cell);
                        setBinding(t, XTblCell.IsReadOnlyProperty, BaseTemplate.IsReadOnlyProperty, cell);
                        break;
                    case XTblCellType.ItlsRichText:
                        t = createCellContentTemplate(typeof(ItlsRichTextDisplay), cell);
                        break;
                    case XTblCellType.HyperlinkSequence:
                        t = createCellContentTemplate(typeof(HyperlinkSequenceDisplay), cell);
                        break;
                    case XTblCellType.ReadOnlyFlowText:
                        t = createCellContentTemplate(typeof(ReadOnlyFlowTextDisplay), cell);
                        break;
                    case XTblCellType.Element:
                        t = createCellContentTemplate(typeof(ElementDisplay), cell);
                        setBinding(t, XTblCell.ImageProperty, ElementDisplay.ImageProperty, cell);
                        break;
                    case XTblCellType.ElementList:
                        t = createCellContentTemplate(typeof(NullableElementPreSelectionDisplay), cell);
                        setBinding(t, XTblCell.ImageProperty, ElementDisplay.ImageProperty, cell);
                        break;
                    // Name cells bind the cell image to the icon, plus colour flag and
                    // indentation.
                    case XTblCellType.Name:
                        t = createCellContentTemplate(typeof(NameDisplay), cell);
                        setBinding(t, XTblCell.ImageProperty, NameDisplay.IconProperty, cell);
                        setBinding(t, XTblCell.ColorFlagProperty, NameDisplay.ColorFlagProperty, cell);
                        setBinding(t, XTblCell.IndentProperty, NameDisplay.IndentProperty, cell);
                        break;
                    default:
                        t = createCellContentTemplate(typeof(StringDisplay), cell);
                        break;
                }
            }
            return t;
        }

        /// <summary>
        /// Returns null, meaning no editor, when the cell lacks a column or a table, or when it is
        /// invalid or read-only. The table is required here but not for display templates. This
        /// matches CellValueConverter, which only clones cells that have a table.
        /// </summary>
        internal CellEditor CreateCellEditor(XTblCell cell)
        {
            CellEditor e = null;
            if (cell != null && cell.Column != null && cell.Table != null)
            {
                if (cell.CellState == XTblCellState.Invalid || cell.CellState == XTblCellState.ReadOnly)
                {
                    return null;
                }
                else
                {
                    // Integer cells are edited with StringListEditor rather than a numeric editor.
                    // PlainText shares StringStereoEditor with StringStereo. PProp has an editor
                    // here but no display case. Unknown types get a StringEditor.
                    switch (cell.Column.CellType)
                    {
                        case XTblCellType.String:
                            e = createCellEditor(typeof(StringEditor), cell);
                            break;
                        case XTblCellType.Decimal:
                            e = createCellEditor(typeof(DecimalEditor), cell);
                            break;
                        case XTblCellType.Date:
                            e = createCellEditor(typeof(DateEditor), cell);
                            break;
                        case XTblCellType.DateTime:
                            e = createCellEditor(typeof(DateTimeEditor), cell);
                            break;
                        case XTblCellType.Time:
                            e = createCellEditor(typeof(TimeEditor), cell);
                            break;
                        case XTblCellType.Bool:
                            e = createCellEditor(typeof(BoolEditor), cell);
                            break;
                        // Enum editors need list, options and data bound here, because
                        // createCellEditorTemplate binds only the value.
                        case XTblCellType.Enum:
                            e = createCellEditor(typeof(EnumEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.ListProperty, EnumEditor.ItemsSourceProperty, cell);
                            setBinding(e.EditTemplate, XTblCell.OptionsProperty, BaseTemplate.OptionsProperty, cell);
                            setBinding(e.EditTemplate, XTblCell.DataProperty, BaseTemplate.DataProperty, cell);
                            break;
                        case XTblCellType.Integer:
                        case XTblCellType.StringList:
                            // The cell list becomes the combo box items; StringListEditor clears
                            // its combo box's IsReadOnly, so text outside the list can also be
                            // entered.
                            e = createCellEditor(typeof(StringListEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.ListProperty, EnumEditor.ItemsSourceProperty, cell);
                            break;
                        case XTblCellType.StringStereo:
                            e = createCellEditor(typeof(StringStereoEditor), cell);
                            break;
                        case XTblCellType.ItlsRichText:
                            e = createCellEditor(typeof(ItlsRichTextEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.DataProperty, BaseTemplate.DataProperty, cell);
                            break;
                        case XTblCellType.HyperlinkSequence:
                            e = createCellEditor(typeof(HyperlinkSequenceEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.OptionsProperty, BaseTemplate.OptionsProperty, cell);
                            break;
                        case XTblCellType.PlainText:
                            e = createCellEditor(typeof(StringStereoEditor), cell);
                            break;
                        case XTblCellType.ReadOnlyFlowText:
                            e = createCellEditor(typeof(ReadOnlyFlowTextEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.DataProperty, BaseTemplate.DataProperty, cell);
                            break;
                        case XTblCellType.Element:
                            e = createCellEditor(typeof(ElementEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.ImageProperty, ElementEditor.ImageProperty, cell);
                            setBinding(e.EditTemplate, XTblCell.OptionsProperty, BaseTemplate.OptionsProperty, cell);
                            break;
                        case XTblCellType.ElementList:
                            e = createCellEditor(typeof(NullableElementPreSelectionEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.ListProperty, NullableElementPreSelectionEditor.ItemsSourceProperty, cell);
                            setBinding(e.EditTemplate, XTblCell.ImageProperty, ElementEditor.ImageProperty, cell);
                            break;
                        // Name editors mirror the Name display: the image goes to the icon, plus
                        // colour flag and indentation.
                        case XTblCellType.Name:
                            e = createCellEditor(typeof(NameEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.ImageProperty, NameEditor.IconProperty, cell);
                            setBinding(e.EditTemplate, XTblCell.ColorFlagProperty, NameEditor.ColorFlagProperty, cell);
                            setBinding(e.EditTemplate, XTblCell.IndentProperty, NameEditor.IndentProperty, cell);
                            break;
                        case XTblCellType.PProp:
                            e = createCellEditor(typeof(PPropEditor), cell);
                            setBinding(e.EditTemplate, XTblCell.OptionsProperty, BaseTemplate.OptionsProperty, cell);
                            break;
                        default:
                            e = createCellEditor(typeof(StringEditor), cell);
                            break;
                    }
                }
            }
            return e;
        }
    }
}
