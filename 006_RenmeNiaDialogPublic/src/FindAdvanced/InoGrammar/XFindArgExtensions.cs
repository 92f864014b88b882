/*
 * Turns an IntelliSense property plus a parsed simple query into the matching XFind search term.
 * Meta properties become either a history term or a plain property term. Profile properties are
 * dispatched on the type of their underlying item. Values pass through GetValue, which replaces
 * the literal CURRENT_USER with the logged-in user's name.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Dialog.Public.FindAdvanced.InoGrammar;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using RenmeNia.Nls;
using System;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal static class XFindArgExtensions
    {
        private static string GetValue(FSQLSimpleQuery q, K_TYPE t)
        {
            string result = q.GetValue(t);
            return result == "CURRENT_USER" ? ApplicationFramework.Public.Ino.Site.Login.UserName : result;
        }
        internal static ARG_XFindTerm GetXFindArg(this ARG_XFindSqlIntelliSenseMetaProperty mprop, FSQLSimpleQuery q)
        {
            if (mprop.Vattr == MM2ElemConstants.PropID_CReferencedByHistory
                || mprop.Vattr == MM2ElemConstants.PropID_CReferencesHistory)
            {
                // The returned flag tells the term whether the dates read from the query apply.
                // The out dates are passed along in either case.
                bool checkDateInterval = q.GetDateTimeInterval(out DateTime fromDate, out DateTime toDate);
                // ReferencesHistory searches deleted references and ReferencedByHistory does not.
                // The item id is left as the wildcard *.
                bool searchDeleted = (mprop.Vattr == MM2ElemConstants.PropID_CReferencesHistory);
                string itId = "*";
                return new ARG_XFindHistoryTerm(checkDateInterval, fromDate, toDate, searchDeleted, itId);
            }

            string propVal = GetValue(q, mprop.KType);

            return new ARG_XFindPropertyTerm(
                q.IsNot, mprop.Vattr, q.Operator, q.Operator == K_OPERATOR.IsNull, propVal);
        }

        internal static ARG_XFindTerm GetXFindArg(this ARG_XFindSqlIntelliSenseProfileProperty sprop, FSQLSimpleQuery q)
        {
            // Computed once and shared by every branch below.
            bool opIsNull = q.Operator == K_OPERATOR.IsNull;
            switch (sprop.Item)
            {
                case MMLabel label:
                    return new ARG_XFindLabelByMMLabelTerm(
                        q.IsNot, label, q.Operator, opIsNull, GetValue(q, sprop.KType));

                case MMText text:
                    string propText = GetValue(q, sprop.KType);
                    return new ARG_XFindTextOperatorByMMTextTerm(
                        q.IsNot, text, q.Operator, opIsNull, false, propText);

                case MMStereotypeProperty stProp:
                    return new ARG_XFindStereoPropByMMStereotypePropertyTerm(
                        q.IsNot, stProp, q.Operator, opIsNull, GetValue(q, sprop.KType));

                case MMStereotypeTSOption stOpt:
                    // This branch reads the query value directly, so a CURRENT_USER value reaches
                    // the term unchanged.
                    return new ARG_XFindStereoOptionByMMStereotypeTSOptionTerm(
                        q.IsNot, stOpt, q.Operator, opIsNull, q.GetValue(sprop.KType));

                default:
                    throw new ArgumentException("sprop");
            }
        }
    }
}
