/*
 * Holds the tag names under which find settings are written to and read from XML. The names cover
 * the search mode, name and text matching options, property comparisons built from a type,
 * operator, negation and value, time ranges, stereotype filters and where results are shown. They
 * are C# const strings, so their text is compiled into each assembly that uses them.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.Util.Public;
using System;
using System.Linq.Expressions;

namespace RenmeNia.ApplicationFramework.Find.Classes
{
    public static class FindXmlTags
    {
        /// <summary>
        /// Every value here equals its constant's own identifier, for example Name is "Name" and
        /// KM3 is "KM3". Renaming a constant therefore leaves the stored tag unchanged. Editing a
        /// value changes the tag text itself, and XML written with the old text would no longer
        /// match.
        /// </summary>
        public const string Name = "Name";
        public const string Names = "Names";
        public const string Vattrs = "Vattrs";
        public const string FindMode = "FindMode";
        public const string Vocl = "Vocl";
        public const string ExactVocl = "ExactVocl";
        public const string UseSelection = "UseSelection";
        public const string Combinator = "Combinator";
        public const string PropType = "PropType";
        public const string Operator = "Operator";
        public const string Isnot = "Isnot";
        public const string Value = "Value";
        public const string Text = "Text";
        public const string IsCase = "IsCase";
        public const string MatchWord = "MatchWord";
        public const string IsRegExpr = "IsRegExpr";
        public const string SpecName = "SpecName";
        public const string Query = "Query";
        public const string Argument = "Argument";
        public const string Type = "Type";
        public const string User = "User";
        public const string Label = "Label";
        public const string OverwriteResultRegion = "OverwriteResultRegion";
        public const string IncludeSubelementsRecommended = "IncludeSubelementsRecommended";
        public const string UseCreation = "UseCreation";
        public const string StartTimestamp = "StartTimestamp";
        public const string EndTimestamp = "EndTimestamp";
        public const string Category = "Category";
        public const string KM3 = "KM3";
        public const string MRUQuery = "MRUQuery";
        public const string UseAll = "UseAll";
        public const string StereotypeName = "StereotypeName";
        public const string StereotypeUuid = "StereotypeUuid";
        public const string StereoOption = "StereoOption";
        public const string TypeSystem = "TypeSystem";
        public const string ResultInResultRegion = "ResultInResultRegion";
        public const string ResultInTableView = "ResultInTableView";
        public const string TableViewName = "TableViewName";
        public const string TableViewIsModel = "TableViewIsModel";
    }
}
