namespace RenmeNia.ApplicationFramework.Util
{
    using ActiproSoftware.Windows.Controls.Ribbon;
    using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using RenmeNia.API;
    using RenmeNia.API.client;
    using RenmeNia.API.icw2elem;
    using RenmeNia.API.icw2meta;
    using RenmeNia.API.icw2model;
    using RenmeNia.Util;
    using RenmeNia.Windows.Controls.Ribbon;
    using RenmeNia.IconLibrary;

    public static class ServerArgTreeHelper
    {
        /// <summary>
        /// Recursively get all tree-leaf-items
        /// </summary>
        /// <param name= "tree">Input-Tree</param>
        [GeneratedCode("Innovator", "10.1"), DebuggerNonUserCode]
        public static List<ARG_ADClientAbleItemOut> GetLeafs(ARG_ADClientAbleTreeOut tree)
        {
            return sGetLeafs(tree);
        }

        [GeneratedCode("Innovator", "10.1"), DebuggerNonUserCode]
        public static List<ControlBase> MakeMenuTree(ARG_ADClientAbleTreeOut treeIn, K_VATTR vAttr, string label, FrameworkElement bindingElement, ExecutedRoutedEventHandler doExehandler, CanExecuteRoutedEventHandler canExeHandler)
        {
            return sMakeMenuTree(treeIn, vAttr, label, bindingElement, doExehandler, canExeHandler);
        }

        [GeneratedCode("Innovator", "10.1"), DebuggerNonUserCode]
        public static List<ControlBase> MakeMenuList(ARG_ADClientAbleTreeOut treeIn, K_VATTR vAttr, string label, FrameworkElement bindingElement, ExecutedRoutedEventHandler doExehandler, CanExecuteRoutedEventHandler canExeHandler)
        {
            return sMakeMenuList(treeIn, vAttr, label, bindingElement, doExehandler, canExeHandler);
        }

        private static List<ARG_ADClientAbleItemOut> sGetLeafs(ARG_ADClientAbleTreeOut treeIn)
        {
            var treeIn2 = treeIn.Tree;

            return (treeIn2 != null) ? Traverse(treeIn2) : new List<ARG_ADClientAbleItemOut>();
        }

        private static List<ARG_ADClientAbleItemOut> Traverse(IClientTreeNode<ARG_ADClientAbleItemOut> tree)
        {
            var leafs = new List<ARG_ADClientAbleItemOut>();

            foreach (var son in tree.Sons)
            {
                if (son.Sons.Count == 0)
                {
                    leafs.Add(son.Value);
                }
                else
                {
                    var sonsLeaves = Traverse(son);
                    leafs.AddRange(sonsLeaves);
                }
            }

            return leafs;
        }

        internal static List<ControlBase> sMakeMenuTree(ARG_ADClientAbleTreeOut treeIn, K_VATTR vAttr, string label, FrameworkElement bindingElement, ExecutedRoutedEventHandler doExehandler, CanExecuteRoutedEventHandler canExeHandler)
        {
            var nResult = new List<ControlBase>();
            var treeIn2 = treeIn.Tree;

            if ((treeIn2 == null) || (treeIn2.Sons.Count == 0))
            {
                return nResult;
            }

            var menuButton = new ExtMenuButton();
            menuButton.AutoDisableWhenPopupContentIsDisabled = false;
            menuButton.Label = label;
            nResult.Add(menuButton);

            var popup = new ExtMenu();
            menuButton.PopupContent = popup;

            Traverse(treeIn2, vAttr, popup, bindingElement, doExehandler, canExeHandler);

            return nResult;
        }

