using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using RenmeNia.Core.Logging;
using RenmeNia.Core.Registry;
using RenmeNia.Core.Services.Dependency;
using RenmeNia.Core.Services.Logging;

namespace RenmeNia.Core.Services.EnvironmentServices
{
  /// <summary>
  /// Stellt verschiedene Dienste im Zusammenhang mit Registry- und Umgebungs-Funktionen zur Verfügung
  /// </summary>
  public sealed class EnvironmentService
  {
    #region Constructor
    /// <summary>
    /// Registriert diesen Dienst so, dass das entsprechende Interface mit einer
    /// Weitergabe an diese Implementation auch für andere Assemblies angesprochen
    /// werden kann.
    /// </summary>
    public static EnvironmentService Register(IDependencyService dependencyService)
    {
      // Returns the instance only for convenience; the constructor has already registered it as a
      // singleton, so discarding the result still leaves it resolvable.
      return new EnvironmentService(dependencyService);
    }
    /// <summary>
    /// Initialisiert eine neue Instanz und registriert sie als Singleton.
    /// </summary>
    public EnvironmentService(IDependencyService dependencyService)
    {
      DependencyService = dependencyService;
      // Registration happens inside the constructor, so every instance created replaces the
      // previously registered EnvironmentService for the default context.
      dependencyService.RegisterSingleton(this);
    }
    #endregion

    #region Dienste
    /// <summary>
    /// Dienst zur Abhängigkeits-Konfiguration
    /// </summary>
    protected IDependencyService DependencyService { get; }
    /// <summary>
    /// Dienst zur Protokollierung (Tracer)
    /// </summary>
    protected ITracerService TracerService => DependencyService.GetDependency<ITracerService>();
    #endregion

    #region Tracer
    /// <summary>
    /// Fehleranzeige
    /// </summary>
    protected Tracer RegManTracer => _regManTracer ?? (_regManTracer = TracerService.Get("RegMan"));
    /// <summary>
    /// Resolved lazily so the tracer service need not be registered when this service is built; the
    /// first Trace call fetches and caches it.
    /// </summary>
    private Tracer _regManTracer;
    #endregion

    #region REGMAN PATCH
    /// <summary>
    /// Only the presence of the variable counts; any value, even an empty one, switches the patch
    /// section on.
    /// </summary>
    public bool UsePatchSection => Environment.GetEnvironmentVariable("INO_PATCHSECTION") != null;
    #endregion

    #region aktuelle Version
    /// <summary>
    /// gibt das RegMan-Objekt für die laufende Assembly zurück
    /// </summary>
    public RegMan CurrentVersion => _currentVersion ?? (_currentVersion = new RegMan(AssemblyVersionInfo.ShortInfo, AssemblyVersionInfo.Info));
    private RegMan _currentVersion;
    #endregion

    #region Debug
    public int DebugLevel
    {
      get
      {
        // Read once from the current user's Environ key of the current version with default 0;
        // later registry changes are seen only through SetRegistryContent or a new instance.
        if (_debugLevel == null)
          _debugLevel = CurrentVersion.GetIntValue((RegistryEntry.INODEBUG), 0);
        return (int)_debugLevel;
      }
      protected set => _debugLevel = value;
    }
    private int? _debugLevel;
    private Exception _lastTraceException;


    /// <summary>
    ///     Wird für Debug-Zwecke verwendet und soll an entsprechenden Stellen
    ///     Meldungen ausgeben.<br/>
    ///     Kann bei der Fehleranalyse übersprungen werden.
    /// </summary>
    public void Trace(Exception ex)
    {
      // Reference comparison: the same exception object passed again is printed only once, but a
      // different exception with the same message is printed again.
      if (_lastTraceException == ex)
        return; // Overkill: _lastTraceException is propagated so often that will be the simplest recipe to stop storm of duplicated messages. Especially Null-refs.
      _lastTraceException = ex;
      // Only the message is printed; the stack trace is not included.
      Trace(ex.Message);
    }

    /// <summary>
    ///     Wird für Debug-Zwecke verwendet und soll an entsprechenden Stellen
    ///     Meldungen ausgeben.<br/>
    ///     Kann bei der Fehleranalyse übersprungen werden.
    /// </summary>
    public void Trace(string traceText)
    {
      RegManTracer.Print(traceText);
    }
    #endregion

