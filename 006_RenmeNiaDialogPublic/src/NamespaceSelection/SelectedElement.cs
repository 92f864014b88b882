/*
 * Plain holder for one chosen element and its display data: name, namespace path, bitmap, meta
 * name and template flag. It is filled from a grid source item or from an ELContAsgnAble, or left
 * empty by the parameterless constructor and set through the properties.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.Controls.ADClientAbleGrid;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public class SelectedElement
    {
        private ELElement _Element;
        public virtual ELElement Element
        {
            get
            {
                return _Element;
            }

            set
            {
                _Element = value;
            }
        }

        private string _SelectedName;
        public virtual string SelectedName
        {
            get
            {
                return _SelectedName;
            }

            set
            {
                _SelectedName = value;
            }
        }

        private string _SelectedNamespace;
        public virtual string SelectedNamespace
        {
            get
            {
                return _SelectedNamespace;
            }

            set
            {
                _SelectedNamespace = value;
            }
        }

        private string _SelectedBitmap;
        public virtual string SelectedBitmap
        {
            get
            {
                return _SelectedBitmap;
            }

            set
            {
                _SelectedBitmap = value;
            }
        }

        private string _SelectedMetaname;
        public virtual string SelectedMetaname
        {
            get
            {
                return _SelectedMetaname;
            }

            set
            {
                _SelectedMetaname = value;
            }
        }

        private bool _HasTemplate;
        public virtual bool HasTemplate
        {
            get
            {
                return _HasTemplate;
            }

            set
            {
                _HasTemplate = value;
            }
        }

        /// <summary>
        /// Leaves Element and the strings null and HasTemplate false until they are set.
        /// </summary>
        public SelectedElement() { }
        /// <summary>
        /// Copies a grid row, with RenameElement becoming Element, Path becoming SelectedNamespace,
        /// NodeSymbol becoming SelectedBitmap and Type becoming SelectedMetaname.
        /// </summary>
        public SelectedElement(ADClientAbleGridSourceItem item)
        {
            Element = item.RenameElement;
            SelectedName = item.DisplayName;
            SelectedNamespace = item.Path;
            SelectedBitmap = item.NodeSymbol;
            SelectedMetaname = item.Type;
            HasTemplate = item.HasTemplate;
        }
        /// <summary>
        /// Takes the name and bitmap from the element itself. It carries no namespace, meta name or
        /// template data, so those are set to empty text and false rather than left null.
        /// </summary>
        public SelectedElement(ELContAsgnAble elem)
        {
            Element = elem;
            SelectedName = elem.DisplayName;
            SelectedNamespace = "";
            SelectedBitmap = elem.DisplayBitmap;
            SelectedMetaname = "";
            HasTemplate = false;
        }
    }
}
