/*
 * Implements the dialog service as a lazily created process-wide singleton that shows Windows
 * Forms message boxes and folder, open-file and save-file dialogs. Each dialog object is built on
 * first use and then reused, so settings one call leaves on it are still there on the next call.
 * Message box results are mapped to a nullable bool. The picker methods return the chosen path, or
 * null when the user does not confirm with OK.
 */
using System;
using System.Windows.Forms;

namespace RenmeNia.Util.MVVM.Dialog.Service
{
    public sealed class DialogService : IDialogService
    {
        #region Singleton
        /// <summary>
        /// Lazy in its default mode creates the instance once, even when several threads ask for it
        /// at the same time.
        /// </summary>
        private static readonly Lazy<IDialogService>  instance = new Lazy<IDialogService>(()=> { return new DialogService(); });
        public static IDialogService Instance => instance.Value;
        #endregion

        /// <summary>
        /// Backing fields for the lazy getters below; each stays null until a dialog of that kind
        /// is first needed.
        /// </summary>
        private FolderBrowserDialog _folderBrowserDialog;
        private OpenFileDialog _openFileDialog;
        private SaveFileDialog _saveFileDialog;
        private FolderBrowserDialog folderBrowserDialog
        {
            get
            {
                if(_folderBrowserDialog == null)
                {
                    _folderBrowserDialog = new FolderBrowserDialog();
                }
                return _folderBrowserDialog;
            }
        }

        private OpenFileDialog openFileDialog
        {
            get
            {
                if (_openFileDialog == null)
                {
                    _openFileDialog = new OpenFileDialog();
                }
                return _openFileDialog;
            }
        }

        private SaveFileDialog saveFileDialog
        {
            get
            {
                if (_saveFileDialog == null)
                {
                    _saveFileDialog = new SaveFileDialog();
                }
                return _saveFileDialog;
            }
        }

        #region IDialogService implementation

        bool? IDialogService.ShowMessageBox(string content, string caption, MessageBoxButtons? buttons)
        {
            DialogResult result;

            // With no buttons given, the two-argument overload shows only an OK button.
            if(buttons == null)
            {
                result = MessageBox.Show(content, caption);
            }
            else
            {
                result = MessageBox.Show(content, caption, (MessageBoxButtons)buttons);
            }

            return convertResult(result);
        }

        string IDialogService.ShowFolderBrowserDialog(string selectedPath, string content, string caption)
        {
            // SelectedPath sets the start folder and is also read back below as the result.
            folderBrowserDialog.SelectedPath = selectedPath;
            folderBrowserDialog.Description = content;
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            return folderBrowserDialog.SelectedPath;
        }

        string IDialogService.ShowOpenFileDialog(string selectedPath, string content, string caption)
        {
            // openDialog sets the start folder and title; FileName is then read from the same
            // reused instance.
            if (openDialog(openFileDialog, content, selectedPath) != DialogResult.OK)
            {
                return null;
            }

            return openFileDialog.FileName;
        }
        string IDialogService.ShowSaveFileDialog(string selectedPath, string content, string caption)
        {
            if (openDialog(saveFileDialog, content, selectedPath) != DialogResult.OK)
            {
                return null;
            }

            return saveFileDialog.FileName;
        }
        #endregion

        #region helper methodes

        private DialogResult openDialog(FileDialog dialog, string content, string selectedPath)
        {
            dialog.InitialDirectory = selectedPath;
          
            dialog.Title = content;
            return dialog.ShowDialog();


        }
        private bool? convertResult(DialogResult res)
        {
            // Example: Yes gives true, No gives false, and Abort, Retry, Ignore or None fall
            // through to the default and give null.
            switch (res)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    {
                        return true;
                    }
                case DialogResult.Cancel:
                case DialogResult.No:
                    {
                        return false;
                    }
                default:
                    return null;
            }
        }
        #endregion
    }
}
