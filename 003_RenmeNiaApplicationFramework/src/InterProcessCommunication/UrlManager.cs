/*
 * Opens links from the application. URLs with the inno scheme are resolved through HubService and
 * then tried in the current session, then in another running shell over IPC, and finally by
 * starting a new shell; URLs with other schemes go straight to the external path. The order of
 * TryLocalJump, TryGlobalJump and ExecuteExternJump in JumpToUrl decides which target wins,
 * because each later step runs only when the earlier one returns false. Local jumps work on the
 * shared static Ino.Model and Ino.Site, and ExecuteLocalJump turns a URL into a selection and a
 * work-area request. Steps trace their outcome with ExtUri.TracerOut, and resolution errors,
 * unparsable URLs and failed process starts are also shown to the user.
 */
using RenmeNia.API.client;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.ContentManager.Messages;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.InternalDebug;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;
using RenmeNia.Util.Services;
using RenmeNia.Util.Url;
using RenmeNia.Windows;
using System;
using System.Diagnostics;
using System.Globalization;

namespace RenmeNia.ApplicationFramework.InterProcessCommunication
{
    /// <summary>
    /// Statische Klasse zur Verwaltung von Url's (e.g. in InfoTexts)
    /// </summary>
    public static class UrlManager
    {
        #region Öffentliche Methoden

        /// <summary>
        /// Methode zum Öffnen einer URL. Diese Methode kann als Callback zu Verlinkungen übergeben werden. Sie versucht zunächst, die
        /// URL war lokal zu öffnen. Falls dies nicht möglich ist, wird die XShell über IPC aktiviert. Falls die XShell nicht läuft,
        /// wird sie über die Kommandozeile gestartet und die URL wird ihr beim Starten übergeben.
        /// </summary>
        public static void JumpToUrl(string url, string inohost = null)
        {
            // The scheme check is an exact, case-sensitive comparison with "inno". Any other
            // scheme, including "INNO", skips alias resolution and goes straight to
            // ExecuteExternJump without a host.
            ExtUri uri = new ExtUri(url);
            if (uri.Scheme == "inno")
            {
                // For URLs carrying rfrsh=n, the raw URL is tried locally before any alias
                // resolution. TryLocalJump ignores a model mismatch for such URLs unless
                // LinksAcrossAllVersions is set, so this attempt can succeed in the open model.
                // The test is a plain substring match on the whole URL.
                if (url.Contains("rfrsh=n"))
                {
                    if (TryLocalJump(url))
                    {
                        return;
                    }
                }

                // The caller's host, if one is given, is the default for the external start. It is
                // replaced only when resolution returns its own host.
                InoHost host = (null != inohost) ? (new InoHost(inohost))  : null;
                string resolvedUrl = null;
                string errorMsg = null;

                // Prüfen, ob jeweils das richtige Modell geöffnet ist (ggf. Versionshistorie suchen)
                HubService.AliasResolveData resolveData = HubService.ParallelResolveAlias(url);
                // Only the Resolved case and the valid NotResolved case set resolvedUrl. Every
                // case that sets errorMsg leaves resolvedUrl null, and a canceled selection dialog
                // sets neither, so the method then ends without any message.
                switch (resolveData.State)
                {
                    case (HubService.AliasResolveState.HubException):
                        {
                            errorMsg = resolveData.ErrorMsg;
                        } break;
                    case HubService.AliasResolveState.NotResolved:
                        {
                            ExtUri.TracerOut("UrlManager.JumpToUrl(" + url + ") -> kein passendes Modell gefunden");
                            InnoUrl innoUrl = new InnoUrl(uri);
                            // An unresolved URL is still used unchanged when it parses as a valid
                            // inno URL for an X or 115 model. Otherwise the user gets the
                            // invalid-URL message.
                            if (innoUrl.IsValidInnoUrl && (innoUrl.IsModelX || innoUrl.IsModel115))
                            {
                                resolvedUrl = resolveData.OriginalUrl;
                            }
                            else
                            {
                                errorMsg = NlsText.Get(NlsErr.InvalidInnoUrl, url);
                            }
                        } break;
                    case HubService.AliasResolveState.Resolved:
                        {
                            ExtUri.TracerOut("UrlManager.JumpToUrl(" + url + ") -> " + resolveData.InoHost?.InoHostStr + "::" + resolveData.ResolvedUrl);
                            resolvedUrl = resolveData.ResolvedUrl;
                            host = resolveData.InoHost;
                        } break;
                    case HubService.AliasResolveState.SelectDialogCanceled:
                        {
                            ExtUri.TracerOut("UrlManager.JumpToUrl(" + url + ") -> Auswahldialog abgebrochen");
                        } break;
                    default:
                        {
                            errorMsg = resolveData.ErrorMsg;
                        } break;
                }
                // The error is reported but the method does not return here. Because resolvedUrl
                // is null in every error case, no jump follows.
                if (null != errorMsg)
                {
                    ExtUri.TracerOut("UrlManager.JumpToUrl(" + url + ") -> " + errorMsg);
                    ExtMessageBox.Error(errorMsg);
                }

                // Each later target is tried only when the earlier one returned false: first the
                // current session, then another running shell, then a new process.
                if (null != resolvedUrl)
                {
                    // In dieser Session nachsehen
                    if (TryLocalJump(resolvedUrl))
                    {
                        return;
                    }

                    // In einer anderen Shell nachsehen
                    if (TryGlobalJump(resolvedUrl))
                    {
                        return;
                    }

                    // Außerhalb dieser Applikation
                    ExecuteExternJump(resolvedUrl, host);
                }
            }
            else
            {
                ExecuteExternJump(url);
            }
        }

