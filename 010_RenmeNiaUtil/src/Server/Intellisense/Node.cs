/*
 * Represents one candidate in a name completion list and converts between two textual forms of it:
 * the display text "Name(Namespace){Type}" and the canonical name "Namespace::Name{Type}". The
 * NeedsNamespace and NeedsType flags decide which qualifiers both forms include, and AdjustFlags
 * sets them when two nodes share a name. Matches, StartsWith and EqualTo parse typed text first as
 * display text and then as a canonical name, so either form is accepted. Sorting uses the ordinal
 * order of the display text.
 */
using System;
using System.Text;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Util.Server.Intellisense
{

    public class Node : IComparable
    {
        public string Name { get; set; }
        public string DisplayIcon { get; set; }
        public string Type { get; set; }
        public string Namespace { get; set; }
        public bool NeedsNamespace { get; set; }
        public object Oh { get; set; }
        public bool NeedsType { get; set; }

        public ARG_TypeElement TypeElement { get; set; }
        /// <summary>
        /// Both forms are recomputed on each read, so changing a flag changes the text and the sort
        /// position.
        /// </summary>
        public string DisplayText => GetDisplayText(Name, NeedsNamespace ? Namespace : null,
            NeedsType ? Type : null);

        public string CanonicalName => GetCanonicalName(Name, NeedsNamespace ? Namespace : null,
            NeedsType ? Type : null);

        public Node(string name, object oh)
        {
            Name = name;
            Oh = oh;
        }

        public Node(ARG_TemplateParameterClass templateParameterClass)
        {
            Name = templateParameterClass.StrName;
            DisplayIcon = templateParameterClass.ValStereo.StrBitmap;
            Oh = templateParameterClass.OhClass;
        }

        public Node(ARG_TypeElement typeElement, bool needsNamespace, bool needsType)
        {
            var name = typeElement.StrName;
            // A type element without a namespace object leaves Namespace null.
            var nameSpace = typeElement.ValNamespace?.StrNamespace;
            
            // attempt to hide undesirable namespace qualification for Templates
            if(needsNamespace && nameSpace != null && name.IndexOf('<')>0)
            {
                // Example: name "List<T>" with namespace "A::B::C" keeps "A::B"; a namespace
                // without "::", or one beginning with it, is kept whole.
                var lastSepPos = nameSpace.LastIndexOf("::", StringComparison.Ordinal);
                if (lastSepPos > 0)
                {
                    nameSpace = nameSpace.Substring(0, lastSepPos);
                }
            }
            Name = name;
            Namespace = nameSpace;
            Type = typeElement.ValStereo.StrName;
            DisplayIcon = typeElement.ValStereo.StrBitmap;
            Oh = typeElement.OhType;
            NeedsNamespace = needsNamespace;
            NeedsType = needsType;
            TypeElement = typeElement;
        }

        public static string GetDisplayText(string name, string nameSpace)
        {
            return GetDisplayText(name, nameSpace, null);
        }

        /// <summary>
        /// Example: ("Foo", "Bar", "Class") gives "Foo(Bar){Class}"; a null namespace or type
        /// leaves out its bracket pair.
        /// </summary>
        static string GetDisplayText(string name, string nameSpace,
            string type)
        {
            var sb = new StringBuilder();
            sb.Append(name);
            if (nameSpace != null)
            {
                sb.Append("(");
                sb.Append(nameSpace);
                sb.Append(")");
            }
            if (type != null)
            {
                sb.Append("{");
                sb.Append(type);
                sb.Append("}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns only the name part, e.g. "Foo" for "Foo(Bar){Class}".
        /// </summary>
        public static string SplitDisplayText(string displayText)
        {
            SplitDisplayText(displayText, out string name, out string nameSpace, out string type);
            return name;
        }

        /// <summary>
        /// The reverse of GetDisplayText. A '(' without a closing ')', or a '{' without a closing
        /// '}', takes the rest of the text as that part.
        /// </summary>
        static void SplitDisplayText(string displayText, out string name,
            out string nameSpace, out string type)
        {
            name = null;
            nameSpace = null;
            type = null;
            // Trace for "Foo(Bar){Class}": name "Foo", then the rest "Bar){Class}" gives namespace
            // "Bar", then "{Class}" gives type "Class". Text without brackets, such as "Bar::Foo",
            // becomes the whole name.
            var pos = displayText.IndexOf('(');
            if (pos >= 0)
            {
                name = displayText.Substring(0, pos);
                displayText = displayText.Substring(pos + 1);
                pos = displayText.IndexOf(')');
                if (pos < 0)
                    pos = displayText.Length;
                nameSpace = displayText.Substring(0, pos);
                displayText = displayText.Substring(Math.Min(pos + 1, displayText.Length));
            }
            pos = displayText.IndexOf('{');
            if (pos >= 0)
            {
                // With no '(' the name ends at the '{'; with one, the name was already set before
                // it.
                if (name == null)
                {
                    name = displayText.Substring(0, pos);
                }
                displayText = displayText.Substring(pos + 1);
                pos = displayText.IndexOf('}');
                if (pos < 0)
                    pos = displayText.Length;
                type = displayText.Substring(0, pos);
            }
            if (name == null)
            {
                name = displayText;
            }
        }

        /// <summary>
        /// Example: ("Foo", "Bar", "Class") gives "Bar::Foo{Class}".
        /// </summary>
        static string GetCanonicalName(string name, string nameSpace,
            string type)
        {
            var sb = new StringBuilder();
            if (nameSpace != null)
            {
                sb.Append(nameSpace);
                sb.Append(@"::");
            }
            sb.Append(name);
            if (type != null)
            {
                sb.Append("{");
                sb.Append(type);
                sb.Append("}");
            }
            return sb.ToString();
        }

        static void SplitCanonicalName(string canonicalName, out string name,
            out string nameSpace, out string type)
        {
            nameSpace = null;
            type = null;
            // The last "::" separates the name, so "A::B::Foo" gives namespace "A::B" and name
            // "Foo".
            var pos = canonicalName.LastIndexOf("::", StringComparison.Ordinal);
            if (pos >= 0)
            {
                nameSpace = canonicalName.Substring(0, pos);
                canonicalName = canonicalName.Substring(pos + 2);
            }
            pos = canonicalName.IndexOf('{');
            if (pos >= 0)
            {
                name = canonicalName.Substring(0, pos);
                canonicalName = canonicalName.Substring(pos + 1);
                pos = canonicalName.IndexOf('}');
                if (pos < 0)
                    pos = canonicalName.Length;
                type = canonicalName.Substring(0, pos);
            }
            else
                name = canonicalName;
        }

        /// <summary>
        /// Example: "Foo(Bar)" becomes "Bar::Foo"; "Foo" without qualifiers stays "Foo".
        /// </summary>
        public static string DisplayText2CanonicalName(string displayText)
        {
            SplitDisplayText(displayText, out string name, out string nameSpace, out string type);
            return GetCanonicalName(name, nameSpace, type);
        }

        public bool Matches(string cmpName)
        {
            // The name must match exactly, case included; namespace and type are compared only
            // when the text supplies them, so "Foo" matches any node named Foo and "Foo{Class}"
            // only one of that type.
            SplitDisplayText(cmpName, out string name, out string nameSpace, out string type);
            if (string.Equals(Name, name))
            {
                if (nameSpace == null || string.Equals(Namespace, nameSpace))
                {
                    if (type == null || string.Equals(Type, type))
                        return true;
                }
            }
            // Canonical text like "Bar::Foo" parses above as the display name "Bar::Foo" and
            // fails, so it is parsed again here as namespace "Bar" and name "Foo".
            SplitCanonicalName(cmpName, out name, out nameSpace, out type);
            if (string.Equals(Name, name))
            {
                if (nameSpace == null || string.Equals(Namespace, nameSpace))
                {
                    if (type == null || string.Equals(Type, type))
                        return true;
                }
            }
            return false;
        }

        internal bool StartsWith(string prefix)
        {
            // Null or empty text matches every node.
            if (string.IsNullOrEmpty(prefix))
                return true;
            SplitDisplayText(prefix, out string name, out string nameSpace, out string type);
            // The name prefix is compared ignoring case in the current culture, the namespace
            // exactly, and any type part is ignored; "fo" matches "Foo", and "Bar::F" matches Foo
            // in namespace Bar.
            if (Name.StartsWith(name, StringComparison.CurrentCultureIgnoreCase))
            {
                if (nameSpace == null || string.Equals(Namespace, nameSpace))
                    return true;
            }
            SplitCanonicalName(prefix, out name, out nameSpace, out type);
            if (Name.StartsWith(name, StringComparison.CurrentCultureIgnoreCase))
            {
                if (nameSpace == null || string.Equals(Namespace, nameSpace))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// For another node with the same name: if displayName equals this node's display text
        /// built from name and namespace, both nodes are set to show the type; otherwise both are
        /// set to show the namespace. Nodes with different names are left unchanged.
        /// </summary>
        public void AdjustFlags(Node cmpNode, string displayName)
        {
            if (string.Equals(Name, cmpNode.Name))
            {
                if(string.Equals(displayName, GetDisplayText(Name, Namespace)))
                {
                    cmpNode.NeedsType = true;
                    NeedsType = true;
                }
                else
                {
                    cmpNode.NeedsNamespace = true;
                    NeedsNamespace = true;
                }
            }
        }

        /// <summary>
        /// obj must be a non-null Node; anything else throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            var castedObj = (Node)obj;
            return string.CompareOrdinal(DisplayText, castedObj.DisplayText);
        }

        /// <summary>
        /// Compares the whole name ignoring case, the namespace exactly when given, and ignores any
        /// type part.
        /// </summary>
        internal bool EqualTo(string testName)
        {
            SplitDisplayText(testName, out string name, out string nameSpace, out string type);
            if (Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
            {
                if (nameSpace == null || string.Equals(Namespace, nameSpace))
                    return true;
            }
            SplitCanonicalName(testName, out name, out nameSpace, out type);
            if (Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
            {
                if (nameSpace == null || string.Equals(Namespace, nameSpace))
                    return true;
            }
            return false;
        }
    }
}
