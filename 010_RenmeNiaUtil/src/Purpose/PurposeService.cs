/*
 * Maps purpose keys to PurposeInfo records (bitmap name, data format and editing flags) in one
 * lazily created, process-wide instance. The private constructor registers the built-in purposes,
 * AddInfo lets callers register more afterwards, and the getters look up a key and fall back to a
 * fixed default when it is missing. Lookups use the dictionary's default comparer, so a key must
 * match exactly, including case.
 */
using System;
using System.Collections.Generic;

namespace RenmeNia.Util.Purpose
{
    public class PurposeService
    {
        private static readonly Lazy<PurposeService> LazyInstance = 
            new Lazy<PurposeService>(() => { return new PurposeService(); });
        public static PurposeService Instance => LazyInstance.Value;

        #region purpose scpecific constants
        /// <summary>
        /// The constructor uses these values as dictionary keys when the singleton is first built,
        /// so a later change to a field does not re-key entries already stored.
        /// </summary>
        public static string PurposeFind = "RenmeNia.Find";
        public static string PurposeBeamer = "RenmeNia.Beamer";
        public static string PurposeImpactAnalysisContent = "RenmeNia.ImpactAnalysis.Content";
        public static string PurposeImpactAnalysisDisplay = "RenmeNia.ImpactAnalysis.Display";
        public static string PurposeMerge = "RenmeNia.Merge";
        public static string PurposePerspectives = "RenmeNia.Perspectives";
        public static string PurposeTableViews = "RenmeNia.TableViews";
        public static string PurposeOpenAPIExport = "RenmeNia.OpenAPIExport";
        public static string PurposeOpenAPIImport = "RenmeNia.OpenAPIImport";
        public static string PurposeBPMNImport = "RenmeNia.BPMNImport";
        public static string PurposeDMNImport = "RenmeNia.DMNImport";
        public static string PurposeBpandaConnector = "RenmeNia.BpandaConnector";
        public static string PurposeSmartfactsControls = "RenmeNia.Smartfacts";
        public static string PurposeSAP = "RenmeNia.SAP";
        public static string PurposeArchiMateImport = "RenmeNia.ArchiMateImport";
        public static string PurposeArchiMateExport = "RenmeNia.ArchiMateExport";
        public static string PurposeBI = "RenmeNia.BI";
        public static string PurposeProcessCharacteristics = "RenmeNia.ProcessCharacteristics";
        public static string PurposeSvgGeneration = "RenmeNia.SvgGeneration";
        #endregion

        private readonly Dictionary<string, PurposeInfo> _purposeDict = new Dictionary<string, PurposeInfo>();

        #region ctor
        private PurposeService()
        {
            // Arguments follow AddInfo's order: bitmap name, format, hasEditor, canEditWhenBroken,
            // readOnly. For example, Find has an editor, can be edited when broken and is not
            // read-only.
            _purposeDict.Add(PurposeFind, new PurposeInfo("prp_find", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposeBeamer, new PurposeInfo("prp_beamer", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposeImpactAnalysisContent, new PurposeInfo("prp_impactcontent", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposeImpactAnalysisDisplay, new PurposeInfo("prp_impactdisplay", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposeMerge, new PurposeInfo("prp_merge", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposePerspectives, new PurposeInfo("prp_perspectives", PurposeFormat.XML, true, false, true)); //readonly
            _purposeDict.Add(PurposeTableViews, new PurposeInfo("prp_tableviews", PurposeFormat.XML, true, false, true)); //readonly
            // OpenAPI export and import are two keys with the same bitmap name and the same flags.
            _purposeDict.Add(PurposeOpenAPIExport, new PurposeInfo("prp_openapi", PurposeFormat.Json, true, false, false));
            _purposeDict.Add(PurposeOpenAPIImport, new PurposeInfo("prp_openapi", PurposeFormat.Json, true, false, false));
            _purposeDict.Add(PurposeBPMNImport, new PurposeInfo("prp_bpmnimport", PurposeFormat.Json, true, true, false));
            _purposeDict.Add(PurposeDMNImport, new PurposeInfo("prp_dmnimport", PurposeFormat.Json, true, true, false));
            _purposeDict.Add(PurposeBpandaConnector, new PurposeInfo("prp_pandaconnector", PurposeFormat.Json, false, true, false));
            _purposeDict.Add(PurposeSmartfactsControls, new PurposeInfo("prp_smartfactscontrols", PurposeFormat.Json, false, true, false));
            _purposeDict.Add(PurposeSAP, new PurposeInfo("prp_sap", PurposeFormat.Json, false, true, false));
            _purposeDict.Add(PurposeArchiMateImport, new PurposeInfo("prp_archimate", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposeArchiMateExport, new PurposeInfo("prp_archimateexport", PurposeFormat.XML, true, true, false));
            _purposeDict.Add(PurposeBI, new PurposeInfo("prp_businessintelligence", PurposeFormat.XML, false, true, false));
            _purposeDict.Add(PurposeProcessCharacteristics, new PurposeInfo("prp_processcharacteristics", PurposeFormat.Json, false, true, false));
            // SVG generation is the only built-in purpose that is read-only, has no editor and
            // cannot be edited when broken.
            _purposeDict.Add(PurposeSvgGeneration, new PurposeInfo("prp_svggeneration", PurposeFormat.XML, false,false,true));
        }
        #endregion
        #region methods

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the purpose is already present, built-in ones
        /// included, and ArgumentNullException for a null purpose. The defaults give no editor,
        /// allow editing when broken and are not read-only.
        /// </summary>
        public void AddInfo(string purpose, string bitmapName, PurposeFormat format, bool hasEditor=false, bool canEditWhenBroken=true, bool readOnly = false)
        {
            var info = new PurposeInfo(bitmapName, format, hasEditor,canEditWhenBroken,readOnly);
            _purposeDict.Add(purpose, info);
        }

        public PurposeInfo GetInfo(string purpose)
        {
            // An unknown purpose gives null, so callers must check the result before using it; a
            // null purpose throws ArgumentNullException.
            return _purposeDict.TryGetValue(purpose, out var info) ? info : null;
        }

        public PurposeFormat GetFormat(string purpose)
        {
            // Example: GetFormat(PurposeOpenAPIExport) gives Json, while an unregistered key gives
            // PurposeFormat.None.
            return _purposeDict.TryGetValue(purpose, out var info) ? info.Format : PurposeFormat.None;
        }

        public string GetBitmapName(string purpose)
        {
            // Unregistered purposes fall back to a generic bitmap name; for example,
            // GetBitmapName(PurposeMerge) gives prp_merge, but an unknown key gives prp_plugin.
            return _purposeDict.TryGetValue(purpose, out var info) ? info.BitmapName : "prp_plugin";
        }

        public bool IsReadOnly(string purpose)
        {
            // False for unknown keys; among the built-in purposes, only Perspectives, TableViews
            // and SvgGeneration give true.
            return _purposeDict.TryGetValue(purpose, out var info) && info.ReadOnly;
        }
        #endregion
    }
   
}
