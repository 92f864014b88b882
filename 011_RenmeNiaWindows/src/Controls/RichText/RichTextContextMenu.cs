/*
 * Builds one shared right-click menu for rich-text editing: clipboard commands, hyperlink and
 * image commands, table commands, and a spell-check toggle, each wired to a command from
 * InoCommands. The constructor is private, so the Instance property creates the menu on first read
 * and hands back that same object afterwards. All entries go into a single nested Menu, and the
 * table row and column commands sit in popup sub-menus. Callers can hide the specification entry
 * through SetOpenSpecButtonVisibility and reach the spell-check checkbox directly.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using RenmeNia.Windows.Controls.Ribbon;

namespace RenmeNia.Windows.Controls.RichText {
    class RichTextContextMenu : ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextMenu {

        /// <summary>
        /// Backing store for the shared menu; it stays null until Instance is first read.
        /// </summary>
        internal static RichTextContextMenu _Instance;

        /// <summary>
        /// Lazily creates the menu on the first read; every later read returns that same object, so
        /// anything changed on it persists between uses.
        /// </summary>
        internal static RichTextContextMenu Instance {
            get {
                if (_Instance == null) {
                    _Instance = new RichTextContextMenu();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Starts unchecked when built; this class never updates it after that, so its checked
        /// state is left to other code in the assembly.
        /// </summary>
        internal ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox SpellingCheckbox;

        private RibbonButton OpenSpecButton;
        private Separator OpenSpecSep;

        /// <summary>
        /// The button and the separator below it are shown or collapsed together, so hiding the
        /// button doesn't leave a stray separator at the top of the menu.
        /// </summary>
        public void SetOpenSpecButtonVisibility(bool isVisible) {
            OpenSpecButton.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
            OpenSpecSep.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        private RichTextContextMenu() : base() {
            // Every entry is added to this nested Menu rather than to the context menu itself; the
            // nested Menu is the context menu's only item.
            var standardMenu = new ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu();
            this.Items.Add(standardMenu);

            this.OpenSpecButton = new RibbonButton(InoCommands.Specification);
            // The label and screen tip are set here from NlsMenu, overriding what the command
            // supplies.
            this.OpenSpecButton.Rename(NlsMenu.Specification2);
            this.OpenSpecButton.SetScreenTipHint(NlsMenu.Specification2TT);

            standardMenu.Items.Add(OpenSpecButton);
            this.OpenSpecSep = new Separator();
            standardMenu.Items.Add(OpenSpecSep);

            standardMenu.Items.Add(
                new RibbonButton(InoCommands.Cut).RemoveScreenTip());
            standardMenu.Items.Add(
                new RibbonButton(InoCommands.Copy).RemoveScreenTip());
            standardMenu.Items.Add(
                new RibbonButton(InoCommands.Paste).RemoveScreenTip());
            standardMenu.Items.Add(
                new RibbonButton(InoCommands.EditPastePlain));
            standardMenu.Items.Add(new Separator());
            standardMenu.Items.Add(
                new RibbonButton(InoCommands.EditHyperlink));
            standardMenu.Items.Add(
                new RibbonButton(InoCommands.EditRemoveHyperlink));
            standardMenu.Items.Add(
                new RibbonButton(InoCommands.EditModifyImage));
            standardMenu.Items.Add(new Separator());
            var tableInsert = new RibbonButton(InoCommands.EditTableNew);
            tableInsert.Rename(tableInsert.Label);
            standardMenu.Items.Add(tableInsert);
            var insertMenu = new ExtMenu();
            insertMenu.Items.Add(new RibbonButton(InoCommands.EditTableInsertRowAbove));
            insertMenu.Items.Add(new RibbonButton(InoCommands.EditTableInsertRowBelow));
            insertMenu.Items.Add(new RibbonButton(InoCommands.EditTableInsertColumnLeft));
            insertMenu.Items.Add(new RibbonButton(InoCommands.EditTableInsertColumnRight));
            // This button has no command of its own; it only opens the row and column insert
            // sub-menu, and its label comes from NlsMenu.
            var insertButton = new ExtMenuButton
            {
                Label = NlsMenu.EditTableInsertCtx,
                PopupContent = insertMenu
            };
            standardMenu.Items.Add(insertButton);

            var deleteMenu = new ExtMenu();
            deleteMenu.Items.Add(new RibbonButton(InoCommands.EditTableDeleteRow));
            deleteMenu.Items.Add(new RibbonButton(InoCommands.EditTableDeleteColumn));
            // The image comes from a pack resource in the RenmeNia.Util assembly, so that
            // file must stay at this path.
            var deleteButton = new ExtMenuButton
            {
                Label = NlsMenu.EditTableDeleteCtx,
                ImageSourceSmall = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/EditTableDelete_16.png")),
                PopupContent = deleteMenu
            };
            standardMenu.Items.Add(deleteButton);

            standardMenu.Items.Add(new RibbonButton(InoCommands.EditTableProperties));
            standardMenu.Items.Add(new RibbonButton(InoCommands.EditTableShowHeader));

            standardMenu.Items.Add(new Separator());

            // Bound to the spell-check command, with its label and screen tip taken from that
            // command's text.
            this.SpellingCheckbox = new ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox {
                Command = InoCommands.EditSpellCheck,
                Label = InoCommands.EditSpellCheck.LabelTitle,
                ScreenTipHeader = InoCommands.EditSpellCheck.LabelTitle,
                ScreenTipDescription = InoCommands.EditSpellCheck.ToolTipText,
                IsChecked = false
            };

            standardMenu.Items.Add(this.SpellingCheckbox);

            // Replaces the menu's mini toolbar with an ExtMiniToolBar that uses the system menu
            // font.
            this.MiniToolBar = new ExtMiniToolBar();
            // Set Font to MenuFont
            this.MiniToolBar.FontFamily = System.Windows.SystemFonts.MenuFontFamily;
        }
    }
}
