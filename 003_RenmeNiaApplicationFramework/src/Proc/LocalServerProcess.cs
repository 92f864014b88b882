/*
 * Runs a local repository server process for a model stored as a zip file, unpacking it into a
 * temporary working directory and packing it back on save. The constructor asks the server
 * executable for its version. Open compares that version with the one in the zip comment, unpacks
 * or transforms the file, starts or reattaches to the server, polls the license server until the
 * repository reports Run, then connects and logs in. A lock file beside the model file holds the
 * working directory path and marks the model as in use; Close stops the server and removes both.
 */
namespace RenmeNia.ApplicationFramework.Proc {
  using API.icw2elem;
  using API.srv;
  using API.srv.excellence;
  using Local;
  using RenmeNia.Nls;
  using RenmeNia.Util;
  using RenmeNia.Util.Public;
  using RenmeNia.Util.RegistryManager;
  using RenmeNia.Util.Zip;
  using Public;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Threading;
  using Windows;
  using Windows.Controls.ProgressControl;
  using Windows.StandardDialog;
  using API.icw2meta;

  public sealed class LocalServerProcess : InoServerProcess {
    private const string DEFAULT_ROLE = "Configurator";
    private const string DEFAULT_ARGS = "-W -Mp"; // -M change, -W async, -p reopen if crash   | -P append fields at sql, -Q debug mode

    public const string ZipExtension   = ".inomdl";              // CAUTION: equal in Java
    private const string REPOSITORY_EXTENSION = ".ir";           // ^
    private const string REPOSITORY_BACKUP_EXTENSION = "._ir";   // |
    private const string REPOSITORY_SAVE_EXTENSION = ".ir_";     // |

    private const string OUT_FILE_EXTENSION = ".if";             // |
    private const string OUT_FILE_BACKUP_EXTENSION = "._if";     // |

    private const string RECOVERY_EXTENSION = ".it";             // |
    private const string RECOVERY_BACKUP_EXTENSION = "._it";     // |
    private const string RECOVERY_FILE_BACKUP_EXTENSION = "._tf";// |

    private const string UUID_FILE_EXTENSION = ".uu";            // |
    private const string UUID_BACKUP_EXTENSION = "._uu";         // |
    private const string LOGGING_EXTENSION = ".log";             // |
    private const string XML_EXTENSION = ".xml";                 // |
    private const string JSON_EXTENSION = ".json";               // V
    private const string PID_LOCK_FILE = "pid.lck";              // CAUTION: equal in Java

    private static readonly string WORKING_DIRECTORY = RegistryManager.INOTMP;

    private readonly string _extension;                          // CAUTION: equal in Java
    private readonly string _extensionLock;                      // CAUTION: equal in Java
    private readonly string _versInformation;

    private DirectoryInfo _directory;
    private RepositoryServer _repositoryServer;

    private string _errorMessage;
    private RepositoryVersion _zipVersion;

    public string FileName { get; private set; }

    public ExcellenceModel Model { get; private set; }

    public bool Upgraded { get; private set; }

    /// <summary>
    /// The server registers under this name, and the polling in Open and NewEnterprise looks the
    /// repository up by it.
    /// </summary>
    private string RepositoryName => Path.GetFileNameWithoutExtension(_directory?.Name);
    private static string DocumentFolder => RegistryManager.UserApplicationDocuments;

    public LocalServerProcess()
      : base("inosrv") {

      _extension = ZipExtension;                                  // CAUTION: equal in Java
      _extensionLock = _extension + "_";                          // CAUTION: equal in Java

      // Runs the server once with -V followed directly by a quoted output path, e.g.
      // -V"<tmp>\vers.txt". It waits for exit and keeps the written text as the version string
      // that Open compares and every saved zip carries as its comment.
      StringBuilder args = new StringBuilder("-V");               // query version
      var versionFile = Path.Combine(WORKING_DIRECTORY, "vers.txt");
      args.Append("\"" + versionFile + "\"");
      StartInfo.Arguments = args.ToString();
      Start();
      WaitForExit();
      _versInformation = File.ReadAllText(versionFile);
      File.Delete(versionFile);
    }

    public void New(string template) {
      NewEnterprise(template);
    }

