/*
 * Wraps the Win32 open and save file dialogs behind settable properties; the Save flag in Options
 * chooses which one is used. Show derives the start folder and file name from Directory and
 * FilePath, runs the dialog and, on confirmation, writes the chosen paths to Result and Results. A
 * cancel leaves both untouched.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace RenmeNia.Windows.StandardDialog
{
  public class FileSelectionDialog
  {
    private bool oShow()
    {
      string directory;
      string fileName;
      if (!string.IsNullOrEmpty(this.FilePath))
      {
        try
        {
          // Directory wins over the folder part of FilePath. For example, FilePath "C:\data\a.txt"
          // with no Directory gives folder "C:\data" and name "a.txt".
          directory = !string.IsNullOrEmpty(this.Directory) ? this.Directory : Path.GetDirectoryName(this.FilePath);
          fileName = Path.GetFileName(this.FilePath);
        }
        catch
        {
          // If the path parts cannot be extracted, Directory alone is used with a "*" file name.
          directory = this.Directory;
          fileName = "*";
        }
      }
      else
      {
        directory = this.Directory;
        fileName = "*";
      }
      // A leading \\?\ long-path prefix, four characters long, is removed from both values before
      // they reach the dialog.
      string initialDirectory = directory != null ? (directory.StartsWith("\\\\?\\") ? directory.Substring(4) : directory) : (string) null;
      string initialFileName = fileName != null ? (fileName.StartsWith("\\\\?\\") ? fileName.Substring(4) : fileName) : (string) null;
      FileDialog fileDialog;
      if ((this.Options & FileSelectionOptions.Save) == FileSelectionOptions.Empty)
        fileDialog = (FileDialog) new OpenFileDialog()
        {
          // FilterIndex is zero-based here and one-based on FileDialog, hence the + 1. When
          // opening, ChkExist requires the chosen file to exist.
          Title = this.Title,
          InitialDirectory = initialDirectory ?? "",
          FileName = initialFileName ?? "",
          Filter = this.Filter,
          FilterIndex = this.FilterIndex + 1,
          ValidateNames = (this.Options & FileSelectionOptions.DontChkName) == FileSelectionOptions.Empty,
          CheckFileExists = (this.Options & FileSelectionOptions.ChkExist) != FileSelectionOptions.Empty,
          Multiselect = (this.Options & FileSelectionOptions.MultiSel) != FileSelectionOptions.Empty
        };
      else
        fileDialog = (FileDialog) new SaveFileDialog()
        {
          // When saving, ChkExist instead turns on the overwrite prompt, and CheckPathExists is
          // off so missing folders are not rejected.
          Title = this.Title,
          InitialDirectory = initialDirectory ?? "",
          FileName = initialFileName ?? "",
          Filter = this.Filter,
          FilterIndex = this.FilterIndex + 1,
          ValidateNames = (this.Options & FileSelectionOptions.DontChkName) == FileSelectionOptions.Empty,
          OverwritePrompt = (this.Options & FileSelectionOptions.ChkExist) != FileSelectionOptions.Empty,
          CheckPathExists = false
        };
      // A cancelled or closed dialog returns false.
      if (!fileDialog.ShowDialog().GetValueOrDefault())
        return false;
      // With multiselect only Results is filled, and Result keeps its previous value.
      if (fileDialog is OpenFileDialog openFileDialog && openFileDialog.Multiselect)
      {
        this.Results = new List<string>();
        this.Results.AddRange((IEnumerable<string>) fileDialog.FileNames);
      }
      else
      {
        // A single choice fills Result and a one-item Results list.
        this.Result = fileDialog.FileName;
        this.Results = new List<string>() { this.Result };
      }
      return true;
    }

    public virtual string Title { get; set; }

    public virtual string Directory { get; set; }

    public virtual string FilePath { get; set; }

    public virtual string Filter { get; set; }

    /// <summary>
    /// Zero-based index into Filter.
    /// </summary>
    public virtual int FilterIndex { get; set; }

    public virtual FileSelectionOptions Options { get; set; }

    public virtual string Result { get; set; }

    public virtual List<string> Results { get; set; } = new List<string>();

    public virtual bool Show() => this.oShow();
  }
}