        /// <summary>
        /// Gibt die bereinigte InnoUrl zurück, falls es eine gültige InnoX-Url ist.
        /// </summary>
        public static InnoUrl GetInoXUrl(String uriString)
        {
            InnoUrl innoUrl = new InnoUrl(uriString);
            // Only X-model URLs are accepted. For any other URL null is returned, so both the
            // local and the global jump refuse it. An exception from the InnoUrl constructor
            // passes to the caller.
            if (!innoUrl.IsModelX)
            {
                return null;
            }
            return innoUrl;
        }

        /// <summary>
        /// Methode zum Öffnen einer URL. Sollte die URL global geöffenet werden, wird hier versucht, sie zu öffnen.
        /// </summary>
        /// <param name="uriString">Die zu öffnende URL</param>
        /// <returns>Wahr, wenn die URL geöffnet werden konnte</returns>
        public static bool TryGlobalJump(String uriString)
        {
            InnoUrl innoUrl = GetInoXUrl(uriString);
            if (null == innoUrl)
            {
                ExtUri.TracerOut("UrlManager.TryGlobalJump(" + uriString + ") -> keine gültige Innovator-URL");
                return false;
            }

            String rep = innoUrl.Rep;
            String plan = innoUrl.ModelName;
            // A shell that has both the repository and the model open is preferred over one that
            // only has a model of that name. True means only that the request was sent; no reply
            // is checked.
            if (IPC.IsRunning(rep, plan))
            {
                ExtUri.TracerOut("UrlManager.TryGlobalJump(" + uriString + ") -> IPC-Request '" + plan + "@" + rep + "'");
                IPCRequest.SendJumpToUrl(rep, plan, uriString);
                return true;
            }

            if (IPC.IsRunning(plan))
            {
                ExtUri.TracerOut("UrlManager.TryGlobalJump(" + uriString + ") -> IPC-Request '" + plan + "'");
                IPCRequest.SendJumpToUrl(plan, uriString);
                return true;
            }

            ExtUri.TracerOut("UrlManager.TryGlobalJump(" + uriString + ") -> keine laufende XShell");
            return false;
        }

