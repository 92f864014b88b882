using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace RenmeNia.Util
{
    public static class ElementNavigator
    {
        private static T sTryFindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            if (!(child is Visual || child is Visual3D))
            {
                return null;
            }

            // get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            // we’ve reached the end of the tree
            if (parentObject == null) return null;

            // check if the parent matches the type we’re looking for
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            else
            {
                // use recursion to proceed with next level
                return TryFindVisualParent<T>(parentObject);
            }
        }

        public static T sTryFindVisualInheritedParent<T>(object child, bool checkChild)
        {
            if (!(child is Visual || child is Visual3D))
            {
                return default(T);
            }

            if (checkChild && typeof(T).IsAssignableFrom(child.GetType()))
            {
                return (T)child;
            }

            // get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child as DependencyObject);

            return TryFindVisualInheritedParent<T>(parentObject, true);

        }

        private static object sTryFindVisualInheritedParent(List<System.Type> types, object child, bool checkChild)
        {
            if (!(child is DependencyObject))
            {
                return null;
            }

            if (checkChild)
            {
                foreach (var type in types)
                {
                    if (type.IsAssignableFrom(child.GetType()))
                    {
                        return child;
                    }
                }
            }

            // get parent item
            DependencyObject parentObject = (child is Visual || child is Visual3D)
                ? VisualTreeHelper.GetParent(child as DependencyObject)
                : LogicalTreeHelper.GetParent(child as DependencyObject);
            return TryFindVisualInheritedParent(types, parentObject, true);
        }

        private static object sTryFindVisualParent(HashSet<System.Type> equalTypes, HashSet<System.Type> isTypes, object child, bool checkChild)
        {
            if (!(child is DependencyObject))
            {
                return null;
            }
            DependencyObject parentObject;

            if (checkChild)
            {
                System.Type type = child.GetType();
                if (equalTypes != null)
                {
                    if (equalTypes.Contains(type))
                    {
                        return child;
                    }
                }
                if (isTypes != null)
                {
                    foreach (var isType in isTypes)
                    {
                        if (isType.IsAssignableFrom(type))
                        {
                            return child;
                        }
                    }
                }
            }

            if (child is Visual || child is Visual3D)
            {
                parentObject = VisualTreeHelper.GetParent(child as DependencyObject);
            }
            else
            {
                parentObject = LogicalTreeHelper.GetParent(child as DependencyObject);
            }

            return TryFindVisualParent(equalTypes, isTypes, parentObject, true);
        }

        private static T sTryFindVisualToParent<T>(DependencyObject child) where T : DependencyObject
        {
            T result = child as T;
            if (result == null)
            {
                result = TryFindVisualParent<T>(child);
            }
            return result;
        }

        private static T sTryFindLogicalParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = LogicalTreeHelper.GetParent(child);

            // we’ve reached the end of the tree
            if (parentObject == null) return null;

            // check if the parent matches the type we’re looking for
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            else
            {
                // use recursion to proceed with next level
                return TryFindLogicalParent<T>(parentObject);
            }
        }

        private static T sTryFindLogicalChild<T>(DependencyObject parent) where T : DependencyObject
        {
            var children = LogicalTreeHelper.GetChildren(parent);
            foreach (var child in children)
            {
                if (child is DependencyObject)
                {
                    DependencyObject depChild = child as DependencyObject;
                    if (depChild is T)
                    {
                        return depChild as T;
                    }
                    T subChild = TryFindLogicalChild<T>(depChild);
                    if (subChild != null)
                    {
                        return subChild;
                    }
                }
            }

            return null;
        }

        public static T TryFindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if (child is T)
                {
                    return child as T;
                }
                T subChild = TryFindVisualChild<T>(child);
                if (subChild != null)
                {
                    return subChild;
                }
            }
            return null;
        }

        public static T TryFindVisualChildByName<T>(DependencyObject parent, string name, ElementNavigatorMode mode = ElementNavigatorMode.FullDown) where T : FrameworkElement
        {
            foreach (var child in TryFindVisualChildren<T>(parent, mode))
            {
                if (child.Name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public static List<T> TryFindVisualChildren<T>(this DependencyObject parent, ElementNavigatorMode mode) where T : DependencyObject
        {
            List<T> ret = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                switch (mode)
                {
                    case ElementNavigatorMode.DirectChild:
                        if (child is T)
                        {
                            ret.Add(child as T);
                        }
                        break;

                    case ElementNavigatorMode.NextLevel:
                        if (child is T)
                        {
                            ret.Add(child as T);
                        }
                        else
                        {
                            ret.AddRange(TryFindVisualChildren<T>(child, mode));
                        }
                        break;

                    case ElementNavigatorMode.FullDown:
                    case ElementNavigatorMode.LoadedTemplates:
                    case ElementNavigatorMode.ClosedPopups:

                        if (child is T)
                        {
                            ret.Add(child as T);
                        }
                        ret.AddRange(TryFindVisualChildren<T>(child, mode));
                        // the content of a closed popup is not in the visual tree
                        if (mode == ElementNavigatorMode.ClosedPopups && child is System.Windows.Controls.Primitives.Popup popup && popup.Child != null)
                        {
                            if (popup.Child is T)
                                ret.Add(popup.Child as T);
                            ret.AddRange(TryFindVisualChildren<T>(popup.Child, mode));
                        }
                        break;

                    default:
                        break;
                }
            }
            return ret;
        }

        private static T sTryFindLogicalChild<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            var children = LogicalTreeHelper.GetChildren(parent);
            foreach (var child in children)
            {
                if (child is DependencyObject)
                {
                    DependencyObject depChild = child as DependencyObject;
                    if (depChild is T && ((T)depChild).Name == name)
                    {
                        return depChild as T;
                    }
                    T subChild = TryFindLogicalChild<T>(depChild, name);
                    if (subChild != null)
                    {
                        return subChild;
                    }
                }
            }

            return null;
        }

        private static List<T> sTryFindLogicalChildren<T>(DependencyObject parent, ElementNavigatorMode mode) where T : DependencyObject
        {
            List<T> ret = new List<T>();

            var children = LogicalTreeHelper.GetChildren(parent);
            foreach (var child in children)
            {
                if (child is DependencyObject)
                {
                    DependencyObject depChild = child as DependencyObject;
                    switch (mode)
                    {
                        case ElementNavigatorMode.DirectChild:
                            if (depChild is T)
                            {
                                ret.Add(depChild as T);
                            }
                            break;

                        case ElementNavigatorMode.NextLevel:
                            if (depChild is T)
                            {
                                ret.Add(depChild as T);
                            }
                            else
                            {
                                ret.AddRange(TryFindLogicalChildren<T>(depChild, mode));
                            }
                            break;

                        case ElementNavigatorMode.FullDown:

                            if (depChild is T)
                            {
                                ret.Add(depChild as T);
                            }
                            ret.AddRange(TryFindLogicalChildren<T>(depChild, mode));
                            break;

                        default:
                            break;
                    }
                }
            }

            return ret;
        }

        private static bool sIsLogicalAncestor(DependencyObject subObj, DependencyObject superObj)
        {
            var parentObject = LogicalTreeHelper.GetParent(subObj);

            while (parentObject != null)
            {
                if (parentObject.Equals(superObj))
                {
                    return true;
                }
                else
                {
                    parentObject = LogicalTreeHelper.GetParent(parentObject);
                }
            }

            return false;
        }

        private static bool sIsVisualAncestor(DependencyObject subObj, DependencyObject superObj)
        {
            if (!(subObj is Visual || subObj is Visual3D))
            {
                return false;
            }

            var parentObject = VisualTreeHelper.GetParent(subObj);

            while (parentObject != null)
            {
                if (parentObject.Equals(superObj))
                {
                    return true;
                }
                else
                {
                    parentObject = VisualTreeHelper.GetParent(parentObject);
                }
            }

            return false;
        }

        private static List<T> sTryFindLogicalParents<T>(DependencyObject obj) where T : DependencyObject
        {
            List<T> result = new List<T>();

            var parent = LogicalTreeHelper.GetParent(obj);
            while (parent != null)
            {
                if (parent is T)
                {
                    result.Add(parent as T);
                }
                parent = LogicalTreeHelper.GetParent(parent);
            }

            return result;
        }

        private static T sTryFindLogicalCommonParent<T>(DependencyObject firstChild, DependencyObject secondChild) where T : DependencyObject
        {

            T result = null;

            if (firstChild == secondChild)
            {
                return TryFindLogicalParent<T>(firstChild);
            }

            var firstParents = TryFindLogicalParents<T>(firstChild);
            var secondParents = TryFindLogicalParents<T>(secondChild);

            bool ret = false;
            for (int i = 0; !ret && i < firstParents.Count; i++)
            {
                for (int j = 0; j < secondParents.Count; j++)
                {
                    if (firstParents[i] == secondParents[j])
                    {
                        result = firstParents[i];
                        ret = true;
                    }
                }
            }
            return result;

        }

        public static DependencyObject FindVisualParent(object child, System.Func<DependencyObject, bool> condition)
        {
            if (!(child is Visual || child is Visual3D))
            {
                return null;
            }

            var parent = VisualTreeHelper.GetParent(child as DependencyObject);

            while (parent != null)
            {
                if (condition(parent))
                {
                    return parent;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }

        public static DependencyObject FindVisualToParent(object child, System.Func<DependencyObject, bool> condition)
        {
            if (!(child is Visual || child is Visual3D))
            {
                return null;
            }
            DependencyObject parent = (DependencyObject)child;
            if (condition(parent))
            {
                return parent;
            }

            return FindVisualParent(child, condition);
        }

        public static T TryFindVisualChild<T>(object parent, System.Func<T, bool> condition, bool checkParent = true)
        {
            var parentDepObj = parent as DependencyObject;
            if (parentDepObj != null)
            {
                if (checkParent && parentDepObj is T && condition((T)(object)parentDepObj))
                {
                    return (T)(object)parentDepObj;
                }
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parentDepObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(parentDepObj, i);

                    if (child is T && condition((T)(object)child))
                    {
                        return (T)(object)child;
                    }
                    T subChild = TryFindVisualChild<T>(child, condition, false);
                    if (subChild != null)
                    {
                        return subChild;
                    }
                }
            }
            return default(T);
        }

        public static T TryFindItemsControlChild<T>(ItemsControl itemsControl, System.Func<T, bool> condidtion = null, bool checkIsTabStrop = true, bool checkFocusable = true, bool checkIsVisible = true)
        {
            foreach (var item in itemsControl.Items)
            {
                if (itemsControl.ItemContainerGenerator.ContainerFromItem(item) is UIElement element)
                {
                    var ret = TryFindFocusableChild<T>(element, condidtion, checkIsTabStrop, checkFocusable, checkIsVisible);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
            }
            return default(T);
        }

        public static T TryFindFocusableChild<T>(object parent, System.Func<T, bool> condidtion = null, bool checkIsTabStrop = true, bool checkFocusable = true, bool checkIsVisible = true)
        {

            return TryFindVisualChild<T>(parent, fe =>
            {
                return (!checkFocusable || (fe as FrameworkElement is FrameworkElement && (fe as FrameworkElement).Focusable)) &&
                                            (!checkIsTabStrop || ((fe as Control is Control) && (fe as Control).IsTabStop)) &&
                                            (!checkIsVisible || ((fe as FrameworkElement is FrameworkElement) && (fe as FrameworkElement).IsVisible)) &&
                                            (condidtion == null || condidtion(fe));
            }
            );
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindVisualInheritedParent<T>(object child, bool withChild)
        {
            return sTryFindVisualInheritedParent<T>(child, withChild);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static object TryFindVisualInheritedParent(System.Collections.Generic.List<System.Type> types, object child, bool checkChild)
        {
            return sTryFindVisualInheritedParent(types, child, checkChild);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindVisualParent<T>(this System.Windows.DependencyObject child) where T : System.Windows.DependencyObject
        {
            return sTryFindVisualParent<T>(child);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindVisualToParent<T>(System.Windows.DependencyObject child) where T : System.Windows.DependencyObject
        {
            return sTryFindVisualToParent<T>(child);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindLogicalParent<T>(System.Windows.DependencyObject child) where T : System.Windows.DependencyObject
        {
            return sTryFindLogicalParent<T>(child);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindLogicalChild<T>(System.Windows.DependencyObject parent) where T : System.Windows.DependencyObject
        {
            return sTryFindLogicalChild<T>(parent);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindLogicalChild<T>(System.Windows.DependencyObject parent, string name) where T : System.Windows.FrameworkElement
        {
            return sTryFindLogicalChild<T>(parent, name);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static System.Collections.Generic.List<T> TryFindLogicalChildren<T>(System.Windows.DependencyObject parent, RenmeNia.Util.ElementNavigatorMode mode) where T : System.Windows.DependencyObject
        {
            return sTryFindLogicalChildren<T>(parent, mode);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static bool IsVisualAncestor(System.Windows.DependencyObject subObj, System.Windows.DependencyObject superObj)
        {
            return sIsVisualAncestor(subObj, superObj);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static bool IsLogicalAncestor(System.Windows.DependencyObject subObj, System.Windows.DependencyObject superObj)
        {
            return sIsLogicalAncestor(subObj, superObj);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static System.Collections.Generic.List<T> TryFindLogicalParents<T>(System.Windows.DependencyObject parent) where T : System.Windows.DependencyObject
        {
            return sTryFindLogicalParents<T>(parent);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static T TryFindLogicalCommonParent<T>(System.Windows.DependencyObject firstChild, System.Windows.DependencyObject secondChild) where T : System.Windows.DependencyObject
        {
            return sTryFindLogicalCommonParent<T>(firstChild, secondChild);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        public static object TryFindVisualParent(System.Collections.Generic.HashSet<System.Type> equalTypes, System.Collections.Generic.HashSet<System.Type> isTypes, object child, bool checkChild)
        {
            return sTryFindVisualParent(equalTypes, isTypes, child, checkChild);
        }
    }
}
