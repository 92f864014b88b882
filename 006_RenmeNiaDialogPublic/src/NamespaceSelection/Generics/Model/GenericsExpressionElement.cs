/*
 * Represents one token of a generic type expression (a type name, a bound parameter or a
 * punctuation mark) and is also a node in a tree through Parent and Sons. The constructor chosen
 * fixes the kind: a type token can be changed, a parameter token is marked as template, and a text
 * token is neither class nor changeable. TemplateClass lays these tokens out in a flat list and
 * keeps the tree links, which it uses to rebuild parameters and collect the bound values.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.NamespaceSelection.Generics.Model
{
    public class GenericsExpressionElement
    {
        private bool _IsClass;

        private string _Name;

        private CLTemplateAbleElement _ID;

        private bool _CanChange;

        private bool _IsTemplate;

        private CLTemplateParameter _ParameterID;

        private GenericsExpressionElement _Parent;

        private List<GenericsExpressionElement> _Sons = new List<GenericsExpressionElement>();

        /// <summary>
        /// Type token: IsClass and CanChange start true and IsTemplate false. The parameter records
        /// which template parameter this token fills; TemplateClass passes null for the root.
        /// </summary>
        public GenericsExpressionElement(string name, CLTemplateAbleElement id, CLTemplateParameter parameter, GenericsExpressionElement parent)
        {
            this._Name = name;
            this._ID = id;
            this._ParameterID = parameter;
            this._Sons = new List<GenericsExpressionElement>();
            this._IsClass = true;
            this._IsTemplate = false;
            this._CanChange = true;
            this._Parent = parent;
        }
        /// <summary>
        /// Parameter token: ID stays null and IsTemplate is true, while IsClass and CanChange keep
        /// the true values set by the chained constructor.
        /// </summary>
        public GenericsExpressionElement(string name, CLTemplateParameter parameter, GenericsExpressionElement parent)
            : this(name, null, parameter, parent)
        {
            this._IsTemplate = true;
            this._Sons = new List<GenericsExpressionElement>();
        }
        /// <summary>
        /// Text token such as "&lt;", "," or "&gt;": it has no ID or parameter, and IsClass and
        /// CanChange are false, so selection code that checks CanChange skips it.
        /// </summary>
        public GenericsExpressionElement(string name, GenericsExpressionElement parent)
            : this(name, null, null, parent)
        {
            this._IsClass = false;
            this._IsTemplate = false;
            this._CanChange = false;
            this._Sons = new List<GenericsExpressionElement>();
        }
        public override string ToString()
        {
            return Name;
        }

        internal virtual List<GenericsExpressionElement> Sons
        {
            get
            {
                return this._Sons;
            }
            set
            {
                this._Sons = value;
            }
        }

        internal virtual GenericsExpressionElement Parent
        {
            get
            {
                return this._Parent;
            }
            set
            {
                this._Parent = value;
            }
        }

        public virtual bool IsClass
        {
            get
            {
                return this._IsClass;
            }
        }

        public virtual string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        public virtual CLTemplateAbleElement ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        public virtual bool CanChange
        {
            get
            {
                return this._CanChange;
            }
            set
            {
                this._CanChange = value;
            }
        }

        public virtual bool IsTemplate
        {
            get
            {
                return this._IsTemplate;
            }
        }

        /// <summary>
        /// Counts only direct children. TemplateClass treats a count above zero as a token followed
        /// by brackets and separators.
        /// </summary>
        private int getNumberOfChildren()
        {
            return Sons.Count;
        }

        public virtual int NumberOfChildren
        {
            get
            {
                return this.getNumberOfChildren();
            }
        }


        public virtual CLTemplateParameter ParameterID
        {
            get
            {
                return this._ParameterID;
            }
        }
    }
}
