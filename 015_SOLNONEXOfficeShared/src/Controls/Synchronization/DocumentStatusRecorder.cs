/*
 * Saves and restores the state of a tree of table elements in the document's custom XML parts,
 * keyed per model. RecordDocumentState flattens the visible tree into a marker-delimited string of
 * uuid, parent and next-sibling entries. For models that are not alternative, it also stores a
 * Base64 BinaryFormatter snapshot of each displayed element's repository cells and statuses.
 * ApplyRecordedDocumentState reads both back, inserts elements that exist only in the document at
 * their recorded places, and recomputes each node's sync status and action. Each element's own
 * cell data lives in a separate part whose root name is an MD5-derived tag of its uuid and model;
 * the static helpers write those parts and GetElementDataFromXml reads them. OnlyInDocElements is
 * filled by ProcessDocumentForElements and drained into the element list when the online tree is
 * applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Formats.Nrbf;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using RenmeNia.Util;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.EventArgs;
using SOLNONEX.Office.Shared.Interfaces;
using Microsoft.Office.Core;

namespace SOLNONEX.Office.Shared.Controls.Synchronization{
	public partial class DocumentStatusRecorder {
		/// <summary>
		/// Name of the child that holds a stereotype uuid in an element's cell part; when the part
		/// is read, its text is replaced by the uuid of the stereotype passed in.
		/// </summary>
		protected static string StereotypeXmlTag{get {return "Stereotype";}}
		/// <summary>
		/// Passed as the omitted optional argument of CustomXMLParts.Add, a COM call.
		/// </summary>
		protected static object Missing = Type.Missing;

		/// <summary>
		/// Opens each entry of the serialized tree, as in "_U a P r B b". The parsers split entries
		/// at every underscore, so no uuid, parent or sibling value may contain one.
		/// </summary>
		readonly string _dictSerializationOfKey = "_U ";//String that wont appear in cells data 
		/// <summary>
		/// Separates an entry's uuid from its parent part.
		/// </summary>
		readonly string _dictSerializationOfValue = " P ";//String that wont appear in cells data
		/// <summary>
		/// Used only in the online format: separates the parent uuid from the uuid of the next
		/// sibling, which may be empty.
		/// </summary>
		readonly string _dictSerializationOfBroher = " B ";
		/// <summary>
		/// Root name of the part that holds the serialized tree, with one child element per model
		/// tag.
		/// </summary>
		readonly string _xmlTreeTag = "TreeStructures";
		/// <summary>
		/// Root name of the part that holds the Base64 repository snapshot, with one child element
		/// per model tag.
		/// </summary>
		readonly string _xmlLastRepStatusTag = "LastRepositoryStatus";

		/// <summary>
		/// Attached to ValueUpdated on each element that the AddElementToRoots methods insert.
		/// </summary>
		readonly EventHandler<ValueUpdatedEventArgs> _cellValueChanged;
		readonly IAppController _appController;
		
		/// <summary>
		/// This is the caller's own dictionary. The constructor empties it,
		/// ProcessDocumentForElements fills it, and OrderByPriority inserts its elements into the
		/// list.
		/// </summary>
		protected Dictionary<string, ITableElementNode> OnlyInDocElements;
		/// <summary>
		/// Cell data by uuid as handed to ApplyRecordedDocumentState; only the online path reads
		/// it.
		/// </summary>
		protected Dictionary<string, Dictionary<string, string>> XmlData;
		protected IModel _loadingModel;
		protected TableElementNodeList _elementsList;
		protected CustomXMLParts _xmlDocumentParts;

		 /// <summary>
		 /// The model, controller and parts must not be null. The element list, handler and
		 /// dictionary are not checked.
		 /// </summary>
		 public DocumentStatusRecorder(IModel model, TableElementNodeList elementList, IAppController controller, EventHandler<ValueUpdatedEventArgs> itemCellValueChanged, Dictionary<string, ITableElementNode> onlyInDocumentElement, CustomXMLParts xmlDocumentParts) {
			if (model == null) {
				throw new ArgumentNullException("model");
			}
			if (controller == null) {
				throw new ArgumentNullException("AppController");
			}
			if (xmlDocumentParts == null) {
				throw new ArgumentNullException("CustomXMLParts");
			}

			_loadingModel = model;
			_elementsList = elementList;
			_appController = controller;
			_cellValueChanged = itemCellValueChanged;
			OnlyInDocElements = onlyInDocumentElement;
			// Clears the instance the caller passed in, so the caller sees it emptied too.
			if (OnlyInDocElements != null) { OnlyInDocElements.Clear(); }
			_xmlDocumentParts = xmlDocumentParts;
		}

		/// <summary>
		/// Returns true only when a new tree part is created. If a part for the tree tag already
		/// exists, its model child is rewritten and the method falls through to false. Any
		/// exception is logged and also gives false.
		/// </summary>
		public bool RecordDocumentState() {
			try {
				if (!IsValidDocumentState()) { return false; }
				bool altModel = IsAlternativeModel();
				var modelTag = GetModelTagForXmlGridStructure(_loadingModel);
				// For alternative models this includes every element. Otherwise it includes only
				// displayed elements and those only in the document. The result is in tree order,
				// and it is null when the list is empty.
				List<string> sortedTreeList = GetOrderedListOfElementsInOnlineDocument(altModel);
				if (sortedTreeList == null) { return false; }
				// Online entries carry parent and next sibling; alternative entries carry only the
				// parent.
				var sortedTree = altModel ? SortedAlternativeListToSortedDictionary(sortedTreeList) : SortedOnlineListToSortedDictionary(sortedTreeList);
				if (sortedTree == null) { return false; }
				var dictionaryString = DictionaryToString(sortedTree);
				if (!altModel) {
					// Writes the repository snapshot before the tree, into its own part under the
					// same model tag.
					AddRequirementLastRepositoryDataInXml();
				}
				if (!UpdateExistingXmlPart(dictionaryString, modelTag, _xmlTreeTag)) {
					// No tree part exists yet, so a new one is created with this model's child in
					// it.
					string xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><" + _xmlTreeTag + " xmlns=\"http://schemas.microsoft.com/vsto/samples\"><" + modelTag + ">" + dictionaryString + "</" + modelTag + "></" + _xmlTreeTag + ">";
					AddNewCustomXmlPart(xmlString, _xmlDocumentParts);
					return true;
				}
			} catch (Exception e) {
				ApplicationLogManager.ProcessError(e, "", false);
			}
			return false;
		}

		/// <summary>
		/// Returns true when no tree is recorded for this model. Returns false when an exception is
		/// thrown, and the exception is swallowed without logging. Both paths end by marking the
		/// document as using uuid-based identifiers.
		/// </summary>
		public bool ApplyRecordedDocumentState(Dictionary<string, System.Collections.Generic.Dictionary<string, string>> xmlData) {
			try {
				if (!IsValidDocumentState()) { return false; }
				bool altModel = IsAlternativeModel();
				bool ret = false;
				var modelTag = GetModelTagForXmlGridStructure(_loadingModel);
				string nodeData = GetNodeXmlData(modelTag, _xmlTreeTag);
				if (!string.IsNullOrEmpty(nodeData)) {
					// The first list entry is used as the root that unplaced nodes fall back to.
					var rootNode = _elementsList[0];
					if (altModel) {
						AddNodesFromXmlToAlternativeModel(rootNode, nodeData);
						ret = true;
					} else {
						// Stored before the call, because AddNodesFromXmlToOnlineModel passes this
						// field to UpdateSecondLayer.
						XmlData = xmlData;
						ret = AddNodesFromXmlToOnlineModel(rootNode, nodeData);
					}
					ScanDocumentForValues();
				} else {
					ret = true;
				}

				MarkAsUsingUuidBaseCellIdentifiers(_loadingModel, _xmlDocumentParts);
				return ret;
			} catch (Exception) {													
			}
			return false;
		}

		/// <summary>
		/// Returns false when no displayed, non-new element has a second-layer entry. Like
		/// RecordDocumentState, it returns true only when a new part is created and false when an
		/// existing part is updated.
		/// </summary>
		public bool AddRequirementLastRepositoryDataInXml() {
			try {
				var dataToStore = BuildLastRepositoryStatusInfo();
				if (dataToStore.Count == 0) { return false; }
				var binFormatter = new BinaryFormatter();
				// The Simple style writes assembly names without version. GetXmlSecondLayer reads
				// the stream by member names, not through this formatter.
				binFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
				var binString = "";
				using (var mStream = new MemoryStream()) {
					binFormatter.Serialize(mStream, dataToStore);
					var bytesArray = mStream.ToArray();
					binString = System.Convert.ToBase64String(bytesArray);
				}

				var modelTag = GetModelTagForXmlGridStructure(_loadingModel);
				if (!UpdateExistingXmlPart(binString, modelTag, _xmlLastRepStatusTag)) {
					var xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><" + _xmlLastRepStatusTag + " xmlns=\"http://schemas.microsoft.com/vsto/samples\"><" + modelTag + ">" + binString + "</" + modelTag + "></" + _xmlLastRepStatusTag + ">";
					AddNewCustomXmlPart(xmlString, _xmlDocumentParts);
					return true;
				}
			} catch (Exception e) {
				ApplicationLogManager.AddInError_Document(e, false);
			}
			return false;
		}

		/// <summary>
		/// Only entries with a "Parent" key are visited. An element missing from the list becomes
		/// an only-in-document element once per uuid, and it is linked to its parent when that
		/// parent is listed. An element already in the list is marked visible. The input dictionary
		/// is returned unchanged.
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> ProcessDocumentForElements(Dictionary<string, Dictionary<string, string>> uuidListWithData) {
			var arrayList = RearrangeXmlRequirements(uuidListWithData);
			foreach (XMLRequirementSorter casted in arrayList) {
				var currentUUID = casted.UUID;
				var xmlElementData = new Dictionary<string, string>();
				if (uuidListWithData.ContainsKey(currentUUID)) {
					xmlElementData = uuidListWithData[currentUUID];
				} else {
					xmlElementData = GetElementDataFromXml(currentUUID);
				}
				if (!_elementsList.ContainsUUID(currentUUID)) {
					//Is not in visible list.
					if (xmlElementData.ContainsKey("Parent") && !OnlyInDocElements.ContainsKey(currentUUID)) {						
						var element = CreateOnlyInDocElementFromXml(currentUUID, xmlElementData);
						if (element != null) {							
							// Overwrites the uuid of the created element so that it keeps the uuid
							// recorded in the document.
							element.Element.UUID = currentUUID;
							if (_elementsList.ContainsUUID(xmlElementData["Parent"])) {
								element.Parent = _elementsList[xmlElementData["Parent"]];
							}
							OnlyInDocElements.Add(element.Element.UUID, element);
						}
					}
				} else {
					var existingNode = _elementsList[currentUUID];
					if (existingNode != null && existingNode.Element != null) {
						AddToVisibleItems(currentUUID, existingNode.IsElementSupported, false);
					}
				}
			}
			return uuidListWithData;
		}

		/// <summary>
		/// Scans every part whose root starts with "Requirement" for its UUID child. Any exception,
		/// such as a duplicate uuid reaching Add, is logged and ends the scan with whatever was
		/// collected so far.
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> GetAllRequirementsFromXmlWithData() {
			var reqCustomParts = new Dictionary<string, Dictionary<string, string>>();
			try {
				if (_xmlDocumentParts != null) {
					foreach (CustomXMLPart customXML in _xmlDocumentParts) {
						var xpath = customXML.DocumentElement;
						if (xpath != null && xpath.BaseName != null && xpath.FirstChild != null && xpath.BaseName.StartsWith("Requirement")) {
							foreach (Microsoft.Office.Core.CustomXMLNode xmlNode in xpath.FirstChild.ChildNodes) {
								if (xmlNode.BaseName != null && xmlNode.BaseName.Equals("UUID")) {
									string uuidData = xmlNode.Text;
									// The tag hashes the uuid with this model's name, type and
									// repository. A part whose root differs belongs to another
									// model or uses an older tag, and it is skipped.
									var xmlTag = GetElementXmlTag(uuidData, _loadingModel);

									if (!xpath.BaseName.Equals(xmlTag)) { break; }//addin upgrade
									reqCustomParts.Add(uuidData, GetElementDataFromXml(uuidData));

									// Only the first UUID child of each part is considered.
									break;
								}
							}
						}
					}
				}
			} catch (Exception e) {
				ApplicationLogManager.AddInError_Document(e, true);
			}
			return reqCustomParts;
		}

		private Dictionary<string, ITableElement> GetModelSecondLayer() {
			return _appController.GetSecondLayer(_loadingModel);
		}

		private bool? IsElementSyncWithCache(ITableElementNode element) {
			return _appController.IsSyncronizedWithCache(element.Element);
		}

		private SyncronizationStatus GetCombinedStatus(SyncronizationStatus statusInDoc, SyncronizationStatus statusInXml) {
			return _appController.GetCombinedSyncStatus(statusInDoc, statusInXml);
		}

		/// <summary>
		/// Covers displayed nodes that are not new and are present in the controller's second
		/// layer. Each entry copies the layer's cell values, the node's last repository status and
		/// the layer's modify info, and keeps the node's current status as RootStatus.
		/// </summary>
		private Dictionary<string, SerializableSecondLayerElement> BuildLastRepositoryStatusInfo() {
			Dictionary<string, SerializableSecondLayerElement> dataToStore = new Dictionary<string, SerializableSecondLayerElement>();
			var nodesInVisibleList = _elementsList.Where(p => p.IsDisplayed && !(p.Status == SyncronizationStatus.IsNew));
			var eleFirstLayer = GetModelSecondLayer();
			foreach (var node in nodesInVisibleList) {
				if (eleFirstLayer.ContainsKey(node.Element.UUID)) {
					var cells = new Dictionary<string, string>();
					var currElement = eleFirstLayer[node.Element.UUID];
					foreach (var pair in currElement.Cells) {
						cells.Add(pair.Key, pair.Value.Value);
					}
					var current = new SerializableSecondLayerElement(cells, node.LastRepositoryStatus, currElement.StrInfoModify);
					current.RootStatus = node.Status;
					dataToStore.Add(currElement.UUID, current);
				}
			}
			return dataToStore;
		}

		private Dictionary<string, string> SortedOnlineListToSortedDictionary(List<string> sortedTree) {
			var tempState = new Dictionary<string, string>();
			foreach (var itmInTemp in sortedTree) {
				var currentElm = _elementsList[itmInTemp];
				if (currentElm != null && currentElm.Element != null) {
					string itemParent = null;
					if (currentElm.Parent != null && currentElm.Parent.Element != null) {
						itemParent = currentElm.Parent.Element.UUID;
					}
					// A root-level element has no parent uuid, so the null concatenates to just
					// the sibling marker, and parsing later yields an empty parent.
					itemParent += _dictSerializationOfBroher;
					// Records the next sibling so that OrderByPriority can insert before it. For
					// example, with sons [x, y, z] of P, x stores "P B y" and z stores "P B " with
					// no sibling.
					if (currentElm.Parent != null && currentElm.Parent.Sons.Count > 1) {
						var pos = currentElm.Parent.Sons.IndexOf(currentElm);
						if (currentElm.Parent.Sons.Count >= pos + 2) {
							var ubiNode = currentElm.Parent.Sons[pos + 1];
							if (ubiNode != null && ubiNode.Element != null) {
								itemParent += ubiNode.Element.UUID;
							}
						}
					}
					tempState.Add(currentElm.Element.UUID, itemParent);
				}
			}

			// Returning null on an empty result makes RecordDocumentState stop without writing.
			if (tempState.Count > 0) {
				return tempState;
			}
			return null;

		}

		private Dictionary<string, string> SortedAlternativeListToSortedDictionary(List<string> sortedTree) {
			var tempState = new Dictionary<string, string>();
			foreach (var itmInTemp in sortedTree) {
				var currentElm = _elementsList[itmInTemp];
				if (currentElm != null && currentElm.Element != null) {
					// Parent-less elements store an empty parent, which
					// AddNodesFromXmlToAlternativeModel maps to the root.
					tempState.Add(currentElm.Element.UUID, currentElm.Parent != null && currentElm.Parent.Element != null ? currentElm.Parent.Element.UUID : "");
				}
			}
			if (tempState.Count > 0) {
				return tempState;
			}
			return null;
		}

		/// <summary>
		/// An empty input gives an empty dictionary. A non-empty input in which no entry is parsed
		/// gives null. A repeated uuid makes Add throw.
		/// </summary>
		protected Dictionary<string, string> AlternativeModelStringToDictionary(string sortedTree) {
			var d = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(sortedTree)) { return d; }
			while (sortedTree.Contains("_")) {
				int initialPos = sortedTree.IndexOf("_");
				int nextPos = -1;
				if ((initialPos + 2) <= sortedTree.Length) {
					string subString = sortedTree.Substring(initialPos + 1);
					// This is the index of the next underscore in the full string. When there is
					// none, it equals initialPos, which is 0 once only the last entry remains, so
					// that entry is taken whole.
					nextPos = (subString.Contains("_") ? subString.IndexOf("_") : -1) + (initialPos + 1);
				}

				var wholeString = "";
				if (nextPos > 0) {
					wholeString = sortedTree.Substring(0, (nextPos));
				} else {
					wholeString = sortedTree;
				}

				var lengthValue = _dictSerializationOfValue.Length;
				var lengthUuid = _dictSerializationOfKey.Length;
				// The key marker is at index 0, so the start is 3 and the length is the value
				// marker's index minus 3, which is exactly the uuid.
				var stripedUuid = wholeString.Substring(wholeString.IndexOf(_dictSerializationOfKey) + lengthUuid, wholeString.IndexOf(_dictSerializationOfValue) - lengthValue);
				var stripedParentUuidIcr = wholeString.Substring((wholeString.IndexOf(_dictSerializationOfValue) + lengthValue));
				d.Add(stripedUuid, stripedParentUuidIcr);

				// Removes the consumed entry so that the next loop starts at the following
				// underscore.
				sortedTree = sortedTree.Replace(wholeString, "");
			}
			if (d.Count > 0) {
				return d;
			}
			return null;
		}

		/// <summary>
		/// Parses entries as uuid to (parent, next sibling). For example, "_U a P r B b_U b P r B "
		/// gives a to (r, b) and b to (r, ""). An entry without the sibling marker gets (null,
		/// null).
		/// </summary>
		protected Dictionary<string, KeyValuePair<string, string>> OnlineModelStringToDictionary(string sortedTree) {
			var d = new Dictionary<string, KeyValuePair<string, string>>();
			if (string.IsNullOrEmpty(sortedTree)) { return d; }
			while (sortedTree.Contains("_")) {
				int initialPos = sortedTree.IndexOf("_");
				int nextPos = -1;
				if ((initialPos + 2) <= sortedTree.Length) {
					string subString = sortedTree.Substring(initialPos + 1);
					nextPos = (subString.Contains("_") ? subString.IndexOf("_") : -1) + (initialPos + 1);
				}

				var wholeString = "";
				if (nextPos > 0) {
					wholeString = sortedTree.Substring(0, (nextPos));
				} else {
					wholeString = sortedTree;
				}


				var lengthValue = _dictSerializationOfValue.Length;
				var lengthUuid = _dictSerializationOfKey.Length;
				var stripedUuid = wholeString.Substring(wholeString.IndexOf(_dictSerializationOfKey) + lengthUuid, wholeString.IndexOf(_dictSerializationOfValue) - lengthValue);
				var stripedParents = wholeString.Substring((wholeString.IndexOf(_dictSerializationOfValue) + lengthValue));

				string stripedParentUuid = null;
				string stripedParebtBroher = null;
				if (stripedParents.Contains(_dictSerializationOfBroher)) {
					var pos = stripedParents.IndexOf(_dictSerializationOfBroher);
					stripedParentUuid = stripedParents.Substring(0, pos);
					stripedParebtBroher = stripedParents.Substring((pos + _dictSerializationOfBroher.Length));
				}

				d.Add(stripedUuid, new KeyValuePair<string, string>(stripedParentUuid, stripedParebtBroher));

				sortedTree = sortedTree.Replace(wholeString, "");
			}
			if (d.Count > 0) {
				return d;
			}
			return null;
		}

		/// <summary>
		/// Concatenates entries in the dictionary's enumeration order, which is the order they were
		/// added from the sorted list. Returns null when the dictionary is empty.
		/// </summary>
		private string DictionaryToString(Dictionary<string, string> sortedTree) {
			var state = "";
			foreach (var itm in sortedTree) {
				state += _dictSerializationOfKey + itm.Key + _dictSerializationOfValue + itm.Value;
			}
			if (!string.IsNullOrEmpty(state)) {
				return state;
			} else {
				return null;
			}
		}

		private List<string> GetOrderedListOfElementsInOnlineDocument( bool isAlternativeModel=false) {
			var idrsToProcess = new List<string>();
			foreach (var cell in _elementsList) {
				if (cell != null && cell.Element != null) {
					if (isAlternativeModel ||  (!isAlternativeModel  &&  (cell.ReqStatus == RequirementStatus.OnlyInDocument || cell.IsDisplayed) )) {
						idrsToProcess.Add(cell.Element.UUID);
					}
				}
			}
			if (idrsToProcess.Count > 0) {
				return SortUuiDs(idrsToProcess);
			} else {
				return null;
			}
		}

		/// <summary>
		/// Orders uuids by their pre-order position in the tree and drops any uuid that is not
		/// reachable from the root.
		/// </summary>
		private List<string> SortUuiDs(List<string> uuiDs) {
			var rdsWithIndex = new List<KeyValuePair<string, int>>();
			var orderedTreeUuids = OrderedUuid(_elementsList);
			foreach (var kvr in uuiDs) {
				if (orderedTreeUuids.IndexOf(kvr) > -1) {
					rdsWithIndex.Add(new KeyValuePair<string, int>(kvr, orderedTreeUuids.IndexOf(kvr)));
				}
			}
			rdsWithIndex.Sort(Order);
			return rdsWithIndex.Select(p => p.Key).ToList();
		}

		/// <summary>
		/// Ascending comparison by tree index. Indices come from distinct tree positions, so 0 is
		/// returned only when an entry is compared with itself.
		/// </summary>
		int Order(KeyValuePair<string, int> a, KeyValuePair<string, int> b) {
			if (a.Value == b.Value) {
				return 0;
			}
			if (a.Value > b.Value) {
				return 1;
			}
			return -1;
		}

		/// <summary>
		/// Returns false only when there is neither a recorded tree nor an element only in the
		/// document. In that case cell data and repository status are still applied.
		/// </summary>
		protected bool AddNodesFromXmlToOnlineModel(ITableElementNode rootNode, string serializedDictionary) {
			if (string.IsNullOrEmpty(serializedDictionary) && OnlyInDocElements.Count == 0) {
				UpdateSecondLayer(XmlData); //Xml Recorded for document added
				return false;
			}
			// An empty string parses to an empty dictionary, which makes OrderByPriority append
			// every only-in-document element that has a parent.
			var dict = OnlineModelStringToDictionary(serializedDictionary); //key:uuid - value:parentUuid
			OrderByPriority(dict);
			UpdateSecondLayer(XmlData); //This works fine even with new elements
			return true;
		}

		/// <summary>
		/// Relinks existing nodes to their recorded parent, falling back to the root when the
		/// parent is empty or not listed. Sons are added only when absent. A second pass then hangs
		/// every other parent-less node, apart from the root, under the root.
		/// </summary>
		protected void AddNodesFromXmlToAlternativeModel(ITableElementNode rootNode, string serializedDictionary) {
			var dict = AlternativeModelStringToDictionary(serializedDictionary); //key:uuid - value:parentUuid
			foreach (var pair in dict) {
				if (_elementsList.ContainsUUID(pair.Key)) {
					var currentNode = _elementsList[pair.Key];
					var parentUuid = pair.Value;
					ITableElementNode parentNode = null;
					if (!string.IsNullOrEmpty(parentUuid) && _elementsList.ContainsUUID(parentUuid)) {
						parentNode = _elementsList[parentUuid];
					} else {
						parentNode = rootNode;
					}
					if (parentNode != null) {
						currentNode.Parent = parentNode;
						if (!parentNode.Sons.Contains(currentNode)) {
							parentNode.Sons.Add(currentNode);
						}
					}
				}
			}
			foreach (var element in _elementsList) {
				if (element.Element != null && element.Parent == null && element != rootNode) {
					element.Parent = rootNode;
					if (!rootNode.Sons.Contains(element)) {
						rootNode.Sons.Add(element);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the part or model child is missing, when the decoded object is not the
		/// expected dictionary, or when decoding throws; errors are logged.
		/// </summary>
		protected Dictionary<string, SerializableSecondLayerElement> GetXmlSecondLayer(string modelTag, string nodeTag) {
			try {
				foreach (CustomXMLPart i in _xmlDocumentParts) {
					if (i.DocumentElement.BaseName.Equals(nodeTag)) {
						foreach (Microsoft.Office.Core.CustomXMLNode j in i.DocumentElement.ChildNodes) {
							if (j.BaseName.Equals(modelTag)) {
								var deserializedObject = (object)null;
								var arr = System.Convert.FromBase64String(j.Text);
								using (System.IO.MemoryStream mem = new System.IO.MemoryStream(arr)) {
									// Read as data, member by member as the BinaryFormatter wrote it, so no type named
									// in the document is created; data of earlier versions reads the same.
									deserializedObject = ReadDictionary(NrbfDecoder.DecodeClassRecord(mem), pair => ReadSecondLayerElement(pair.GetClassRecord("value")));
								}

								if (deserializedObject is Dictionary<string, SerializableSecondLayerElement>) {
									return deserializedObject as Dictionary<string, SerializableSecondLayerElement>;
								}
							}
						}
					}
				}
			} catch (Exception e) {
				ApplicationLogManager.AddInError_Document(e, true);
			}
			return null;
		}

		/// <summary>
		/// Only the first part whose root has nodeTag is touched. It overwrites the model child's
		/// text, or appends a new model child when none exists. A false result tells the caller to
		/// create the part.
		/// </summary>
		protected bool UpdateExistingXmlPart(string infoToStore, string modelTag, string nodeTag) {
			foreach (CustomXMLPart i in _xmlDocumentParts) {
				if (i.DocumentElement.BaseName.Equals(nodeTag)) {
					foreach (Microsoft.Office.Core.CustomXMLNode j in i.DocumentElement.ChildNodes) {
						if (j.BaseName.Equals(modelTag)) {
							j.Text = infoToStore;
							return true;
						}
					}
					i.DocumentElement.AppendChildNode(modelTag, "", Microsoft.Office.Core.MsoCustomXMLNodeType.msoCustomXMLNodeElement, infoToStore);
					return true;
				}
			}
			return false;
		}

		protected static void AddNewCustomXmlPart(string xmlString, CustomXMLParts documentXml) {
			documentXml.Add(xmlString, Missing);
		}
		
		/// <summary>
		/// Reads the children of the first child, the Cells element, of the part tagged for this
		/// uuid and model, and maps encoded names back through the stereotype. Returns an empty
		/// dictionary when no part matches. A repeated child name makes Add throw.
		/// </summary>
		public static Dictionary<string, string> GetElementDataFromXml(IStereotype stereotype, string uuid, IModel model, CustomXMLParts xmlParts) {
			var xmlTag = GetElementXmlTag(uuid, model);
			var ret = new Dictionary<string, string>();
			foreach (Microsoft.Office.Core.CustomXMLPart customXML in xmlParts) {
				if (customXML.DocumentElement.BaseName.Equals(xmlTag)) {
					foreach (Microsoft.Office.Core.CustomXMLNode xmlNode in customXML.DocumentElement.FirstChild.ChildNodes) {
						string elementData = xmlNode.Text;
						if (xmlNode.NodeValue.Contains("<FlowDocument")) {
							elementData = xmlNode.NodeValue.Substring(xmlNode.NodeValue.IndexOf("<FlowDocument"));
							// 15 is the length of "</FlowDocument>", so the text is cut at the end
							// of the last closing tag.
							elementData = elementData.Substring(0, elementData.LastIndexOf("</FlowDocument>") + 15);
							elementData = elementData.Replace(" />", "/>");//Esto es bug de DataWrapper
						} else if (StereotypeXmlTag.Equals(xmlNode.BaseName)) {
							elementData = stereotype.Uuid;
						}

						ret.Add(xmlNode.BaseName, elementData);
					}

					ret = DecodeCellsFromXml(ret, stereotype);
					return ret;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// An empty uuid, or a uuid with no resolvable stereotype, gives an empty dictionary rather
		/// than null.
		/// </summary>
		protected Dictionary<string, string> GetElementDataFromXml(string uuid) {
			if (string.IsNullOrEmpty(uuid)) {
				return new Dictionary<string, string>();
			}

			var stereotype = GetElementStereotype(uuid);
			if (stereotype == null) { return new Dictionary<string, string>(); }

			return GetElementDataFromXml(stereotype, uuid, _loadingModel, _xmlDocumentParts);
		}

		/// <summary>
		/// Returns "" when no part or model child matches. Only the first part with the node tag is
		/// searched.
		/// </summary>
		protected string GetNodeXmlData(string modelTag, string nodeTag) {
			var nodeData = "";
			foreach (CustomXMLPart i in _xmlDocumentParts) {
				if (i.DocumentElement.BaseName.Equals(nodeTag)) {
					foreach (Microsoft.Office.Core.CustomXMLNode j in i.DocumentElement.ChildNodes) {
						if (j.BaseName.Equals(modelTag)) {
							nodeData = j.Text;
							break;
						}
					}
					break;
				}
			}
			return nodeData;
		}

		/// <summary>
		/// Does nothing if the uuid is already listed. A list position of 0 or out of range appends
		/// at the end. Within the parent's sons, an existing entry is moved to positionSons;
		/// otherwise the element is inserted there. Errors are logged.
		/// </summary>
		public void AddElementToRootsAtPosition(ITableElementNode element, int positionRoots, int positionSons, string oldUuid) {
			try {
				if(_elementsList.ContainsUUID(element.Element.UUID)) {
					return;//Should not happen
				}
				if (positionRoots > 0 && positionRoots < _elementsList.Count) {
					_elementsList.InsertTableElement(element as TableElementNode, positionRoots, oldUuid);
				} else {
					_elementsList.AddTableElement(element as TableElementNode);
				}

				//To handle sons lists
				int pos = element.Parent.Sons.IndexOf(element);
				if (pos >= 0 && positionSons < element.Parent.Sons.Count) {
					element.Parent.Sons.Move(pos, positionSons);
				} else if (pos == -1) {
					element.Parent.Sons.Insert(positionSons, element);
				}

				element.ValueUpdated += _cellValueChanged;
				AddToVisibleItems(element.Element.UUID, element.IsElementSupported, true);
			} catch (Exception e) {
				ApplicationLogManager.AddInError_TaskPane("Settings", e, true);
			}
		}

		/// <summary>
		/// Same placement as the overload above, but with no previous uuid passed to the list and a
		/// different log call. OrderByPriority passes the sibling's list and son indices, which
		/// puts the new element just before that sibling.
		/// </summary>
		public void AddElementToRootsAtPosition(ITableElementNode elementToAdd, int indexInRoots, int indexInSons) {
			try {
				if(_elementsList.ContainsUUID(elementToAdd.Element.UUID)) {
					return;//Should not happen
				}
				if (indexInRoots > 0 && indexInRoots < _elementsList.Count) {
					_elementsList.InsertTableElement(elementToAdd as TableElementNode, indexInRoots, null);
				} else {
					_elementsList.AddTableElement(elementToAdd as TableElementNode);
				}
				//To handle sons lists
				int pos = elementToAdd.Parent.Sons.IndexOf(elementToAdd);
				if (pos >= 0 && indexInSons < elementToAdd.Parent.Sons.Count) {
					elementToAdd.Parent.Sons.Move(pos, indexInSons);
				} else if (pos == -1) {
					elementToAdd.Parent.Sons.Insert(indexInSons, elementToAdd);
				}
				if (_cellValueChanged != null) { elementToAdd.ValueUpdated += _cellValueChanged; }
				AddToVisibleItems(elementToAdd.Element.UUID, elementToAdd.IsElementSupported, true);
			} catch (Exception e) {
				ApplicationLogManager.ProcessError(e, null, false);
			}
		}

		/// <summary>
		/// Inserts into the flat list right after the parent's current last son, or right after the
		/// parent when it has no sons. It then appends the element to the parent's sons. Parent
		/// must be set.
		/// </summary>
		public void AddElementToRootsAsSon(ITableElementNode elementToAdd) {
			try {
				if(_elementsList.ContainsUUID(elementToAdd.Element.UUID)) {
					return;//Shouldnt happen 
				}

				int pos = _elementsList.Count;
				if (elementToAdd.Parent.Sons.Count > 0) {
					pos = _elementsList.IndexOf(elementToAdd.Parent.Sons.Last()) + 1;
				} else {
					pos = _elementsList.IndexOf(elementToAdd.Parent) + 1;
				}
				_elementsList.InsertTableElement(elementToAdd as TableElementNode, pos, null);
				if (_cellValueChanged != null) { elementToAdd.ValueUpdated += _cellValueChanged; }

				if (elementToAdd.Parent != null && !elementToAdd.Parent.Sons.Contains(elementToAdd)) {
					elementToAdd.Parent.Sons.Add(elementToAdd as TableElementNode);
				}
				AddToVisibleItems(elementToAdd.Element.UUID, elementToAdd.IsElementSupported, true);
			} catch (Exception e) {
				ApplicationLogManager.ProcessError(e, null, false);
			}
		}

		/// <summary>
		/// A hook that subclasses can override to adjust the stored last status before it is
		/// combined. By default it returns the status unchanged.
		/// </summary>
		protected virtual SyncronizationStatus GetCorrectedLastRepositoryStatus(ITableElementNode element, SyncronizationStatus layerStatus) { return layerStatus;}

		/// <summary>
		/// Pushes the cell data from XML into the model first. It then applies the stored snapshot
		/// to every element that is in both the second layer and the list and is not new.
		/// </summary>
		protected void UpdateSecondLayer(Dictionary<string, Dictionary<string, string>> xmlData) {
			UpdateModelWithXmlData(xmlData);
			var lastRepStatusInfo = GetSecondLayerDataFromXml();
			if (lastRepStatusInfo != null && lastRepStatusInfo.Count > 0) {
				Dictionary<string, ITableElement> eleFirstLayer = GetModelSecondLayer();
				foreach (var item in lastRepStatusInfo) {
					var currentUuid = item.Key;
					ITableElement node = eleFirstLayer.ContainsKey(currentUuid) ? eleFirstLayer[currentUuid] : null;
					ITableElementNode currentElementNode = _elementsList.ContainsUUID(currentUuid) ? _elementsList[currentUuid] : null;
					if (currentElementNode != null && node != null && currentElementNode.Status != SyncronizationStatus.IsNew) {
						foreach (var cell in item.Value.Cells) {
							var cellName = cell.Key;
							var cellValue = cell.Value;
							if (node.CellExists(cellName)) {
								var currCellValueInDocument = node.GetCell(cellName).Value;
								// Treats the values as different when the current value is empty
								// and the stored one is not, or when the current value is
								// non-empty and not equal. Two empty values count as equal.
								if ((string.IsNullOrEmpty(currCellValueInDocument) && !string.IsNullOrEmpty(cellValue)) || (!string.IsNullOrEmpty(currCellValueInDocument) && !currCellValueInDocument.Equals(cellValue))) {
									if (item.Value.LastStatus == SyncronizationStatus.Synchronized) {
										// A stored cell that differs from the model means the
										// repository changed since the snapshot, so a synchronized
										// last status is raised to incoming changes.
										item.Value.LastStatus = SyncronizationStatus.IncomingChanges;
									}
									if (node.CellExists(cellName)) {
										node.GetCell(cellName).Value = cellValue;
									}
									if (currentElementNode.Element.CellExists(cellName)) {
										currentElementNode.Element.GetCell(cellName).Value = cellValue;
									}
								}
							}
						}

						try {
							SerializableSecondLayerElement repositoryData = item.Value;
							if (repositoryData.RootStatus != SyncronizationStatus.Synchronized && repositoryData.LastStatus == SyncronizationStatus.Synchronized)
							{
								// A node recorded as changed in the document is reset to
								// synchronized when the controller reports it matches the cache.
								if (IsElementSyncWithCache(currentElementNode) == true)
								{
									repositoryData.RootStatus = SyncronizationStatus.Synchronized;
								}
							}

							repositoryData.LastStatus = GetCorrectedLastRepositoryStatus(currentElementNode, repositoryData.LastStatus);
							// Set for the duration of the status updates and cleared in the
							// finally block, even when an update throws.
							currentElementNode.UpdateFromServer = true;
							currentElementNode.LastRepositoryStatus = repositoryData.LastStatus;
							// A recorded root status of synchronized defers to the node's current
							// status. Any other recorded root status is used as it stands.
							SyncronizationStatus statusInDoc = repositoryData.RootStatus == SyncronizationStatus.Synchronized ? currentElementNode.Status : repositoryData.RootStatus;
							currentElementNode.Status = GetCombinedStatus(statusInDoc, repositoryData.LastStatus);
							// Statuses not listed here leave SyncrAction as it was.
							switch (currentElementNode.Status) {
								case (SyncronizationStatus.Synchronized):
									currentElementNode.SyncrAction = SyncronizationAction.None;
									break;
								case (SyncronizationStatus.IncomingChanges):
								case (SyncronizationStatus.BothChanged):
									currentElementNode.SyncrAction = SyncronizationAction.ReplaceLocaly;
									break;
								case (SyncronizationStatus.OutgoingChanges):
								case (SyncronizationStatus.IsNew):
									currentElementNode.SyncrAction = SyncronizationAction.ReplaceInModel;
									break;
							}
						} finally {
							currentElementNode.UpdateFromServer = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies cell values from the XML data into listed elements, writing only when they differ
		/// after line-end normalisation. It then moves the old per-element parts to uuid-based
		/// tags. The input is returned unchanged.
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> UpdateModelWithXmlData(Dictionary<string, Dictionary<string, string>> uuidListWithData) {
			var ordered = RearrangeXmlRequirements(uuidListWithData);
			var elementsStoredInXml = new System.Collections.Generic.List<string>(); 
			foreach (XMLRequirementSorter casted in ordered) {
				var currentUUID = casted.UUID;
				var xmlElementData = new Dictionary<string, string>();
				if (uuidListWithData.ContainsKey(currentUUID)) {
					xmlElementData = uuidListWithData[currentUUID];
				} else {
					xmlElementData = GetElementDataFromXml(currentUUID);
				}
				if(_elementsList.ContainsUUID(currentUUID)) {
					elementsStoredInXml.Add(currentUUID);
					var currentNode = _elementsList[currentUUID];
					if (currentNode != null && currentNode.Element != null) {
						foreach (var pair in xmlElementData) {
							if (currentNode.Element.CellExists(pair.Key)) {
								var cell = currentNode.Element.GetCell(pair.Key);
								if (cell!=null && !FilterEndOfLines(cell.Value).Equals(FilterEndOfLines(pair.Value))) {
									cell.Value = pair.Value;
								}
							}
						}
					}
				}
			}
			UpdateXmlStoredIdentifiersWithUuidsBased(elementsStoredInXml.Distinct().ToList());
			return uuidListWithData;
		}
		
		/// <summary>
		/// Skipped once the document carries the marker part, and always skipped for Macro models.
		/// Each matching old part gives up its template time and control id, is deleted, and is
		/// rewritten from the element's current cells.
		/// </summary>
		private void UpdateXmlStoredIdentifiersWithUuidsBased(List<string> elementsStoredInXml) {
			if (HasUuidBaseUpdate(_loadingModel, _xmlDocumentParts)) { return; }
			var storedIdentifiers = new Dictionary<string, KeyValuePair<string, string>>();
			var uuidToIdentifiersMdf = elementsStoredInXml.ToDictionary(p => GetElementXmlTag(p, _loadingModel), p => p);
			// The parts are copied into a list first because parts are deleted inside the loop.
			foreach(CustomXMLPart i in _xmlDocumentParts.Cast<CustomXMLPart>().ToList()) {
				var elementRootData = i.DocumentElement.BaseName;
				if (uuidToIdentifiersMdf.ContainsKey(elementRootData)) {
					var datetimeData = "";
					var controlIdData = "";
					foreach (Microsoft.Office.Core.CustomXMLNode j in i.DocumentElement.FirstChild.ChildNodes) {
						if (j.BaseName.Equals("TemplateDetails")) {
							datetimeData = j.Text;
						} else if (j.BaseName.Equals("ControlID")) {
							controlIdData = j.Text;
						}
					}
					storedIdentifiers.Add(uuidToIdentifiersMdf[elementRootData], new KeyValuePair<string,string>(datetimeData, controlIdData));
					// Removed so that a second part with the same root name is not processed
					// again.
					uuidToIdentifiersMdf.Remove(elementRootData);
					i.Delete();//Remove from XML
				}
			}
			foreach(var item in storedIdentifiers) {
				if (_elementsList.ContainsUUID(item.Key)) {
					AddElementWithTemplateInfoInXml(_elementsList[item.Key], _loadingModel, _xmlDocumentParts, item.Value.Key, item.Value.Value);
				}
			}
		}

		/// <summary>
		/// Macro models always count as updated. Other models count as updated when a part exists
		/// whose root is the hashed "HasUuid" tag without the Requirement prefix.
		/// </summary>
		public static bool HasUuidBaseUpdate(IModel model, CustomXMLParts documentXml) {
			if (model.ModelType == ModelType.Macro) { return true; }
			var xmlTag = GetElementXmlTag("HasUuid", model, false);
			foreach (CustomXMLPart i in documentXml) {
				if (i.DocumentElement.BaseName.Equals(xmlTag)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds an empty marker part at most once per model.
		/// </summary>
		public static void MarkAsUsingUuidBaseCellIdentifiers(IModel model, CustomXMLParts documentXml) {
			if (DocumentStatusRecorder.HasUuidBaseUpdate(model, documentXml)) { return; }
			var xmlTag = GetElementXmlTag("HasUuid", model, false);
			var xmlString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><" + xmlTag + " xmlns=\"http://schemas.microsoft.com/vsto/samples\"/>";
			AddNewCustomXmlPart(xmlString, documentXml);
		}

		/// <summary>
		/// Wraps each entry that has a "Parent" key in a sorter object, keeping the dictionary's
		/// enumeration order. Entries without a parent are skipped.
		/// </summary>
		private ArrayList RearrangeXmlRequirements(Dictionary<string, Dictionary<string, string>> allRequirements) {
			var ret = new ArrayList();
			foreach (var i in allRequirements) {
				if (i.Value.ContainsKey("Parent")) {
					var currentUUid = i.Key;
					var parentUUid = i.Value["Parent"];
					var tmpSorter = new XMLRequirementSorter(currentUUid, parentUUid);
					ret.Add(tmpSorter);
				}
			}
			return ret;
		}

		/// <summary>
		/// Reads a BinaryFormatter Dictionary layout by member names. The key comes from each
		/// pair's "key" string, and readValue turns the pair into the value.
		/// </summary>
		static Dictionary<string, T> ReadDictionary<T>(ClassRecord dictionary, Func<ClassRecord, T> readValue) {
			var result = new Dictionary<string, T>();
			// An empty dictionary is written without its pairs.
			var pairs = dictionary.HasMember("KeyValuePairs") ? (SZArrayRecord<SerializationRecord>)dictionary.GetArrayRecord("KeyValuePairs") : null;
			foreach (ClassRecord pair in pairs?.GetArray() ?? new SerializationRecord[0]) {
				result.Add(pair.GetString("key"), readValue(pair));
			}
			return result;
		}

		/// <summary>
		/// A null record gives null and missing Cells give null cells. Enum fields are stored as
		/// records whose "value__" holds the integer.
		/// </summary>
		static SerializableSecondLayerElement ReadSecondLayerElement(ClassRecord element) {
			if (element == null) { return null; }
			var cells = element.GetClassRecord("<Cells>k__BackingField");
			return new SerializableSecondLayerElement(cells == null ? null : ReadDictionary(cells, pair => pair.GetString("value")),
				(SyncronizationStatus)element.GetClassRecord("<LastStatus>k__BackingField").GetInt32("value__"), element.GetString("<InfoModify>k__BackingField")) {
				RootStatus = (SyncronizationStatus)element.GetClassRecord("<RootStatus>k__BackingField").GetInt32("value__")
			};
		}

		private Dictionary<string, SerializableSecondLayerElement> GetSecondLayerDataFromXml() {
			var modelTag = GetModelTagForXmlGridStructure(_loadingModel);
			return GetXmlSecondLayer(modelTag, _xmlLastRepStatusTag);
		}

		/// <summary>
		/// With no recorded entries, every only-in-document element that has a parent is appended
		/// as a son. Otherwise, each pass places the entries whose uuid is not yet listed, whose
		/// parent is listed, and whose next sibling is listed or empty. The loop stops when a pass
		/// places nothing.
		/// </summary>
		protected void OrderByPriority(Dictionary<string, KeyValuePair<string, string>> dictionary) {
			var processedNodes = new List<string>();
			if (dictionary.Count == 0) {
				foreach (var cell in OnlyInDocElements) {
					if (cell.Value.Parent != null) {
						AddElementToRootsAsSon(cell.Value);
					}
				}

				RefreshData();
				return;
			}

			while (true) {
				// Requiring the sibling to be listed builds sibling chains from the end. For
				// recorded sons [a, b], b is placed first as the last son, and a is placed before
				// b on the next pass.
				var hooked = dictionary.Where(p => !_elementsList.ContainsUUID(p.Key) && (_elementsList.ContainsUUID(p.Value.Key) && (_elementsList.ContainsUUID(p.Value.Value) || string.IsNullOrEmpty(p.Value.Value))));
				if (hooked.Count() == 0) { break; }
				var hookedRaw = new List<KeyValuePair<string, KeyValuePair<string, string>>>();
				foreach (var is2 in hooked) {
					hookedRaw.Add(is2);
				}

				foreach (var cell in hookedRaw) {
					if (OnlyInDocElements.ContainsKey(cell.Key)) {
						var parentNode = _elementsList[cell.Value.Key];
						var currentNode = OnlyInDocElements[cell.Key];
						currentNode.Parent = parentNode;
						if (string.IsNullOrEmpty(cell.Value.Value)) {
							AddElementToRootsAsSon(currentNode);
						} else {
							var broher = _elementsList[cell.Value.Value];
							var indexSons = parentNode.Sons.IndexOf(broher);
							var indexNodes = _elementsList.IndexOf(broher);
							AddElementToRootsAtPosition(currentNode, indexNodes, indexSons);
						}
						processedNodes.Add(cell.Key);
					}

					// Every entry taken in this pass is removed, including those that are not only
					// in the document, so each pass shrinks the dictionary and the loop ends.
					foreach (var cellToRemove in hookedRaw) {
						dictionary.Remove(cellToRemove.Key);
					}
				}
			}

			// Only-in-document elements that could not be anchored to a recorded place are
			// appended under their parent when they have one.
			if (processedNodes.Count != OnlyInDocElements.Count) {
				var enumeratedNodesToDel = dictionary.Keys.Union(OnlyInDocElements.Select(p => p.Key)).Where(p => !processedNodes.Contains(p)).ToList();
				foreach (var cell in enumeratedNodesToDel) {
					if (OnlyInDocElements.ContainsKey(cell)) {
						var currentNode = OnlyInDocElements[cell];
						processedNodes.Add(cell);
						if (currentNode.Parent != null) {
							AddElementToRootsAsSon(currentNode);
						}
					}
				}
			}
			RefreshData();
		}

		/// <summary>
		/// For each stereotype cell, the XML-encoded attribute name is tried first and then the
		/// encoded identifier. For example, "Due Date" is stored as "Due_x0020_Date" and comes back
		/// under "Due Date". Unmatched entries such as UUID or Parent are copied as they are.
		/// </summary>
		protected static Dictionary<string, string> DecodeCellsFromXml(Dictionary<string, string> encodedCells, IStereotype elementDecoded) {
			var ret = new Dictionary<string, string>();
			try {
				foreach (var kvp in elementDecoded.Cells) {
					var attribute = kvp.Key;
					var identifier = kvp.Value.Identifier;
					var encAttrib = XmlConvert.EncodeName(attribute);
					var encId = XmlConvert.EncodeName(identifier);

					if (encodedCells.ContainsKey(encAttrib)) {
						ret.Add(attribute, encodedCells[encAttrib]);
						encodedCells.Remove(encAttrib);
					} else if (encodedCells.ContainsKey(encId)) {
						ret.Add(attribute, encodedCells[encId]);
						encodedCells.Remove(encId);
					}
				}
				foreach (var rem in encodedCells) {
					ret.Add(rem.Key, rem.Value);
				}
			} catch (Exception e) {
				ApplicationLogManager.AddInError_Document(e, false);
			}
			return ret;
		}

		/// <summary>
		/// Null or empty gives "". Every "\n" becomes "\r", so "a\nb" and "a\rb" compare equal.
		/// </summary>
		string FilterEndOfLines(string data) {
			if (string.IsNullOrEmpty(data)) { return ""; }
			return data.Replace("\n", "\r").Replace("\r\n", "\r");
		}
		
		/// <summary>
		/// Returns null when the stereotype uuid is empty or unknown. Otherwise it builds a new
		/// element from the stereotype's cells, gives it a fresh Guid, status IsNew and action
		/// ReplaceInModel.
		/// </summary>
		public static ITableElementNode CreateNewTableElementNodeOnlyInDocument(string stereotypeUuid, Dictionary<string, string> data, System.Collections.Generic.List<IStereotype> stereotypes, IModel model) {
			if (string.IsNullOrEmpty(stereotypeUuid)) { return null; }
			var currentStereotype = stereotypes.FirstOrDefault(p => p.Uuid.Equals(stereotypeUuid));
			if (currentStereotype == null) { return null; }
			ITableElementNode newNode = new TableElementNode();
			ITableElement element = new TableElement();
			element.Cells = new Dictionary<string, ITableCell>();
			newNode.ElementStereotype = currentStereotype;

			foreach (var attribute in currentStereotype.Cells) {
				var currentValue = data.ContainsKey(attribute.Key) ? data[attribute.Key] : null;
				if (attribute.Key.Equals(KVattrToString.ReqIndexHierarchy) && data.ContainsKey(attribute.Key)) {
					// A hierarchy index present in the data is cleared rather than copied.
					currentValue = "";
				}
				var value = new TableCell(attribute.Value.Name, currentValue, "Info", attribute.Value.Type, element, attribute.Value.AcceptsNewLine, attribute.Value.UUID);
				value.Identifier = attribute.Value.Identifier;
				value.IsNull = attribute.Value.IsNull;
				value.IsReadOnly = attribute.Value.IsReadOnly;
				element.Cells.Add(attribute.Key, value);
				if (attribute.Value.Type == TYPE.Enumeration || attribute.Value.Type == TYPE.Boolean) {
					value.PossibleValues = attribute.Value.PossibleValues;
					// Enumeration and boolean cells take their first possible value, replacing any
					// value from the data.
					value.Value = attribute.Value.PossibleValues[0];
				}
			}

			if(element.CellExists(KVattrToString.ReqId)) {
				var reqId = element.GetCell(KVattrToString.ReqId);
				// The ReqId value is looked up in the data by the cell's UUID, not by its
				// attribute key.
				if (data.ContainsKey(reqId.UUID)) { reqId.Value = data[reqId.UUID]; }
			}

			element.Model = model;
			newNode.Status = SyncronizationStatus.IsNew;
			newNode.SyncrAction = SyncronizationAction.ReplaceInModel;
			element.UUID = Guid.NewGuid().ToString();
			newNode.Element = element;
			return newNode;
		}

		/// <summary>
		/// The root is the first node with no parent. The root itself is not included in the
		/// result.
		/// </summary>
		public static List<string> OrderedUuid(TableElementNodeList elementList) {
			var ordered = new List<string>();
			IterateThroughTree(elementList.FirstOrDefault(p => p.Parent == null), ordered);
			return ordered;
		}

		/// <summary>
		/// Pre-order, depth first: each son is listed before its own sons.
		/// </summary>
		public static void IterateThroughTree(ITableElementNode rootNode, List<string> ordered) {
			foreach (ITableElementNode i in rootNode.Sons) {
				ordered.Add(i.Element.UUID);
				IterateThroughTree(i, ordered);
			}
		}
		/// <summary>
		/// Returns null for a null model. A Macro model uses just the type name. Other models use
		/// the repository, name and type, joined and XML-encoded.
		/// </summary>
		public static string GetModelTagForXmlGridStructure(IModel model) {
			if (model == null) { return null; }
			if (model.ModelType == ModelType.Macro) { return model.ModelType.ToString(); }
			return GetModelTagForXmlGridStructureFromTitle(model.Repository, model.Name, model.ModelType.ToString());
		}

		public static string GetModelTagForXmlGridStructureFromTitle(string repositoryName, string modelName, string modelTitle) {
			// EncodeName leaves ':' as it is, so colons are then dropped; "Repo:1" becomes
			// "Repo1".
			var unAllowed = XmlConvert.EncodeName(repositoryName + modelName + modelTitle);
			if (unAllowed.Contains(":")) {
				unAllowed = unAllowed.Replace(":", "");
			}
			return unAllowed;
		}

		public static string GetElementXmlTag(string uuid, IModel model, bool isRequirement = true) {
			return GetElementXmlTagFromTitle(uuid, model.Name, model.ModelType.ToString(), model.Repository, isRequirement );
		}

		/// <summary>
		/// Hashes uuid, model name, type and repository with MD5 and Base64-encodes the 16 bytes.
		/// EncodeName turns the result into a valid XML name. Changing the inputs or their order
		/// gives tags that no longer match parts already stored in documents.
		/// </summary>
		public static string GetElementXmlTagFromTitle(string uuid, string modelName, string modelTitle, string repositoryName, bool isRequirement = true) {
			var uuidData = uuid + modelName + modelTitle + repositoryName;
			var uUtf8 = new UTF8Encoding();
			var prov = new MD5CryptoServiceProvider();
			var encodedUuid = prov.ComputeHash(uUtf8.GetBytes(uuidData));
			return (isRequirement ? "Requirement" : "") + XmlConvert.EncodeName(Convert.ToBase64String(encodedUuid));
		}

		static void AddMultipleDataToXml(ITableElement element,IModel model, CustomXMLParts xmlParts, Dictionary<string, string> valuesToWrite) {
			AddMultipleDataToXml(element.UUID, model, xmlParts, valuesToWrite);
		}

		/// <summary>
		/// If the element's part exists, matching children get new text and are removed from
		/// valuesToWrite, so the caller's dictionary is changed. Any remaining values are inserted
		/// before the first child of Cells. Otherwise a new part is built with escaped values and
		/// names used as given.
		/// </summary>
		public static void AddMultipleDataToXml(string uuid, IModel model, CustomXMLParts xmlParts, Dictionary<string, string> valuesToWrite){
			var elementParentTag = GetElementXmlTag(uuid, model);
			foreach (CustomXMLPart i in xmlParts) {
				if (i.DocumentElement.BaseName.Equals(elementParentTag)) {
					foreach (Microsoft.Office.Core.CustomXMLNode j in i.DocumentElement.FirstChild.ChildNodes) {
						var xBaseName = j.BaseName;
						if (!string.IsNullOrEmpty(xBaseName) && valuesToWrite.ContainsKey(xBaseName)) {
							var wrt = valuesToWrite[xBaseName];
							j.Text = wrt;
							valuesToWrite.Remove(xBaseName);
						}
					}
					foreach (var newtoWrite in valuesToWrite) {
						i.DocumentElement.FirstChild.InsertNodeBefore(newtoWrite.Key, "", Microsoft.Office.Core.MsoCustomXMLNodeType.msoCustomXMLNodeElement, newtoWrite.Value, i.DocumentElement.FirstChild.FirstChild);
					}
					return;
				}
			}
			var toAdd = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><" + elementParentTag + " xmlns=\"http://schemas.microsoft.com/vsto/samples\"><Cells>";
			foreach (var itmToWrite in valuesToWrite) {
				var xmlName = itmToWrite.Key;
				var xmlValue = System.Security.SecurityElement.Escape(itmToWrite.Value);
				toAdd += "<" + xmlName + ">" + xmlValue + "</" + xmlName + ">";
			}
			toAdd += "</Cells></" + elementParentTag + ">";
			xmlParts.Add(toAdd, Missing);
		}

		public static void AddTemplateInfoToXml(ITableElement element, IModel model, long templateCreationTime, string controlID, CustomXMLParts documentXml) {
			// A non-positive time writes nothing.
			if (templateCreationTime > 0) {
				var structure = new Dictionary<string, string>();
				structure.Add("TemplateDetails", templateCreationTime.ToString());
				structure.Add("ControlID", controlID);
				AddMultipleDataToXml(element, model, documentXml, structure);
			}
		}

		/// <summary>
		/// Returns the stored ticks, or DateTime.MinValue.Ticks, which is 0, when the value is
		/// absent, does not parse, or reading throws.
		/// </summary>
		public static long GetDateTimeOfTemplateByUuid(IModel model, IStereotype stereotype, CustomXMLParts documentXml, string uuid) {
			try {
				var xmlData = GetElementDataFromXml(stereotype, uuid, model, documentXml);
				if (xmlData != null && xmlData.ContainsKey("TemplateDetails") && !string.IsNullOrEmpty(xmlData["TemplateDetails"])) {
					long result;
					if (long.TryParse(xmlData["TemplateDetails"], out result)) {
						return result;
					}
				}
			} catch (Exception e) {
				ApplicationLogManager.AddInError_Document(e, false);
			}

			return DateTime.MinValue.Ticks;
		}

		public static void AddElementWithTemplateInfoInXml(ITableElementNode elementNode, IModel model, CustomXMLParts documentXml, string templateDatetime, string controlId) {
			try {
				// Keys are XML-encoded cell names. A cell whose encoded name equals one of the
				// fixed keys added below makes Add throw, which is swallowed, and nothing is
				// written.
				Dictionary<string, string> structure = elementNode.Element.Cells.Where(p => { return !string.IsNullOrEmpty(p.Key) && !p.Value.Identifier.Equals(KVattrToString.ReqIndexHierarchy); }).ToDictionary(p => XmlConvert.EncodeName(p.Key), p => p.Value.Value); //ignore idr hierarchy
				structure.Add("UUID", elementNode.Element.UUID);
				structure.Add("Model", model.Name);
				structure.Add("ModelType", model.ModelType.ToString());
				structure.Add("Repository", model.Repository);
				structure.Add("Parent", elementNode.Parent != null && elementNode.Parent.Element != null ? elementNode.Parent.Element.UUID : "");
				structure.Add("TemplateDetails", templateDatetime);
				structure.Add("ControlID", controlId); //This is passed from handler				
				structure.Add(StereotypeXmlTag, elementNode.ElementStereotype.Uuid);
				AddMultipleDataToXml(elementNode.Element, model, documentXml, structure);
			} catch {
			}
		}

		public static void AddElementInDocumentToXml(ITableElementNode elementNode, IModel model, CustomXMLParts xmlParts) {
			try {
				// Same structure as AddElementWithTemplateInfoInXml but without template time and
				// control id. Exceptions are swallowed silently.
				Dictionary<string, string> structure = elementNode.Element.Cells.Where(p => { return !string.IsNullOrEmpty(p.Key) && !p.Value.Identifier.Equals(KVattrToString.ReqIndexHierarchy); }).ToDictionary(p => XmlConvert.EncodeName(p.Key), p => p.Value.Value); //ignore idr hierarchy
				structure.Add("UUID", elementNode.Element.UUID);
				structure.Add("Model", model.Name);
				structure.Add("ModelType", model.ModelType.ToString());
				structure.Add("Repository", model.Repository);
				structure.Add("Parent", elementNode.Parent!=null && elementNode.Parent.Element!=null ? elementNode.Parent.Element.UUID : "");
				structure.Add(StereotypeXmlTag, elementNode.ElementStereotype.Uuid);				
				AddMultipleDataToXml(elementNode.Element, model, xmlParts, structure);
			} catch {
			}
		}

		/// <summary>
		/// Deletes only the first part tagged for this uuid and model. Errors are logged.
		/// </summary>
		public static void RemoveElementInDocumentFromXml(IModel model, string uuid, CustomXMLParts xmlParts) {
			try {
				var xmlTag = GetElementXmlTag(uuid, model);
				foreach (CustomXMLPart i in xmlParts) {
					if (i.DocumentElement.BaseName.Equals(xmlTag)) {
						i.Delete();//Remove from data
						break;
					}
				}
			} catch (Exception e) {
				ApplicationLogManager.AddInError_Document(e, true);
			}
		}
	}
}