    #region Lang
    public string DefaultInoLang => "en_us";
    #endregion

    #region INOHOST
    private const string ENVIRON_KEY_NAME = "Environ";
    #endregion
    #region INOHOSTEX
    private const string SUBSCRIPTION_KEY_NAME_IDENTITY = "Subscription";
    private const string SUBSCRIPTION_KEY_NAME_KEYCLOAK = "SubscriptionV2";
    private string _subscriptionKeyName;
    private string SubscriptionKeyName
    {
      get
      {
        // Resolved once and cached, so changing SUBSCRIPTION_USE_KEYCLOAK later has no effect
        // until a new instance is created.
        if (_subscriptionKeyName == null)
        {
          _subscriptionKeyName = SUBSCRIPTION_KEY_NAME_KEYCLOAK;
          // Only version 15.2 can fall back to the older key; it does so when the flag is missing,
          // not numeric or 0. All other versions always use SubscriptionV2.
          if (CurrentVersion.VersionKeyName == "15.2")
          {
            // The value is cast to string, so a flag stored as a DWORD instead of a string throws
            // InvalidCastException here.
            if (!int.TryParse((string)OpenRegistryKeyInnovatorVersionEnviron(CurrentVersion, HKEY_CURRENT_USER, false)?.GetValue("SUBSCRIPTION_USE_KEYCLOAK"), out var ivalue) || ivalue == 0)
              _subscriptionKeyName = SUBSCRIPTION_KEY_NAME_IDENTITY;
          }
        }
        return _subscriptionKeyName;
      }
    }
    private const string SOFTWARE_KEY_NAME = "Software";
    private const string SOLNONEX_KEY_NAME = "SOLNONEX GmbH";
    #endregion
    private RegistryKey HKEY_CURRENT_USER => Microsoft.Win32.Registry.CurrentUser;

    private RegistryKey HKEY_LOCAL_MACHINE
    {
      get
      {
        if (_HKEY_LOCAL_MACHINE == null)
        {
          // Always the 64-bit view, so a 32-bit process reads the same machine keys as a 64-bit
          // one and is not redirected to WOW6432Node.
          var regView = RegistryView.Registry64;
          _HKEY_LOCAL_MACHINE = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView);
        }
        return _HKEY_LOCAL_MACHINE;
      }
    }
    private RegistryKey _HKEY_LOCAL_MACHINE;

    // MSIX
    public bool IsApp
    {
      get
      {
        if (!_isApp.HasValue)
        {
          // Determine the length of the AppId
          var packageFullNameLength = 0; // need this as parameter for the next call, but we don't need a result it seems
          // The first call only reports the required buffer length in packageFullNameLength; its
          // return code is ignored.
          GetCurrentPackageFullName(ref packageFullNameLength, new System.Text.StringBuilder(0));

          // Using this information, get the AppId
          var sb = new System.Text.StringBuilder(packageFullNameLength);
          int result = GetCurrentPackageFullName(ref packageFullNameLength, sb);

          // Any result other than APPMODEL_ERROR_NO_PACKAGE counts as packaged, including other
          // error codes.
          _isApp = result != APPMODEL_ERROR_NO_PACKAGE;
        }
        return _isApp.Value;
      }
    }
    private bool? _isApp;
    private const long APPMODEL_ERROR_NO_PACKAGE = 15700L;