        private static void Traverse(IClientTreeNode<ARG_ADClientAbleItemOut> tree, K_VATTR vAttr, ExtMenu popup, FrameworkElement bindingElement, ExecutedRoutedEventHandler doExehandler, CanExecuteRoutedEventHandler canExeHandler)
        {
            foreach (var son in tree.Sons)
            {
                var item = son.Value;

                if (son.Sons.Count == 0)
                {
                    var xCmd = new RenmeNia.Util.Command.DynKVAttrExtCommand();
                    xCmd.VAttr = vAttr;
                    xCmd.ModelElement = item.OhItem as MEModelElement;
                    xCmd.LabelTitle = item.StrName;
                    xCmd.SmallImageSource = IconLibrary.IconLoader.Instance.GetSmallIcon(item.StrBitmap);

                    var rbn = new RibbonButton(xCmd);
                    
                    var cmdBind = new CommandBinding(xCmd, doExehandler, canExeHandler);
                    bindingElement.CommandBindings.Add(cmdBind);

                    popup.Items.Add(rbn);

                    var elemList = xCmd.ModelElementList;

                    for (var iter = son; iter.Parent != null; iter = iter.GetParentNode())
                    {
                        elemList.Insert(0, iter.Value.OhItem as MEModelElement);
                    }
                }
                else
                {
                    var menuButton = new ExtMenuButton();
                    menuButton.AutoDisableWhenPopupContentIsDisabled = false;
                    menuButton.Label = item.StrName;
                    menuButton.ImageSourceSmall = IconLibrary.IconLoader.Instance.GetSmallIcon(item.StrBitmap);
                    popup.Items.Add(menuButton);

                    var newPopup = new ExtMenu();
                    menuButton.PopupContent = newPopup;
                    Traverse(son, vAttr, newPopup, bindingElement, doExehandler, canExeHandler);
                }
            }
        }

        internal static List<ControlBase> sMakeMenuList(ARG_ADClientAbleTreeOut treeIn, K_VATTR vAttr, string label, FrameworkElement bindingElement, ExecutedRoutedEventHandler doExehandler, CanExecuteRoutedEventHandler canExeHandler)
        {
            var nResult = new List<ControlBase>();
            var treeIn2 = treeIn.Tree;

            if ((treeIn2 == null) || (treeIn2.Sons.Count == 0))
            {
                return nResult;
            }

            var menuButton = new ExtMenuButton();
            menuButton.AutoDisableWhenPopupContentIsDisabled = false;
            menuButton.Label = label;
            nResult.Add(menuButton);

            var popup = new ExtMenu();
            menuButton.PopupContent = popup;

            var path = new List<ARG_ADClientAbleItemOut>();
            Traverse(treeIn2, vAttr, popup, path, bindingElement, doExehandler, canExeHandler);

            return nResult;
        }

        private static void Traverse(IClientTreeNode<ARG_ADClientAbleItemOut> tree, K_VATTR vAttr, ExtMenu popup, List<ARG_ADClientAbleItemOut> path, FrameworkElement bindingElement, ExecutedRoutedEventHandler doExehandler, CanExecuteRoutedEventHandler canExeHandler)
        {
            foreach (var son in tree.Sons)
            {
                var item = son.Value;

                if (son.Sons.Count == 0)
                {
                    var xCmd = new RenmeNia.Util.Command.DynKVAttrExtCommand();
                    xCmd.VAttr = vAttr;
                    xCmd.ModelElement = item.OhItem as MEModelElement;

                    var sb = new StringBuilder();

                    for (var iter = path.Count - 1; iter >= 0; iter--)
                    {
                        sb.Append(path[iter].StrName);
                        sb.Append(".");
                    }

                    sb.Append(item.StrName);
                    xCmd.LabelTitle = sb.ToString();
                    xCmd.SmallImageSource = IconLoader.Instance.GetSmallIcon(item.StrBitmap);
                    var rbn = new RibbonButton(xCmd);

                    var cmdBind = new CommandBinding(xCmd, doExehandler, canExeHandler);
                    bindingElement.CommandBindings.Add(cmdBind);

                    popup.Items.Add(rbn);

                    var elemList = xCmd.ModelElementList;

                    for (var iter = son; iter.Parent != null; iter = iter.GetParentNode())
                    {
                        elemList.Insert(0, iter.Value.OhItem as MEModelElement);
                    }
                }
                else
                {
                    path.Add(item);
                    Traverse(son, vAttr, popup, path, bindingElement, doExehandler, canExeHandler);
                    path.Remove(item);
                }
            }
        }
    }
}