        /// <summary>
        /// Methode zum Öffnen einer URL. Sollte die URL lokal geöffnet werden, wird hier versucht, sie zu öffnen.
        /// </summary>
        /// <param name="uriString">Die zu öffnende URL</param>
        /// <param name="isCmdLinePar">True, falls Url von der Kommandozeile übernommen wurde</param>
        /// <returns>Wahr, wenn die URL geöffnet werden konnte</returns>
        public static bool TryLocalJump(String uriString, bool isCmdLinePar = false)
        {
            InnoUrl innoUrl = GetInoXUrl(uriString);
            if (null == innoUrl)
            {
                ExtUri.TracerOut("UrlManager.TryLocalJump(" + uriString + ") -> keine gültige Innovator-URL");
                return false;
            }

            // A linktype parameter takes precedence over target. Both hand the URL to the dock
            // site's hyperlink handling and report success without checking which model is open,
            // and only the linktype path passes isCmdLinePar on.
            if (null != innoUrl.GetParameter("linktype"))
            {
                ((InternalModelDockSite)Ino.Site).SendHyperlinkRequest(innoUrl.GetParameter("linktype"), innoUrl, isCmdLinePar);
                return true;
            }

            if (null != innoUrl.GetParameter("target"))
            {
                ((InternalModelDockSite)Ino.Site).SendHyperlinkRequest(innoUrl.GetParameter("target"), innoUrl);
                return true;
            }

            if (null == Ino.Model)
            {
                ExtUri.TracerOut("UrlManager.TryLocalJump(" + uriString + ") -> Ino.Model == null");
                return false;
            }

            // On a private server only the model name is compared; otherwise both repository and
            // model name must match. For example, open model A on server S1 and a URL with rep S2
            // and model A give otherModel true, so the jump is left to other shells.
            bool otherModel =
                (Ino.Model.Server.IsPrivate ? (Ino.Model.Name != innoUrl.ModelName) : (Ino.Model.Server.Name != innoUrl.Rep || Ino.Model.Name != innoUrl.ModelName));

            // With rfrsh=n and LinksAcrossAllVersions off, the mismatch is ignored and the jump
            // runs in the open model.
            if ("n" == innoUrl.GetParameter("rfrsh") && !RenmeNia.Util.ConfigurationFile.GlobalOptions.LinksAcrossAllVersions)
            {
                otherModel = false;
            }

            if (otherModel)
            {
                ExtUri.TracerOut("UrlManager.TryLocalJump(" + uriString + ") -> anderes Modell");
                return false;
            }

            // Any exception here is handled and the method still returns true. That includes the
            // one ExecuteLocalJump throws when no element is found. As a result, JumpToUrl does
            // not fall back to another shell or a new process.
            try
            {
                ExtUri.TracerOut("UrlManager.TryLocalJump(" + uriString + ") -> ExecuteLocalJump");
                ExecuteLocalJump(innoUrl);

                // After the jump, the command is built from a new InnoUrl parsed from the URL's
                // string form. It runs on the open model only when IsInsertUrl says so.
                BuildReverseProxyByURICmd biurlCmd = new BuildReverseProxyByURICmd(new InnoUrl(innoUrl.ToString()));
                if (biurlCmd.IsInsertUrl())
                {
                    biurlCmd.Execute(Ino.Model);
                }
            }
            catch (Exception ex)
            {
                ExtUri.TracerOut("UrlManager.TryLocalJump(" + uriString + ") -> " + ex.Message);
                FrameworkManager.HandleException(ex, ex.Message);
                return true;
            }

            return true;
        }

        #endregion
        #region Jump helper

        private static void ExecuteLocalJump(InnoUrl innoUrl)
        {
            ExtUri.TracerOut(String.Format("UrlManager.ExecuteLocalJump({0})", innoUrl));

            RenmeNia.API.srv.Model model = Ino.Model;
            // This is the element the URL points at; null means it cannot be found in the open
            // model.
            RenmeNia.API.icw2elem.ELElement selection = innoUrl.DetectSelectionElement(model);

            String openWareId;
            String contextSel;
            InnoUrl contextUrl;

            if (null == selection)
            {
                String errorMsg = NlsErr.CannotFindUri;
                ExtUri.TracerOut(String.Format("UrlManager.ExecuteLocalJump({0}) -> {1}", innoUrl, errorMsg));
                // The exception is caught by TryLocalJump, which traces it and passes it to
                // FrameworkManager.HandleException.
                throw new Exception(errorMsg);
            }

            if (selection is RenmeNia.API.icw2meta.ADChangeSet)
            {
                // A change set opens its own work-area content from the URL and skips the
                // selection and context handling below.
                Request.SendReopenRequest("RenmeNia.WorkAreaContent.ChangeSet", innoUrl.ToString(), null);
                return;
            }
            else if (!(selection is RenmeNia.API.icw2meta.ADClientAble))
            {
                if (selection is RenmeNia.API.icw2elem.ELContAsgnAble)
                {
                    RenmeNia.API.icw2elem.ELContainerAble container = (selection as RenmeNia.API.icw2elem.ELContAsgnAble).Owner;
                    // Only owners that are ELContAsgnAble advance the walk. Any other
                    // non-client-able container ends the walk, and the selection is kept as it
                    // is.
                    while (container != null && !(container is RenmeNia.API.icw2meta.ADClientAble))
                    {
                        if (container is RenmeNia.API.icw2elem.ELContAsgnAble)
                        {
                            container = (container as RenmeNia.API.icw2elem.ELContAsgnAble).Owner;
                        }
                        else
                        {
                            container = null;
                        }
                    }
                    // container is non-null here only when the walk stopped on an ADClientAble
                    // owner.
                    if (container != null)
                    {
                        selection = container;
                    }
                }
            }

            openWareId = null;
            contextSel = innoUrl.GetParameter("contextSel");
            contextUrl = null;

            // Without a contextSel parameter, openWareId stays null and the selection is shown in
            // the model tree instead.
            if (null != contextSel)
            {
                // The context element is looked up in the same repository and model as the jump
                // target.
                contextUrl = new InnoUrl(innoUrl.Rep, innoUrl.ModelName, contextSel);

                RenmeNia.API.icw2elem.ELElement contextElement = contextUrl.DetectSelectionElement(model);
                if (null != contextElement)
                {
                    // Tree elements open in the Properties content, just like Properties ones.
                    // Editor types not listed leave openWareId null and fall back to the model
                    // tree.
                    switch (ServerUtil.GetEditor(contextElement))
                    {
                        case ElementEditorType.Diagram:
                            openWareId = "RenmeNia.WorkAreaContent.Diagram";
                            break;
                        case ElementEditorType.Properties:
                            openWareId = "RenmeNia.WorkAreaContent.Properties";
                            break;
                        case ElementEditorType.Text:
                            openWareId = "RenmeNia.WorkAreaContent.Text";
                            break;
                        case ElementEditorType.Tree:
                            openWareId = "RenmeNia.WorkAreaContent.Properties";
                            break;
                        case ElementEditorType.Impact:
                            openWareId = "RenmeNia.WorkAreaContent.ImpactAnalysis";
                            break;
                        case ElementEditorType.Animation:
                            openWareId = "RenmeNia.WorkAreaContent.Animation";
                            break;
                    }
                }
            }

            if (null != openWareId)
            {
                // contextUrl is always set when openWareId is, because both are assigned only
                // inside the contextSel branch. The work area reopens at the context, and the jump
                // target is passed as the selection.
                Request.SendReopenRequest(openWareId, contextUrl.ToString(), new ElementSet(selection));
            }
            else
            {
                // Selects the target in the model-structure area of the InoModelTreeWindow tool
                // window.
                WorkArea.SendMessage(Ino.Site.GetToolWorkArea("InoModelTreeWindow"), SelectWindowMessage.CreateSelectMessage(SelectTargetArea.ModelStructure, new ElementSet(selection)));
            }
        }

