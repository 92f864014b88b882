/*
 * Collects import messages, exceptions and imported elements, then reports them in a result
 * dialog. Callers add entries through the Log methods or from an XML result file produced by an
 * external import; Print turns them into text and picks a dialog. Duplicate entries are filtered
 * through ResultItem equality. MessageElements gathers every element that had a message attached.
 * Print ends by clearing the messages, so one logger can be reused for the next import.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.Url;
using RenmeNia.Util.Windows;
using RenmeNia.Windows.StandardDialog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Linq;

namespace RenmeNia.Controls.Logging
{
    public class ImportResultLogger
    {
        public List<ResultItem> ResultItems { get; set; }
        public ElementSet MessageElements { get; set; }
        /// <summary>
        /// Set only from a result file; holds the imported elements offered for the result region
        /// after a successful import.
        /// </summary>
        public ElementSet AddedElements { get; set; }

        public ImportResultLogger()
        {
            MessageElements = new ElementSet();
            ResultItems = new List<ResultItem>();
        }

        /// <summary>
        /// Builds a logger that is already filled from the given result file.
        /// </summary>
        public ImportResultLogger(string javaResultFile)
        {
            MessageElements = new ElementSet();
            ResultItems = new List<ResultItem>();

            LogJavaResultFile(javaResultFile);
        }

        public void Print(object cmd)
        {
            StringBuilder sb = new StringBuilder();
            // Any exception overrides everything else: only the exception section is shown and the
            // method returns at once.
            string exception = GetAllResults(ResultItemType.Exception);
            if (!string.IsNullOrEmpty(exception))
            {
                sb.AppendLine(NlsDlg.DBImportLoggerException);
                sb.AppendLine(exception);
                sb.AppendLine();
                ResultDlg.ShowImportError(cmd, NlsDlg.ErrImportFailed, null, sb.ToString());
                return;
            }
            string error = GetAllResults(ResultItemType.Error);
            if (!string.IsNullOrEmpty(error))
            {
                sb.AppendLine(NlsDlg.DBImportLoggerError);
                sb.AppendLine(error);
                sb.AppendLine();
            }
            string warning = GetAllResults(ResultItemType.Warning);
            if (!string.IsNullOrEmpty(warning))
            {
                sb.AppendLine(NlsDlg.DBImportLoggerWarning);
                sb.AppendLine(warning);
                sb.AppendLine();
            }
            string info = GetAllResults(ResultItemType.Info);
            if (!string.IsNullOrEmpty(info))
            {
                sb.AppendLine(NlsDlg.DBImportLoggerInfo);
                sb.AppendLine(info);
            }


            // Errors choose the error dialog; otherwise warnings choose a warning success dialog;
            // otherwise a plain success dialog is shown.
            if (!string.IsNullOrEmpty(error))
            {
                // For this command, an error text of at least 100 characters goes into the
                // details, while a shorter one becomes the dialog message itself without details;
                // for example, a 40-character error is shown directly.
                if (cmd.Equals("DDL-Übernahme") & error.Length >= 100)
                {
                    ResultDlg.ShowImportError(cmd, NlsDlg.ErrImportFailed, null, sb.ToString());
                }
                else if (cmd.Equals("DDL-Übernahme") & error.Length < 100)
                {
                    ResultDlg.ShowImportError(cmd, error, null);
                }
                else
                {
                    ResultDlg.ShowImportError(cmd, NlsDlg.ErrImportFailed, null, sb.ToString());
                }
            }
            else if (!string.IsNullOrEmpty(warning))
            {
                // When elements were imported, the dialog gets a callback and caption so the user
                // can push them to the result region; the text names one element or a formatted
                // count.
                if (AddedElements != null && AddedElements.Any())
                {
                    ResultDlg.ShowImportSuccess(cmd, ResultType.Warning, AddedElements.Count == 1 ? NlsDlg.OneImported : string.Format(NlsDlg.NumberImported, AddedElements.Count) + " " + NlsDlg.FinishedWithWarnings, CbShowInResultRegion, NlsDlg.AddResultRegion, sb.ToString());
                }
                else
                {
                    ResultDlg.ShowImportSuccess(cmd, ResultType.Warning, NlsDlg.FinishedWithWarnings, null, null, sb.ToString());
                }
            }
            else
            {
                if (AddedElements != null && AddedElements.Any())
                {
                    ResultDlg.ShowImportSuccess(cmd, ResultType.Success, AddedElements.Count == 1 ? NlsDlg.OneImported : string.Format(NlsDlg.NumberImported, AddedElements.Count), CbShowInResultRegion, NlsDlg.AddResultRegion, sb.ToString());
                }
                else
                {
                    ResultDlg.ShowImportSuccess(cmd, ResultType.Success, NlsDlg.Finished, null, null, sb.ToString());
                }
            }

            // Resets messages and message elements but leaves AddedElements as it is.
            Clear();
        }

        /// <summary>
        /// Joins the non-empty messages of one kind with "\n" in list order; the messages "a", ""
        /// and "b" give "a\nb", and no match gives an empty string.
        /// </summary>
        private string GetAllResults(ResultItemType resultItemType)
        {
            string allMessages = string.Empty;
            foreach (ResultItem resultItem in ResultItems.Where(x => x.MessageType.Equals(resultItemType)))
            {
                if (!string.IsNullOrEmpty(resultItem.Message))
                {
                    if (!string.IsNullOrEmpty(allMessages))
                        allMessages += "\n";
                    allMessages += resultItem.Message;
                }
            }
            return allMessages;
        }

        private void CbShowInResultRegion()
        {
            // Sends the imported elements to the tool work area registered under this name.
            Ino.Site.GetToolWorkArea(@"InoElementTableWindow").SendAddCommandMessage(AddedElements);
        }

        public void Clear()
        {
            MessageElements.Clear();
            ResultItems.Clear();
        }
        /// <summary>
        /// insertAtBeginning puts the entry first in the list, so it appears at the top of its
        /// section.
        /// </summary>
        public void LogInfo(ADClientAble ohContext, string message, bool insertAtBeginning)
        {
            CreateResultItem(ohContext, message, ResultItemType.Info, insertAtBeginning);
        }
        public void LogWarning(ADClientAble ohContext, string message)
        {
            CreateResultItem(ohContext, message, ResultItemType.Warning, false);
        }
        public void LogError(ADClientAble ohContext, string message)
        {
            CreateResultItem(ohContext, message, ResultItemType.Error, false);
        }

        private void CreateResultItem(ADClientAble ohContext, string message, ResultItemType resultItemType, bool insertAtBeginning)
        {
            ResultItem resultItem = new ResultItem(ohContext) { Message = message, MessageType = resultItemType };
            // Equality covers element, trimmed message and type, so a repeated entry is dropped
            // silently.
            if (!ResultItems.Contains(resultItem))
            {
                if (!insertAtBeginning)
                    ResultItems.Add(resultItem);
                else
                    ResultItems.Insert(0, resultItem);
            }

            // The context element is still recorded even when its message was a duplicate, and
            // each element is recorded only once.
            if (ohContext != null && !MessageElements.Contains(ohContext))
                MessageElements.Add(ohContext);
        }

        public void LogException(Exception ex)
        {
            // Exceptions carry no element and only the exception message, without the stack trace.
            ResultItem resultItem = new ResultItem(null) { Message = ex.Message, MessageType = ResultItemType.Exception };
            if (!ResultItems.Contains(resultItem))
                ResultItems.Add(resultItem);
        }

        public void LogJavaResultFile(string resultFile)
        {
            // Returns without any change when the path is empty, the file is missing or its
            // content is empty.
            if (string.IsNullOrEmpty(resultFile) || !File.Exists(resultFile) || string.IsNullOrEmpty(FileHelper.Read(resultFile))) { return; }

            XDocument xDoc = XDocument.Load(resultFile);
            if (xDoc.Root != null)
            {
                ElementSet elementSet = new ElementSet();

                #region Imported Elements
                // One set collects the imported elements of all ImportedElements sections. UUIDs
                // that cannot be found, or that resolve to something other than ADClientAble, are
                // skipped.
                foreach (XElement xElem in xDoc.Root.Elements("ImportedElements"))
                {
                    foreach (XElement xElement in xElem.Elements("Element"))
                    {
                        XAttribute uuidAttr = xElement.Attribute("UUID");
                        if (uuidAttr != null)
                        {
                            string uuid = uuidAttr.Value;
                            ELUUIDAble eluuidAble = InnoUrl.FindByUuid(RenmeNia.ApplicationFramework.Public.Ino.Site.Model, uuid);
                            if (eluuidAble is ADClientAble)
                                elementSet.Add(eluuidAble as ADClientAble);
                        }
                    }
                    // AddedElements is only replaced when at least one ImportedElements section
                    // exists.
                    AddedElements = elementSet;
                }
                #endregion   Imported Elements

                #region Messages
                // Within each Messages section all Info entries are logged first, then Warning,
                // then Error, so the list follows kind rather than document order. Entries without
                // a text attribute or with empty text are ignored.
                foreach (XElement xElem in xDoc.Root.Elements("Messages"))
                {
                    foreach (XElement xMessage in xElem.Elements("Info"))
                    {
                        XAttribute textAttr = xMessage.Attribute("text");
                        if (textAttr != null && !string.IsNullOrEmpty(textAttr.Value))
                        {
                            LogInfo(null, textAttr.Value, false);
                        }
                    }
                    foreach (XElement xMessage in xElem.Elements("Warning"))
                    {
                        XAttribute textAttr = xMessage.Attribute("text");
                        if (textAttr != null && !string.IsNullOrEmpty(textAttr.Value))
                        {
                            LogWarning(null, textAttr.Value);
                        }
                    }
                    foreach (XElement xMessage in xElem.Elements("Error"))
                    {
                        XAttribute textAttr = xMessage.Attribute("text");
                        if (textAttr != null && !string.IsNullOrEmpty(textAttr.Value))
                        {
                            LogError(null, textAttr.Value);
                        }
                    }
                }
                #endregion   Messages
            }
        }
    }
}