    [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
    private static extern int GetCurrentPackageFullName(ref int packageFullNameLength, System.Text.StringBuilder packageFullName);

    /// <summary>
    /// Für alle entries wird der Dictionary aufgefüllt
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="nameValue"></param>
    public void FillDictionary(RegMan regMan, Action<string, string> nameValue)
    {
      RegistryKey regKeyCU = null;
      RegistryKey regKeyLM = null;
      try
      {
        // Both keys are opened before either is read; if the local machine open throws, the
        // current user key still gets filled.
        regKeyCU = OpenRegistryKeyInnovatorVersionEnviron(regMan, HKEY_CURRENT_USER, writeable: false);
        regKeyLM = OpenRegistryKeyInnovatorVersionEnviron(regMan, HKEY_LOCAL_MACHINE, writeable: false);
      }
      catch (Exception e)
      {
        Trace(e);
      }
      // Current user values are reported first and local machine values afterwards, so a receiver
      // that overwrites on duplicate names ends up with the machine value.
      if (regKeyCU != null)
        FillDictionary(regKeyCU, nameValue);
      if (regKeyLM != null)
        FillDictionary(regKeyLM, nameValue);
    }

    /// <summary>
    /// bildet für den CurrentUser oder den LocalMachine aus allen entries einen SortedDictionary
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="currentUser"></param>
    /// <returns></returns>
    public SortedDictionary<string, string> GetRegistryContent(RegMan regMan, bool currentUser)
    {
      var result = new SortedDictionary<string, string>();
      RegistryKey regKey =
        OpenRegistryKeyInnovatorVersionEnviron(regMan, currentUser, writeable: false);
      if (regKey != null)
      {
        // Namen aller Schlüssel holen
        foreach (var nameString in regKey.GetValueNames())
        {
          // Wert abfragen
          var envString = (string)regKey.GetValue(nameString);
          // Add is safe here because registry value names within one key are unique.
          result.Add(nameString, envString);
        }
      }
      return result;
    }
    /// <summary>
    /// aktualisiert Registry-Schlüssel für den CurrentUser oder den LocalMachine
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="currentUser"></param>
    /// <param name="envDict"></param>
    public void SetRegistryContent(RegMan regMan, bool currentUser, SortedDictionary<string, string> envDict)
    {
      var regKey = OpenRegistryKeyInnovatorVersionEnviron(regMan, currentUser, writeable: true);
      if (regKey == null)
        return;

      var inoDebug = RegistryEntry.INODEBUG.ToString();
      foreach (KeyValuePair<string, string> keyValuePair in envDict)
      {
        // Values are trimmed, and blank or null values are stored as empty strings, so the key
        // never receives null.
        regKey.SetValue(keyValuePair.Key, EntryValue(keyValuePair.Value));
        // Only the current user's INODEBUG updates the cached DebugLevel; a non-numeric value is
        // written but leaves the cache unchanged.
        if (currentUser && keyValuePair.Key.Equals(inoDebug) && int.TryParse(keyValuePair.Value, out var ivalue))
        {
          DebugLevel = ivalue;
        }
      }
      // This runs after the writes, so values in envDict are kept and only names absent from
      // envDict are removed; an empty envDict clears the whole Environ key.
      foreach (KeyValuePair<string, string> existingValuePair in GetRegistryContent(
                 regMan, currentUser))
      {
        if (!envDict.ContainsKey(existingValuePair.Key))
          regKey.DeleteValue(existingValuePair.Key);
      }
    }

    /// <summary>
    /// schreibt den INOHOST-Registry-Schlüssel für den CurrentUser
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="value"></param>
    /// <param name="dictionarySetEntry"></param>
    public void WriteInoHost(RegMan regMan, string value, Action<string, string> dictionarySetEntry)
    {
      // entryMustExist false creates INOHOST when it is missing; the packaged-app HKCU restriction
      // still applies.
      WriteEntry(regMan, HKEY_CURRENT_USER, "INOHOST", value, entryMustExist: false, dictionarySetEntry: dictionarySetEntry);
    }

    #region INOHOSTEX
    public bool WriteSubscriptionEntry(RegistryEntry entry, string value)
    {
      try
      {
        // Ergebnis im Voraus auf "false" setzen
        var ret = false;

        //innovator registry Schlüssel in abhängigkeit von hKey anlegen
        RegistryKey regKeyInnovator =
          OpenRegistryKeySubscription(HKEY_CURRENT_USER, writeable: true);
        // Null when the subscription key cannot be opened, for example when HKCU\Software is
        // missing; the result is then false.
        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          //Wert eintragen
          ret = WriteEntry(regKeyInnovator, labelEntry, value);

          //close registry key
          regKeyInnovator.Close();
        }

        // Ergebnis zurückgeben
        return ret;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// liest einen Eintrag aus dem Subscription-Registry-Schlüssel
    /// </summary>
    /// <param name="entry"></param>
    /// <returns></returns>
    public string ReadSubscriptionEntry(RegistryEntry entry)
    {
      try
      {
        // Ergebnis im Voraus auf null setzen
        string value = null;

        //innovator registry Schlüssel in abhängigkeit von hKey öffnen
        RegistryKey regKeyInnovator =
          OpenRegistryKeySubscription(HKEY_CURRENT_USER, writeable: false);
        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          //Wert auslesen
          value = (string)regKeyInnovator.GetValue(labelEntry);
        }

        // value zurückgeben
        return value;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// löscht einen Registry-Schlüssel
    /// </summary>
    /// <param name="entry"></param>
    public void DeleteSubscriptionEntry(RegistryEntry entry)
    {
      try
      {
        RegistryKey regKeyInnovator =
          OpenRegistryKeySubscription(HKEY_CURRENT_USER, writeable: true);
        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          // DeleteValue throws when the value does not exist; the exception is traced and
          // rethrown.
          regKeyInnovator.DeleteValue(labelEntry);

          //close registry key
          regKeyInnovator.Close();
        }
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }
    #endregion

    /// <summary>
    /// schreibt einen Registry-Schlüssel
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="entry"></param>
    /// <param name="value"></param>
    public bool WriteEntryCurrentUserVersion(RegMan regMan, RegistryEntry entry, string value)
    {
      // In a packaged app without HKCU access, writes are refused and false is returned instead of
      // touching the registry.
      if (ApplicationInfo.IsApp && !ReadHKCU)
        return false;

      try
      {
        // Ergebnis im Voraus auf "false" setzen
        var ret = false;

        //innovator registry Schlüssel in abhängigkeit von hKey anlegen
        RegistryKey regKeyInnovator =
          OpenRegistryKeyInnovatorVersion(regMan, HKEY_CURRENT_USER, writeable: true);
        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          //Wert eintragen
          ret = WriteEntry(regKeyInnovator, labelEntry, value);

          //close registry key
          regKeyInnovator.Close();
        }

        // Ergebnis zurückgeben
        return ret;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// liest einen Registry-Schlüssel
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="entry"></param>
    /// <param name="version"></param>
    public string ReadEntryCurrentUserVersion(RegMan regMan, RegistryEntry entry,
       string version = null)
    {
      // LicenseServerPid is exempt, so it is always read from HKCU, even when other HKCU access is
      // blocked in a packaged app.
      if (ApplicationInfo.IsApp && !ReadHKCU && entry != RegistryEntry.LicenseServerPid)
        return null;

      try
      {
        // Ergebnis im Voraus auf null setzen
        string value = null;

        //innovator registry Schlüssel in abhängigkeit von hKey öffnen
        RegistryKey regKeyInnovator =
          OpenRegistryKeyInnovatorVersion(regMan, HKEY_CURRENT_USER, writeable: false, version);
        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          //Wert auslesen
          value = (string)regKeyInnovator.GetValue(labelEntry);
        }

        // value zurückgeben
        return value;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// löscht einen Registry-Schlüssel
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="entry"></param>
    public void DeleteEntryCurrentUserVersion(RegMan regMan, RegistryEntry entry)
    {
      if (ApplicationInfo.IsApp && !ReadHKCU)
        return;

      try
      {
        RegistryKey regKeyInnovator =
          OpenRegistryKeyInnovatorVersion(regMan, HKEY_CURRENT_USER, writeable: true);
        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          // A missing value throws here, and the exception is rethrown to the caller.
          regKeyInnovator.DeleteValue(labelEntry);

          //close registry key
          regKeyInnovator.Close();
        }
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    #region ENV
    /// <summary>
    /// liest einen Registry-Schlüssel
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="entry"></param>
    /// <param name="version"></param>
    public string ReadEntryCurrentUserVersionEnviron(RegMan regMan, RegistryEntry entry, string version = null)
    {
      try
      {
        // innovator registry Schlüssel in abhängigkeit von hKey öffnen
        RegistryKey regKeyInnovator =
          OpenRegistryKeyInnovatorVersionEnviron(regMan, HKEY_CURRENT_USER, writeable: false, version);

        // Ergebnis im Voraus auf null setzen
        string value = null;

        if (regKeyInnovator != null)
        {
          //Name des Schlüssels des Parameters
          var labelEntry = entry.ToString();
          //Wert auslesen
          value = (string)regKeyInnovator.GetValue(labelEntry);
        }

        // value zurückgeben
        return value;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// liest einen Registry-Schlüssel
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="entry"></param>
    /// <param name="version"></param>
    public string ReadEntryLocalMachineVersionEnviron(RegMan regMan, RegistryEntry entry, string version)
    {
      try
      {
        string value = null;
        RegistryKey regKeyInnovator;
        // This key is replaced in the next step and is not closed.
        regKeyInnovator = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        regKeyInnovator = OpenRegistryKeyInnovatorVersionEnviron(regMan, regKeyInnovator, writeable: false, version);
        if (regKeyInnovator != null)
          value = (string)regKeyInnovator.GetValue(entry.ToString());
        // Falls back to the 32-bit registry view only when the 64-bit view has no value; an empty
        // string found in the 64-bit view stops the search.
        if (value == null)
        {
          regKeyInnovator = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
          regKeyInnovator = OpenRegistryKeyInnovatorVersionEnviron(regMan, regKeyInnovator, writeable: false, version);
          if (regKeyInnovator != null)
            value = (string)regKeyInnovator.GetValue(entry.ToString());
        }
        return value;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    #region SET
    /// <summary>
    /// schreibt einen Registry-Schlüssel erst unter CurrentUser, dann LocalMachine
    /// wird der Key nirgendwo gefunden, wird er unter CurrentUser angelegt
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="entry"></param>
    /// <param name="value"></param>
    /// <param name="dictionarySetEntry"></param>
    public bool WriteEntry(RegMan regMan, RegistryEntry entry, string value, Action<string, string> dictionarySetEntry)
    {
      var entryName = entry.ToString();
      // Short-circuit order: first update an existing current user value, then an existing machine
      // value, and only when neither exists create the value under the current user.
      return
        WriteEntry(regMan, HKEY_CURRENT_USER, entryName, value, entryMustExist: true,
          dictionarySetEntry) ||
        WriteEntry(regMan, HKEY_LOCAL_MACHINE, entryName, value, entryMustExist: true,
          dictionarySetEntry) ||
        WriteEntry(regMan, HKEY_CURRENT_USER, entryName, value, entryMustExist: false,
          dictionarySetEntry);
    }
    /// <summary>
    /// schreibt einen Registry-Schlüssel
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="hKey"></param>
    /// <param name="entryName"></param>
    /// <param name="value"></param>
    /// <param name="entryMustExist"></param>
    /// <param name="dictionarySetEntry"></param>
    private bool WriteEntry(RegMan regMan, RegistryKey hKey, string entryName, string value, bool entryMustExist, Action<string, string> dictionarySetEntry)
    {
      // Reference comparison works because HKEY_CURRENT_USER always returns the same
      // Registry.CurrentUser object.
      if (ApplicationInfo.IsApp && hKey == HKEY_CURRENT_USER && !ReadHKCU)
        return false;
      var ret = false;
      try
      {
        //innovator registry Schlüssel in abhängigkeit von hKey anlegen
        RegistryKey regKey =
          OpenRegistryKeyInnovatorVersionEnviron(regMan, hKey, writeable: true);
        if (regKey != null)
        {
          // With entryMustExist set, false means the name is absent, which lets the caller try the
          // next hive.
          if (!entryMustExist || regKey.GetValueNames().Contains(entryName))
            ret = WriteEntry(regKey, entryName, value, dictionarySetEntry);
          //close registry key
          regKey.Close();
        }
      }
      catch (Exception e)
      {
        // Failures such as missing write access to the machine hive are traced and return false,
        // so the caller can fall back instead of failing.
        Trace(e);
      }
      return ret;
    }

    /// <summary>
    /// schreibt den übergebenen Wert in einen RegistryKey
    /// </summary>
    /// <param name="regKey"></param>
    /// <param name="name"></param>
    /// <param name="value"></param>
    /// <param name="dictionarySetEntry"></param>
    /// <returns></returns>
    private bool WriteEntry(RegistryKey regKey, string name, string value, Action<string, string> dictionarySetEntry = null)
    {
      try
      {
        value = EntryValue(value);
        regKey.SetValue(name, value);
        if (dictionarySetEntry != null)
          dictionarySetEntry(name, value);
        return true;
      }
      catch (Exception e)
      {
        Trace(e);
        return false;
      }
    }
    #endregion

    #region HELPER METHODS

    /// <summary>
    /// ruft für alle gefundenen Daten die übergebene Action auf
    /// </summary>
    /// <param name="regKey"></param>
    /// <param name="nameValue"></param>
    private void FillDictionary(RegistryKey regKey, Action<string, string> nameValue)
    {
      foreach (var nameString in regKey.GetValueNames())
      {
        // Wert abfragen
        var envString = (string)regKey.GetValue(nameString);
        nameValue(nameString, envString);
      }
    }

    /// <summary>
    /// liest einen Registry-Schlüssel mit Unterschlüssel Environ aus
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="currentUser"></param>
    /// <param name="writeable"></param>
    private RegistryKey OpenRegistryKeyInnovatorVersionEnviron(RegMan regMan, bool currentUser, bool writeable)
    {
      var regKey = currentUser ? HKEY_CURRENT_USER : HKEY_LOCAL_MACHINE;
      return OpenRegistryKeyInnovatorVersionEnviron(regMan, regKey, writeable);
    }

    /// <summary>
    /// liest einen Registry-Schlüssel mit Unterschlüssel Environ aus
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="hKey"></param>
    /// <param name="writeable"></param>
    /// <param name="version"></param>
    private RegistryKey OpenRegistryKeyInnovatorVersionEnviron(RegMan regMan, RegistryKey hKey, bool writeable, string version = null)
    {
      // Callers get null instead of an exception when HKCU is blocked, and treat it as "no key".
      if (ApplicationInfo.IsApp && hKey == HKEY_CURRENT_USER && !ReadHKCU)
        return null;

      try
      {
        var regKey =
          OpenRegistryKeyInnovatorVersion(regMan, hKey, writeable, version);
        if (regKey != null)
          regKey = writeable
            ? regKey.CreateSubKey(ENVIRON_KEY_NAME)
            : regKey.OpenSubKey(ENVIRON_KEY_NAME);
        return regKey;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }
    private RegistryKey OpenRegistryKeySubscription(RegistryKey hKey, bool writeable)
    {
      try
      {
        var regKey = OpenRegistryKeyInnovator(hKey, writeable);
        if (regKey != null)
          regKey = writeable
            ? regKey.CreateSubKey(SubscriptionKeyName)
            : regKey.OpenSubKey(SubscriptionKeyName);
        return regKey;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// liest einen Registry-Schlüssel mit Unterschlüssel Version aus
    /// </summary>
    /// <param name="regMan"></param>
    /// <param name="hKey"></param>
    /// <param name="writeable"></param>
    /// <param name="version"></param>
    private RegistryKey OpenRegistryKeyInnovatorVersion(RegMan regMan, RegistryKey hKey, bool writeable, string version = null)
    {
      try
      {
        var regKey = OpenRegistryKeyInnovator(hKey, writeable);
        if (regKey != null)
        {
          // An explicit version overrides the RegMan's own version name; this is used to read
          // other installed versions.
          if (version == null)
            version = regMan.VersionKeyName;
          regKey = writeable
            ? regKey.CreateSubKey(version)
            : regKey.OpenSubKey(version);
        }
        return regKey;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }

    /// <summary>
    /// liest einen Registry-Schlüssel mit Unterschlüssel Innovator aus
    /// </summary>
    /// <param name="regKey"></param>
    /// <param name="writeable"></param>
    private RegistryKey OpenRegistryKeyInnovator(RegistryKey regKey, bool writeable)
    {
      try
      {
        if (writeable)
        {
          // für Schreibzugriff muss der Key aber vorhanden sein
          regKey = regKey?.OpenSubKey(SOFTWARE_KEY_NAME, true);
          // und danach wird er angelegt
          regKey = regKey?.CreateSubKey(SOLNONEX_KEY_NAME);
          regKey = regKey?.CreateSubKey("Innovator");
        }
        else
        {
          // lesen
          regKey = regKey?.OpenSubKey(SOFTWARE_KEY_NAME);
          regKey = regKey?.OpenSubKey(SOLNONEX_KEY_NAME);
          regKey = regKey?.OpenSubKey("Innovator");
        }
        return regKey;
      }
      catch (Exception e)
      {
        Trace(e);
        throw;
      }
    }
    #endregion

    #region SET-HELPER
    private string EntryValue(string value)
    {
      // Maps null and whitespace-only values to an empty string, so nothing null is ever written.
      // For example, "  5 " becomes "5".
      if (string.IsNullOrWhiteSpace(value))
        value = string.Empty;
      else
        value = value.Trim();
      return value;
    }
    #endregion
    #endregion



    #region MSIX

    #region MSIX-Information
    /// <summary>
    /// gibt an, ob das Administrationsprogramm gestartet werden darf, wenn sich die Anwendung im MSIX-Container befindet.
    /// </summary>
    public bool CanStartInoAdministration => _canStartInoAdministration ?? (bool)(_canStartInoAdministration = GetValue(MSIX_Section_Allow, MSIX_Entry_InoAdmin));
    /// <summary>
    /// gibt an, ob der Konfigurationseditor gestartet werden darf, wenn sich die Anwendung im MSIX-Container befindet.
    /// </summary>
    public bool CanStartInoConf => _canStartInoConf ?? (bool)(_canStartInoConf = GetValue(MSIX_Section_Allow, MSIX_Entry_InoConf));
    /// <summary>
    /// gibt an, ob auf HKEY_CURRENT_USER zugegriffen werden darf, wenn sich die Anwendung im MSIX-Container befindet.
    /// </summary>
    public bool ReadHKCU => _readHKCU ?? (bool)(_readHKCU = GetValue(MSIX_Section_Allow, MSIX_Entry_HKCU));
    private bool? _canStartInoAdministration;
    private bool? _canStartInoConf;
    private bool? _readHKCU;

    private const string MSIX_IniFileName = "msix.ini";
    private const string MSIX_Section_Allow = "Allow";
    private const string MSIX_Entry_InoAdmin = "Administration Program";
    private const string MSIX_Entry_InoConf = "Configuration Editor";
    private const string MSIX_Entry_HKCU = "HKEY_CURRENT_USER";
    private const string MSIX_Value_True = "1";

    /// <summary>
    /// liest einen Eintrag aus der msix.ini-Datei, wenn sich die Anwendung im MSIX-Container befindet; defaultwert ist true.
    /// </summary>
    private bool GetValue(string sectionName, string entryName)
    {
      // wenn die Anwendung nicht im MSIX-Container läuft, gibt es keine ini-Datei
      if (!IsApp)
        return true;
      // auch der Pfad muss vorhanden sein
      if (MSIX_IniFileHelper.Path == null)
        return true;

      var value = MSIX_IniFileHelper.GetValue(sectionName, entryName);
      // A missing entry also means allowed; only the exact text "1" is true among present values,
      // so "true" or " 1" deny.
      return value == null || string.Equals(value, MSIX_Value_True);
    }

    /// <summary>
    /// gibt eine InoIniFileHelper-Instanz für die msix.ini-Datei zurück
    /// </summary>
    private InoIniFileHelper MSIX_IniFileHelper
    {
      get
      {
        if (_MSIX_IniFileHelper == null)
        {
          var msix_path = MSIX_AbsIniFileName;
          // A missing file still produces a helper with a null path, which GetValue then treats as
          // "allow everything".
          _MSIX_IniFileHelper = msix_path != null && File.Exists(msix_path)
            ? new InoIniFileHelper(msix_path)
            : new InoIniFileHelper(null);
        }
        return _MSIX_IniFileHelper;
      }
    }
    private InoIniFileHelper _MSIX_IniFileHelper;

    private string MSIX_AbsIniFileName
    {
      get
      {
        var executableDirectory = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess()?.MainModule?.FileName);
        if (executableDirectory == null)
          return null;
        return Path.Combine(executableDirectory, MSIX_IniFileName);
      }
    }

    #endregion
    #endregion

    public void ClearCache()
    {
      // Only the RegMan is reset; DebugLevel, the subscription key name and the MSIX flags remain
      // cached.
      _currentVersion = null;
    }
  }
}
