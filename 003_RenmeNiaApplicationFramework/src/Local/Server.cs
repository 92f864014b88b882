/*
 * Drives one local model-server process through creating, opening, saving and closing a model
 * file. New, Save and SaveAs run their work through ProgressIndicator.DoWork handlers. Those
 * handlers catch any exception into a shared field, and HandleException reports and clears it
 * after DoWork returns. SaveAs also hands its result back through a field. A static helper exports
 * an in-memory model to a new file by running a second, separate server process.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.ApplicationFramework.ExceptionMgr;
using RenmeNia.ApplicationFramework.Proc;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Command;
using RenmeNia.Util.Extensions;
using RenmeNia.Util.Public;
using RenmeNia.Windows;
using RenmeNia.Windows.StandardDialog;
using RenmeNia.Windows.Controls.ProgressControl;
using Microsoft.Win32;

using ProgressIndicator = RenmeNia.Windows.Controls.ProgressControl.ProgressIndicator;
using RManager = RenmeNia.Util.Windows.MouseCursor;
using LicenseManager = RenmeNia.Util.LicenseManager;

namespace RenmeNia.ApplicationFramework.Local
{
    public sealed class Server : IServer, IDisposable
    {
        #region Fields

        /// <summary>
        /// Chooses the style of the progress window used when creating a model.
        /// </summary>
        private readonly bool _isNewApplication;
        /// <summary>
        /// Set to true only when opening succeeds on the retry after exit code -99.
        /// </summary>
        public bool ReadOnly;
        /// <summary>
        /// Carries the SaveAs result from the worker handler back to oSaveAs, which reads it after
        /// DoWork returns.
        /// </summary>
        private bool _returnSaveAs = false;
        /// <summary>
        /// Written by the worker handlers and read and cleared by HandleException.
        /// </summary>
        private Exception _exception;

        #endregion

        #region Properties

        private LocalServerProcess ServerProcess { get; set; }
        
        public string FileName
        {
            get
            {
                return getFileName();
            }
        }

        public ExcellenceModel ExcellenceModel
        {
            get
            {
                return getExcellenceModel();
            }
        }

        public bool IsNotSaved
        {
            get
            {
                return getIsNotSaved();
            }
        }

        public bool IsProcessActive
        {
            get
            {
                return getIsProcessActive();
            }
        }
        #endregion

        #region Public Methods

        public void New(string template)
        {
            oNew(template);
        }

        public static string SaveModelAsDlg(Model model)
        {
            return sSaveModelAsDlg(model);
        }

        public bool Open(string fileName, string roleName)
        {
            return oOpen(fileName, roleName);
        }

        public void Save()
        {
            oSave();
        }

        public bool SaveAs(string fileName)
        {
            return oSaveAs(fileName);
        }

        public bool SaveAsDlg()
        {
            return oSaveAsDlg();
        }

        public void SaveCurrentAs(string fileName)
        {
            oSaveCurrentAs(fileName);
        }

        public void UpdateForce()
        {
            oUpdateForce();
        }

        public bool CheckDemoLimits()
        {
            return oCheckDemoLimits();
        }

        public void Close()
        {
            oClose();
        }

        public void Dispose()
        {
            oDispose();
        }

        #endregion

        #region Private Methods

        private string getFileName()
        {
            return ServerProcess.FileName;
        }

        private ExcellenceModel getExcellenceModel()
        {
            return ServerProcess.Model;
        }

        private bool getIsNotSaved()
        {
            // A file that does not exist on disk counts as not saved. An existing file counts as
            // not saved only when it carries the read-only attribute.
            if (!File.Exists(ServerProcess.FileName))
            {
                return true;
            }
            return (File.GetAttributes(ServerProcess.FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        private bool getIsProcessActive()
        {
            return ServerProcess.IsActive;
        }

        public Server() : this(false)
        {
        }

        public Server(bool isNewApplication)
        {
            ServerProcess = new LocalServerProcess();            
            _isNewApplication = isNewApplication;
        }

        private void oNew(string template)
        {
            // When this is not a new application, the window is embedded, uses white text and the
            // main title. Otherwise it is a standalone window with black text and the create-model
            // title.
            ProgressIndicator.DoWork(new ProgressWindowDescription
            {
                IsEmbedded = !_isNewApplication,                
                TextColor = _isNewApplication ? Brushes.Black : Brushes.White,
                Title = !_isNewApplication ? NlsWin.MainTitle : NlsWin.TitleCreateNewModel,
                Text = NlsWin.MainNewLocalServer,
                Parent = Ino.Window
            },
            new DoWorkEventHandler(NewDoWorkEventHandler),
                template);
            HandleException();
        }

        private void NewDoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The template is passed as the DoWork argument. If that argument is not a string,
                // the cast yields null.
                ServerProcess.New(e.Argument as string);
            }
            catch (Exception ex)
            {
                _exception = ex;
            }
        }

        /// <summary>
        /// Returns the chosen file name, or null when the user cancels or the file is already in
        /// use. The busy cursor is released while the dialog is open and registered again for the
        /// export, and the finally block releases the latest registration.
        /// </summary>
        private static string sSaveModelAsDlg(Model model)
        {
            string fileName;
            object id = RManager.RegisterUntimedBusyObject(InoCommands.ExportLocalModel);
            try
            {
                string folder = RegistryManager.UserApplicationDocuments;
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string suggestedName = model.Name;
                if (model.IsVersionModel)
                {
                    // Example: model "Sales" with version name "V2" suggests "Sales - V2".
                    // Path.GetFileName then strips any directory part from the suggestion.
                    suggestedName = suggestedName + " - " + model.VersionName;
                }

                SaveFileDialog dlg = new SaveFileDialog
                {
                    InitialDirectory = folder,
                    DefaultExt = ".inomdl",
                    Filter = NlsDlg.FilterLocalModelSelection + ".inomdl",
                    FileName = Path.GetFileName(suggestedName)
                };
                RManager.UnregisterUntimedBusyObject(id);
                if (dlg.ShowDialog() != true)
                {
                    return null;
                }
                id = RManager.RegisterUntimedBusyObject(InoCommands.ExportLocalModel);
                fileName = dlg.FileName;
                if (LocalServerProcess.IsInUse(fileName))
                {
                    Msg.Warning(NlsText.Get(NlsErr.FileAlreadyInUse,fileName));
                    return null;
                }
                // The model is extracted to a temporary .inotar file. A separate server process is
                // started with /T and the quoted file path, and the code waits for it to exit. The
                // directory named after the tar file without its extension is zipped into the
                // target file, and then both the directory and the tar file are deleted. Example:
                // "x.inotar" becomes directory "x".
                Stream modelStream = model.AsExcellenceModel.ModelRoot.ExtractRep(K_EXTRACTMODE.K_REPELEM_OR_REPEXCEL);
                string tarFilename = FileHelper.GetInoTmpFileName(InoTmpSubDir.Innovator, null, "inotar");
                modelStream.ToFile(tarFilename);
                using (LocalServerProcess serverProcess = new LocalServerProcess())
                {
                    serverProcess.StartInfo.Arguments = string.Format("/T {0}", "\"" + tarFilename + "\"");
                    serverProcess.Start();
                    serverProcess.WaitForExit();
                    string tarDirectory = Path.ChangeExtension(tarFilename, null);
                    serverProcess.Directory2ZipFile(new DirectoryInfo(tarDirectory), fileName);
                    Directory.Delete(tarDirectory, true);

                }
                File.Delete(tarFilename);
            }
            finally
            {
                RManager.UnregisterUntimedBusyObject(id);
            }
            return fileName;
        }

        /// <summary>
        /// A first Open is tried with false. Only when it fails with exit code -99 is it retried
        /// with true, after which the user is informed and ReadOnly is set. Any other failure
        /// closes the process. An upgraded model must be saved under a new name; if the user
        /// declines, the save fails or an exception is shown, the code falls through to oClose and
        /// returns false.
        /// </summary>
        private bool oOpen(string fileName, string roleName)
        {
            object id = RManager.RegisterUntimedBusyObject(this);
            try
            {
                if (!ServerProcess.Open(fileName, roleName, false))
                {
                    if (ServerProcess.ExitCode == -99)
                    {
                        if (!ServerProcess.Open(fileName, roleName, true))
                        {
                            return false;
                        }
                        Msg.Info(NlsErr.RepositoryServerStartedWithDemoLimitsExceeded);
                        ReadOnly = true;
                    }
                    else
                    {
                        oClose();
                        return false;
                    }
                }
                if (ServerProcess.Upgraded)
                {
                    if (oSaveAsDlg())
                    {
                        return true;                        
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
            }
            finally
            {
                RManager.UnregisterUntimedBusyObject(id);
            }
            oClose();
            return false;
        }

        private void oSave()
        {
            // The current file is split into its name and directory so the progress window can
            // link to the folder it saves into.
            string fileName = Path.GetFileName(FileName);
            string directory = Path.GetDirectoryName(FileName);            
            ProgressIndicator.DoWork(new ProgressWindowDescription
            {
                IsEmbedded = false,                
                TextColor = Brushes.Black,
                Title = NlsWin.TitleSaveLocalServer,
                FileName = fileName,
                LinkLink = directory,
                LinkText = NlsWin.TheModelIsSavedTo,
                Parent = Ino.Window
            },
            new DoWorkEventHandler(SaveDoWorkEventHandler));
            HandleException();
        }

        private void SaveDoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            try
            {
                ServerProcess.Save();
            }
            catch (Exception ex)
            {
                _exception = ex;
            }
        }

        private bool oSaveAs(string fileName)
        {
            // The flag is reset before each run, so a worker that throws leaves the result false.
            _returnSaveAs = false;
            string shortName = Path.GetFileName(fileName);
            string directory = Path.GetDirectoryName(fileName);  
            ProgressIndicator.DoWork(new ProgressWindowDescription
            {
                IsEmbedded = false,
                TextColor = Brushes.Black,
                Title = NlsWin.TitleSaveLocalServer,
                FileName = shortName,
                LinkLink = directory,
                LinkText = NlsWin.TheModelIsSavedTo,
                Parent = Ino.Window
            },
            new DoWorkEventHandler(SaveAsDoWorkEventHandler),
               fileName);
            HandleException();
            return _returnSaveAs;
        }

        private void SaveAsDoWorkEventHandler(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The argument is the full target path that oSaveAs passed to DoWork.
                _returnSaveAs = ServerProcess.SaveAs(e.Argument as string);
            }
            catch (Exception ex)
            {
                _exception = ex;
            }
        }

        /// <summary>
        /// The dialog opens in the user document folder, creating the folder if needed, and
        /// suggests the current file name. Because of the &amp;&amp; short-circuit, oSaveAs runs
        /// only when the dialog returns true.
        /// </summary>
        private bool oSaveAsDlg()
        {
            string folder = RegistryManager.UserApplicationDocuments;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            string ext = ".inomdl";
            SaveFileDialog dlg = new SaveFileDialog
            {
                InitialDirectory = folder,
                DefaultExt = ext,
                Filter = NlsDlg.FilterLocalModelSelection + ext,
                FileName = Path.GetFileName(FileName)
            };

            return dlg.ShowDialog(RenmeNia.Windows.SplashScreen.SplashMessage.AsOwner()) == true && oSaveAs(dlg.FileName);
        }

        /// <summary>
        /// Failures here are only logged, not shown to the user.
        /// </summary>
        private void oSaveCurrentAs(string fileName)
        {
            try
            {
                ServerProcess.SaveCurrentAs(fileName);
            }
            catch (Exception ex)
            {
                Logger.ExceptionOut(ex);
            }
        }

        private void oUpdateForce()
        {
            try
            {
                ServerProcess.UpdateForce();
            }
            catch (Exception ex)
            {
                Logger.ExceptionOut(ex);
            }
        }

        /// <summary>
        /// Outside demo mode this always passes. In demo mode, any non-empty DemoLimit text from
        /// the running model's server blocks the action and is appended to the error message.
        /// </summary>
        private bool oCheckDemoLimits()
        {
            if (!LicenseManager.IsDemo())
            {
                return true;
            }
            string demoLimit = ADRepositoryHelper.GetShutdown(ServerProcess.Model.Server).DemoLimit;
            if (!string.IsNullOrEmpty(demoLimit))
            {
                Msg.Error(NlsErr.RepositoryServerStartDemoLimitsExceeded + "\n\n" + demoLimit);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Close errors are logged so that callers such as oOpen can still return their own result.
        /// </summary>
        private void oClose()
        {
            try
            {
                ServerProcess.Close();
            }
            catch (Exception ex)
            {
                Logger.ExceptionOut(ex);
            }
        }

        private void oDispose()
        {
            ServerProcess.Dispose();
        }

        /// <summary>
        /// For a TransformatorException, the first line of the message becomes the summary and the
        /// full text becomes the detail. Example: "A\nB" shows "A" above "A\nB". Clearing the field
        /// afterwards keeps the same error from being reported again by the next operation.
        /// </summary>
        private void HandleException()
        {
            if (_exception == null)
            {
                return;
            }
            if (_exception is TransformatorException)
            {
                string[] messageTerms = _exception.Message.Split('\n');
                string info = messageTerms.First();
                StdDialogs.Error(
                    NlsWin.LocalTransformatorErrorBoxHeader,
                    info,
                    _exception.Message);
            }
            else
            {
                Msg.Error(_exception.Message);
            }
            _exception = null;
        }

        #endregion 
    }
} 
