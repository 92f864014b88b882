/*
 * A rich text box that inserts hyperlinks, either from given text and a URL or from a single
 * element dragged onto it, and groups each edit into one change block. BeginModification and
 * EndModification bracket BeginChange and EndChange without nesting: an inner call gets 0 and its
 * end call is ignored, so only the outermost pair closes the block. SetText loads flow-document
 * text or raw text and then clears the change flag. Drag-over and drop accept only an editable box
 * and exactly one ELUUIDAble element. A drop builds a hyperlink at the drop point, placing it
 * after a space when the point is already inside a link.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;

using RenmeNia.API.icw2elem;
using RenmeNia.Util.Document;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Public;
using RenmeNia.Windows.StandardDialog;
using RenmeNia.Nls;
using RenmeNia.Util.ICC;
using RenmeNia.Util;

namespace RenmeNia.Windows.Controls.RichText
{

    /// <summary>
    /// A rich text control allowing creation and editing of hyperlinks.
    /// The rich text control may manage pictures in uuidable objects
    /// and is able to drag and ref items. 
    /// </summary>
    public class HyperRichTextBox : RichTextBase
    {
        /// <summary>
        /// Marker URL: passed to InsertHyperlink, it makes the text go in as a brown run and no
        /// hyperlink is created.
        /// </summary>
        public static string FSQLLink = "FSQLLink";
        /// <summary>
        /// Token handed out by BeginModification. It starts at 1 and only grows, so 0 can mean
        /// "this call opened nothing".
        /// </summary>
        private int _modificationID = 1;
        /// <summary>
        /// True from an outermost BeginModification until its matching EndModification.
        /// </summary>
        private bool _modificationStarted = false;

        /// <summary>
        /// Example: the first call returns 1 and opens the block, and a nested call returns 0.
        /// End(0) is then ignored, End(1) closes the block, and the next Begin returns 2.
        /// </summary>
        protected internal int BeginModification()
        {
            if (_modificationStarted)
            {
                return 0;
            }
            base.BeginChange();
            _modificationStarted = true;
            return _modificationID;
        }

        /// <summary>
        /// A non-zero id closes the open block; the id is not compared with the current
        /// _modificationID.
        /// </summary>
        protected internal void EndModification(int mfyID)
        {
            if (!_modificationStarted || (mfyID == 0))
            {
                return;
            }
            _modificationStarted = false;
            _modificationID = _modificationID + 1;
            base.EndChange();
        }

        /// <summary>
        /// Sets the RTF Text of the Control. Ensures that Images are correctly shown
        /// </summary>
        /// <remarks>
        /// Set RawText for a FlowDoc Document (RTF)
        /// </remarks>
        public virtual void SetText(string s)
        {
            // Flow documents are loaded, corrected and then get their hyperlinks refreshed; any
            // other string is set as raw text.
            if (FlowDocUtils.IsFlowDocument(s))
            {
                SetFlowText(s);
                Document.CorrectText();//needs to be called before Update Hyperlinks
                Document.UpdateHyperlinks(true);
            }
            else
            {
                SetRawText(s);
            }
            // Loading text is not a user edit, so the change flag is reset on both paths.
            IsChanged = false;
        }

        /// <summary>
        /// There are three paths. A null or FSQLLink url inserts a plain run. Otherwise, if
        /// startPos equals the caret, a new run is wrapped in a hyperlink; if not, the range up to
        /// the caret gets the new text and is wrapped.
        /// </summary>
        public void InsertHyperlink(TextPointer startPos, string text, string url, object data)
        {
            if (url == null || url == FSQLLink)
            {
                BeginChange();
                try
                {
                    // The run gets Brown only for FSQLLink; for a null url it gets a null brush.
                    Brush br = (url == FSQLLink? Brushes.Brown : null);
                    this.InsertRun(startPos, text, br); 
                    EndChange();
                }
                catch (Exception exc)
                {
                    EndChange();
                    Msg.Error(exc.Message);
                }
                return;
            }
            // The caret position, taken with backward direction, is the end of the range that
            // starts at startPos.
            TextPointer endPos = CaretPosition.GetPositionAtOffset(0, LogicalDirection.Backward);
            if (endPos == null) return;
            TextRange endRange = new TextRange(startPos, endPos);
            Run newRun = null;
            if (endRange.IsEmpty)
            {
                BeginChange();
                try
                {
                    newRun = endPos.CreateRun(text);
                    Hyperlink hlink = new Hyperlink(newRun, endPos);
                    hlink.SetAttributes(url);
                    hlink.Tag = data;
                    hlink.InstallClickAction();
                    CaretPosition = hlink.ContentEnd;
                    EndChange();
                }
                catch (Exception exc)
                {
                    EndChange();
                    // If the run was already inserted, Undo rolls back the change block that
                    // EndChange just closed.
                    if (newRun != null) Undo();
                    Msg.Error(exc.Message);
                }
            }
            else
            {
                BeginChange();
                try
                {
                    // The range text is replaced by the given text, and the hyperlink then spans
                    // the resulting selection.
                    Selection.Select(startPos, endPos);
                    Selection.Text = text;
                    Hyperlink hlink = new Hyperlink(Selection.Start, Selection.End);
                    hlink.SetAttributes(url);
                    hlink.Tag = data;
                    hlink.InstallClickAction();
                    CaretPosition = hlink.ContentEnd;
                    EndChange();
                }
                catch (Exception exc)
                {
                    EndChange();
                    Msg.Error(exc.Message);
                }
            }
        }

        /// <summary>
        /// Valid element drags show the Link effect; all others get the base behaviour.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (IsDragValid(e))
            {
                e.Effects = DragDropEffects.Link;
                e.Handled = true;
            }
            else
            {
                base.OnDragOver(e);
            }
        }

        /// <summary>
        /// The base implementation throws. OnDrop calls it inside its inner try, so the exception
        /// is only logged after the hyperlink has been inserted.
        /// </summary>
        protected virtual Uri GetURI(DragDropInfo ddi)
        {
            throw new Exception("Derived Class Responsibility");
        }
        
        /// <summary>
        /// The error is posted at ApplicationIdle priority, so it appears after the drop handler
        /// returns. Returning true lets callers set e.Handled in one assignment.
        /// </summary>
        private bool DropErrorOut()
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (System.Threading.SendOrPostCallback)delegate {
                Msg.Error(NlsWin.SpecDropLinkError);
            }, null);
            return true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            if (IsDragValid(e))
            {
                // Kept at 0 until BeginModification runs, so the outer catch's EndModification
                // does nothing if the failure comes earlier.
                int modificationID = 0;
                try
                {
                    DragDropInfo ddi = DragDropUtils.GetElementDragInfo(e);
                    ELElement elt = ddi.DragElements[0] as ELElement;
                    Point dropPosition = e.GetPosition(this);
                    TextPointer insertPosition = GetPositionFromPoint(dropPosition, true);
                    Hyperlink currentLink = insertPosition.GetParentHyperlink();
                    modificationID = BeginModification();
                    try
                    {
                        // When the drop lands inside a link, a space run is added after that link
                        // and the new link goes after the space, so it is not placed inside the
                        // existing one.
                        if (currentLink != null)
                        {
                            InlineCollection parent = null;
                            if (currentLink.Parent is Paragraph)
                            {
                                parent = ((Paragraph)currentLink.Parent).Inlines;
                            }
                            else if (currentLink.Parent is Span)
                            {
                                parent = ((Span)currentLink.Parent).Inlines;
                            }
                            // A link whose parent is neither a Paragraph nor a Span has no inline
                            // collection to insert into, so the drop is rejected with an error.
                            if (parent == null)
                            {
                                e.Handled = DropErrorOut();
                                EndModification(modificationID);
                                return;
                            }
                            Run space = new Run(" ");
                            parent.InsertAfter(currentLink, space);
                            insertPosition = space.ElementEnd;
                        }
                        // An empty or null translated name falls back to the dummy element name.
                        string displName = ServerUtilities.GetTranslatedName(elt, K_CW2.CW2_NAM_DISPLAY);
                        Hyperlink link = new Hyperlink(insertPosition.CreateRun((string.IsNullOrEmpty(displName) ? NlsName.DummyElementName : displName)), insertPosition);
                        link.SetAttributes(GetURI(ddi));
                        link.InstallClickAction();
                    }
                    catch (Exception exc)
                    {
                        Logger.ExceptionOut(exc);
                    }
                    // Failures inside the inner block are only logged; the block is still closed
                    // and the drop counts as handled.
                    EndModification(modificationID);
                    e.Handled = true;
                }
                catch (Exception)
                {
                    EndModification(modificationID);
                    e.Handled = DropErrorOut();
                }
            }
            else
            {
                base.OnDrop(e);
            }
        }

        /// <summary>
        /// Accepts only when the box is editable, the data is an element drag and its info holds
        /// exactly one element, which is ELUUIDAble.
        /// </summary>
        private bool IsDragValid(DragEventArgs e)
        {
            if (IsReadOnly)
            {
                return false;
            }
            bool isElementDrop = DragDropUtils.IsValidElementDrag(e);
            if (!isElementDrop)
            {
                return false;
            }
            DragDropInfo ddi = DragDropUtils.GetElementDragInfo(e);
            if ((ddi != null) && (ddi.DragElements.Count == 1) && (ddi.DragElements[0] is ELUUIDAble))
            {
                return true;
            }
            return false;
        }
    }
}
