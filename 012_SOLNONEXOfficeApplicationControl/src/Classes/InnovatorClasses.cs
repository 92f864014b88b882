using System.Collections.Generic;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Enums;
using RenmeNia.Util.RegistryManager;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2elem;
using System.Diagnostics.CodeAnalysis;
using SOLNONEX.Office.Shared.ApplicationLog;
using System;
using System.Drawing;
using System.Reflection;
using System.IO;

namespace SOLNONEX.Office.ApplicationController.Classes
{
    /// <summary>
    /// A Buildingblock that is also based on a MM Stereotype
    /// </summary>
    public class BuildingBlockElement : BuildingBlock
    {
        /// <summary>
        /// Hold a refrence to the stereotype
        /// </summary>
        public MMStereotypeBuildingBlock MMStereoBuildBlock { get; private set; }

        /// <summary>
        /// Constructor instanciates the MMStereotypeBuildingBlock reference
        /// </summary>
        /// <param name="bb">[MMStereotypeBuildingBlock] the stereotype to set</param>
        public BuildingBlockElement(MMStereotypeBuildingBlock bb)
        {
            // bb is used without a null check, so a null argument throws on the next line.
            MMStereoBuildBlock = bb;
            base.Name = bb.Name;
            // The content is read once at construction time; later changes to the stereotype file
            // are not picked up here.
            base.Content = bb.GetModifyStereoFileAblePropertiesDlgInit().ValFile.File;
        }
    }

    /// <summary>
    /// An element that is derived from MM Stereotype (i.e. : for the element dialogs)
    /// </summary>
    internal class ElementNode : TableElementNode
    {
        /// <summary>
        /// Bases constructor
        /// </summary>
        /// <param name="element">[ITableElement] object containing all the fields in the stereotype dialog </param>
        /// <param name="parent">[ITableElementNode] element parent allows for organization in the tasklist </param>
        /// <param name="isElementSupported">[bool] indicates if stereotype dialogs are supported so users can know if they are unable to launch the dialog for an element they know they can edit </param>
        /// <param name="stereotype">[IStereotype]The stereotype that was used to generate this element </param>
        ///   
        public ElementNode(ITableElement element, ITableElementNode parent, bool isElementSupported, IStereotype stereotype) : base(element, parent, isElementSupported, stereotype)
        { }

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        ///   
        public ElementNode() : base()
        {}
    }

    /// <summary>
    /// Field class derived from ArgTab.  Class should really be called ModelField but
    /// it is named Field for Matrix Compability 
    /// </summary>
    internal class Field : TableCell
    {
        /// <summary>
        /// Reference to a TabCell, we really should be fit with an Adapter for SOLNONEX Innovator
        /// </summary>
        private ARG_TabCell _tabCell;

        /// <summary>
        /// Constructor set up a ModelField the the Accompanying tableElement.  A ModelField 
        /// </summary>
        /// <param name="cell">[ARG_TabCell] Denotes ARG Model's generic tablecell concept, partnered with Matrix's field concept </param>
        /// <param name="element">[ITableElement]Denotes ARG Model generic table element, partnered with Matrix's cell concept </param>
        public Field(ARG_TabCell cell, ITableElement element)
        {
            // The cell is required because every property below is copied from it.
            if (cell == null) { throw new System.ArgumentNullException("cell"); }
            _tabCell = cell;

            // The element may be null; it is only stored.
            base.TableElement = element;
            //Determines if the cell can contain a new line (equalevant to a very very long text field 
            base.AcceptsNewLine = ((_tabCell.KVAttr == K_VATTR.KVA_NORMAL && _tabCell.KType == K_TYPE.KT_STRING) 
                                   || _tabCell.KType == K_TYPE.KT_LONGTEXT);

            // Properties are copied once here; later changes to the tab cell are not seen unless
            // this runs again.
            UpdateBasedOnTabCell();
            // Reset after the copy so that filling the properties during construction does not
            // count as a user change, assuming the setters mark the cell as changed.
            base.HasChanged = false;
        }

