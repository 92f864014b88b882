/*
 * Drop target for elements that handles two kinds of drag data. Local drags come from the same
 * application and carry a DragDropInfo in the element format. Remote drags carry a valid InnoUrl
 * string in the URL format. Local elements go to the caller's effects function and drop action.
 * For remote drags, hovering reports the fixed _remoteEffects, and on drop the URL is resolved
 * into Model or a relogged model, then passed to the same drop action as a one-element list.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv.excellence;
using RenmeNia.Util.Collections;
using RenmeNia.Util.ICC;
using RenmeNia.Util.Url;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace RenmeNia.Dialog.Public.AttachedProperties.DragDrop
{
    public class InoDropTarget : IDropTarget
    {
        /// <summary>
        /// Shared empty result; a Count of 0 tells callers that nothing was found. Being an array,
        /// it is fixed size, so callers cannot add to it.
        /// </summary>
        private static readonly IList<ELElement> EMPTY = new ELElement[0];

        private readonly Func<IList<ELElement>, DragEventArgs, DragDropEffects> _localEffects;
        /// <summary>
        /// Effect shown while hovering valid remote data; None also makes Drop ignore remote data.
        /// </summary>
        private readonly DragDropEffects _remoteEffects;
        private readonly Action<IList<ELElement>, DragEventArgs> _drop;

        /// <summary>
        /// Must be non-null for remote drops, because Drop skips remote data when it is null.
        /// </summary>
        public ExcellenceModel Model { get; set; }

        /// <summary>
        /// Constructors without a model pass DragDropEffects.None, so remote drags show None and
        /// are not dropped.
        /// </summary>
        public InoDropTarget(
            Func<ELElement, DragEventArgs, DragDropEffects> localEffects,
            Action<ELElement, DragEventArgs> drop) :
            this(null, localEffects, DragDropEffects.None, drop)
        { }
        public InoDropTarget(
            Func<IList<ELElement>, DragEventArgs, DragDropEffects> localEffects,
            Action<IList<ELElement>, DragEventArgs> drop) :
            this(null, localEffects, DragDropEffects.None, drop)
        { }

        /// <summary>
        /// Constructors with a model allow remote drops with DragDropEffects.Link.
        /// </summary>
        public InoDropTarget(
            ExcellenceModel model,
            Func<ELElement, DragEventArgs, DragDropEffects> localEffects,
            Action<ELElement, DragEventArgs> drop) :
            this(model, localEffects, DragDropEffects.Link, drop)
        { }
        public InoDropTarget(
            ExcellenceModel model,
            Func<IList<ELElement>, DragEventArgs, DragDropEffects> localEffects,
            Action<IList<ELElement>, DragEventArgs> drop) :
            this(model, localEffects, DragDropEffects.Link, drop)
        { }

        public InoDropTarget(
            ExcellenceModel model,
            Func<ELElement, DragEventArgs, DragDropEffects> localEffects,
            DragDropEffects remoteEffects,
            Action<ELElement, DragEventArgs> drop) :
            this(model,
                (elts, e) =>
                {
                    // Single-element callbacks are wrapped; if ExactlyOneOrDefault yields null,
                    // hovering reports None.
                    var elt = elts.ExactlyOneOrDefault();
                    if (elt == null)
                    {
                        return DragDropEffects.None;
                    }
                    return localEffects(elt, e);
                },
                remoteEffects,
                (elts, e) =>
                {
                    // Same rule for dropping: the single-element action is skipped silently when
                    // no one element is obtained.
                    var elt = elts.ExactlyOneOrDefault();
                    if (elt != null)
                    {
                        drop(elt, e);
                    }
                })
        { }
        public InoDropTarget(
            ExcellenceModel model,
            Func<IList<ELElement>, DragEventArgs, DragDropEffects> localEffects,
            DragDropEffects remoteEffects,
            Action<IList<ELElement>, DragEventArgs> drop)
        {
            this.Model = model;
            this._localEffects = localEffects;
            this._drop = drop;
            this._remoteEffects = remoteEffects;
        }

        #region IDropTarget members

        public DragDropEffects GetDropEffects(DragEventArgs e)
        {
            IList<ELElement> localDraggedElements = TryGetLocalElements(e.Data);
            // Local data takes precedence; a data object carrying both formats is treated as
            // local.
            if (localDraggedElements.Count > 0)
            {
                return _localEffects(localDraggedElements, e);
            }

            // Remote effects are reported only for a valid URL; anything else shows None.
            if (!IsRemoteDrag(e.Data))
            {
                return DragDropEffects.None;
            }
            return _remoteEffects;
        }


        public void Drop(DragEventArgs e)
        {
            IList<ELElement> localDraggedElements = TryGetLocalElements(e.Data);
            if (localDraggedElements.Count > 0)
            {
                _drop(localDraggedElements, e);
                return;
            }

            // Model must be non-null here, because IsSameModel reads model.ModelRoot.
            if (_remoteEffects == DragDropEffects.None || Model == null)
            {
                return;
            }

            // An unresolvable URL yields an empty list, so the drop does nothing.
            IList<ELElement> remoteDraggedElements = TryGetRemoteElements(Model, e.Data);
            if (remoteDraggedElements.Count > 0)
            {
                _drop(remoteDraggedElements, e);
            }
        }

        #endregion

        #region Local Drag and Drop

        private static IList<ELElement> TryGetLocalElements(IDataObject dataObject)
        {
            // Both checks must pass. Element data from another application is not read as local.
            if (!DragDropUtils.IsSameApplication(dataObject) ||
                !dataObject.GetDataPresent(DragDropUtils.ElementDragFormat))
            {
                return EMPTY;
            }
            var draggedElements = dataObject.GetData(DragDropUtils.ElementDragFormat) as DragDropInfo;
            if (draggedElements == null ||
                draggedElements.DragElements == null)
            {
                return EMPTY;
            }
            // OfType drops nulls and non-ELElement entries, and the result is a read-only copy. If
            // nothing matches, the list is empty and callers fall through to the remote check.
            return draggedElements.DragElements.OfType<ELElement>().ToList().AsReadOnly();
        }

        #endregion

        #region Remote Drag and Drop

        private static bool IsRemoteDrag(IDataObject dataObject)
        {
            // Only checks the URL string; no model lookup happens during hover.
            if (!dataObject.GetDataPresent(DragDropUtils.ElementDragFormatURL))
            {
                return false;
            }
            string url = dataObject.GetData(DragDropUtils.ElementDragFormatURL) as string;
            return url != null && InnoUrl.CheckValid(url);
        }

        /// <summary>Try to extract a dragged element from <paramref name="dataObject"/> into the specified mode.</summary>
        /// <param name="model">The model into which to extract.</param>
        /// <param name="dataObject">Data of a drag and drop operation.</param>
        /// <returns>A list holding the element if successfully extracted, an empty list otherwise.</returns>
        private static IList<ELElement> TryGetRemoteElements(ExcellenceModel model, IDataObject dataObject)
        {
            // Repeats the URL checks of IsRemoteDrag, because Drop calls this without calling
            // IsRemoteDrag first.
            if (!dataObject.GetDataPresent(DragDropUtils.ElementDragFormatURL))
            {
                return EMPTY;
            }
            var inoUrlString = dataObject.GetData(DragDropUtils.ElementDragFormatURL) as string;
            if (inoUrlString == null || !InnoUrl.CheckValid(inoUrlString))
            {
                return EMPTY;
            }
            var inoUrl = new InnoUrl(inoUrlString);

            // A URL matching the given model is resolved in it; otherwise a relogin by repository
            // and model name is tried, and null ends the drop.
            var destinationModel =
                IsSameModel(inoUrl, model) ? model : Util.ModelLogin.TryRelogin(inoUrl.Rep, inoUrl.ModelName);
            if (destinationModel == null)
            {
                return EMPTY;
            }

            // Locates the referenced element in the destination model; null means it was not
            // found.
            var newNode = inoUrl.DetectSelectionElement(destinationModel);
            if (newNode == null)
            {
                return EMPTY;
            }

            // Wrapped as a one-element read-only list so the same _drop callback serves local and
            // remote drops.
            var result = new List<ELElement>() { newNode }.AsReadOnly();
            return result;
        }

        private static bool IsSameModel(InnoUrl url, ExcellenceModel model)
        {
            // All three must hold: a URL with matching names but IsModelX false still goes through
            // relogin.
            return url.Rep == model.ModelRoot.Repository.Name &&
                url.ModelName == model.ModelRoot.Name &&
                url.IsModelX;
        }

        #endregion
    }
}