    /// <summary>
    /// Returns false when the user declines, the version is incompatible or the server exits before
    /// its repository runs. Throws for a null name, a wrong extension, or a repository holding
    /// other than one model. With readOnly the version check is skipped and compatibility stays
    /// Openable.
    /// </summary>
    public bool Open(string fileName, string roleName = null, bool readOnly = false) {
      if (fileName == null) throw new ArgumentNullException("fileName");
      var extension = Path.GetExtension(fileName);
      if (extension != _extension) throw new ArgumentException(NlsText.Get(NlsErr.InvalidExtension, extension));

      var compatibility = Compatibility.Openable;

      if (!readOnly) {
        var currentVers = new RepositoryVersion(_versInformation);

        // The zip comment holds the version string written by SaveCurrentAs.
        using (var zip = ZipStorer.Open(fileName, FileAccess.Read)) {
          _zipVersion = new RepositoryVersion(zip.Comment);
        }

        compatibility = RepositoryVersion.GetCompatibility(currentVers, _zipVersion);

        switch (compatibility) {
          case Compatibility.Openable: // fall trough
          case Compatibility.Transformable:
            if (TaskDialog.Show(Public.Ino.Window, NlsWin.LocalOpenAskBoxHeader, string.Format(NlsWin.LocalServerUpgrade, _zipVersion, currentVers), NlsWin.MainTitle, TaskDialogButtons.Yes | TaskDialogButtons.No, TaskDialogIcon.Question).ButtonData.Button != TaskDialogButtons.Yes) return false;
            break;
          case Compatibility.Incompatible:
            HyperlinkDialog.Show(Public.Ino.Window, NlsWin.LocalOpenErrorBoxHeader, string.Format(NlsWin.LocalServerIncompatible, _zipVersion, currentVers), NlsWin.MainTitle, TaskDialogButtons.OK, TaskDialogIcon.Error);
            return false;
        }
      }

      // The lock file is the model path with an underscore after its extension, e.g. a.inomdl
      // gives a.inomdl_. It contains the working directory of a session still open or left behind;
      // if that directory still exists it is reused instead of unpacking again.
      var fileNameLock = Path.ChangeExtension(fileName, _extensionLock);
      string tmpDirName = null;
      if (File.Exists(fileNameLock)) {
        // A transformation needs a fresh directory, so a locked file is refused.
        if (compatibility == Compatibility.Transformable) {
          HyperlinkDialog.Show(Public.Ino.Window, NlsWin.LocalOpenErrorBoxHeader, NlsWin.LocalTransformLocked, NlsWin.MainTitle, TaskDialogButtons.OK, TaskDialogIcon.Error);
          return false;
        }

        tmpDirName = File.ReadAllText(fileNameLock);
        if (!Directory.Exists(tmpDirName)) tmpDirName = null;
      }

      if (tmpDirName == null) tmpDirName = TempDirName();
      _directory = new DirectoryInfo(tmpDirName);
      FileName = Path.ChangeExtension(fileName, _extension);

      // An existing directory means a previous server may still run; its pid.lck holds the process
      // id on the second line.
      if (Directory.Exists(tmpDirName)) {
        var path = Path.Combine(tmpDirName, PID_LOCK_FILE);
        if (File.Exists(path)) {
          FileStream file = null;
          int pid;
          try {
            file = File.OpenRead(path);
            using (var sr = new StreamReader(file)) {
              file = null;
              sr.BaseStream.Seek(0, SeekOrigin.Begin);
              sr.ReadLine();
              pid = Convert.ToInt32(sr.ReadLine());
            }
          }
          finally {
            file?.Dispose();
          }
          try {
            // An ArgumentException from attaching to that id is ignored; the IsActive check below
            // then decides whether a new server is started.
            Id = pid;
          }
          catch (ArgumentException) { }
        }
      }
      else {
        // Transform writes the converted repository into _directory. Any '#' in the file name is
        // then replaced by '_', so a#b.inomdl is saved as a_b.inomdl.
        if (compatibility == Compatibility.Transformable) {
          if (!Transform(fileName, _directory)) return false;
          // Transform reports success through Upgraded; it is reset here and set again at the end
          // of a successful open.
          Upgraded = false;

          var pathName = Path.GetDirectoryName(FileName);
          var fname = Path.GetFileNameWithoutExtension(FileName);
          var extension2 = Path.GetExtension(FileName);
          fname = Path.ChangeExtension(fname?.Replace('#', '_'), extension2);
          FileName = (pathName != null) ? Path.Combine(pathName, fname) : fname;
        }
        else {
          ZipFile2Directory(fileName, _directory);
        }
      }

      if (!IsActive) {
        // Recovery files (*.it) add -q and readOnly adds -l, so with both the extra arguments are
        // "-q -l".
        var args = _directory.GetFiles("*.it").Length > 0 ? "-q" : string.Empty;
        if (readOnly) args += " -l";
        Start(args);
      }

      // Polls once a second until the license server lists a repository named after the working
      // directory whose Pid matches this process. Gives up with false if the process ends first.
      while (true) {
        _repositoryServer = RenmeNia.Util.LicenseManager.Instance.LicenseServer.FindServer(RepositoryName);  // Find repository server

        if (_repositoryServer != null && _repositoryServer.Pid == Id) break; // step out of the endless, when run
        if (!IsActive) return false;
        Thread.Sleep(1000);
      }

      while (!_repositoryServer.Status.HasFlag(ServerStatus.Run)) {
        if (!IsActive) return false;
        Thread.Sleep(1000);
      }

      // Model will be found

      if (_repositoryServer.Models.Count != 1) throw new Exception(NlsErr.PrivateServerOneModel);
      Model = _repositoryServer.Models[0].AsExcellenceModel;

      _repositoryServer.Connect();

      // The model is renamed to the file name so the two match, e.g. after the '#' replacement
      // above.
      var fileNamem = Path.GetFileNameWithoutExtension(FileName);
      if (!Model.Name.Equals(fileNamem)) Model.Rename(fileNamem);

      Model.LoginUser(roleName);

      // Upgraded is true after an open of an older (Openable or Transformable) file; an Equal open
      // leaves it false.
      if (compatibility == Compatibility.Openable || compatibility == Compatibility.Transformable) Upgraded = true;
      return true;
    }

