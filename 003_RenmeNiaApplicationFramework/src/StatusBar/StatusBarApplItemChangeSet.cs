/*
 * Status bar button that shows the active change set's name and opens the change-set backstage
 * page on click. RefreshModel re-reads the login each time and redraws the text, icon and tooltip.
 */
using System;
using System.Windows;

using RenmeNia.Util;
using RenmeNia.Nls;
using RenmeNia.API.icw2elem;

using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.UI;

using RenmeNia.ApplicationFramework.ModelConfiguration;
using RenmeNia.Util.Command;
using RenmeNia.Util.ScreenTip;


namespace RenmeNia.ApplicationFramework.StatusBar
{
    public class StatusBarApplItemChangeSet : StatusBarButtonItem
    {

        public override void RefreshModel()
        {
            oRefreshModel();
        }

        public StatusBarApplItemChangeSet()
            : base()
        {
            // Caps the width so a long change-set name cannot widen the bar beyond 300.
            MaxWidth = 300;
        }

        private void oRefreshModel()
        {
            // Shown only when change sets are active in the model configuration and the login may
            // save the model; otherwise it is collapsed, but the text and tooltip are still
            // updated.
            SetVisibility(ModelConfig.ActiveChangeSetFlag && !Ino.Site.Login.IsReadOnly(ROMode.SaveModel, true) ? Visibility.Visible : Visibility.Collapsed);
            ModelLogin login = Ino.Site.Login;
            Text = login.ChangeSetName;
            ChangeIcon("pack://application:,,,/RenmeNia.Util;component/Command/images/ConfigureChangeSets_16.png", IconSourceType.Uri);
            buttonControl.SetValue(ScreenTipService.ScreenTipHeaderProperty, NlsWin.StatusCSTooltipHeader);
            buttonControl.SetValue(ScreenTipService.ScreenTipDescriptionProperty, login.ChangeSetName);
            buttonControl.SetValue(ScreenTipService.ScreenTipFooterProperty, ScreenTipFormatter.GetText("°I!" + NlsWin.StatusCSTooltipFooter));
        }

        protected override void OnClick(object sender, EventArgs args)
        {
            ExtRibbon.Instance.OpenBackstage("uxChangeSetsMenu");
        }
    }
}
