/*
 * Popup button for ribbon menus that stays enabled when its popup content is disabled, carries a
 * do-nothing placeholder command, and cannot be cloned to the Quick Access Toolbar.
 */
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using System.Windows.Input;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class ExtMenuButton : PopupButton
  {
    #region Methods

    public ExtMenuButton()
    {
      this.AutoDisableWhenPopupContentIsDisabled = false;
      Command = ApplicationCommands.NotACommand;
      CloneService.SetCanCloneToQuickAccessToolBar(this, false);
    }

    #endregion
  }
}
