/*
 * Holds fixed, type-keyed rules about model elements: which attribute column to skip, how to fold
 * a type and tidy a header label, which child types an owning element lists, and which elements
 * count as association edges or ends or get a new-child menu. GetTableElement links the parts by
 * moving from an element to its owner. It accepts that owner only when GetTableTypes returns a
 * list for it. Every member is static and keeps no state.
 */
using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2model;
using RenmeNia.API.icw2er;
using RenmeNia.API.icw2im;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2db;
using RenmeNia.API.srv;
using RenmeNia.API.icw2be;
using RenmeNia.API.icw2bc;

namespace RenmeNia.Util.Server
{
    public static class PrpModelKnowledge
    {
        #region IgnoreColumn(K_VATTR vattr)

        public static bool IgnoreColumn(K_VATTR vattr)
        {
            // Only the constraint attribute is skipped; every other attribute returns false.
            return vattr == K_VATTR._CONSTRAINT;
        }

        #endregion

        #region CorrectType(Type t)

        public static Type CorrectType(Type t)
        {
            // ERViewSubselectFrom itself, and any type derived from it, comes back as
            // ERViewSubselectFrom, so all such variants are handled as one type. Other types pass
            // through unchanged.
            Type subSelectType = typeof(ERViewSubselectFrom);
            if (subSelectType.IsAssignableFrom(t))
            {
                return subSelectType;
            }

            return t;
        }

        #endregion

        /// <summary>
        /// Corrects some header names
        /// </summary>
        public static string CorrectHeader(string hdr)
        {
            // Each suffix, in its English or German form, is removed wherever it appears, using
            // case-sensitive ordinal matching. A null header throws here.
            hdr = hdr.Replace(" (of Entity-Relationship View)", "");
            hdr = hdr.Replace(" (in Entity-Relationship View)", "");
            hdr = hdr.Replace(" (of Entity-Relationship Model)", "");
            hdr = hdr.Replace(" (auf Entity-Relationship-Modell)", "");
            hdr = hdr.Replace(" (einer Entität)", "");
            hdr = hdr.Replace(" (of Entity)", "");
            hdr = hdr.Replace(" (im Datenbank Schema)", "");
            hdr = hdr.Replace(" (im Datenbank-Schema)", "");
            hdr = hdr.Replace(" (in Database Schema)", "");
            hdr = hdr.Replace(" (einer Tabelle)", "");
            hdr = hdr.Replace(" (of Table)", "");
            hdr = hdr.Replace(" (of Database View)", "");
            hdr = hdr.Replace(" (in Database View)", "");
            hdr = hdr.Replace(" (einer Entity-Relationship-Sicht)", "");
            hdr = hdr.Replace(" (einer Datenbank-View)", "");
            hdr = hdr.Replace(" (in Datenbank-View)", "");

            // The trigger checks run after stripping, so "Database Trigger (of Table)" first
            // becomes "Database Trigger" and then "Trigger". Only exact matches are renamed.
            if (hdr == "Datenbank-Trigger")
            {
                return "Trigger";
            }

            if (hdr == "Database Trigger")
            {
                return "Trigger";
            }

            return hdr;
        }

        #region GetTableElement(ELElement element)

        public static ADM2AttrModifyAble GetTableElement(ELElement element)
        {
            // Only container-assignable elements have an owner to check. Any other element, and
            // null, yields null.
            ELContAsgnAble cnt = element as ELContAsgnAble;

            if (cnt != null)
            {
                // An owner that is not ADM2AttrModifyAble becomes null here. GetTableTypes then
                // returns null for it, as it does for an owner of an unlisted type.
                ADM2AttrModifyAble owner = cnt.Owner as ADM2AttrModifyAble;

                if (GetTableTypes(owner) == null)
                {
                    return null;
                }

                return owner;
            }

            return null;
        }

        #endregion

        #region GetTableTypes(ELElement element)

