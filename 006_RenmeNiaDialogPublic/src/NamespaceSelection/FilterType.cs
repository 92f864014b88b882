using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.impl;
using RenmeNia.API.srv;
using RenmeNia.Util.Server;
using System;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    /// <summary>
    /// Provides parameters for available filter types in the <see cref="NamespaceSelection"/> dialog. 
    /// </summary>
    public class FilterType : IComparable
    {
        /// <summary>
        /// Gets the OCL type.
        /// </summary>
        /// <value>The OCL type.</value>
        internal Type Ocl { get; private set; } = null;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; } = null;

        /// <summary>
        /// Indicates whether this instance is a stereotype.
        /// </summary>
        public bool IsStereotype { get; private set; } = false;

        /// <summary>
        /// Gets the name of the icon.
        /// </summary>
        /// <value>The name of the icon.</value>
        public string IconName { get; private set; } = null;

        /// <summary>
        /// Gets or sets the gap.
        /// </summary>
        /// <value>The gap.</value>
        public string Gap { get; set; } = null;

        /// <summary>
        /// Gets the <see cref="SrvContext"/>.
        /// </summary>
        /// <value>The <see cref="SrvContext"/>.</value>
        private SrvContext Context { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterType"/> class.
        /// </summary>
        /// <param name="node">The node.</param>
        internal FilterType(ARG_NameAbleSelectDlgNode node)
        {
            // The context is kept because CompareTo looks up the display names of both types
            // through it.
            Context = node.Oh.Context;

            Ocl = node.Oh.GetOclClass();
            // Every constructor except the one taking a Model marks the filter as a stereotype, so
            // only that one yields a filter that covers all filters of its type.
            IsStereotype = true;
            Name = node.StrType;
            // A type text given by the node wins. Only when it is null is a name derived from the
            // element.
            if (Name == null)
            {
                if (node.Oh is MMStereotypeAble st)
                {
                    Name = st.GetDisplayType(K_CLIENT_LOCATION.CL_DIALOG);
                }
                else
                {
                    // This is the same prefixed type-name lookup that CompareTo sorts by, so a
                    // filter named here sorts under its own name.
                    Name = ServerUtil.GetEnumName(K_ENUM.E_THE_PREFIXED_OCL_CLASS, M2TypeHelper.GetVOclOf(node.Oh.GetOclClass()), node.Oh.Context);
                }
            }
            IconName = node.Bitmap;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterType"/> class.
        /// </summary>
        /// <param name="oh">The <see cref="ELElement"/>.</param>
        internal FilterType(ELElement oh)
        {
            Context = oh.Context;

            Ocl = oh.GetOclClass();
            IsStereotype = true;
            if (!(oh is MMStereotypeAble st))
            {
                Name = ServerUtil.GetEnumName(K_ENUM.E_THE_PREFIXED_OCL_CLASS, M2TypeHelper.GetVOclOf(oh.GetOclClass()), oh.Context);
            }
            else
            {
                Name = st.GetDisplayType(K_CLIENT_LOCATION.CL_DIALOG);
            }
            // Stereotype elements get an empty icon name rather than their display bitmap.
            IconName = (oh is MMStereotype) ? "" : oh.DisplayBitmap;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterType"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="ocl">The ocl.</param>
        /// <param name="name">The name.</param>
        /// <param name="iconName">Name of the icon.</param>
        internal FilterType(SrvContext context, Type ocl, string name, string iconName)
        {
            Context = context;

            IsStereotype = true;
            Ocl = ocl;
            Name = name;
            IconName = iconName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterType"/> class.
        /// </summary>
        /// <param name="ocl">The ocl.</param>
        /// <param name="mdl">The <see cref="Model" /> <see cref="SrvContext"/>.</param>
        public FilterType(Type ocl, Model mdl)
        {
            Context = mdl;

            Ocl = ocl;
            IsStereotype = false;
            // The name is the prefixed type name, the same key CompareTo uses for the first sort
            // level.
            Name = ServerUtil.GetEnumName(K_ENUM.E_THE_PREFIXED_OCL_CLASS, M2TypeHelper.GetVOclOf(ocl), mdl);
            IconName = "";
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="obj" /> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="obj" />. Greater than zero This instance follows <paramref name="obj" /> in the sort order.
        /// </returns>
        public int CompareTo(object obj)
        {
            // Anything that is not a FilterType, and any comparison made while this filter has no
            // context, sorts this filter first.
            if (!(obj is FilterType f) || Context == null)
            {
                return -1;
            }

            int result = 0;
            // Type names are looked up only when the types differ. A filter with a null type sorts
            // before one with a type.
            if (Ocl != f.Ocl)
            {
                if (Ocl == null)
                {
                    return -1;
                }

                if (f.Ocl == null)
                {
                    return 1;
                }

                string meO = ServerUtil.GetEnumName(K_ENUM.E_THE_PREFIXED_OCL_CLASS, M2TypeHelper.GetVOclOf(Ocl), Context);
                string fO = ServerUtil.GetEnumName(K_ENUM.E_THE_PREFIXED_OCL_CLASS, M2TypeHelper.GetVOclOf(f.Ocl), Context);
                // Ordinal comparison, so the order follows character codes, not culture rules.
                result = string.Compare(meO, fO, System.StringComparison.Ordinal);
            }

            // On an equal type name, a filter that is not a stereotype comes first. Otherwise the
            // names decide, ordinally.
            if (result == 0)
            {
                if (!IsStereotype && f.IsStereotype)
                {
                    return -1;
                }

                if (IsStereotype && !f.IsStereotype)
                {
                    return 1;
                }

                result = string.Compare(Name, f.Name, System.StringComparison.Ordinal);
            }

            return result;
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns>true if the specified object is equal to this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is FilterType filterType))
            {
                return false;
            }

            if (filterType == this)
            {
                return true;
            }

            // A filter with a null type or a null name equals only itself.
            if (Ocl == null)
            {
                return false;
            }

            if (Name == null)
            {
                return false;
            }

            // Equality looks at the type and the name only. IsStereotype and IconName play no
            // part.
            return Ocl == filterType.Ocl && Name.Equals(filterType.Name);
        }

        /// <summary>
        /// Determines whether the specified <see cref="FilterType" /> is assignable with this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="FilterType" /> is assignable; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAssignableFrom(FilterType other)
        {
            // A filter covers any filter equal to it. A filter that is not a stereotype also
            // covers every filter of exactly the same type.
            if (Equals(other))
            {
                return true;
            }

            return !IsStereotype && Ocl == other.Ocl;
        }

        /// <summary>
        /// Returns a hash code for this instance. A hash code is a numeric value that is used to insert and identify an object in a hash-based collection.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // The hash adds the hashes of the same two fields Equals compares, so equal filters
            // hash alike. A null field adds zero.
            int result = 0;
            if (Name != null)
            {
                result += Name.GetHashCode();
            }

            if (Ocl != null)
            {
                result += Ocl.GetHashCode();
            }

            return result;
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>A <see cref="string" /> that represents this instance.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