    public void Save() {
      SaveCurrentAs(FileName);
    }

    /// <summary>
    /// Moves the lock file to the new name so the running session follows the file, renames the
    /// model to match, then saves. A target whose lock file already exists is in use and throws.
    /// Saving under the same name only saves.
    /// </summary>
    public bool SaveAs(string fileName) {
      if (fileName == null) throw new ArgumentNullException("fileName");

      if (!IsActive) return false;
      var oldName = Path.ChangeExtension(FileName, _extensionLock);
      if (oldName == null) return false;
      var newName = Path.ChangeExtension(fileName, _extensionLock);
      if (!oldName.Equals(newName)) {
        if (File.Exists(newName)) throw new ArgumentException(NlsText.Get(NlsErr.FileAlreadyInUse, fileName));
        var model = Path.GetFileNameWithoutExtension(fileName);
        if (!Model.Name.Equals(model)) {
          Model.Rename(model);
        }
        File.Move(oldName, newName);
        FileName = Path.ChangeExtension(fileName, _extension);
      }
      Save();
      return true;
    }

    public void SaveCurrentAs(string fileName) {
      if (!IsActive) return;

      _repositoryServer.RepositoryAdminLogin();  // login repository server admin
      _repositoryServer.Update();                // write information to harddisk
      _repositoryServer.Logout();                // logout repository server admin

      using (var zip = ZipStorer.Create(fileName, _versInformation)) { // create ZIP with version comment
        var files = _directory.EnumerateFiles("*.*", SearchOption.AllDirectories);
        foreach (var file in files) {
          // Only the listed types go into the zip, stored by path relative to the working
          // directory. Other extensions, including live .ir and .it files and pid.lck, are left
          // out.
          switch (file.Extension) {
            case REPOSITORY_BACKUP_EXTENSION: // fall through
            case OUT_FILE_BACKUP_EXTENSION:
            case RECOVERY_FILE_BACKUP_EXTENSION:
            case RECOVERY_BACKUP_EXTENSION:
            case UUID_BACKUP_EXTENSION:
            case LOGGING_EXTENSION:
            case XML_EXTENSION:
            case OUT_FILE_EXTENSION:
            case UUID_FILE_EXTENSION:
            case JSON_EXTENSION:
              zip.AddFile(ZipStorer.Compression.Deflate, file.FullName, file.FullName.Substring(_directory.FullName.Length));
              break;
            // The server's saved repository copy (.ir_) is stored under the .ir name, so a.ir_
            // becomes a.ir in the zip.
            case REPOSITORY_SAVE_EXTENSION:
              var zipFileName = Path.ChangeExtension(file.FullName.Substring(_directory.FullName.Length), REPOSITORY_EXTENSION);
              zip.AddFile(ZipStorer.Compression.Deflate, file.FullName, zipFileName);
              break;
          }
        }
      }
    }

    /// <summary>
    /// Runs the demo update as repository admin and needs an open server.
    /// </summary>
    public void UpdateForce() {
      _repositoryServer.RepositoryAdminLogin();
      ADRepositoryHelper.UpdateDemo(_repositoryServer);
      _repositoryServer.Logout();
    }

