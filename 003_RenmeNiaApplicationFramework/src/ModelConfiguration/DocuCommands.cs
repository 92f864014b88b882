/*
 * Caches the model's documentation menu (K_MENU.ILX_DOCU_MENU) in one lazily created instance and
 * answers queries on it. Refresh reloads the cache from the logged-in model. Count, Contain and
 * GetItems only read what the last Refresh stored, so they see an empty list until a Refresh
 * succeeds.
 */
using System;
using System.Collections.Generic;
using RenmeNia.API.icw2dg;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.ContentManager.ModelConfiguration;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ModelConfiguration;

public class DocuCommands
{
    #region Public methods

    public static int Count
    {
        get { return Instance.DocuMenu.Count; }
    }

    /// <summary>
    /// Walks every menu group and each item in it. Entries with a null NameItem are skipped, and
    /// every named entry's OhAble is cast to DGCommand so that its OutputKind can be compared.
    /// </summary>
    public static bool Contain(K_DOCU_TYPE docType)
    {
        foreach (ARG_MMMenuOut arg in Instance.DocuMenu)
        {
            foreach (ARG_MMMenuItemOut argMenuIt in arg.Seq)
            {
                if (argMenuIt.NameItem != null)
                {
                    if (docType == ((DGCommand)argMenuIt.OhAble).OutputKind)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A null docType adds every named entry. Otherwise only entries whose OutputKind equals
    /// docType are added, so the result may be empty.
    /// </summary>
    public static List<DocuItem> GetItems(K_DOCU_TYPE? docType)
    {
        List<DocuItem> result = new List<DocuItem>();
        foreach (ARG_MMMenuOut arg in Instance.DocuMenu)
        {
            foreach (ARG_MMMenuItemOut argMenuIt in arg.Seq)
            {
                if (argMenuIt.NameItem != null)
                {
                    if (docType.HasValue)
                    {
                        K_DOCU_TYPE? kDocType = ((DGCommand)argMenuIt.OhAble).OutputKind;
                        if (!(docType == kDocType))
                        {
                            continue;
                        }
                    }
                    result.Add(new DocuItem(argMenuIt));
                }
            }
        }
        return result;
    }

    public static void Refresh()
    {
        // Without a model login the previous cache stays as it was.
        if (!Ino.HasModelLogin)
        {
            return;
        }
        try
        {
            Instance.DocuMenu = Ino.Model.AsExcellenceModel.ModelRoot.GetMenu(K_MENU.ILX_DOCU_MENU);
        }
        catch (Exception e)
        {
            // On failure the cache becomes empty, so Count is 0 and GetItems returns nothing until
            // the next successful Refresh.
            Instance.DocuMenu = new List<ARG_MMMenuOut>();
            Logger.ExceptionOut(e);
        }
    }

    #endregion Public methods

    #region Instance

    private List<ARG_MMMenuOut> DocuMenu = new List<ARG_MMMenuOut>();
    private static DocuCommands _Instance;

    private static DocuCommands Instance
    {
        get
        {
            _Instance ??= new DocuCommands();
            return _Instance;
        }
    }

    #endregion Instance
}
