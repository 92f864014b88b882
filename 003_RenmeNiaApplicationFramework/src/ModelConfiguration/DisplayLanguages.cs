/*
 * Builds a ribbon menu of display-language toggle buttons from the current model's locales and
 * tracks which locale is selected. Refresh reads the locale details that have a translation. It
 * then adds a default entry for the model language and one button for each other locale. Each
 * button is bound to its own RoutedCommand. Its CanExecute handler sets the check mark from
 * CurrentItem, and its Execute handler passes the chosen name to ModelConfig. SetCurrentItem
 * changes CurrentItem, and the menu shows the change on the next CanExecute query.
 */
namespace RenmeNia.ApplicationFramework.ModelConfiguration {
  using API.icw2meta;
  using RenmeNia.Windows.Controls.Ribbon;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Input;

  using ActiproSoftware.Windows.Controls.Ribbon.Input;
  using System.Linq;
  using Nls;
  using Public;
  using System;
  using System.Windows.Controls;
  using RenmeNia.Util.Public;
  using ActiproSoftware.Windows.Controls.Ribbon.UI;

  public class DisplayLanguages {
    internal ARG_M2LocaleDetails CurrentItem { get; private set; } = null;
    private List<ARG_M2LocaleDetails> Items { get; set; } = null;
    internal ExtMenu Menu { get; }
    private ModelDockSite Site { get; }

    internal DisplayLanguages(ModelDockSite site) {
      Site = site;
      Menu = new ExtMenu();
      Refresh();
    }

    /// <summary>
    /// Selects the locale whose Name matches and returns true only if the selection actually
    /// changed. A name that is not found clears CurrentItem and returns true only if something was
    /// selected before.
    /// </summary>
    internal bool SetCurrentItem(string name) {
      foreach (var item in Items ?? Enumerable.Empty<ARG_M2LocaleDetails>()) {
        if (item.Name == name) {
          var changed = !item.Equals(CurrentItem);
          CurrentItem = item;
          return changed;
        }
      }
      var rc = (CurrentItem != null);
      CurrentItem = null;
      return rc;
    }

    public void Refresh() {
      try {
        // Items is cleared first so that, if reading the model throws, SetCurrentItem finds no
        // locales rather than stale ones.
        Items = null;
        Menu.Items.Clear();

        var model = Site.Model.AsExcellenceModel.ModelRoot;
        // Only locales with a translation (OhTrans set) are listed.
        Items = ((IEnumerable<ARG_M2LocaleDetails>)model.GetM2LocaleDetails()).Where(arg => arg.OhTrans != null).ToList();
        if (Items != null && Items.Count > 0) {
          //--- Default
          var menuItem1 = new RibbonToggleButton() {
            Label = NlsText.Get(NlsName.ModelLanguage0, ModelConfig.ModelLanguageItem.DisplayName),
            Command = new RoutedCommand(),
            ImageSourceSmallSize = new Size(16, 16),
            ImageSourceSmall = ModelConfig.ModelLanguageItem.SmallBitmap,
            Padding = new Thickness(-1),
          };
          var commandBinding1 = new CommandBinding(menuItem1.Command, BtnExecuteHandler, BtnCanExecuteHandler);
          menuItem1.CommandBindings.Add(commandBinding1);
          menuItem1.SetValue(CloneService.CanCloneToQuickAccessToolBarProperty, false);
          Menu.Items.Add(menuItem1);
          //--- Others
          foreach (var item in Items) {
            // The model language already has the default entry, whose Tag is null, so it is
            // skipped here. The Tag of every other button carries its locale for the handlers.
            if (item.KLocale != ModelConfig.ModelLanguageItem.IdLocale) {
              var menuItem = new RibbonToggleButton() {
                Label = item.Name,
                Tag = item,
                Command = new RoutedCommand(),
                ImageSourceSmallSize = new Size(16, 16),
                ImageSourceSmall = ModelConfig.ItemArgDict[item.KLocale].SmallBitmap,
                Padding = new Thickness(-1),
              };
              var commandBinding = new CommandBinding(menuItem.Command, BtnExecuteHandler, BtnCanExecuteHandler);
              menuItem.CommandBindings.Add(commandBinding);
              menuItem.SetValue(CloneService.CanCloneToQuickAccessToolBarProperty, false);
              Menu.Items.Add(menuItem);
            }
          }
        }
      }
      catch (Exception ex) {
        Logger.ExceptionOut(ex);
      }
    }

    /// <summary>
    /// With no CurrentItem only the default button (Tag null) is checked; otherwise the button
    /// whose OhLocale equals the current one is checked. The command is always executable.
    /// </summary>
    private void BtnCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e) {
      if (!(sender is RibbonToggleButton rtb)) return;

      if (e.Parameter is ICheckableCommandParameter cmd) {
        cmd.Handled = true;
        if (CurrentItem == null) {
          cmd.IsChecked = (rtb.Tag == null);
        }
        else {
          var item = rtb.Tag as ARG_M2LocaleDetails;
          var locale = CurrentItem.OhLocale;
          cmd.IsChecked = item != null && item.OhLocale.Equals(locale);
        }
      }
      e.CanExecute = true;
      e.Handled = true;
    }

    private void BtnExecuteHandler(object sender, ExecutedRoutedEventArgs e) {
      if (!(sender is RibbonToggleButton rtb)) return;
      // The default button has no Tag, so null is passed as the name.
      ModelConfig.SetCurrentDisplayLanguage((rtb.Tag as ARG_M2LocaleDetails)?.Name);
    }
  }
}
