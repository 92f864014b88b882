using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.IconLibrary;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ModelConfiguration.VerifyActions
{
    internal class VerifyAction
    {
        /// <summary>
        ///     Gets or sets the Site of this instance.
        /// </summary>
        protected internal virtual ModelDockSite Site { get; set; }

        /// <summary>
        ///     Gets or sets the Context of this instance.
        /// </summary>
        protected internal virtual SrvContext Context { get; set; }

        /// <summary>
        ///     Gets or sets the Data of this instance.
        /// </summary>
        protected internal virtual ARG_MMEvalVerify Data { get; set; }

        internal VerifyAction(ModelDockSite site, ARG_MMEvalVerify data, SrvContext context)
        {
            Data = data;
            Site = site;
            Context = context;
        }
    }

    /// <summary>
    /// Dictionary that holds list of Verify Actions for specified element
    /// </summary>
    public class VerifyActionsDictionary : Dictionary<System.Type, VerifyActionsList>
    {
        private readonly K_MENU _type;
        private readonly RenmeNia.ApplicationFramework.Public.ModelDockSite _site;

        /// <summary>
        ///     Gets the VerifyActionsList instance with menu items (Ribbon controls)
        /// </summary>
        /// <param name="element" type="RenmeNia.API.icw2meta.MMMenuAble"> <para>
        /// Element for which Verify Actions would be invoked. 
        /// </para> </param>
        /// <param name="force" type="System.Boolean"> <para>
        /// Determines if Verify Actions of that element type should be recreated again. By default it is false.
        /// </para> </param>
        /// <returns>
        ///     VerifyActionsList, representing evaluated actions
        /// </returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal virtual VerifyActionsList Get ( MMMenuAble element, bool force = false )
        {
            return this.oGet(element, force: force);
        }

        internal VerifyActionsDictionary( ModelDockSite site, K_MENU type)
        {
            _type = type;
            _site = site;
        }

        /// <summary>
        /// Returns null when element is null. The cache is keyed by the element's runtime type, so
        /// every element of one type shares the same controls.
        /// </summary>
        private VerifyActionsList oGet(MMMenuAble element, bool force = false)
        {
            if (element == null)
                return null;
            // With force set, the cache for every element type is emptied, not only the one for
            // this element's type.
            if (force)
                Clear();
            VerifyActionsList result;
            TryGetValue(element.GetType(), out result);
            if (result != null)
                return result;
            result = new VerifyActionsList(_site, _type, element);
            // A list whose construction failed is not cached. The key check only matters if the
            // list constructor adds an entry for the same type during construction.
            if (!result.Incomplete && !ContainsKey(element.GetType()))
                Add(element.GetType(), result);
            return result;
        }
    }
    /// <summary>
    /// List of Verify Actions for specified element
    /// </summary>
    public class VerifyActionsList : List<System.Windows.Controls.Control>
    {
        readonly ModelDockSite _site;
        internal bool Incomplete { get; private set; }
        internal VerifyActionsList( ModelDockSite site, K_MENU type, MMMenuAble element)
        {
            _site = site;
            // Any exception while reading the menu or building controls is swallowed. The list
            // then keeps the controls added before the failure and is not cached, so later calls
            // build it again.
            try
            {
                List<ARG_MMMenuOut> menu = element.GetMenu(type);
                foreach (ARG_MMMenuOut item in menu)
                {
                    foreach (ARG_MMMenuItemOut item2 in item.Seq)
                    {
                        // A menu item without an OhItem becomes a separator, so separators keep
                        // their position in the item sequence.
                        if (item2.OhItem == null)
                        {
                            System.Windows.Controls.Separator item3 = new System.Windows.Controls.Separator();
                            this.Add(item3);
                        }
                        else
                        {
                            DynExecuteVerifyCommand dynExecuteCommand = new DynExecuteVerifyCommand();
                            dynExecuteCommand.Item = item2.OhItem;
                            var button = new Button(dynExecuteCommand);
                            // These buttons are built per element type and may be cleared and
                            // rebuilt, so they are kept out of the quick access toolbar.
                            button.SetValue(CloneService.CanCloneToQuickAccessToolBarProperty, false);
                            dynExecuteCommand.CmdName = item2.NameItem;
                            dynExecuteCommand.LabelTitle = item2.NameItem;
                            button.Label = item2.NameItem;
                            if (item2.NameBmp != null)
                            {
                                button.ImageSourceSmall = RenmeNia.IconLibrary.IconLoader.Instance.GetSmallIcon(item2.NameBmp);
                                button.ImageSourceLarge = RenmeNia.IconLibrary.IconLoader.Instance.GetLargeIcon(item2.NameBmp);
                            }
                            if (!string.IsNullOrEmpty(item2.StrComment))
                            {
                                button.ScreenTipHeader = item2.NameItem;
                                // The screen tip reuses the small icon, so it only has an image
                                // when NameBmp was set.
                                button.ScreenTipImageSource = button.ImageSourceSmall;
                                button.MenuItemDescription = item2.StrComment;
                                button.ScreenTipDescription = item2.StrComment;
                            }
                            // Each button gets its own command instance, and a binding for it is
                            // added to the shared ribbon. Rebuilding with force adds new bindings
                            // without removing the earlier ones.
                            System.Windows.Input.CommandBinding item4 = new System.Windows.Input.CommandBinding(dynExecuteCommand, ExeCmd, CanExe);
                            Ino.Ribbon.CommandBindings.Add(item4);
                            this.Add(button);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                Incomplete = true;
            }
        }

        internal void CanExe( object sender, System.Windows.Input.CanExecuteRoutedEventArgs e )
        {
            // Only verify commands are enabled here, and only while the site has a selection. The
            // Ino.Site selection is read here, while execution goes to the _site passed to the
            // constructor.
            if (e.Command is DynExecuteVerifyCommand)
            {
                e.CanExecute = Ino.Site.Selection.Any();
            }
            // Routing stops here for every command this handler sees, including ones it leaves
            // undecided.
            e.ContinueRouting = false;
        }

        internal void ExeCmd( object sender, System.Windows.Input.ExecutedRoutedEventArgs e )
        {
            // With no active work area, the command does nothing and nothing is traced.
            IWorkArea activeWorkArea = _site.ActiveWorkArea;
            if (activeWorkArea != null)
            {
                try
                {

                    // The start time is set just before execution so the traced message covers
                    // only ExecuteCmd. It is skipped when execution throws.
                    InternalTracer.Framework.SetStartTime();
                    activeWorkArea.ExecuteCmd(sender, e);
                    // The command is passed through an "as" cast, so a command that is not an
                    // ExtCommand reaches the tracer and the error handler as null.
                    FrameworkManager.TraceCommandExecutedMessage(e.Command as RenmeNia.Util.Public.ExtCommand, activeWorkArea.GetType());
                }
                catch (System.Exception ex)
                {
                    FrameworkManager.HandleCommandDispatcherException(ex, activeWorkArea.GetType(), "IWorkArea.ExecuteCmd", e.Command as RenmeNia.Util.Public.ExtCommand);
                }
            }
        }

    }
}