        private static void ExecuteExternJump(String uriString, InoHost inoHost = null)
        {
            ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ", " + inoHost?.InoHostStr + ")");

            InnoUrl innoUrl;
            try
            {
                innoUrl = new InnoUrl(uriString);
            }
            catch (Exception ex)
            {
                // If the string cannot be parsed as an InnoUrl, a mailto link is still handed to
                // the shell, and anything else is shown as an error.
                if (uriString.StartsWith("mailto:", true, CultureInfo.InvariantCulture))
                {
                    ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ") -> Start Process");
                    // The URL is quoted and started with UseShellExecute, so the system's
                    // registered handler for its scheme opens it.
                    Process.Start(new ProcessStartInfo { FileName = "\"" + uriString + "\"", UseShellExecute = true });
                    return;
                }
                else
                {
                    RenmeNia.Windows.StandardDialog.Msg.Error(NlsDlg.TitleError, ex.Message);
                }
                return;
            }

            // X-model URLs start a new XShell with the URL and the optional host. A failure there
            // is only traced and not shown to the user.
            if (innoUrl.IsModelX)
            {
                try
                {
                    ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ", " + inoHost?.InoHostStr + ") -> Start XShell");
                    IPC.StartXShell(uriString, inoHost);
                }
                catch (Exception ex)
                {
                    ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ", " + inoHost?.InoHostStr + ") -> Start XShell: " + ex.Message);
                }
            }
            else
            {
                // Other URLs are launched only for the inno, http, https and mailto schemes.
                // Anything else is dropped with just a trace entry.
                if (!IsSystemHandledScheme(uriString))
                {
                    ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ") -> Schema nicht unterstützt");
                    return;
                }

                try
                {
                    ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ") -> Start Process");
                    Process.Start(new ProcessStartInfo { FileName = "\"" + uriString + "\"", UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    ExtUri.TracerOut("UrlManager.ExecuteExternJump(" + uriString + ") -> Start Process: " + ex.Message);
                    RenmeNia.Windows.StandardDialog.Msg.Error(NlsDlg.TitleError, ex.Message);
                }
            }
        }

        private static bool IsSystemHandledScheme(String uriString)
        {
            String scheme = new ExtUri(uriString).Scheme;
            return scheme == "inno"
                || String.Equals(scheme, "http", StringComparison.OrdinalIgnoreCase)
                || String.Equals(scheme, "https", StringComparison.OrdinalIgnoreCase)
                || String.Equals(scheme, "mailto", StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