        public static List<Type> GetTableTypes(ADM2AttrModifyAble tableElement)
        {
            // The tests run top to bottom and the first match wins. An element that would pass
            // several tests gets the earliest list, which is why CLAssocClass is tested ahead of
            // CLAssociation and CLClass. Each call returns a new list that the caller may change.
            if (tableElement is CLAssocClass)
            {
                return new List<Type>
                {
                    typeof(CLProperty)
                   ,typeof(CLPort)
                   ,typeof(CLReception)
                   ,typeof(CLClassifierTemplateParameter)
                   ,typeof(CLOperation)
                   ,typeof(ELProperty)
                };
            }

            if (tableElement is CLAssociation)
            {
                return new List<Type>
                {
                    typeof(ELProperty)
                };
            }

            // BEOpaque has the same entries as CLClass plus CLParameter.
            if (tableElement is BEOpaque)
            {
                return new List<Type>
                {
                     typeof(CLParameter)
                    ,typeof(CLProperty)
                    ,typeof(CLPort)
                    ,typeof(CLReception)
                    ,typeof(CLClassifierTemplateParameter)
                    ,typeof(CLOperation)
                    ,typeof(CLAssociation)
                };
            }

            if (tableElement is CLClass)
            {
                return new List<Type>
                {
                    typeof(CLProperty)
                   ,typeof(CLPort)
                   ,typeof(CLReception)
                   ,typeof(CLClassifierTemplateParameter)
                   ,typeof(CLOperation)
                   ,typeof(CLAssociation)
                };
            }

            if (tableElement is CLEnumeration)
            {
                return new List<Type>
                {
                    typeof(CLEnumLiteral)
                    ,typeof(CLClassifierTemplateParameter) 
                    ,typeof(CLProperty)
                    ,typeof(CLOperation)
                };
            }

            if (tableElement is CLDataType)
            {
                return new List<Type>
                {
                    typeof(CLProperty)
                    ,typeof(CLClassifierTemplateParameter) 
                    ,typeof(CLOperation)
                };
            }

            if (tableElement is CLInterface)
            {
                return new List<Type>
                {
                    typeof(CLProperty)
                    ,typeof(CLClassifierTemplateParameter) 
                    ,typeof(CLOperation)
                };
            }

            if (tableElement is CLOperation)
            {
                return new List<Type>
                {
                    typeof(CLParameter)
                };
            }

            if (tableElement is CLSignal)
            {
                return new List<Type>
                {
                    typeof(CLProperty)
                };
            }

            if (tableElement is CLReception)
            {
                return new List<Type>
                {
                    typeof(CLParameter)
                };
            }

            // Unique and foreign keys appear both as row types of an entity and as owners further
            // down, so an entity's key in turn lists its key features.
            if (tableElement is EREntity)
            {
                return new List<Type>
                {
                    typeof(ERAttribute)
                   ,typeof(ERUniqueKey)
                   ,typeof(ERForeignKey)
                };
            }

            if (tableElement is ERUniqueKey)
            {
                return new List<Type>
                {
                    typeof(IMUniqueKeyFeature)
                };
            }

            if (tableElement is ERForeignKey)
            {
                return new List<Type>
                {
                    typeof(IMKeyRelationshipFeature)
                };
            }

            // ERView lists its own type among its child types, as DBView does below.
            if (tableElement is ERView)
            {
                return new List<Type>
                {
                    typeof(ERView)
                   ,typeof(ERViewAttribute)
                   ,typeof(ERUniqueKey)
                   ,typeof(ERViewFrom)
                   ,typeof(ERViewSubselectFrom)
                };
            }

            if (tableElement is DBTable)
            {
                return new List<Type>
                {
                     typeof(DBTableColumn)
                    ,typeof(DBUniqueKey)
                    ,typeof(DBForeignKey)
                    ,typeof(DBIndex)
                    ,typeof(DBTrigger)
                };
            }

            if (tableElement is DBUniqueKey)
            {
                return new List<Type>
                {
                    typeof(IMUniqueKeyFeature)
                };
            }

            if (tableElement is DBForeignKey)
            {
                return new List<Type>
                {
                    typeof(IMKeyRelationshipFeature)
                };
            }

            if (tableElement is DBIndex)
            {
                return new List<Type>
                {
                    typeof(DBIndexedColumn)
                };
            }

            if (tableElement is DBTrigger)
            {
                return new List<Type>
                {
                    typeof(DBProcedureExpression)
                };
            }

            if (tableElement is DBView)
            {
                return new List<Type>
                {
                    typeof(DBView)
                    ,typeof(DBViewColumn)
                    ,typeof(DBTrigger)
                    ,typeof(DBUniqueKey)
                    ,typeof(DBViewFrom)
                    ,typeof(DBViewSubselectFrom)
                };
            }

            if (tableElement is BCPropertySet)
            {
                return new List<Type>
                {                    
                    typeof(BCProperty)
                };
            }

            // Null, which a null element also gets, means the element owns no child-type list;
            // GetTableElement relies on this.
            return null;
        }

        #endregion

        #region IsAssociationEdge(ADM2AttrModifyAble tableElement)

        public static bool IsAssociationEdge(ADM2AttrModifyAble tableElement)
        {
            // Example: an element that is both a CLAssociation and a CLClass is not an edge, but a
            // plain CLAssociation is.
            return tableElement is CLAssociation && !(tableElement is CLClass);
        }

        #endregion

        #region IsAssociationEnd(ADM2AttrModifyAble tableElement, Type tblType)

        public static bool IsAssociationEnd(ADM2AttrModifyAble tableElement, Type tblType)
        {
            bool a = tableElement is CLAssociation;
            // The comparison is on the exact type, so a type derived from ELProperty does not
            // count. This matches the ELProperty entry that GetTableTypes lists for an
            // association.
            bool b = tblType == typeof(ELProperty);
            return a && b;
        }

        #endregion

        #region HasNewChildMenu(ELElement el)

        public static bool HasNewChildMenu(ELElement el)
        {
            // Each of these five kinds also has a GetTableTypes list. Other list owners, such as
            // CLClass, return false.
            return el is EREntity ||
                   el is DBTable ||
                   el is ERView ||
                   el is DBIndex ||
                   el is DBView;
        }

        #endregion
    }
}
