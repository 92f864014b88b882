/*
 * Keeps per-document state for one attached Word document: the document, an id string, a task
 * pane, a controller, a control-state recorder and a snapshot of ribbon control state keyed by
 * control Id. Assigning Ribbon walks the feature tab and records each control. The Add methods
 * change only entries that already exist, and the Get methods read them back, falling back to null
 * or a caller default for unknown ids. So Ribbon must be assigned before any update has an effect.
 */
using Microsoft.Office.Interop.Word;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.IR4W.UserControls;
using SOLNONEX.Office.Shared.Controls.Window;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;

namespace SOLNONEX.Office.IR4W.Utils
{
    public class PlugInClone {

        /// <summary>
        /// Starts at -1 and holds that value until a caller assigns a hash code.
        /// </summary>
        private int _customTaskPaneHashCode = -1;

        /// <summary>
        /// Static, so one flag is shared by every instance rather than kept per document.
        /// </summary>
        public static bool IsDocumentChanging;

        #region Constructor

        /// <summary>
        /// Leaves DocumentAttached and UUID null.
        /// </summary>
        public PlugInClone() {
        }

        public PlugInClone(Document doc, string uuid) {
            DocumentAttached = doc;
            UUID = uuid;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Used to identify the Document Attached
        /// </summary>
        public Document DocumentAttached { get; set; }

        public int CustomTaskPaneHashCode {
            get => _customTaskPaneHashCode;
            set => _customTaskPaneHashCode = value;
        }

        public string UUID;

        public InnoreqTaskPane TaskPane { get; set; }

        public SOLNONEX.Office.ApplicationController.ApplicationController ApplicationController { get; set; }

        public RecordControlState ButtonStateRecorder { get; set; }

        public InnoreqRibbon Ribbon {
            set {
                // Write-only, and it throws on null. Each assignment re-reads every control in
                // every group of tabFeatures.
                foreach (var group in value.tabFeatures.Groups) {
                    foreach (RibbonControl ribbonControl in group.Items) {
                        RibbonItem ri = new RibbonItem() {
                            Enabled = ribbonControl.Enabled,
                            Id = ribbonControl.Id,
                            Tag = ribbonControl.Tag
                        };

                        // Only combo boxes get dropdown items and text. Other controls store just
                        // Enabled, Id and Tag.
                        if (ribbonControl is RibbonComboBox rcb) {
                            if (rcb.Items.Count > 0) {
                                ri.Items = new List<RibbonItem>();
                                foreach (RibbonDropDownItem rddi in rcb.Items) {
                                    ri.Items.Add(new RibbonItem() {
                                        Tag = rddi.Tag,
                                        Text = rddi.Label,
                                        Image = rddi.Image
                                    });
                                }

                                // Text is copied only when the combo has items, so an empty combo
                                // leaves Text null.
                                ri.Text = rcb.Text;
                            }
                            else {
                                // An empty combo stores null rather than an empty list, so
                                // GetItemsForItem returns null for it.
                                ri.Items = null;
                            }
                        }

                        // A later control with the same Id wins. An existing entry is replaced
                        // whole, so any earlier Add changes to it are lost.
                        if (!_ribbonStored.ContainsKey(ribbonControl.Id)) {
                            _ribbonStored.Add(ribbonControl.Id, ri);
                        }
                        else {
                            _ribbonStored[ribbonControl.Id] = ri;
                        }
                    }
                }
            }
        }

        public class RibbonItem {
            public string Id {
                get; set;
            }

            public bool Enabled {
                get; set;
            }

            public Image Image {
                get; set;
            }

            public List<RibbonItem> Items {
                get; set;
            }

            public object Tag {
                get; set;
            }

            public string Text {
                get; set;
            }
        }

        /// <summary>
        /// Keyed by control Id with the default case-sensitive ordinal string comparison.
        /// </summary>
        private readonly Dictionary<string, RibbonItem> _ribbonStored = new Dictionary<string, RibbonItem>();

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns false and stores nothing when the id was never recorded by the Ribbon setter.
        /// </summary>
        public bool AddTagToItem(string id, object tag) {
            if (_ribbonStored.ContainsKey(id)) {
                _ribbonStored[id].Tag = tag;
                return true;
            }

            return false;
        }

        public bool AddEnabledToItem(string id, bool enabled) {
            if (_ribbonStored.ContainsKey(id)) {
                _ribbonStored[id].Enabled = enabled;
                return true;
            }

            return false;
        }

        public bool AddTextToItem(string id, string value) {
            if (_ribbonStored.ContainsKey(id)) {
                _ribbonStored[id].Text = value;
                return true;
            }

            return false;
        }

        public bool AddImageToRibbonItem(string id, Bitmap value) {
            if (_ribbonStored.ContainsKey(id)) {
                _ribbonStored[id].Image = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds new entries from the dropdown items, then replaces or appends them depending on
        /// clearBefore.
        /// </summary>
        public List<RibbonItem> AddItemsForItem(string id, RibbonDropDownItem[] allItems, bool clearBefore) {
            if (_ribbonStored.ContainsKey(id)) {
                var newList = new List<RibbonItem>();
                if (allItems != null) {
                    foreach (RibbonDropDownItem rddi in allItems) {
                        newList.Add(new RibbonItem() {
                            Tag = rddi.Tag,
                            Text = rddi.Label,
                            Image = rddi.Image
                        });
                    }
                }

                // Example: stored [A,B] with allItems [C] gives [A,B,C] when clearBefore is false,
                // and [C] when it is true. A null allItems with clearBefore true leaves an empty
                // list.
                _ribbonStored[id].Items = clearBefore || _ribbonStored[id].Items == null ? newList : _ribbonStored[id].Items.Concat(newList).ToList();
            }

            return null;
        }

        /// <summary>
        /// The stored value wins even when it differs from defaultValue. The default is used only
        /// for unknown ids.
        /// </summary>
        public bool GetEnabledForItem(string id, bool defaultValue) {
            if (_ribbonStored.ContainsKey(id)) {
                return _ribbonStored[id].Enabled;
            }

            return defaultValue;
        }

        public string GetTextFromItem(string id) {
            if (_ribbonStored.ContainsKey(id)) {
                return _ribbonStored[id].Text;
            }

            return null;
        }

        public Image GetImageForItem(string id) {
            if (_ribbonStored.ContainsKey(id)) {
                return _ribbonStored[id].Image;
            }

            return null;
        }

        /// <summary>
        /// A stored null Tag is returned as null, not replaced by defaultValue.
        /// </summary>
        public object GetTagForItem(string id, object defaultValue) {
            if (_ribbonStored.ContainsKey(id)) {
                return _ribbonStored[id].Tag;
            }

            return defaultValue;
        }

        public List<RibbonItem> GetItemsForItem(string id) {
            if (_ribbonStored.ContainsKey(id)) {
                return _ribbonStored[id].Items;
            }

            return null;
        }

        #endregion Methods

    }
}
