/*
 * A ribbon group for table editing, plus two static helpers that a host's command handlers call
 * with the active ExtRichText. CanExeCmd sets e.CanExecute from the editor's read-only state and
 * where its caret sits in a table. ExecuteCmd maps the same command identifiers onto editor calls.
 * Both return false when the editor is null or the identifier is unknown, so the caller can route
 * the command elsewhere; true means the command was answered here.
 */
using RenmeNia.Windows.Controls.RichText;
using System.Windows;
using System.Windows.Input;
using RenmeNia.Windows.Public.Controls;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup
{
    /// <summary>
    /// Ribbon group containing items to work with tables in the text editor
    /// </summary>
    public partial class TextTableRibbonGroup : RenmeNia.Windows.Public.Controls.RibbonGroup
    {
        /// <summary>
        /// Builds the group's items from its markup; the static helpers below need no instance of
        /// this class.
        /// </summary>
        public TextTableRibbonGroup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Determines wether a table command can execute on the given rich text edit control
        /// </summary>
        /// <returns>True if the command was handled internally, false otherwise</returns>
        public static bool CanExeCmd (object sender, CanExecuteRoutedEventArgs e, ExtRichText edit)
        {
            // With no editor there is nothing to query, so e.CanExecute is left as it was and
            // false reports the command as not handled.
            if (edit == null)
                return false;

            // handle the command
            switch ((e.Command as RenmeNia.Util.Public.ExtCommand).Identifier)
            {
                // A new table needs only a writable editor; the caret position does not matter.
                case "EditTableNew":
                    {
                        e.CanExecute = !edit.IsReadOnly;
                        break;
                    }
                // Column edits and table properties need the caret inside a table, and, unlike row
                // edits, they are allowed while the caret is in the header row.
                case "EditTableInsertColumnLeft":
                case "EditTableInsertColumnRight":
                case "EditTableDeleteColumn":
                case "EditTableProperties":
                    {
                        e.CanExecute = edit.TableInformation.IsCaretInTable && !edit.IsReadOnly;
                        break;
                    }
                // Row edits also need the caret outside the header: with the caret in a header
                // cell of a writable editor, these come out false while the column commands above
                // come out true.
                case "EditTableInsertRowAbove":
                case "EditTableInsertRowBelow":
                case "EditTableDeleteRow":
                    {
                        e.CanExecute = edit.TableInformation.IsCaretInTable && !edit.TableInformation.IsCaretInHeader && !edit.IsReadOnly;
                        break;
                    }
                // Besides enabling the command, this case keeps the ribbon's checkable item in
                // step with the table's actual header state.
                case "EditTableShowHeader":
                    {
                        ActiproSoftware.Windows.Controls.Ribbon.Input.ICheckableCommandParameter param;
                        if ((param = e.Parameter as ActiproSoftware.Windows.Controls.Ribbon.Input.ICheckableCommandParameter) != null)
                        {
                            bool hdr = edit.TableInformation.HasHeader;
                            // Writes only on a mismatch: if IsChecked is false and HasHeader is
                            // true, it sets IsChecked to true and marks the parameter handled.
                            if (param.IsChecked != hdr)
                            {
                                param.Handled = true;
                                param.IsChecked = hdr;
                            }
                        }
                        // Enablement is set whether or not a checkable parameter was supplied.
                        e.CanExecute = edit.TableInformation.CanToggleHeader && !edit.IsReadOnly;
                        break;
                    }
                // Unknown identifiers leave e.CanExecute untouched and report not handled.
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Executes a table command on the given rich text edit control
        /// </summary>
        /// <returns>True if the command was handled internally, false otherwise</returns>
        public static bool ExecuteCmd(object sender, ExecutedRoutedEventArgs e, ExtRichText edit)
        {
            // As in CanExeCmd, a null editor reports the command as not handled.
            if (edit == null)
                return false;

            // handle the command
            switch ((e.Command as RenmeNia.Util.Public.ExtCommand).Identifier)
            {
                case "EditTableNew":
                    {
                        edit.CreateTable();
                        break;
                    }
                case "EditTableInsertRowAbove":
                    {
                        // These six cases map one-to-one onto TableAction values; the caret and
                        // read-only checks live only in CanExeCmd and are not repeated here.
                        edit.ExecuteTableAction(RenmeNia.Windows.Controls.RichText.ExtRichText.TableAction.InsertRowAbove);
                        break;
                    }
                case "EditTableInsertRowBelow":
                    {
                        edit.ExecuteTableAction(RenmeNia.Windows.Controls.RichText.ExtRichText.TableAction.InsertRowBelow);
                        break;
                    }
                case "EditTableInsertColumnLeft":
                    {
                        edit.ExecuteTableAction(RenmeNia.Windows.Controls.RichText.ExtRichText.TableAction.InsertColumnLeft);
                        break;
                    }
                case "EditTableInsertColumnRight":
                    {
                        edit.ExecuteTableAction(RenmeNia.Windows.Controls.RichText.ExtRichText.TableAction.InsertColumnRight);
                        break;
                    }
                case "EditTableDeleteRow":
                    {
                        edit.ExecuteTableAction(RenmeNia.Windows.Controls.RichText.ExtRichText.TableAction.DeleteRow);
                        break;
                    }
                case "EditTableDeleteColumn":
                    {
                        edit.ExecuteTableAction(RenmeNia.Windows.Controls.RichText.ExtRichText.TableAction.DeleteColumn);
                        break;
                    }
                case "EditTableProperties":
                    {
                        edit.ModifyTable();
                        break;
                    }
                case "EditTableShowHeader":
                    {
                        // This only toggles the header; the ribbon check state is aligned with
                        // HasHeader by the header case in CanExeCmd.
                        edit.ToggleTableHeader();
                        break;
                    }
                default:
                    // Unknown identifiers return false so the caller can handle them.
                    return false;
            }
            return true;
        }
    }
}
