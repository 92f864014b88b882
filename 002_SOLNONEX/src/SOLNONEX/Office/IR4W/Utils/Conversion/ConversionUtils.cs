/*
 * Moves content between Word ranges and WPF FlowDocuments by way of the clipboard, saving the
 * user's clipboard first and restoring it afterwards. During each conversion,
 * Globals.ThisAddIn.IsConversionBeingMade is set, and session.TaskPane.IsBinding is set while the
 * add-in itself changes or copies the Word document. TrimHelper removes the paragraph mark left at
 * the end of a moved selection in two calls: StoreParagraphMoveTrim arms the trim in
 * session.TaskPane.TrimParagraphNeeded, and ExecuteParagraphMoveTrim acts on it and clears it. The
 * file also holds WPF value converters for log-in status and visibility, and a pair of string
 * encrypt/decrypt helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using SOLNONEX.Office.Shared.ApplicationLog;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using SOLNONEX.Office.Shared.Internationalization;
using System.Windows.Media.Imaging;
using SOLNONEX.Office.Shared.ClipboardUtils;
using System.IO.Compression;
using System.Security.Cryptography;

namespace SOLNONEX.Office.IR4W.Utils.Conversion
{
    /// <summary>
    /// Holds no state of its own; everything it decides lives in
    /// session.TaskPane.TrimParagraphNeeded, a dictionary with one entry whose key is a (start,
    /// end) pair and whose value says whether a trim is armed.
    /// </summary>
    public class TrimHelper
    {
        #region TrimHelper Singletone

        public static TrimHelper Instance
        {
            get
            {
                return Nested.instance;
            }
        }
        
        /// <summary>
        /// The instance is built the first time Nested is touched, which is the first read of
        /// Instance.
        /// </summary>
        class Nested
        {
            internal static readonly TrimHelper instance = new TrimHelper();
        }

        #endregion

        #region StoreParagraphMoveTrim

        /// <summary>
        /// Arms the trim only when the selection text ends in "\r", is not empty (Start != End),
        /// and the entry stored before holds false. For example, Start 10 and End 25 after an
        /// unarmed state store {(10,25): true}. Every other case, including a second
        /// paragraph-ending selection while already armed, stores {(-1,-1): false}. It returns
        /// false only when an exception was logged.
        /// </summary>
        public bool StoreParagraphMoveTrim(PlugInClone session, Word.Selection selection)
        {
            try
            {
                // "\r\n" is tested on its own because a string ending in "\r\n" does not end in
                // "\r".
                if (!string.IsNullOrEmpty(selection.Text) && (selection.Text.EndsWith("\r") || selection.Text.EndsWith("\r\n")))
                {
                    if (session.TaskPane.TrimParagraphNeeded != null && session.TaskPane.TrimParagraphNeeded.Count > 0)
                    {
                        // Only the first entry is read, since every assignment here writes a
                        // dictionary with exactly one entry.
                        if(!session.TaskPane.TrimParagraphNeeded.ElementAt(0).Value && selection.Start != selection.End)
                            session.TaskPane.TrimParagraphNeeded = new Dictionary<KeyValuePair<int, int>, bool>() { { new KeyValuePair<int, int>(selection.Start, selection.End), true } };
                        else 
                            session.TaskPane.TrimParagraphNeeded = new Dictionary<KeyValuePair<int, int>, bool>() { { new KeyValuePair<int, int>(-1, -1), false } };
                    }
                    else
                        session.TaskPane.TrimParagraphNeeded = new Dictionary<KeyValuePair<int, int>, bool>() { { new KeyValuePair<int, int>(-1, -1), false } };
                }
                else
                    session.TaskPane.TrimParagraphNeeded = new Dictionary<KeyValuePair<int, int>, bool>() { { new KeyValuePair<int, int>(-1, -1), false } };

                return true;
            }
            catch (Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc, false);
            }
            return false;
        }

        #endregion

        #region ExecuteParagraphMoveTrim

        /// <summary>
        /// Works on the current Word selection, not on the coordinates that were stored. For a
        /// selection of 10..25, start is 24 and end is 25. If the character at 24 is "\r" it is
        /// deleted, and 10..24 is selected again. It returns false only when an exception was
        /// logged.
        /// </summary>
        public bool ExecuteParagraphMoveTrim(PlugInClone session)
        {
            bool enableView;
            // The out value is handed back to EnableDocumentView in the finally block, so the view
            // is restored even when the trim throws.
            Globals.Ribbons.InnoreqRibbon.DisableDocumentView(session, out enableView);
            try
            {
                if (session.TaskPane.TrimParagraphNeeded != null && session.TaskPane.TrimParagraphNeeded.Count > 0)
                {
                    if (session.TaskPane.TrimParagraphNeeded.ElementAt(0).Value)
                    {
                        int startSelection = Globals.ThisAddIn.Application.Selection.Range.Start;
                        int start = Globals.ThisAddIn.Application.Selection.Range.End - 1;
                        int end = Globals.ThisAddIn.Application.Selection.Range.End;

                        var last = session.DocumentAttached.Range(start, end);
                        if (last.Text != null && last.Text.Equals("\r"))
                        {
                            last.Delete();
                        }

                        // Cleared only when the trim was armed, so a later Execute does nothing
                        // until Store arms it again. An unarmed entry stays as it is.
                        session.TaskPane.TrimParagraphNeeded = null;

                        // When the selection was only the paragraph mark, startSelection equals
                        // start and nothing is selected again.
                        if (startSelection < start)
                        {
                            // IsSelectingInWord is raised only for the duration of the Select call
                            // that the add-in makes itself.
                            session.TaskPane.IsSelectingInWord = true;
                            session.DocumentAttached.Range(startSelection, start).Select();
                            session.TaskPane.IsSelectingInWord = false;
                        }
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc, false);
            }
            finally
            {
                Globals.Ribbons.InnoreqRibbon.EnableDocumentView(session, enableView);
            }

            return false;
        }

        #endregion
    }

    /// <summary>
    /// Converts in both directions through one ClipboardHelper, which keeps the user's clipboard
    /// contents across the copy and paste that each conversion needs.
    /// </summary>
    public class ConvertDocumentUtil : IConvertDocument
    {
        private readonly ClipboardHelper _mClipboardHelper = new ClipboardHelper();
        /// <summary>
        /// Converts WPF FlowDocument to MS Word document format
        /// </summary>
        /// <param name="session">Session that doesn't belogs necessarily to the PlugIn</param>
        /// <param name="range">Word.Range(document-like) that should be overwritten</param>
        /// <param name="flowDocument">FlowDocument(document-like) that conatins all the content needed</param>

        public void FlowDocumentToWordConversion(PlugInClone session, Word.Range range, FlowDocument flowDocument)
        {
            try
            {
                // Set for the whole conversion and reset in the outer finally, so it is cleared
                // even when a step throws.
                Globals.ThisAddIn.IsConversionBeingMade = true;
                _mClipboardHelper.SaveClipboardContents();

                try
                {
                    // The FlowDocument is wrapped in a RichTextBox so that SelectAll and Copy put
                    // its content on the clipboard in a rich format Word can paste.
                    var sampleText = new RichTextBox(flowDocument);
                    session.TaskPane.IsBinding = true;
                    try
                    {
                        sampleText.SelectAll();
                        Clipboard.Clear();
                        sampleText.Copy();

                        // Numbering is removed from the whole content control before the paste.
                        if(range.ParentContentControl.Range.ListFormat.ListType != Word.WdListType.wdListNoNumbering)
                        {
                            range.ParentContentControl.Range.ListFormat.RemoveNumbers();
                        }
                        // A plain-text copy of the clipboard; if reading it fails, it stays null
                        // and the plain-text step below is skipped.
                        string cachedText = null;
                        try
                        {
                            cachedText = Clipboard.GetText();
                        }
                        catch
                        {

                        }

                        // ReplaceSelection is forced to true only for the paste, and the user's
                        // setting is put back in the finally block.
                        var replaceSel = Globals.ThisAddIn.Application.Options.ReplaceSelection;
                        try
                        {
                            Globals.ThisAddIn.Application.Options.ReplaceSelection = true;

                            
                            // Pastes over the range of the parent content control, not over range
                            // itself.
                            range.ParentContentControl.Range.PasteAndFormat(Word.WdRecoveryType.wdPasteDefault);
                        }
                        finally
                        {
                            Globals.ThisAddIn.Application.Options.ReplaceSelection = replaceSel;
                        }

                        if(range.ParentContentControl != null)
                        {
                            // When the pasted content holds no nested content controls and plain
                            // text was read, the content control's text is replaced by that plain
                            // text.
                            if(range.ParentContentControl.Range.ContentControls.Count == 0 && !string.IsNullOrEmpty(cachedText))
                            {
                                range.ParentContentControl.Range.Text = cachedText;
                            }
                        }        


                    }
                    catch (Exception exc)
                    {
                        // The fallback copies the FlowDocument again and pastes it into range
                        // itself rather than into the content control.
                        ApplicationLogManager.AddInError_Document(exc, false);
                        
                        // fallback on empty paste and try again
                        try
                        {
                            Clipboard.SetText(" ");
                        }
                        catch
                        {

                        }
                        
                        sampleText.SelectAll();
                        sampleText.Copy();

                        var replaceSel = Globals.ThisAddIn.Application.Options.ReplaceSelection;
                        try
                        {
                            Globals.ThisAddIn.Application.Options.ReplaceSelection = true;
                            range.PasteAndFormat(Word.WdRecoveryType.wdPasteDefault);
                        }
                        finally
                        {
                            Globals.ThisAddIn.Application.Options.ReplaceSelection = replaceSel;
                        }
                    }

                    session.TaskPane.IsBinding = false;
                }
                catch (Exception exc)
                {
                    ApplicationLogManager.AddInError_Document(exc);
                    session.TaskPane.IsBinding = false;
                }
                // Runs after both the success path and the logged failure of the inner block, so
                // the user's clipboard is put back unless saving or restoring throws.
                _mClipboardHelper.RestoreClipboardContents();
            }
            catch (Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc, false);
            }
            finally
            {
                Globals.ThisAddIn.IsConversionBeingMade = false;
            }
        }

        /// <summary>
        /// Converts MS Word document to WPF FlowDocument format
        /// </summary>
        /// <param name="session">Session that doesn't belogs necessarily to the PlugIn</param>
        /// <param name="range">Word.Range that needs to be converted</param>
        /// <returns>Converted MS Word document to WPF FlowDocument</returns>
        
        public FlowDocument WordToFlowDocumentConversion(PlugInClone session, Word.Range range)
        {
            // Decided before any clipboard work. Only a range of the current session's document is
            // selected before copying; the range of another session is copied directly.
            bool isCurrentSession = Globals.ThisAddIn.IsCurrentSession(session);
            
            Globals.ThisAddIn.IsConversionBeingMade = true;
            try
            {
                // A failure to save the clipboard is logged, and the conversion goes on.
                _mClipboardHelper.SaveClipboardContents();
            }
            catch(Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc, false);
            }

            RichTextBox sampleText = new RichTextBox();

            try
            {
                session.TaskPane.IsBinding = true;
                if (isCurrentSession)
                {
                    range.Select();
                }
                // IsBinding covers only the Word copy; the paste into the RichTextBox reads the
                // clipboard the copy just filled.
                range.Copy();
                session.TaskPane.IsBinding = false;
                sampleText.Paste();

                try
                {
                    _mClipboardHelper.RestoreClipboardContents();
                }
                catch (Exception exc)
                {
                    ApplicationLogManager.AddInError_Document(exc, false);
                }

                // A document shorter than 3 symbols counts as empty. A count of 0 or 1 returns
                // null. A count of 2 is kept only when both ends lie in one Block, as
                // IsInSameBlockElement checks, and that case is only logged in debug mode.
                if (sampleText.Document != null && 
                    sampleText.Document.ContentStart.GetOffsetToPosition(sampleText.Document.ContentEnd) < 3) 
                {
                    if (sampleText.Document.ContentStart.GetOffsetToPosition(sampleText.Document.ContentEnd) == 2 && sampleText.Document.ContentEnd.IsInSameBlockElement(sampleText.Document.ContentStart)) 
                    {
                        if (session.TaskPane.IsDebugMode) 
                        {
                            ApplicationLogManager.AddDebug(this, "Trying to load the pasted body from clipboard.");
                        }
                    }
                    else 
                    {
                        return null;
                    }
                }
                
                return sampleText.Document;
            }
            catch (Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc, false);
                // The clipboard is restored again here because the exception may have come before
                // the restore on the success path.
                try
                {
                    _mClipboardHelper.RestoreClipboardContents();
                }
                catch (Exception exc2)
                {
                    ApplicationLogManager.AddInError_Document(exc2, false);
                }
                // The same emptiness limit as the success path, without the two-symbol exception:
                // anything under 3 symbols returns null.
                if (sampleText.Document != null && sampleText.Document.ContentStart.GetOffsetToPosition(sampleText.Document.ContentEnd) < 3)
                {
                    return null;
                }
                return sampleText.Document != null ? sampleText.Document : null;
            }
            finally
            {
                Globals.ThisAddIn.IsConversionBeingMade = false;
            }
        }
    }

    #region Converters
    /// <summary>
    /// Maps a SessionStatus to a status image. IsLoggedOut and IsLoggedIn each save a resource
    /// bitmap as PNG into a memory stream and load it as a BitmapImage; any other status gives
    /// null. A value that is not a SessionStatus makes the cast throw.
    /// </summary>
    class LogInStatusToBackgroundConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var status = (SessionStatus)value;

            MemoryStream msImage = new MemoryStream();

            switch (status)
            {
                case SessionStatus.IsLoggedOut: // Not Logged In
                    Resource1.NotLoggedIn.Save(msImage, System.Drawing.Imaging.ImageFormat.Png);
                    return Conversion(msImage);

                case SessionStatus.IsLoggedIn: // Logged In
                    Resource1.LoggedIn.Save(msImage, System.Drawing.Imaging.ImageFormat.Png);
                    return Conversion(msImage);
                default:
                    break;
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Position is reset to 0 because Save leaves the stream at its end, and BitmapImage reads
        /// its StreamSource from the current position.
        /// </summary>
        private BitmapImage Conversion(MemoryStream stream)
        {
            BitmapImage image = new BitmapImage();
            stream.Position = 0;
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }
    }
    /// <summary>
    /// Gives the localized status text for the two known statuses and null for any other.
    /// </summary>
    class LogInStatusToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var status = (SessionStatus)value;
            switch (status)
            {
                case SessionStatus.IsLoggedOut:
                    return Resources.LogInStatusConverterOut;
                case SessionStatus.IsLoggedIn:
                    return Resources.LogInStatusConverterIn;
                default:
                    break;
            }
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    #endregion

    /// <summary>
    /// Encrypts and decrypts strings with TripleDES in ECB mode with PKCS7 padding, and carries the
    /// ciphertext as Base64. The key is the 16-byte MD5 hash of the UTF-8 bytes of m_EncryptionKey,
    /// which is rebuilt on every call. For example, 5 UTF-8 bytes pad to one 8-byte block, which
    /// becomes 12 Base64 characters.
    /// </summary>
    class SecurityClass
    {
        
        /// <summary>
        /// Encryption Key
        /// </summary> 
        static string m_EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Encrypts the specified string
        /// </summary>
        /// <param name="originalString"></param>
        /// <returns></returns>
        public static string EncryptString(string originalString)
        {
            // A null or empty input gives an empty string without encrypting, and DecryptString
            // does the same, so an empty string round-trips to itself.
            if (String.IsNullOrEmpty(originalString)) return "";
            byte[] encrypted = null;
            var objUTF8Encoder = new UTF8Encoding();
            var objMD5Hasher = new MD5CryptoServiceProvider();
            var objEncryptionKey = objMD5Hasher.ComputeHash(objUTF8Encoder.GetBytes(m_EncryptionKey));
            var objTripleDESCryptoService = new TripleDESCryptoServiceProvider();
            objTripleDESCryptoService.Key = objEncryptionKey;
            objTripleDESCryptoService.Mode = CipherMode.ECB;
            objTripleDESCryptoService.Padding = PaddingMode.PKCS7;

            var unencrypted = objUTF8Encoder.GetBytes(originalString);
            
            try
            {
                encrypted = objTripleDESCryptoService.CreateEncryptor().TransformFinalBlock(unencrypted, 0, unencrypted.Length);
            }
            catch (Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc);
            }
            finally
            {
                // Clear runs in finally so the key material held by both providers is released
                // whether or not the transform throws.
                objTripleDESCryptoService.Clear();
                objMD5Hasher.Clear();
            }

            
            return Convert.ToBase64String(encrypted);
        }


        /// <summary>
        /// Decrypts the specified string
        /// </summary>
        /// <param name="encryptedString"></param>
        /// <returns></returns>
        public static string DecryptString(string encryptedString)
        {
            if (String.IsNullOrEmpty(encryptedString)) return "";
            byte[] decrypted = null;
            var objUTF8Encoder = new UTF8Encoding();
            var objMD5Hasher = new MD5CryptoServiceProvider();
            var objEncryptionKey = objMD5Hasher.ComputeHash(objUTF8Encoder.GetBytes(m_EncryptionKey));
            var objTripleDESCryptoService = new TripleDESCryptoServiceProvider();
            objTripleDESCryptoService.Key = objEncryptionKey;
            objTripleDESCryptoService.Mode = CipherMode.ECB;
            objTripleDESCryptoService.Padding = PaddingMode.PKCS7;

            // FromBase64String is outside the try block, so malformed Base64 throws to the caller,
            // while a failing decryption is only logged and gives an empty string.
            var encrypted = Convert.FromBase64String(encryptedString);
            try
            {
                decrypted = objTripleDESCryptoService.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
            }
            catch (Exception exc)
            {
                ApplicationLogManager.AddInError_Document(exc);
            }
            finally
            {
                objTripleDESCryptoService.Clear();
                objMD5Hasher.Clear();
            }
            
            return decrypted != null ? objUTF8Encoder.GetString(decrypted) : "";
        }
    }
    public class VisibilityToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visibility.Visible gives true; Hidden and Collapsed both give false, so the
            // mapping cannot be reversed and ConvertBack throws.
            return (System.Windows.Visibility)value == System.Windows.Visibility.Visible;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
