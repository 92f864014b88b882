/*
 * Runs the hyperlink and image-link commands for an ExtRichText editor: can-execute checks,
 * create, modify and remove dialogs, toggling between text and image display, resizing, and
 * loading images into links. A link counts as an image link when GetImageWidthFromURL does not
 * return -1, and a stored width of 0 means the image's source size. Images and display names come
 * from the AttachmentCache created with the service. The static dialog width and last file
 * directory are shared by all instances, so they carry over between editors. After Free the
 * instance holds no editor or cache, and any further call that uses them fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Document;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Public;
using RenmeNia.Util.Url;
using RenmeNia.Windows.Controls.RichText.Dialog;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.Windows.Controls.RichText
{
    internal class HyperlinkService
    {
        /// <summary>
        /// Shared by all instances. Create and Modify write the dialog's width back when the dialog
        /// closes, even if it was cancelled.
        /// </summary>
        private static double _hyperlinkDialogWidth = 300;

        private ExtRichText _edit;

        /// <summary>
        /// Directory of the last file hyperlink created or edited, used as the browse dialog's
        /// starting folder; null until the first one.
        /// </summary>
        private static string _hyperlinkDir = null;

        private const string HYPERLINK_FILE_SCHEME = "file";

        internal AttachmentCache ImageCache { get; private set; }

        internal HyperlinkService(ExtRichText edit)
        {
            _edit = edit;
            ImageCache = new AttachmentCache();
        }

        internal void Free()
        {
            _edit = null;
            ImageCache = null;
        }

        /// <summary>
        /// Validator for the edit dialog: null accepts the input, and an empty or whitespace-only
        /// address returns the error text.
        /// </summary>
        private string HyperlinkDialogCheckResult(string result)
        {
            if (!string.IsNullOrWhiteSpace(result))
            {
                return null;
            }
            return NlsErr.InvalidHyperlink;
        }

        private string HyperlinkDialogBrowse(string value)
        {
            FileSelectionDialog dlg = new FileSelectionDialog();
            dlg.Options = FileSelectionOptions.Open | FileSelectionOptions.ChkExist;
            dlg.Directory = _hyperlinkDir;
            dlg.Filter = NlsDlg.FilterAllFilesSelection;
            dlg.Title = NlsWin.SpecSelectFile;
            try
            {
                Uri url = new ExtUri(value);
                if (url.Scheme == HYPERLINK_FILE_SCHEME)
                {
                    dlg.FilePath = url.AbsolutePath;
                }
            }
            catch (Exception){}
            if (dlg.Show())
            {
                return "file://" + dlg.Result;
            }
            return value;
        }

        /// <summary>
        /// Allowed on a text hyperlink (width -1), or on a non-empty selection that holds no
        /// hyperlinks. Example: a caret on an image link gives false.
        /// </summary>
        internal bool CanExeCmdEditHyperlink()
        {
            Hyperlink link = _edit.GetHyperlink();
            if (link != null)
            {
                return link.GetImageWidthFromURL() == -1;
            }
            if ((_edit.Selection.IsEmpty) || ((_edit.GetSelectedHyperlinks()).Count > 0))
            {
                return false;
            }
            return true;
        }

        internal bool CanExeCmdRemoveHyperlink()
        {
            Hyperlink link = _edit.GetHyperlink();
            if (link == null) return false;
            return (link.GetImageWidthFromURL() == -1);
        }

        /// <summary>
        /// Toggling needs a link whose attachment is already in the cache.
        /// </summary>
        internal bool CanExeCmdToggleDisplay()
        {
            Hyperlink link = _edit.GetHyperlink();
            return (link != null) && (ImageCache.GetCachedAttachment(link) != null);
        }

        /// <summary>
        /// Resizing needs an image link whose image is already cached.
        /// </summary>
        internal bool CanExeCmdModifyImage()
        {
            Hyperlink link = _edit.GetHyperlink();
            return (link != null) && 
                    (link.GetImageWidthFromURL() != -1) &&
                    (ImageCache.GetCachedImage(link) != null);
        }

        /// <summary>
        /// Creates a new hyperlink from selected text
        /// </summary>
        internal void Create(ExtRichText edit, TextSelection textSel)
        {
            // An empty selection does nothing, and a selection containing a newline is rejected
            // before any dialog opens.
            if (!textSel.IsEmpty)
            {
                if (textSel.Text.Contains("\n"))
                {
                    Msg.Error(NlsErr.InvalidNewlineInSelection);
                    return;
                }

                EditDialog dlg = new EditDialog();
                dlg.Owner = Window.GetWindow(_edit);
                dlg.Title = NlsDlg.EditTitleInsertHyperlink;
                dlg.HeaderText = NlsDlg.EditHeaderInsertHyperlink;
                dlg.Width = _hyperlinkDialogWidth;
                dlg.LabelText = NlsDlg.EditHyperlinkAddress;
                dlg.InputText = "";
                dlg.CheckResultDelegate = HyperlinkDialogCheckResult;
                dlg.BrowseButtonDelegate = HyperlinkDialogBrowse;

                dlg.WindowStartupLocation = WindowStartupLocation.Manual;
                // The dialog opens at the bottom-left of the first selected character, converted
                // to screen position by CoordUtil.
                Rect rt = textSel.Start.GetCharacterRect(LogicalDirection.Forward);
                Point point = CoordUtil.GetPosition(_edit, rt.Left, rt.Bottom);
                dlg.Left = point.X;
                dlg.Top = point.Y;

                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    edit.BeginChange();
                    try
                    {
                        Hyperlink link = new Hyperlink(textSel.Start, textSel.End);
                        link.SetHyperlinkUri(dlg.InputText);
                        link.UpdateAttributes(false);
                        // File links store their directory for the next browse.
                        if ((link.NavigateUri != null) && (link.NavigateUri.Scheme == HYPERLINK_FILE_SCHEME))
                        {
                            _hyperlinkDir = Path.GetDirectoryName(link.NavigateUri.AbsolutePath);
                        }

                        link.InstallClickAction();
                    }
                    catch (Exception exc)
                    {
                        Logger.ExceptionOut(exc);
                    }
                    // EndChange runs after the try/catch, so the change block closes even when
                    // building the link fails.
                    edit.EndChange();
                }

                _hyperlinkDialogWidth = dlg.Width;
            }
        }

        internal void Modify(Hyperlink hlink)
        {
            if (hlink == null) return;

            EditDialog dlg = new EditDialog();
            dlg.Owner = Window.GetWindow(_edit);
            dlg.Title = NlsDlg.EditTitleEditHyperlink;
            dlg.HeaderText = NlsDlg.EditHeaderEditHyperlink;
            dlg.Width = _hyperlinkDialogWidth;
            dlg.LabelText = NlsDlg.EditHyperlinkAddress;
            dlg.InputText = hlink.GetHyperlinkUri();
            dlg.CheckResultDelegate = HyperlinkDialogCheckResult;

            dlg.WindowStartupLocation = WindowStartupLocation.Manual;
            Rect rt = _edit.CaretPosition.GetCharacterRect(LogicalDirection.Forward);
            Point point = CoordUtil.GetPosition(_edit, rt.Left, rt.Bottom);
            dlg.Left = point.X;
            dlg.Top = point.Y;

            try
            {
                // The browse button is offered only when the current address fails the InnoUrl
                // check; if the check throws, no browse button is added.
                if (!InnoUrl.CheckValid(hlink.GetHyperlinkUri()))
                {
                    dlg.BrowseButtonDelegate = HyperlinkDialogBrowse;
                }
            }
            catch { }

            if (dlg.ShowDialog().GetValueOrDefault())
            {
                _edit.BeginChange();
                try
                {
                    // The new address replaces the link's URI; file URIs then update the stored
                    // directory.
                    hlink.ReplaceNavigateUri(dlg.InputText);
                    if (hlink.NavigateUri != null)
                    {
                        if ((hlink.NavigateUri?.Scheme == HYPERLINK_FILE_SCHEME))
                        {
                            _hyperlinkDir = Path.GetDirectoryName(hlink.NavigateUri.AbsolutePath);
                        }
                    }

                }
                catch (Exception exc)
                {
                    Logger.ExceptionOut(exc);
                }

                _edit.EndChange();
            }
            _hyperlinkDialogWidth = dlg.Width;
        }

        /// <summary>
        /// Clears all formatting properties on the link's content range; this method opens no
        /// change block of its own.
        /// </summary>
        internal void Remove(Hyperlink hlink)
        {
            if (hlink != null)
            {
                TextRange tr = new TextRange(hlink.ContentStart, hlink.ContentEnd);
                tr.ClearAllProperties();
            }
        } 

        /// <summary>
        /// The attachment is read fresh from the cache helper. An image link becomes a text link
        /// showing the display name with width -1; a text link becomes an image link at the image's
        /// source width.
        /// </summary>
        internal void ToggleDisplay(Hyperlink hlink)
        {
            MEAttachment atta = ImageCache.GetNonCachedAttachment(hlink);
            if (atta == null)
            {
                Msg.Error(NlsErr.CannotAccessImageAttachment);
            }
            else
            {
                if (hlink.GetImageWidthFromURL() != -1)
                {
                    string displayName = null;
                    try
                    {
                        // Reading the display name can throw; that case is reported as an
                        // inaccessible attachment before anything is changed.
                        displayName = atta.DisplayName;
                    }
                    catch (Exception)
                    {
                        Msg.Error(NlsErr.CannotAccessImageAttachment);
                        return;
                    }
                    int modificationID = _edit.BeginModification();
                    try
                    {
                        hlink.Inlines.Clear();
                        if (displayName != null)
                        {
                            Run name = new Run(displayName);
                            hlink.Inlines.Add(name);
                        }
                        // -1 marks the recreated link as a text link.
                        hlink.Recreate(-1);
                    }
                    catch (Exception exc)
                    {
                        Logger.ExceptionOut(exc);
                    }
                    _edit.EndModification(modificationID);
                }
                else
                {
                    Image image = atta.GetImage();
                    if (image == null)
                    {
                        Msg.Error(NlsErr.NoValidImageData);
                        return;
                    }
                    int modificationID = _edit.BeginModification();
                    try
                    {
                        // The display name is stored in Tag and later used as the container's
                        // label.
                        image.Tag = atta.DisplayName;
                        image.PreviewMouseLeftButtonDown += Image_PreviewMouseLeftButtonDown;
                        hlink.Inlines.Clear();
                        InlineUIContainer run = HyperlinkImageExtensions.CreateContainer(image, (string)image.Tag, image.GetSourceWidth(), image.GetSourceHeight());
                        hlink.Inlines.Add(run);
                        // Recording the source width turns the link into an image link with its
                        // natural size.
                        hlink.Recreate(image.GetSourceWidth());
                        hlink.TextDecorations = null;
                    }
                    catch (Exception exc)
                    {
                        Logger.ExceptionOut(exc);
                    }
                    _edit.EndModification(modificationID);
                }
            }
        }

        /// <summary>
        /// A stored width of 0 is shown in the dialog as the source width. The link is passed in a
        /// list so the size callback can swap in the recreated link.
        /// </summary>
        internal void ModifyImage(Hyperlink hlink)
        {
            if (hlink != null)
            {
                Image image = ImageCache.GetNonCachedImage(hlink);
                if (image != null)
                {
                    int width = hlink.GetImageWidthFromURL();
                    if (width == 0)
                    {
                        width = image.GetSourceWidth();
                    }
                    List<Hyperlink> pars = new List<Hyperlink>() { hlink };
                    ImageSizeDlg dlg = new ImageSizeDlg(width, image.GetSourceWidth(), image.GetSourceHeight(), OnImageSizedChanged, pars);
                    dlg.ShowDialog();
                    return;
                }
                Msg.Error(NlsErr.CannotAccessImageAttachment);
            }
        }

        /// <summary>
        /// Resizes the image and recreates the link with the new width. The list slot is then
        /// replaced with the new hyperlink, so a later call with the same list acts on the
        /// recreated link.
        /// </summary>
        private void OnImageSizedChanged(int width, object par)
        {
            List<Hyperlink> pars = (List<Hyperlink>)par;
            Hyperlink link = pars[0];
            Image image = link.GetImage();
            _edit.BeginChange();
            Hyperlink newLink;
            try
            {
                image.SetSize(width);
                newLink = link.Recreate(width);
                newLink.TextDecorations = null;
                _edit.EndChange();
            }
            catch (Exception exc)
            {
                _edit.EndChange();
                Logger.ExceptionOut(exc);
                return;
            }
            // The document is marked changed only when the resize succeeded.
            _edit.IsChanged = true;
            pars[0] = newLink;
        }

        /// <summary>
        /// A plain click on an image selects its whole hosting link and returns focus to the
        /// editor; clicks with modifier keys are left to default handling.
        /// </summary>
        private void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                Hyperlink host = ((Image)sender).GetHyperlink();
                _edit.Selection.Select(host.ContentStart, host.ContentEnd);
                e.Handled = true;
                FocusHelper.Set(_edit);
            }
        }

        /// <summary>
        /// Each image link in the document gets its image loaded, or is replaced with the
        /// invalid-image form when no image is found. Exceptions are logged per link, so one bad
        /// link does not stop the rest.
        /// </summary>
        internal void AddImages()
        {
            foreach (Hyperlink link in _edit.Document.GetImageLinks())
            {
                try
                {
                    Image image = ImageCache.GetNonCachedImage(link);
                    if (image != null)
                    {
                        image.Tag = ImageCache.GetCachedDisplayName(link);
                        image.PreviewMouseLeftButtonDown += Image_PreviewMouseLeftButtonDown;
                        AddImageToLink(link, image);
                    }
                    else
                    {
                        link.ReplaceInvalidImage();
                    }
                }
                catch (Exception exc)
                {
                    Logger.ExceptionOut(exc);
                }
            }
        }

        /// <summary>
        /// A width of 0 means source width and height; any other width keeps the image's aspect
        /// through GetHeight. An existing empty image grid is reused, and otherwise the link's
        /// inlines are replaced with a new container.
        /// </summary>
        private static void AddImageToLink(Hyperlink hlink, Image image)
        {
            int width = hlink.GetImageWidthFromURL();
            int height;
            if (width == 0)
            {
                width = image.GetSourceWidth();
                height = image.GetSourceHeight();
            }
            else
            {
                height = image.GetHeight(width);
            }

            // UniformToFill scales the image to cover its area without changing its aspect.
            image.Stretch = Stretch.UniformToFill;
            Grid g = hlink.GetImageGrid();
            if ((g != null) && (g.Children.Count == 0))
            {
                g.Children.Add(image);
                g.Tag = image.Tag;
            }
            else
            {
                hlink.Inlines.Clear();
                InlineUIContainer uiCont = HyperlinkImageExtensions.CreateContainer(image, (string)image.Tag, width, height);
                hlink.Inlines.Add(uiCont);
                hlink.TextDecorations = null;
            }
        }


        /// <summary>
        /// Links with an image grid but no display name are collected during Parse and replaced
        /// only after it returns, so the document is not changed while it is being walked.
        /// </summary>
        public void UpdateImages()
        {
            List<Hyperlink> noImages = new List<Hyperlink>();
            _edit.Document.Parse(UpdateImagesTravCb, noImages);
            foreach (Hyperlink link in noImages)
            {
                link.ReplaceInvalidImage(); 
            }
        }

        /// <summary>
        /// Handles only hyperlinks that have an image grid. A missing display name queues the link
        /// for replacement, and a missing image leaves it as it is. Otherwise the grid is sized
        /// from the stored width and given the new image.
        /// </summary>
        private void UpdateImagesTravCb(TextElement el, object par)
        {
            Hyperlink hlink = el as Hyperlink;
            if (hlink != null)
            {
                Grid iGrid = hlink.GetImageGrid();
                if (iGrid != null)
                {
                    List<Hyperlink> noImages = (List<Hyperlink>)par;
                    string displayName = null;
                    displayName = ImageCache.GetNonCachedDisplayName(hlink);
                    if (displayName == null)
                    {
                        noImages.Add(hlink);
                        return;
                    }
                    Image img = ImageCache.GetNonCachedImage(hlink);
                    if (img == null)
                    {
                        return;
                    }
                    {
                        img.Tag = displayName;
                        img.Stretch = Stretch.UniformToFill;
                        img.PreviewMouseLeftButtonDown += Image_PreviewMouseLeftButtonDown;
                        int width = hlink.GetImageWidthFromURL();
                        // A width of 0 is mapped to the source size, as in AddImageToLink; any
                        // other stored width is written directly.
                        if (width == 0)
                        {
                            width = img.GetSourceWidth();
                        }
                        iGrid.Width = width;
                        iGrid.Height = img.GetHeight(width);
                        // The grid is cleared first so it holds exactly one image.
                        iGrid.Children.Clear();
                        iGrid.Children.Add(img);
                    }
                }
            }
        }

        public void CheckImages()
        {
            return;
        }

        private void CheckImagesTravCb(TextElement el, object dummy)
        {
            Hyperlink hlink = el as Hyperlink;
            if ((hlink != null) && CanExeCmdToggleDisplay())
            {
                Grid iGrid = hlink.GetImageGrid();
                if ((iGrid != null) && (iGrid.Children.Count == 1) && (iGrid.Children[0] is System.Windows.Controls.Image))
                {
                    // Hyperlink already correct
                }
                else
                {
                    if ((hlink.Inlines.Count > 0) && (hlink.Inlines.FirstInline is Run))
                    {
                        foreach (Inline inline in hlink.Inlines)
                        {
                            Run run = inline as Run;
                        }
                    }
                }
            }
        }
    }
}
