/*
 * Keeps two views of table elements, both keyed by UUID: a dictionary of elements built from
 * source records, and a node list holding a clone of each with its stereotype and requirement
 * flag. Insert fills both, Remove and Clear empty both, and Replace pushes new source data into
 * both. The two stay paired unless RemoveFromCache drops only the dictionary entry.
 */
using System.Collections.Generic;
using ICWClient = RenmeNia.API.icw2meta;
using OfClient = SOLNONEX.Office.Shared;

#region

using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Exceptions;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Internationalization;

#endregion

namespace SOLNONEX.Office.ApplicationController
{
  internal class Cache
  {
        #region Members

    /// <summary>
    /// Keyed by element UUID; exposed as SecondLayerCollection and checked by IsCached and Replace.
    /// </summary>
    private readonly Dictionary<string, ITableElement> _cacheForITableElement =
      new Dictionary<string, ITableElement>();
    private readonly TableElementNodeList _modifyableCollection = new TableElementNodeList();
    private readonly ModelElement _model;

    public ModelElement Model => _model;

    public TableElementNodeList ModifyableCollection => _modifyableCollection;

    public Dictionary<string, ITableElement> SecondLayerCollection => _cacheForITableElement;

    #endregion

    #region Public accessors and mutators

    public Cache(ModelElement model)
    {
      _model = model;
    }

    public ITableElementNode GetITableElement(string uuid)
    {
      return _modifyableCollection[uuid];
    }

    public ITableElement GetITableElementBaseCache(string uuid)
    {
      // Returns null instead of throwing when the UUID is absent, since res stays at its default.
      _cacheForITableElement.TryGetValue(uuid, out var res);
      return res;
    }

    #endregion

    #region Insert, Remove & Replace

    public void Insert(ICWClient.ARG_TabElement tabElement)
    {
      ITableElement newElement = new Element(tabElement, Model);
      // Indexer assignment, so inserting the same UUID twice overwrites the earlier entry rather
      // than throwing.
      _cacheForITableElement[newElement.UUID] = newElement;

      ICWClient.MMStereotypeAble mmST = tabElement.OhElem as ICWClient.MMStereotypeAble;
      IStereotype st = null;
      // Only stereotype-capable source objects get a stereotype; otherwise the node is built with
      // null.
      if (mmST != null)
      {
        ICWClient.MMStereotype sm = mmST.Stereotype;
        st = new StereotypeElement(((ICWClient.ADM2AttrModifyAble)sm).GetTabElement(false, null, KnownType.WantsFreeText(sm), null), newElement.Model);
      }

      // The node holds a clone, so edits made through the node list leave the dictionary copy
      // unchanged.
      var newNode = new ElementNode(newElement.Clone(), null, KnownType.IsRequirement(tabElement.OhElem), st);
      _modifyableCollection.AddTableElement(newNode);
    }

    /// <summary>
    /// The node stays in ModifyableCollection, so IsCached turns false while the node is still
    /// listed.
    /// </summary>
    public void RemoveFromCache(string uuid)
    {
      _cacheForITableElement.Remove(uuid);
    }

    public void Remove(string uuid)
    {
      _cacheForITableElement.Remove(uuid);
      _modifyableCollection.RemoveTableElement(uuid);
    }

    public void Replace(string uuid, ITableElement el)
    {
      // Only the dictionary is checked before both copies are updated from el.
      if (!_cacheForITableElement.ContainsKey(uuid))
      {
        throw new TabElementNotFoundException(Resources.ExTabElementNotFound + uuid);
      }

      _cacheForITableElement[uuid].UpdateFromSource(el);
      ModifyableCollection[uuid].Element.UpdateFromSource(el);
    }

    #endregion

    #region Predicates

    public bool IsCached(string uuid)
    {
      return _cacheForITableElement.ContainsKey(uuid);
    }

    public bool IsCached(ITableElement element)
    {
      return IsCached(element.UUID);
    }

    #endregion

    //--- Delete whole Cache ---
    public void Clear()
    {
      _cacheForITableElement.Clear();
      _modifyableCollection.ClearTableElement();
    }

    #region Indexer

    public ITableElementNode this[string uuid] => GetITableElement(uuid);

    #endregion
  }
}
