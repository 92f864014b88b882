/*
 * Keeps the UI configuration that depends on the open model in one lazily created instance: the
 * display languages, the mapping, engineering and verification menus on the ribbon, and the
 * change-set flags. Create stores the dock site and builds the language lists and the action
 * dictionaries. Refresh and the menu setters then rely on that site and those dictionaries, so
 * Create has to run first. SetCurrentDisplayLanguage switches the display locale and then pushes
 * the change through the login, caches, status bar, diagrams and menus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using static RenmeNia.API.srv.LicenseServer;
using RenmeNia.ApplicationFramework.ContentManager;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.ModelConfiguration.EngineeringActions;
using RenmeNia.ApplicationFramework.ModelConfiguration.Languages;
using RenmeNia.ApplicationFramework.ModelConfiguration.VerifyActions;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.ApplicationFramework.StatusBar;
using RenmeNia.ApplicationFramework.Util;
using RenmeNia.Nls;
using RenmeNia.Nls.IcwModel;
using RenmeNia.Util;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Controls.Ribbon;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.ApplicationFramework.ModelConfiguration;

public partial class ModelConfig
{
    private static ModelConfig _instance;
    private InternalModelDockSite _site;

    /// <summary>
    /// Created on first access and shared by every static member; _site stays null until Create
    /// runs.
    /// </summary>
    private static ModelConfig Instance
    {
        get { return _instance ?? (_instance = new ModelConfig()); }
    }
    //name of the engineering tool EA tag accessing the model ddl file path

    public static readonly string DDLExportEATag = "NAME=DB.EXPORTDDL";

    public static readonly string DDLExportEASourceTag = "Source=";

    /// <summary>
    /// Both Mapping1EATag and Mapping2EATag must appear in an engineering menu item's comment for
    /// SetMappingActionsMenu to offer that item as a mapping.
    /// </summary>
    public static readonly string Mapping1EATag = "ERDB";

    public static readonly string Mapping2EATag = "Mapping";

    #region Display Language Stuff

    public static List<LanguageItem> DisplayLanguageItemList { get; private set; } = new();
    public static List<LanguageItem> ModelAndDisplayLanguageItemList { get; private set; } = new();

    private static ExtMenuButton EngineeringButton
    {
        get { return Ino.Ribbon?.AddOnTab?.FindName("DynMenu_Engineering") as ExtMenuButton; }
    }

    private static ExtMenuButton MappingButton
    {
        get { return Ino.Ribbon?.AddOnTab?.FindName("DynMenu_Mapping") as ExtMenuButton; }
    }

    private DisplayLanguages DisplayLangs { get; set; }

    public static ARG_M2LocaleDetails CurrentDisplayLanguage
    {
        // Null before Create has built DisplayLangs, or when it has no current item; InTranslation
        // is then false.
        get { return Instance.DisplayLangs?.CurrentItem; }
    }

    public static MM2Locale CurrentDisplayLocale
    {
        get { return CurrentDisplayLanguage == null ? null : CurrentDisplayLanguage.OhLocale; }
    }

    /// <summary>
    /// True whenever the current display language has a non-null OhLocale. While it is true, the
    /// engineering and mapping buttons are disabled and the dynamic menu is not refreshed.
    /// </summary>
    public static bool InTranslation
    {
        get { return CurrentDisplayLocale != null; }
    }

    public static LanguageItem ModelLanguageItem { get; private set; }

    public static LanguageItem CurrentDisplayLanguageItem { get; private set; }

    /// <summary>
    /// With no current display item, every locale counts as different, while a null loc counts as
    /// the same. A non-null loc must be a boxed K_LOCALE, because it is unboxed by a cast.
    /// </summary>
    public static bool IsDifferentLanguage(object loc)
    {
        if (CurrentDisplayLanguageItem == null)
        {
            return true;
        }
        if (loc != null && CurrentDisplayLanguageItem.IdLocale != (K_LOCALE) loc)
        {
            return true;
        }
        return false;
    }

    internal static Dictionary<K_LOCALE, LanguageItem> ItemArgDict = new Dictionary<K_LOCALE, LanguageItem>();

    /// <summary>
    /// Searches only DisplayLanguageItemList, which leaves out the model locale, so asking for the
    /// model locale returns null.
    /// </summary>
    public static LanguageItem LanguageItemFromLocale(K_LOCALE locale)
    {
        return DisplayLanguageItemList.FirstOrDefault(item => item.IdLocale.Equals(locale));
    }

    /// <summary>
    /// Returns at once when DisplayLangs.SetCurrentItem reports false. The display locale is set on
    /// the login before any cache, menu or view is refreshed, so all of the later steps run under
    /// the new locale.
    /// </summary>
    public static void SetCurrentDisplayLanguage(string name)
    {
        if (!Instance.DisplayLangs.SetCurrentItem(name)) return;

        try
        {
            // The item is flagged as the model language when its locale equals the model root's
            // locale code; a null current language clears the item.
            CurrentDisplayLanguageItem = CurrentDisplayLanguage == null
                ? null
                : new LanguageItem(CurrentDisplayLanguage)
                {
                    IsModelLanguage = CurrentDisplayLanguage.KLocale ==
                                      Instance._site.Model.AsExcellenceModel.ModelRoot.ModelLocaleCode
                };

            Ino.Model.Login.AsExcellence.LoginId.SetDisplayLocale(CurrentDisplayLocale);
        }
        catch (Exception ex)
        {
            Msg.Error(ex.Message);
            // On failure the error is shown and the selection falls back to index 0 of
            // ModelAndDisplayLanguageItemList, which RefreshLanguageItems fills with the model
            // language item.
            SetCurrentDisplayLanguage(ModelAndDisplayLanguageItemList[0].DisplayName);
            return;
        }
        // Cleared after the locale change, so later lookups do not reuse entries cached under the
        // previous locale.
        InoServerUtil.ClearEnumCache();

        ModelLogin.InTranslation = InTranslation;

        ((InternalModelDockSite)Ino.Site).CloseNonModalDialogs();

        FrameworkAccess.SetFindMenu();

        // In SVG-only print mode only the steps above run; the status bar, diagrams, ribbon
        // buttons and menus are left as they are.
        if (Ino.PrintDiagramSvgOnly)
        {
            return;
        }

        ExtStatusBar.Self.RefreshModel();

        ModelOperation.UnlockAllElements(false);

        WindowMessage.SendOptionChangedMessage(OptionType.BaseLanguage);

        // Aufforderung an alle Diagramme, den Elementnamen (ev. andere Sprache) mal zu überdenken.
        WindowMessage.RefreshModel(RefreshMode.Command, "Refresh");
        // Reloads the cached documentation menu under the new display locale.
        DocuCommands.Refresh();

        // Falls back to the model tree window when no work area has focus. The verify actions are
        // then rebuilt with force set.
        var workArea = WorkArea.GetWorkAreaWithFocus() ?? Ino.Site.GetToolWorkArea("InoModelTreeWindow");
        Instance.SetVerifyActionsMenu(workArea, true);

        if (EngineeringButton != null)
            EngineeringButton.IsEnabled = !InTranslation;
        // The mapping button needs a valid MappingEditor license, no translation and a popup built
        // by SetMappingActionsMenu.
        if (MappingButton != null)
            MappingButton.IsEnabled = Instance._site.IsLicenseValid(License.MappingEditor) && !InTranslation &&
                                      MappingButton.PopupContent != null;
        ((InternalModelDockSite)Ino.Site).LoadRecentlyUsedDocuments();

        if (!InTranslation)
        {
            FrameworkAccess.RefreshDynMenu();
        }
    }

    /// <summary>
    /// Rebuilds three views of the languages. DisplayLanguageItemList holds the sorted translation
    /// languages without the model language. ModelAndDisplayLanguageItemList holds the same items
    /// unsorted, behind the model item at index 0. ItemArgDict maps every locale, the model's
    /// included, to its item. Only locale details with a non-null OhTrans and a locale other than
    /// the model's are taken.
    /// </summary>
    private static void RefreshLanguageItems()
    {
        K_LOCALE modelLocale = Instance._site.Model.AsExcellenceModel.ModelRoot.ModelLocaleCode;
        // ModelLanguageItem is a separate instance from the modelItem put into the list and
        // dictionary, and no DisplayName is set on it here.
        ModelLanguageItem = new LanguageItem(modelLocale) {IsModelLanguage = true, Code = modelLocale.ToString()};

        DisplayLanguageItemList.Clear();
        ItemArgDict.Clear();

        // The display name puts the localized locale name, looked up by the lower-case enum name
        // under the registry's culture, into the ModelLanguage0 text.
        var modelItem = new LanguageItem(modelLocale)
        {
            IsModelLanguage = true,
            Code = modelLocale.ToString(),
            DisplayName =
                NlsText.Get(NlsName.ModelLanguage0,
                    NlsK_LOCALE.ResourceManager.GetString(modelLocale.ToString().ToLower(),
                        RenmeNia.Util.RegistryManager.RegistryManager.CultureInfo))
        };

        ItemArgDict.Add(modelLocale, modelItem);

        // A new list is created rather than cleared, so any reference to the previous list keeps
        // its old content.
        ModelAndDisplayLanguageItemList = new List<LanguageItem>();

        foreach (ARG_M2LocaleDetails mld in Instance._site.Model.AsExcellenceModel.ModelRoot.GetM2LocaleDetails())
        {
            if (mld.KLocale != modelLocale
                && mld.OhTrans != null)
            {
                LanguageItem liMld = new LanguageItem(mld);
                DisplayLanguageItemList.Add(liMld);
                ModelAndDisplayLanguageItemList.Add(liMld);
                // Add throws if a locale already present in the dictionary comes again.
                ItemArgDict.Add(mld.KLocale, liMld);
            }
        }

        DisplayLanguageItemList.Sort();
        // Inserted after sorting, so the model item stays first in the combined list while the
        // display list never contains it.
        ModelAndDisplayLanguageItemList.Insert(0, modelItem);
    }

    #endregion Display Language Stuff

    #region Mapping Menu Stuff

    /// <summary>
    /// One mapping menu entry: its label, icon name and the UUID passed as the command parameter.
    /// </summary>
    private class MappingCommand
    {
        public string Name { get; }
        public string Bitmap { get; }
        public string Uuid { get; }

        public MappingCommand(string name, string bitmap, string uuid)
        {
            Name = name;
            Bitmap = bitmap;
            Uuid = uuid;
        }
    }

    /// <summary>
    /// The mapping menu offers the model's engineering actions tagged as mappings (both
    /// Mapping1EATag and Mapping2EATag in their comment); each entry runs the ER/DB mapping command
    /// for the action's UUID. Without any, the button gets no popup and so stays disabled.
    /// </summary>
    private void SetMappingActionsMenu(InternalModelDockSite site)
    {
        var mappings = new List<MappingCommand>();
        foreach (ARG_MMMenuOut menuOut in site.Model.AsExcellenceModel.ModelRoot.GetMenu(K_MENU.ILX_ENGIN_MENU))
        {
            foreach (ARG_MMMenuItemOut item in menuOut.Seq)
            {
                if (item.OhItem != null && item.StrComment != null
                    && item.StrComment.Contains(Mapping1EATag) && item.StrComment.Contains(Mapping2EATag))
                    mappings.Add(new MappingCommand(item.NameItem, item.NameBmp, item.OhItem.UUID));
            }
        }
        // Set before the button check, so the flag is updated even when the ribbon has no mapping
        // button.
        IsGeneralMappingConfigured = mappings.Count > 0;

        ExtMenuButton button = MappingButton;
        if (button == null) return;
        ExtMenu menu = null;
        if (mappings.Count > 0)
        {
            menu = new ExtMenu();
            foreach (MappingCommand mapping in mappings)
            {
                var entry = new ActiproSoftware.Windows.Controls.Ribbon.Controls.Button
                {
                    Label = mapping.Name,
                    Command = RenmeNia.Util.Command.InoCommands.DepMappingERDB,
                    CommandParameter = mapping.Uuid,
                };
                if (mapping.Bitmap != null)
                    entry.ImageSourceSmall = RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIcon(mapping.Bitmap);
                menu.Items.Add(entry);
            }
        }
        button.PopupContent = menu;
        button.IsEnabled = site.IsLicenseValid(License.MappingEditor) && !InTranslation && menu != null;
    }

    #endregion Mapping Menu Stuff

    #region Refreshes the commands

    /// <summary>
    /// Must run before any member that uses _site, DisplayLangs or the action dictionaries. The
    /// languages are built first. In SVG-only print mode the method stops there, so the mapping
    /// menu, the action dictionaries and the change-set flags stay unset.
    /// </summary>
    internal static void Create(InternalModelDockSite site)
    {
        ModelConfig instance = Instance;

        instance._site = site;

        RefreshLanguageItems();

        instance.DisplayLangs = new DisplayLanguages(site);
        instance.DisplayLangs.Refresh();

        if (Ino.PrintDiagramSvgOnly)
        {
            return;
        }

        instance.SetMappingActionsMenu(instance._site);
        instance.EngineeringActions = new EngineeringActionsDictionary(site, K_MENU.ILX_ENGIN_MENU);
        instance.VerifyActions = new VerifyActionsDictionary(site, K_MENU.ILX_VERIFY_MENU);

        instance.IsActiveChangeSet = instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionSetIsActive;
        instance.IsActiveChangeLog = instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionLogIsActive;
        instance.IsChangeSetInfoAnonym = instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionLogIsAnonym;
    }

    /// <summary>
    /// Repeats Create's work on the stored site, but it clears and refills the existing action
    /// dictionaries instead of creating new ones. It then rebuilds both ribbon menus for the active
    /// work area.
    /// </summary>
    public static void Refresh()
    {
        ModelConfig instance = Instance;

        RefreshLanguageItems();
        instance.DisplayLangs.Refresh();
        instance.SetMappingActionsMenu(instance._site);
        instance.EngineeringActions.Clear();
        instance.SetEngineeringActionsMenu(instance._site.ActiveWorkArea);
        instance.VerifyActions.Clear();
        instance.SetVerifyActionsMenu(instance._site.ActiveWorkArea);

        instance.IsActiveChangeSet = instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionSetIsActive;
        instance.IsActiveChangeLog = instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionLogIsActive;
        instance.IsChangeSetInfoAnonym = instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionLogIsAnonym;
    }

    /// <summary>
    /// The verify menu is always rebuilt. With startWithAllRoles the rebuild is forced, the login
    /// is set again on the model and the work area gets a SwitchRole message.
    /// </summary>
    public static void Switch(IWorkArea work, bool startWithAllRoles = false)
    {
        Instance.SetVerifyActionsMenu(work, startWithAllRoles);

        if (startWithAllRoles)
        {
            Ino.Site.Login.Set(Ino.Model);

            WorkArea.SendMessage(work, new WindowMessage(WindowMessageType.SwitchRole));
        }
    }

    public static void SetEngineeringActions(IWorkArea work)
    {
        Instance.SetEngineeringActionsMenu(work);
    }

    #endregion Refreshes the commands

    #region EngineeringActions

    internal EngineeringActionsDictionary EngineeringActions { get; private set; }

    /// <summary>
    /// Without an engineering button nothing changes. Exceptions are swallowed and leave the
    /// previous popup in place, but the button's enabled state is still set from InTranslation.
    /// </summary>
    public void SetEngineeringActionsMenu(IWorkArea work)
    {
        ExtMenuButton commands = EngineeringButton;
        if (commands == null) return;
        try
        {
            MMMenuAble reference = GetReferenceElement(work);
            if (reference != null)
            {
                EngineeringActionsList newActions = EngineeringActions.Get(reference);
                commands.PopupContent = newActions;
            }
            else
            {
                TextBlock noCommands = new TextBlock {Text = NlsWin.EngActNoCommands};
                commands.PopupContent = noCommands;
            }
        }
        catch
        {
        }
        commands.IsEnabled = !InTranslation;
    }

    /// <summary>
    /// Picks the element whose menus apply: the work area's own MenuReferenceElement when it has
    /// one, otherwise the model root when the work area propagates a selection, otherwise null. A
    /// null work area gives null.
    /// </summary>
    private static MMMenuAble GetReferenceElement(IWorkArea work)
    {
        if (work == null)
        {
            return null;
        }

        if (work is IWorkAreaInfo workInfo && workInfo.MenuReferenceElement != null)
        {
            return workInfo.MenuReferenceElement;
        }

        return work.SelectionPropagation != SelectionType.None
            ? Ino.Model.AsExcellenceModel.ModelRoot
            : null;
    }

    #endregion EngineeringActions

    #region Model Verification

    internal VerifyActionsDictionary VerifyActions { get; private set; }

    /// <summary>
    /// Needs the ribbon's review tab and its ReviewVerifyModelMenu; without either, it returns with
    /// nothing changed.
    /// </summary>
    public void SetVerifyActionsMenu(IWorkArea work, bool force = false)
    {
        ExtRibbon ribbon = Ino.Ribbon;
        if (ribbon == null) return;
        if (ribbon.ReviewTab == null) return;

        if (ribbon.ReviewTab.FindName("ReviewVerifyModelMenu") is not ExtMenu verifyModelMenu) return;

        // Cleared before the lookup, so an exception in the try block leaves the menu empty.
        verifyModelMenu.Items.Clear();

        try
        {
            MMMenuAble reference = GetReferenceElement(work);
            VerifyActionsList newActions = reference != null ? VerifyActions.Get(reference, force) : null;

            if (newActions != null && newActions.Count > 0)
            {
                foreach (Control action in newActions)
                {
                    verifyModelMenu.Items.Add(action);
                }
            }
            else
            {
                // The dummy entry from the review tab is shown when there is no reference element
                // or no action.
                verifyModelMenu.Items.Add(ribbon.ReviewTab.FindName("DynMenu_Verify_DummyEntry"));
            }
        }
        catch
        {
        }
    }
    #endregion

    #region ChangeSetInfo

    /// <summary>
    /// Unlike Create and Refresh, this takes the anonymity flag from the change-set dialog init
    /// data instead of the model root option.
    /// </summary>
    public static void RefreshActiveChangeSetLogFlag()
    {
        Instance.IsActiveChangeSet = Instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionSetIsActive;
        Instance.IsActiveChangeLog = Instance._site.Model.AsExcellenceModel.ModelRoot.ChangeSetOptionLogIsActive;
        var initInfo = ADChangeSetHelper.GetConfigChangeSetDlgInit(Ino.Model);
        Instance.IsChangeSetInfoAnonym = initInfo.IsAnonym;
    }

    /// <summary>
    /// Both change-set flags also require the login not to be read-only for ROMode.ChangeSet; they
    /// differ only in the second argument passed to IsReadOnly.
    /// </summary>
    public static bool ActiveChangeLogFlag
    {
        get { return Instance.IsActiveChangeLog && !Instance._site.Login.IsReadOnly(ROMode.ChangeSet, false);}
    }

    private bool IsActiveChangeLog { get; set; }

    public static bool ActiveChangeSetFlag
    {
        get { return Instance.IsActiveChangeSet && !Instance._site.Login.IsReadOnly(ROMode.ChangeSet, true); }
    }

    private bool IsActiveChangeSet { get; set; }

    private bool IsChangeSetInfoAnonym { get; set; }

    public static bool ChangeSetInfoAnonymFlag
    {
        get { return Instance.IsChangeSetInfoAnonym; }
    }

    #endregion ChangeSetInfo

    /// <summary>
    /// SetMappingActionsMenu sets this to whether any mapping action was found.
    /// </summary>
    public static bool IsGeneralMappingConfigured { get; set; }
}