        /// <summary>
        /// Simple method to Update all Values based in the tab value 
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", 
            Justification = "Code follows approved standards in ARG")] 
        private void UpdateBasedOnTabCell() 
        {
            base.Name = _tabCell.StrName;
            base.Value = _tabCell.StrValue;
            base.Info = _tabCell.StrInfo;

            // A new list is built each time, so edits to PossibleValues do not reach the tab
            // cell's range.
            base.PossibleValues = new List<string>();
            base.PossibleValues.AddRange(_tabCell.SeqRange);

            base.IsNull = _tabCell.IsNull;
            base.IsReadOnly = _tabCell.IsReadOnly;
            base.Type = ToCellType(_tabCell.KType);

            base.Identifier = _tabCell.GetIdentifier();
            base.UUID = _tabCell.GetCellUUID();
        }

        /// <summary>The kind of value the cell holds, as the add-ins' grids and editors know it.</summary>
        private static TYPE ToCellType(K_TYPE type)
        {
            switch (type)
            {
                case K_TYPE.KT_STRING:
                case K_TYPE.KT_LONGTEXT:
                case K_TYPE.Char:
                    return TYPE.String;
                case K_TYPE.Integer:
                case K_TYPE.Decimal:
                case K_TYPE.BDecimal:
                    return TYPE.Integer;
                case K_TYPE.BOOLEAN:
                case K_TYPE.CBOOL:
                    return TYPE.Boolean;
                case K_TYPE.Enum:
                    return TYPE.Enumeration;
                case K_TYPE.LIST:
                case K_TYPE.CLIST:
                    return TYPE.LIST;
                case K_TYPE.Formatted:
                    return TYPE.FreeText;
                case K_TYPE.ITEM:
                    return TYPE.Element;
                default:
                    return TYPE.Unspecified;
            }
        }

        /// <summary>
        /// Creates a clone of this field 
        /// </summary>
        /// <returns>[ITableCell] a new instance containnig the same information</returns> 
        public override ITableCell Clone() 
        {
            // The clone shares the same underlying tab cell and element and only rebuilds the
            // copied properties, so it is a shallow copy.
            return new Field(_tabCell, TableElement);
        }

        /// <summary>
        /// Updates from the source to reflect the changes 
        /// </summary>
        public override void UpdateFromSource(ITableCell cell)
        { 
            base.UpdateFromSource(cell);

            Field concrete = cell as Field;
            // Takes over the source's tab cell only when it is also a Field; other cell types
            // update just the base values.
            if (concrete != null) _tabCell = concrete._tabCell;
        }
    }

    /// <summary>
    /// Image Provider is used to provide images from the icon library and when that fails - use the local images 
    /// </summary>
    public class ImageProvider
    {
        /// <summary>
        /// Contains a list of images
        /// </summary>
        private Dictionary<string, Bitmap> _imageProvider = new Dictionary<string, Bitmap>();

        /// <summary>
        /// lazy loading the ImageProvider instance
        /// </summary>
        private static readonly Lazy<ImageProvider> LazyInstance = new Lazy<ImageProvider>(() =>
        {
            // The Lazy wrapper's default thread-safe mode makes sure only one instance is created.
            return new ImageProvider();
        });

        /// <summary>
        /// Instance of this class
        /// </summary>
        public static ImageProvider Instance
        {
            // The cache dictionary behind this instance has no locking, so GetImage should stay on
            // one thread.
            get { return LazyInstance.Value; }
        }

        /// <summary>
        /// Given a icon name and element, returns the image
        /// </summary>
        /// <param name="strDisplayBitmap">String representing icon name</param>
        /// <param name="el">Target Element</param>
        /// <returns>Bitma image</returns>
        public Bitmap GetImage(string strDisplayBitmap, ARG_TabElement el = null)
        {
            // A failed lookup is also cached as null, so a missing icon is searched for only once
            // per name.
            Bitmap bm = null;
            if (String.IsNullOrEmpty(strDisplayBitmap)) { return null; }
            if (_imageProvider.ContainsKey(strDisplayBitmap))
            {
                bm = _imageProvider[strDisplayBitmap];
            }
            else
            {
                try
                {
                    // A name with no dot gives -1, so Substring throws, which the outer catch
                    // logs; nothing is cached and null is returned.
                    int pos = strDisplayBitmap.IndexOf(".");
                    string strName = strDisplayBitmap.Substring(0, pos);
                    try
                    {
                        string pathToDll = Assembly.GetAssembly(typeof(RenmeNia.IconLibrary.IconLoader)).Location;
                        //if we didn't find the dll, look in installation directory
                        if (String.IsNullOrEmpty(pathToDll))
                        {
                            // Used only when the icon assembly's location is empty; the install
                            // folder is then rewritten to point at the executable folder.
                            pathToDll = RegistryManager.INODIR;
                            //replace \inodir\ or \inodir with \inoexe\
                            pathToDll = pathToDll.Replace("inodir", "inoexe");
                            pathToDll = Path.Combine(pathToDll, "RenmeNia.IconLibrary.dll");
                        }
                        Assembly assem = Assembly.LoadFrom(pathToDll);
                        // For example, "task.bmp" becomes the resource key ending in
                        // ".png_default.task.png".
                        string strKey = "RenmeNia.IconLibrary.icons.png_default." + strName + ".png";
                        
                        using (Stream stream = assem.GetManifestResourceStream(strKey))
                        {
                            if (stream != null)
                            {
                                using (Image img = Image.FromStream(stream)) { bm = new Bitmap(img); }
                            }
                        }

                    } catch (Exception ex)
                    {
                        // Failing to load the assembly is logged but not fatal, so the bitmap
                        // fallback still runs.
                        ApplicationLogManager.AddInError_TaskPane("ImageProvider", ex, false);
                    }

                    //If the icon wasnt found we need to use a default icon. 
                    if (bm == null)
                    {
                        //Lets look for an alternative icon.
                        var innovatorDir = RegistryManager.INODIR;
                        var iconImageBasePath = Path.Combine(innovatorDir, "icons");
                        var iconCategory = Path.Combine(iconImageBasePath, "default");
                        var iconPath = Path.Combine(iconCategory, strDisplayBitmap);
                        // For example, "task.png" is looked up as icons\default\task.bmp under the
                        // install folder.
                        iconPath = Path.ChangeExtension(iconPath, "bmp");

                        if (File.Exists(iconPath))
                        {
                            bm = new Bitmap(iconPath);
                            using (MemoryStream outStream = new MemoryStream())
                            {
                                // Cyan pixels in the bitmap are made transparent; the memory
                                // stream is never written to.
                                bm.MakeTransparent(Color.FromArgb(0x00, 0xFF, 0xFF));
                            }

                        }
                    }

                    // Guarded against a duplicate key, although only names missing from the cache
                    // reach this point.
                    if (!_imageProvider.ContainsKey(strDisplayBitmap)) _imageProvider.Add(strDisplayBitmap, bm);

                    return bm;
                }
                catch (Exception ex)
                {
                    ApplicationLogManager.AddInError_TaskPane("ImageProvider", ex, false);
                }
            }
            return bm;
        }
    }
}