    /// <summary>
    /// Stops the server, waiting up to 60 seconds before killing it. The working directory and lock
    /// file are deleted only when a running server was shut down here. A session whose process had
    /// already ended keeps them, so a later Open can reuse them.
    /// </summary>
    public void Close() {
      var shuttingDown = false;

      if (IsActive) {
        shuttingDown = true;
        Stop(null, 60000);
        if (IsActive) Kill();
      }

      if (shuttingDown) {
        if (_directory != null) {
          if (Directory.Exists(_directory.FullName)) {
            _directory.Delete(true);
          }
          _directory = null;
        }

        var fileName = Path.ChangeExtension(FileName, _extensionLock);
        if (File.Exists(fileName)) {
          File.Delete(fileName);
        }
      }
      Model = null;
      _repositoryServer = null;
    }

    /// <summary>
    /// Asks the server to shut down as repository admin; a failure is logged and the wait still
    /// follows. A waitTime of 0 waits without limit.
    /// </summary>
    public override void Stop(string args, int waitTime = 0) {
      if (!IsActive) return;
      try {
        _repositoryServer.RepositoryAdminLogin();
        _repositoryServer.Shutdown();
      }
      catch (Exception ex) {
        Logger.ExceptionOut(ex);
      }

      if (waitTime > 0) WaitForExit(waitTime);
      else WaitForExit();
    }

    /// <summary>
    /// Packs every file except pid.lck, unlike SaveCurrentAs, which filters by extension.
    /// </summary>
    public void Directory2ZipFile(DirectoryInfo directory, string zipFileName) {
      using (var zip = ZipStorer.Create(zipFileName, _versInformation)) {
        IEnumerable<FileInfo> files = directory.EnumerateFiles("*.*", SearchOption.AllDirectories).Where(file => !file.Name.Equals(PID_LOCK_FILE));

        foreach (var file in files) {
          zip.AddFile(ZipStorer.Compression.Deflate, file.FullName, file.FullName.Substring(directory.FullName.Length));
        }
      }
    }

    public static void ZipFile2Directory(string zipFileName, DirectoryInfo directory) {
      using (var zip = ZipStorer.Open(zipFileName, FileAccess.Read)) {
        foreach (ZipFileEntry zipFileEntry in zip.ReadCentralDir()) {
          zip.ExtractFile(zipFileEntry, ExtractionPath(directory, zipFileEntry.FilenameInZip));
        }
      }
    }

    /// <summary>
    /// Resolves an entry name under the directory and throws InvalidDataException when the result
    /// lies outside it, e.g. ..\x. The trailing separator keeps C:\t\Inno1 from accepting
    /// C:\t\Inno10\x.
    /// </summary>
    private static string ExtractionPath(DirectoryInfo directory, string entryName) {
      var basePath = Path.GetFullPath(directory.FullName);
      if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) basePath += Path.DirectorySeparatorChar;
      var target = Path.GetFullPath(Path.Combine(directory.FullName, entryName));
      if (!target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) throw new InvalidDataException(entryName);
      return target;
    }

    /// <summary>
    /// Checks for the lock file, e.g. m.inomdl_ for m.inomdl.
    /// </summary>
    public static bool IsInUse(string fileName) {
      return File.Exists(fileName + "_");
    }

