/*
 * Wraps one dynamically generated create-menu entry as an ExtCommand, copying its metadata from an
 * ARG_MMMenuItemOut argument. It also counts, per IDStereo, how often commands enter the Execute
 * state, in a static dictionary shared by all instances. Every assignment of Execute to State
 * raises that count and sets a shared changed flag, whether it comes from Execute or from a
 * successful CanExecute. MostUsedIDStereoList turns the counts into stereo IDs ordered from most
 * to least used, but only when the registry debug switch is on. MostUsedIDStereoListChanged
 * reports and clears the flag, and within this class dictionary entries are only added or
 * incremented, never removed.
 */
using System.Windows;

namespace RenmeNia.Util.Command
{
   using contRep = System.Collections.Generic.Dictionary<long, int>;
   
   public class DynCreateExtCommand : Public.ExtCommand
   {
      /// <summary> not public, because use of 'MostUsedIDStereoList' is destructive </summary>
      private static readonly contRep _cmdExecutionDict = new contRep();

      /// <summary> avoid UI updates if nothing changed </summary>
      private static bool _cmdExecutionDictChanged;

      private DynCreateExtCommandState _State;

      /// <summary> temp; hide options from gui </summary>
      private static bool _UseSortedGallery
      {
         get { return Core.Registry.RegMan.Debug; }
      }

      /// <summary> temp; hide options from gui </summary>
      private static bool _ModifyOpenGallery
      {
         // Requires the sorted gallery as well, so a DebugLevel above 1 alone has no effect.
         get { return _UseSortedGallery && Core.Registry.RegMan.DebugLevel > 1; }
      }

      public static System.Collections.Generic.List<long> MostUsedIDStereoList
      {
         get
         {
            System.Collections.Generic.List<long> id_list = new System.Collections.Generic.List<long>();
            // With the debug switch off the list stays empty, whatever counts exist.
            if (_UseSortedGallery)
            {
               // create in sorted order and bring the most used entries to the front of the list
               System.Collections.Generic.SortedDictionary<string, long> ren_dict = new System.Collections.Generic.SortedDictionary<string, long>();
               int cntr = 0;
               foreach (System.Collections.Generic.KeyValuePair<long, int> kvp in _cmdExecutionDict)
               {
                  // Zero-padding the count to ten digits makes string order match numeric order,
                  // and the running counter keeps keys unique when counts are equal; for example,
                  // A=3, B=1, C=3 give the keys "0000000003 - 0", "0000000001 - 1" and "0000000003
                  // - 2".
                  string ren_key = string.Format("{0:D10} - {1}", kvp.Value, cntr++);
                  ren_dict[ren_key] = kvp.Key;
               }
               foreach (long val in ren_dict.Values)
               {
                  // Inserting at the front reverses the ascending order, so the example yields C,
                  // A, B: highest count first, and among equal counts the later key first.
                  id_list.Insert(0, val);
               }
            }
            return id_list;
         }
      }

      public static bool MostUsedIDStereoListChanged
      {
         get
         {
            // The flag is cleared on every read, even when the debug settings make the result
            // false, so a change read while disabled is not reported later.
            bool ret = _cmdExecutionDictChanged;
            _cmdExecutionDictChanged = false;
            return _ModifyOpenGallery && ret;
         }
      }

      public DynCreateExtCommandState State
      {
         get { return _State; }
         set
         {
            // Only Execute counts as a use; No, Finding and Dragging just store the state, and the
            // first use of an IDStereo starts its count at 1.
            if (value == DynCreateExtCommandState.Execute)
            {
               if (_cmdExecutionDict.ContainsKey(IDStereo))
               {
                  _cmdExecutionDict[IDStereo]++;
               }
               else
               {
                  _cmdExecutionDict[IDStereo] = 1;
               }
               _cmdExecutionDictChanged = true;
            }
            _State = value;
         }
      }

      public enum Origin
      {
         Ribbon,
         ContextMenuSubElement,
         ContextMenuImpactAnalysis,
         ContextMenuDynamicViewpoint,
      }

      public API.icw2meta.MMMenuItem Item { get; set; }

      public API.icw2meta.MMCreateTemplate Template { get; set; }

      public string ItemName { get; set; }

      public string IconName { get; set; }

      public System.Type VOclPres { get; set; }

      public System.Type VOclModel { get; set; }

      public DynCreateAdjustment CreateAdjustment { get; set; }

      public long IDStereo { get; set; }

      public long IDStereoSrc { get; set; }

      public long IDStereoTrg { get; set; }

      public bool HasRequirement { get; set; }

      public bool HasSelMany { get; set; }

      public object UserData { get; set; }

      public bool IsApiCmd { get; set; }

      public System.Collections.Generic.List<System.Type> SeqAddContext { get; }

      public API.icw2meta.ARG_MMMenuItemOut ArgItem { get; }

      public bool IsFrameCreateCmd { get; protected set; }

      public Point? CreatePosition { get; set; }

      public Point? CreateEndPosition { get; set; }

      public Origin MenuOrigin { get; set; }

      /// <summary> unexported; use one of the other constructors unless you need a dummy command </summary>
      protected DynCreateExtCommand()
      { }

      public DynCreateExtCommand(API.icw2meta.ARG_MMMenuItemOut argItem)
      {
         ArgItem = argItem;
         LabelTitle = argItem.NameItem;
         IconName = argItem.NameBmp;
         Item = argItem.OhItem;
         // Template becomes null when OhAble is not an MMCreateTemplate.
         Template = argItem.OhAble as API.icw2meta.MMCreateTemplate;
         VOclModel = argItem.KVOclModel;
         VOclPres = argItem.KVOclPres;
         IDStereo = argItem.IdStereo;
         IDStereoSrc = argItem.IdStereoSrc;
         IDStereoTrg = argItem.IdStereoTrg;
         HasRequirement = argItem.HasRequirement;
         HasSelMany = argItem.HasSelMany;
         SeqAddContext = argItem.SeqAddContext;

         // Without a menu item the tooltip is left unset; otherwise StrComment is used, or a
         // formatted default text when it is null.
         if (Item != null)
         {
            ToolTipText = argItem.StrComment ?? string.Format(Nls.NlsName.DummyTemplateDescription, argItem.NameItem);
         }
         // Every command built from an argument starts as a ribbon entry; MenuOrigin has a public
         // setter for the context-menu origins.
         MenuOrigin = Origin.Ribbon;
      }

      public DynCreateExtCommand(API.icw2meta.ARG_MMMenuItemOut argItem, DynCreateExtCommandUserDataProvider userDataProvider) : this(argItem)
      {
         if (userDataProvider != null)
         {
            // Runs after the chained constructor, so the provider sees all copied properties; with
            // no provider, UserData stays null.
            UserData = userDataProvider(this);
         }
      }

      public void Execute(IInputElement inputElement)
      {
         // State is set before the base call, so the use is counted even if the execution itself
         // fails.
         State = DynCreateExtCommandState.Execute;
         base.Execute(null, inputElement);
      }

      public bool CanExecute(IInputElement inputElement)
      {
         // Handlers see Finding during the base check; a true result switches to Execute, which
         // counts as a use through the State setter, while false sets No.
         State = DynCreateExtCommandState.Finding;
         bool ret = base.CanExecute(null, inputElement);
         State = ret ? DynCreateExtCommandState.Execute : DynCreateExtCommandState.No;
         return ret;
      }
   }
}
