/*
 * Wraps a Word application and one blank document, used as a scratch pad for converting content
 * through the clipboard. AddFromRange brings an Excel range's copied content into Word, flattens a
 * table to text, turns vertical tabs into line feeds and copies the result back to the clipboard.
 * AddFromRTB does the same for a RichTextBox and turns carriage returns into SpecialCharacter.
 * Both clear the document first; Dispose closes it without saving, quits Word and releases the COM
 * objects.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using Range = Microsoft.Office.Interop.Word.Range;

namespace SOLNONEX.Office.IR4E.Utils.FlowConversion
{
    internal class WordDocument : IDisposable
    {
        private static WordDocument _instance;
        private static object _lockObject ;
        private _Application _application;
        private _Document _doc;
        /// <summary>
        /// Marker that ConvertDocumentUtil puts in place of line breaks while moving text between a
        /// flow document and a cell.
        /// </summary>
        public static readonly string SpecialCharacter = char.ConvertFromUtf32(194);
        readonly object _missing = Missing.Value;
        private object MissingTypeObject = Type.Missing;
        public static WordDocument Instance
        {
            get
            {
                return _instance;
            }
        }

        public object LockObject => _lockObject;

        private WordDocument()
        {
            _application = new Application();
            _doc = _application.Documents.Add(ref _missing, ref _missing, ref _missing, ref _missing);
            _lockObject = new object();
        }


        public bool AddFromRange(Microsoft.Office.Interop.Excel.Range range)
        {
            // Deleting from the first paragraph's start to the last paragraph's end empties
            // content left by an earlier call.
            if (_doc.Paragraphs.Count > 0)
            {
                var start = _doc.Paragraphs.First.Range.Start as object;
                var end = _doc.Paragraphs.Last.Range.End as object;
                _doc.Range(ref start, ref end).Delete(ref MissingTypeObject, ref MissingTypeObject);
            }
            // A cell whose value is null is not copied, and the method returns false.
            if (Helpers.ExcelMethods.Instance.GetValue(range) != null)
            {
                range.Copy(Missing.Value);
                _doc.Range(MissingTypeObject, MissingTypeObject).Paste();
                int nParagraphs = _doc.Paragraphs.Count;
                // With n paragraphs this range ends at the end of paragraph n-1 and leaves out the
                // final paragraph.
                Range rangeCurrent = _doc.Range(_doc.Paragraphs[1].Range.Start, _doc.Paragraphs[nParagraphs - 1].Range.End);
                // Only the first table in the range is converted to text, which turns a pasted
                // cell table into plain paragraphs.
                if (rangeCurrent.Tables.Count > 0)
                {
                    var table = rangeCurrent.Tables[1];
                    object tt1 = Missing.Value;
                    object tt2 = Missing.Value;
                    (table).ConvertToText(ref tt1, ref tt2);
                }
                // Subtracting two from the last paragraph's end leaves the document's last two
                // characters out of the range.
                rangeCurrent = _doc.Range(_doc.Paragraphs.First.Range.Start,
                                _doc.Paragraphs.Last.Range.End-2);
                if (rangeCurrent.Text == null) 
                    return false;
                // Each pass rereads the range text and replaces one vertical tab (char 11) with
                // "\n", using its index in the range text as a document position. The loop ends
                // when none remain.
                while (rangeCurrent.Text.Contains(((char)11).ToString()))
                {
                    var index = rangeCurrent.Text.IndexOf(((char)11).ToString());
                    var endIndex = index + ((char)11).ToString().Length;
                    _doc.Range(index, endIndex).Text = "\n";
                }
                // Copying leaves the cleaned content on the clipboard, where the caller pastes it.
                rangeCurrent.Select();
                rangeCurrent.Copy();
                return true;
            }
            return false;
        }

        public bool AddFromRTB(RichTextBox txtBox)
        {
            if (_doc.Paragraphs.Count > 0)
            {
                object start = _doc.Paragraphs.First.Range.Start;
                object end = _doc.Paragraphs.Last.Range.End;
                _doc.Range(ref start, ref end).Delete(ref MissingTypeObject, ref MissingTypeObject);
            }

            TextRange tr = new TextRange(txtBox.Document.ContentStart, txtBox.Document.ContentEnd);
            // A box that holds nothing, or only "\r\n", returns false before the clipboard is
            // touched.
            if (tr.IsEmpty || tr.Text.Equals("\r\n"))
                return false;
            else
            {
                txtBox.SelectAll();
                txtBox.Copy();
            }
            _doc.Range(MissingTypeObject, MissingTypeObject).Paste();
            var rangeCurrent = _doc.Range(_doc.Paragraphs.First.Range.Start,_doc.Paragraphs.Last.Range.End-1);

            if (rangeCurrent.Tables.Count > 0)
            {
                var table = rangeCurrent.Tables[1];
                object tt1 = Missing.Value;
                object tt2 = Missing.Value;
                (table).ConvertToText(ref tt1, ref tt2);
            }
            if (rangeCurrent.Text == null)
                return false;
            // Carriage returns are replaced with SpecialCharacter one at a time, and the text is
            // reread on each pass.
            while (rangeCurrent.Text.Contains("\r"))
            {
                var index = rangeCurrent.Text.IndexOf("\r");
                var endIndex = index + "\r".Length;
                _doc.Range(index, endIndex).Text = SpecialCharacter;
            }
            rangeCurrent = _doc.Range(_doc.Paragraphs.First.Range.Start,
                _doc.Paragraphs.Last.Range.End-2);
            rangeCurrent.Copy();

            return true;
        }

        public void Dispose()
        {
            // Closes the document without saving, quits Word, releases both COM objects, and then
            // clears the static lock and instance fields.
            lock (_lockObject)
            {
                object saveChanges = false;
                object missing = Missing.Value;
                object wordOriginalFormat = Missing.Value;
                _doc.Close(ref saveChanges, ref missing, ref wordOriginalFormat);
                _application.Quit(ref saveChanges, ref missing, ref missing);

                Marshal.ReleaseComObject(_application);
                Marshal.ReleaseComObject(_doc);
                _application = null;
                _lockObject = null;
                _instance = null;
            }
        }
    }
}