    /// <summary>
    /// Errors from Close are logged so the base dispose always runs.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        Close();
      }
      catch (Exception ex) {
        Logger.ExceptionOut(ex);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Picks a model file name in the documents folder that has neither a model file nor a lock
    /// file: name, then name_1, name_2 and so on. An empty name uses the localized default and an
    /// extension is dropped. modelName receives the chosen name without extension.
    /// </summary>
    private string NewFileName(out string modelName, string newName = "") {
      if (String.IsNullOrEmpty(newName)) {
        newName = NlsName.NewLocalServerName;
      }
      else {
        if (Path.HasExtension(newName))
          newName = Path.ChangeExtension(newName, null);
      }

      var numSuf = 0;
      string fileName;
      do {
        modelName = numSuf == 0 ? newName : $"{newName}_{numSuf}";
        numSuf++;
        fileName = Path.ChangeExtension(Path.Combine(DocumentFolder, modelName), _extension);
      } while (File.Exists(fileName) || File.Exists(Path.ChangeExtension(fileName, _extensionLock)));
      return fileName;
    }

    /// <summary>
    /// Named by the current time to the second, so two calls within one second give the same name.
    /// </summary>
    private static string TempDirName() {
      return Path.Combine(WORKING_DIRECTORY, "Inno" + DateTime.Now.ToString("yyyyMMddHHmmss"));
    }

    /// <summary>
    /// Writes the working directory path into the lock file before launching, which is what Open
    /// reads back; throws if FileName has no value. Arguments are the defaults, -L with the host,
    /// the extra argument, -x in debug mode and the quoted directory.
    /// </summary>
    private void Start(string addArg) {
      File.WriteAllText(Path.ChangeExtension(FileName, _extensionLock) ?? throw new InvalidOperationException("Start"), _directory.FullName);

      var args = new StringBuilder();
      args.Append(DEFAULT_ARGS);
      args.Append(" -L " + RegistryManager.INOHOST);
      if (!string.IsNullOrEmpty(addArg)) args.Append(" " + addArg);
      if (Public.Ino.Debug) args.Append(" -x");
      args.Append(" " + StringUtil.QuoteName(_directory.FullName));
      StartInfo.Arguments = args.ToString();
      Start();
    }

    /// <summary>
    /// Creates a model from a template zip in a fresh working directory. It starts the server with
    /// -i and waits as Open does, without the pid check, then creates the model as repository
    /// admin. If the model has no user roles, the default Configurator role is added as model admin
    /// before logging in as user. Returns without a model if the server exits.
    /// </summary>
    private void NewEnterprise(string template) {
      string repositoryName;

      FileName = NewFileName(out repositoryName, template);

      var tmpDirName = TempDirName();
      _directory = new DirectoryInfo(tmpDirName);
      Start("-i");

      while (true) { // busy wait for server loop
        _repositoryServer = RenmeNia.Util.LicenseManager.Instance.LicenseServer.FindServer(RepositoryName); // find repository server

        if (_repositoryServer != null) break; // step out of the endless, when run
        if (!IsActive) return;
        Thread.Sleep(1000);
      }

      while (!_repositoryServer.Status.HasFlag(ServerStatus.Run)) { // busy wait server status run
        if (!IsActive) return;
        Thread.Sleep(1000);
      }

      _repositoryServer.Connect();
      _repositoryServer.RepositoryAdminLogin();

      Model = _repositoryServer.CreateModel(repositoryName, K_ADMODEL.Excellence, fromZipFile: template).AsExcellenceModel;

      _repositoryServer.Logout();

      if (Model.ModelRoot.GetOwnedUsrRole().Count == 0) {
        Model.LoginModelAdmin();

        ADUsrRoleHelper.Create(Model, DEFAULT_ROLE);

        Model.Logout(true);
      }
      Model.LoginUser();
    }


    /// <summary>
    /// Unpacks the zip into the working directory name plus _trans and runs the transformator under
    /// a progress window, writing into the working directory. On failure it throws
    /// TransformatorException with the message; otherwise it returns Upgraded as set by the worker.
    /// </summary>
    private bool Transform(string zipFileName, DirectoryInfo directory) {
      var tmpDir = new DirectoryInfo(directory.FullName + "_trans");

      using (var zip = ZipStorer.Open(zipFileName, FileAccess.Read)) {
        foreach (var zipFileEntry in zip.ReadCentralDir()) {
          zip.ExtractFile(zipFileEntry, ExtractionPath(tmpDir, zipFileEntry.FilenameInZip));
        }
      }

      _errorMessage = null;
      ProgressIndicator.DoWork(new ProgressWindowDescription { IsEmbedded = false, TextColor = System.Windows.Media.Brushes.Black, Title = NlsWin.TitleTransformLocalServer, Parent = Public.Ino.Window }, TransformDoWorkEventHandler, tmpDir);
      if (_errorMessage != null)
        throw new TransformatorException(_errorMessage);

      return Upgraded;
    }

    /// <summary>
    /// Runs on the progress worker; deletes the unpacked copy after the transformator ends and
    /// counts success as a null error message.
    /// </summary>
    private void TransformDoWorkEventHandler(object sender, DoWorkEventArgs e) {
      var tmpDir = (DirectoryInfo)e.Argument;
      if (tmpDir == null) return;

      using (var transformatorProcess = new TransformatorProcess(tmpDir.FullName, _directory.FullName)) {
        transformatorProcess.Run();
        tmpDir.Delete(true);
        _errorMessage = transformatorProcess.ErrorMessage;
        Upgraded = _errorMessage == null;
      }
    }
  }
}
