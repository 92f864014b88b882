using System.Collections.Generic;
using RenmeNia.API.icw2meta;
using RenmeNia.IconLibrary;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.ApplicationController.Classes
{
    /// <summary>
    /// Stereotype built from a table element.
    /// </summary>
    public class StereotypeElement : Stereotype
    {
        /// <summary>
        /// The tab element
        /// </summary>
        private ARG_TabElement _tabElement;

        /// <summary>
        /// Gets the get mm stereotype.
        /// </summary>
        /// <value>
        /// The get mm stereotype.
        /// </value>
        public MMStereotype GetMMStereotype => _tabElement.OhElem as MMStereotype;

        /// <summary>
        /// Determines whether [is valid cell] [the specified cell].
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns>
        ///   <c>true</c> if [is valid cell] [the specified cell]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValidCell(ARG_TabCell cell)
        {
            // Arrays and cells without a type carry no single value to show, so they are skipped.
            if (cell.KType == RenmeNia.API.icw2elem.K_TYPE.ARRAY || cell.KType == RenmeNia.API.icw2elem.K_TYPE.NONE ||
                cell.KType == RenmeNia.API.icw2elem.K_TYPE.NONE_CONTAINER ||
                cell.KType == RenmeNia.API.icw2elem.K_TYPE.NONE)
            {
                return false;
            }

            // Requirement and description text are left out of the property list because they are
            // handled as the free-text flow field.
            if (cell.KVAttr == RenmeNia.API.icw2elem.K_VATTR.ReqText || cell.KVAttr == RenmeNia.API.icw2elem.K_VATTR.DescText)
            {
                return false;
            }

            // Text cells assigned as content are excluded for the same reason as the text
            // attributes above.
            if (cell.OhCell is MMText text && text.AsgnKind == RenmeNia.API.icw2elem.K_CONTASGN.TEXT)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StereotypeElement"/> class.
        /// </summary>
        /// <param name="mmStereo">The table element.</param>
        /// <param name="model">The model.</param>
        public StereotypeElement(ARG_TabElement mmStereo, IModel model)
        {
            _tabElement = mmStereo;
            Model = model;
            Properties = new List<string>();
            // Properties and Cells apply the same filter, so each property UUID has a matching
            // cell key.
            foreach (ARG_TabCell cell in mmStereo.SeqCell)
            {
                if (IsValidCell(cell))
                {
                    Properties.Add(cell.GetCellUUID());
                }
            }

            //Initialize cells
            Cells = new Dictionary<string, ITableCell>();
            foreach (ARG_TabCell cell in _tabElement.SeqCell)
            {
                if (IsValidCell(cell))
                {
                    Field f = new Field(cell, null);
                    // Dictionary.Add throws on a duplicate UUID, so two valid cells sharing one
                    // OhCell fail the constructor.
                    Cells.Add(f.UUID, f);
                }
            }

            Name = mmStereo.StrName;
            Uuid = mmStereo.StrUUID;
            // The type label comes from the root stereotype, so derived stereotypes show the base
            // type's name.
            TypeOfElement = KnownType.GetInternatinalizedText(mmStereo.OhElem.MetaClassification.RootStereotype
                .VOclOfStereotypeClass);
            TypeImage = mmStereo.OhElem.MetaClassification.RootStereotype.Bitmap;
        }
    }

    /// <summary>
    /// ARG_TabCell Extension
    /// </summary>
    public static class TabCellExtension
    {
        /// <summary>
        /// Gets the offline identifier.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns>The identifier for the offline cell.</returns>
        public static string GetIdentifier(this ARG_TabCell cell)
        {
            // Cells without a built-in attribute are identified by their display name, and all
            // others by the attribute's enum name.
            if (cell.KVAttr == RenmeNia.API.icw2elem.K_VATTR.NONE)
            {
                return cell.StrName;
            }

            return cell.KVAttr.ToString();
        }

        /// <summary>
        /// Gets the UUID of the cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns></returns>
        public static string GetCellUUID(this RenmeNia.API.icw2meta.ARG_TabCell cell)
        {
            return cell.OhCell.UUID;
        }
    }
}
