using System;
using System.Collections.Generic;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Util.Server;

namespace RenmeNia.Controls.ADClientAbleGrid
{
    /// <summary>
    /// One row of an ADClientAbleGrid: an element with its name, type, path and position.
    /// </summary>
    public class ADClientAbleGridSourceItem : ADClientAbleNameItem, IElementForIconOverlay
    {
        private ELElement _Element;

        /// <summary>
        /// The element of the row; RenameElement when none was set.
        /// </summary>
        public virtual ELElement Element
        {
            get { return _Element ?? RenameElement; }
            set { _Element = value; }
        }

        public virtual string Type { get; set; }

        public virtual string Path { get; set; }

        /// <summary>
        /// Position in the grid's list, counted from 1.
        /// </summary>
        public virtual int InternalOrder { get; set; }

        public virtual bool IsReference { get; set; }

        public virtual bool IsMultipleCalled { get; set; }

        public virtual bool IsService { get; set; }

        public virtual bool HasTemplate { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Changed { get; set; }

        /// <summary>
        /// One row per element, numbered in the given order. Elements held by a profile are left
        /// out; the caller adds them with their own type and path.
        /// </summary>
        public static List<ADClientAbleGridSourceItem> CreateADClientAbleGridSourceItemList(List<ELElement> elems, ADClientAbleGridSourceItemFlags flags)
        {
            var result = new List<ADClientAbleGridSourceItem>();
            foreach (ELElement elem in elems)
            {
                if (elem == null || elem.IsContainedInProfile)
                {
                    continue;
                }
                result.Add(new ADClientAbleGridSourceItem
                {
                    Element = elem,
                    RenameElement = elem as ADClientAble,
                    DisplayName = elem.DisplayName,
                    NodeSymbol = elem.DisplayBitmap,
                    Type = elem.GetType().Name,
                    InternalOrder = result.Count + 1
                });
            }
            return result;
        }
    }

    /// <summary>
    /// Where the rows of CreateADClientAbleGridSourceItemList are read.
    /// </summary>
    public class ADClientAbleGridSourceItemFlags
    {
        public K_CLIENT_LOCATION ClientLocation { get; set; }
    }
}
