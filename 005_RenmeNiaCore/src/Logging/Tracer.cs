using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RenmeNia.Core.Logging
{
    /// <summary>
    /// Non-virtual Basisklasse eines Tracer-Objekts
    /// </summary>
    public class Tracer
    {
        /// <summary>
        /// Registry of tracers keyed by name; every access goes through a lock on this dictionary,
        /// so Get and All can be called from several threads.
        /// </summary>
        private static readonly SortedDictionary<string, Tracer> _dict = new SortedDictionary<string, Tracer>();
        /// <summary>
        /// Cached on first successful lookup by SrvTelegramTracer; stays null, and the lookup
        /// repeats, until a tracer named "ServerTelegram" has been obtained through Get.
        /// </summary>
        private static Tracer _SrvTelegramTracer;

        /// <summary>
        /// Liefert alle angelegten Tracer-Objekte
        /// </summary>
        public static List<Tracer> All
        {
            get
            {
                lock (_dict)
                {
                    // Returns a copy, so callers can enumerate without holding the lock while
                    // other threads add tracers.
                    return _dict.Values.ToList();
                }
            }
        }

        /// <summary>
        /// -1 means no start mark is active; SetStartTime sets it, and PrintTime and PrintTimeTotal
        /// reset it to -1 after each timed output.
        /// </summary>
        private int _srvTelCount = -1;

        private int _count;
        /// <summary>
        /// Static, so one component tag is shared by all tracers and threads until ResetComponent
        /// clears it.
        /// </summary>
        private static string _PluginInfo;
        private readonly string _name;
        internal readonly int StackDepth;
        /// <summary>
        /// Ticks of the last SetStartTime; 0 until it is called, so a timed print before that
        /// measures from tick zero.
        /// </summary>
        private long _startTime;
        /// <summary>
        /// Accumulates across all timed prints and is never reset, so "Total" covers the tracer's
        /// whole lifetime.
        /// </summary>
        private long _totalTime;

        #region public readonly properties

        /// <summary>
        /// liefert den Namen des letzten reservierten Tracers
        /// </summary>
        public string Name => _name;

        /// <summary>
        /// Anzahl der Trace-Ausgaben
        /// </summary>
        public int Count => _count;

        /// <summary>
        /// gibt die Laufzeit des letzten Traces in ms an.
        /// </summary>
        public long TotalTime => _totalTime;

        /// <summary>
        /// bestimmt und ggf die Server-Telegramm-Ausgabe
        /// </summary>
        private static Tracer SrvTelegramTracer
        {
            get
            {
                // The cache is filled only once; the minimum time is printed into the
                // ServerTelegram trace a single time, on first discovery.
                if (_SrvTelegramTracer == null)
                {
                    foreach (var v in All)
                    {
                        if (string.Equals(v.Name, "ServerTelegram"))
                        {
                            _SrvTelegramTracer = v;
                            _SrvTelegramTracer.Print($"TracerMinTime = {Core.Registry.RegMan.CurrentVersion.GetIntValue(Core.Registry.RegistryEntry.TracerMinTime, 1)}", false);
                            break;
                        }
                    }
                }

                return _SrvTelegramTracer;
            }
        }

        /// <summary>
        /// liefert String mit Anzahl Server-Telegramme
        /// Telegramme das letztens im ServerTelegram-Tracer protokoliert wurden.
        /// </summary>
        private string SrvTelCntStr
        {
            get
            {
                // "-1" ist der Initiale Zustand.
                if (_srvTelCount == -1)
                {
                    return string.Empty;
                }

                var srvTracer = SrvTelegramTracer;
                // A tracer never reports its own message count, and without a ServerTelegram
                // tracer there is nothing to compare against.
                if ((srvTracer == null) || (ReferenceEquals(this, srvTracer)))
                {
                    return string.Empty;
                }

                // Count grows on every Print call, even disabled ones, so diff counts calls since
                // the mark. For example, a count of 12 at SetStartTime and 17 now gives "(5
                // SrvTelegramme)".
                var diff = srvTracer.Count - _srvTelCount;
                if (diff == 0)
                {
                    return string.Empty;
                }

                return $"({diff} SrvTelegramme)";
            }
        }

        /// <summary>
        /// liefert den Namen der Datei (ohne Extension) in der der Tracer protokolliert
        /// </summary>
        private string FileName => Core.Registry.RegMan.DebugLevel == 100 ? "Trace" : _name + "Trace";

        /// <summary>
        /// true -> es darf protokolliert werden.
        /// </summary>
        private bool IsTraced => TracerService.IsTraced;

        /// <summary>
        /// true, wenn der Tracer aktiv ist
        /// </summary>
        public bool IsEnabled { get; }

        /// <summary>
        /// liefert ID des Threads im dem protolliet wird.
        /// </summary>
        private int ThreadId => Thread.CurrentThread.ManagedThreadId;


        /// <summary>
        /// Dependency Service, echte Instanz wird im Konstruktor gefordert.
        /// </summary>
        protected RenmeNia.Core.Services.Dependency.IDependencyService DependencyService { get; }

        /// <summary>
        /// Log Services
        /// </summary>
        protected RenmeNia.Core.Services.Logging.ILogService Log =>
            DependencyService.GetDependency<RenmeNia.Core.Services.Logging.ILogService>();

        /// <summary>
        /// Tracer Service
        /// </summary>
        private RenmeNia.Core.Services.Logging.ITracerService TracerService =>
            DependencyService.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>();

        #endregion
        #region construction

        /// <summary>
        /// Tracer Konstruktor
        /// </summary>
        public Tracer(RenmeNia.Core.Services.Dependency.IDependencyService dependencyService)
        {
            // The public constructor builds an inactive tracer: all print methods return false and
            // write nothing.
            IsEnabled = false;
            DependencyService = dependencyService;
        }

        internal Tracer(RenmeNia.Core.Services.Dependency.IDependencyService dependencyService,
            string name,
            int stackDepth)
        {
            DependencyService = dependencyService;
            _name = name;
            StackDepth = stackDepth;
            IsEnabled = true;
        }

        /// <summary>
        /// Leaves DependencyService null and IsEnabled false; the print methods stop at the
        /// IsEnabled check before they touch the service.
        /// </summary>
        internal Tracer(string name)
        {
            _name = name;
        }

        /// <summary>
        /// liefert einen Tracer-Objekt mit vorgegebenen Namen
        /// </summary>
        /// <param name="name">Name des aktiven Trace-Objektes</param>
        public static Tracer Get(string name)
        {
            lock (_dict)
            {
                // Creation runs inside the lock, so two threads asking for the same new name get
                // one shared instance.
                if (!_dict.ContainsKey(name))
                {
                    _dict[name] = RenmeNia.Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>().Get(name);
                }

                return _dict[name];
            }
        }

        /// <summary>
        /// liefert das Verzeichnis in das protokolliert wird.
        /// </summary>
        public static string LogDir => RenmeNia.Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ILogService>().DirectoryPath;

        /// <summary>
        /// grundsätzliche Deaktivierung
        /// </summary>
        /// <remarks>
        /// Nach Aufruf dieser Methode ist protokollieren auch nicht mehr möglich
        /// wenn die Konfigration geändert wird!
        /// </remarks>
        public static void Disable()
        {
            RenmeNia.Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>().Disable();
        }

        /// <summary>
        /// erneutes Initialisieren des Loggings 
        /// => Tracer-Datei erneuern.
        /// </summary>
        /// <param name="isStandardEnabled">muss die Standard-Datei erneuert werden</param>
        /// <param name="isRanorex">soll für automatischen Test erneuert werden</param>
        public static void Init(bool isStandardEnabled = false,
            bool isRanorex = false)
        {
            RenmeNia.Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>().Init(isStandardEnabled, isRanorex, true);
        }

        /// <summary>
        /// werte Server-Telegramme aus, die seit "SetStartTime" protokoliert wurden
        /// </summary>
        public void SetStartTime()
        {
            // Without a ServerTelegram tracer the count stays -1, so no telegram difference is
            // shown.
            _srvTelCount = SrvTelegramTracer?.Count ?? -1;
            _startTime = DateTime.Now.Ticks;
        }

        /// <summary>
        /// Komponente, die protokolliert 
        /// </summary>
        /// <param name="request">Requester</param>
        /// <param name="componenName">Komponentenbezeichnung</param>
        public static void SetComponent(string request, string componenName)
        {
            _PluginInfo = $"[{request}-{componenName}]";
        }

        /// <summary>
        /// setze interne Komponenteninformation zurück
        /// </summary>
        public static void ResetComponent()
        {
            _PluginInfo = null;
        }

        /// <summary>
        /// Liefert mehrzeilige Trace über Exception-Inhalte 
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static string ExceptionDetails(Exception exception)
        {
            var ex = exception.Message;
            // Flattens the whole inner-exception chain onto one line. For example, "A" with inner
            // "B" with inner "C" becomes "A (B) (C)".
            for (var ei = exception.InnerException; ei != null; ei = ei.InnerException)
            {
                ex += " (" + ei.Message + ")";
            }

            return ex;
        }

        #endregion

        #region public methods

        /// <summary>
        /// sendet einen Trace ohne weitere Zusatzinformationen.
        /// </summary>
        public bool Print()
        {
            // The counter grows before the enabled checks, so line numbers and the telegram
            // difference include suppressed calls.
            _count++;
            if (!IsEnabled)
            {
                return false;
            }

            if (!IsTraced)
            {
                return false;
            }

            Log.Out(FileName);
            return true;
        }

        /// <summary>
        /// sendet String in den Trace
        /// </summary>
        /// <param name="str">auszugebende Zeichenkette</param>
        /// <param name="withStack">stack ausgeben</param>
        public bool Print(string str, bool withStack = false)
        {
            _count++;
            if (!IsEnabled)
            {
                return false;
            }

            if (!IsTraced)
            {
                return false;
            }

            var msg = $@"{_count:D} - [{ThreadId:D}]  {str} {AdditionalInfo(withStack)}";
            if (withStack)
            {
                msg = msg + Environment.NewLine + GetStack(StackDepth);
            }

            Log.Out(FileName, msg);
            return true;
        }

        /// <summary>
        /// sendet eine Ausgabe, die den Text "str" und Zeit seit 
        /// dem letzten "SetStartTime"-Aufruf enthält.
        /// </summary>
        /// <param name="str">text in trace</param>
        public bool PrintTime(string str)
        {
            return PrintTime(_startTime, str);
        }

        /// <summary>
        /// ermittelt die Anzahl der bisher im ServerTelegram-Tracer protokollierten Trace-Ausgaben.
        /// </summary>
        /// <returns></returns>
        public int GetServerTelegramCount()
        {
            return SrvTelegramTracer?.Count ?? -1;
        }

        /// <summary>
        /// sendet eine Ausgabe, die den Text "str" und Zeit seit 
        /// dem letzten "SetStartTime"-Aufruf enthält.
        /// </summary>
        /// <param name="startTime">Startzeit</param>
        /// <param name="str">zu protokollierter Text</param>
        /// <param name="withStack">stack ausgeben</param>
        public bool PrintTime(long startTime, string str, bool withStack = true)
        {
            var stopTime = TimeDiff(startTime);

            // Time and count are recorded even when the tracer is disabled or the output falls
            // under the minimum time.
            _totalTime += stopTime;
            _count++;

            if (!IsEnabled)
            {
                return false;
            }

            if (!IsTraced)
            {
                return false;
            }

            // Outputs shorter than TracerMinTime are dropped, but the start mark is still consumed
            // below.
            if (stopTime >= TracerService.TracerMinTime)
            {
                var msg = $@"{_count:D} - [{ThreadId:D}]-({stopTime:D} ms)  {str} {SrvTelCntStr} {AdditionalInfo(withStack)}";
                if (withStack)
                {
                    msg = msg + Environment.NewLine + GetStack(StackDepth);
                }

                Log.Out(FileName, msg);
            }

            // The start mark is consumed only on this path; an early return on a disabled tracer
            // leaves _srvTelCount unchanged.
            _srvTelCount = -1;
            return true;
        }

        /// <summary>
        /// sendet eine Ausgabe, die den Text "str" für die vergangene Zeit seit 
        /// dem letzten "SetStartTime"-Aufruf sowie die Anzahl Ausgaben seit dem letzten
        /// "SetStartTime"-Aufruf enthält.
        /// </summary>
        /// <param name="str">zu protokollierender Text</param>
        /// <param name="withStack">wird ein Stack ausgegeben</param>
        public bool PrintTimeTotal(string str, bool withStack = true)
        {
            return PrintTimeTotal(_startTime, str, withStack);
        }

        /// <summary>
        /// sendet eine Ausgabe, die den Text "str" für die vergangene Zeit seit 
        /// dem letzten "SetStartTime"-Aufruf sowie die Anzahl Ausgaben seit dem letzten
        /// "SetStartTime"-Aufruf enthält.
        /// </summary>
        /// <param name="startTime">Startzeit</param>
        /// <param name="str">zu protokollierender Text</param>
        /// <param name="withStack">wird ein Stack ausgegeben</param>
        public bool PrintTimeTotal(long startTime, string str, bool withStack = true)
        {
            var stopTime = TimeDiff(startTime);

            _totalTime += stopTime;
            _count++;

            if (!IsEnabled)
            {
                return false;
            }

            if (!IsTraced)
            {
                return false;
            }

            if (stopTime >= TracerService.TracerMinTime)
            {
                // Below 10000 ms the total is shown in ms, otherwise in whole seconds. For
                // example, 12345 ms is shown as "12 s".
                var to = _totalTime < 10000 ? $"{_totalTime} ms" : $"{_totalTime / 1000} s";
                var msg = $"{_count:D} - [{ThreadId:D}]-({stopTime:D} ms, Total: {to})  {str} {SrvTelCntStr} {AdditionalInfo(withStack)}";
                if (withStack)
                {
                    msg = msg + Environment.NewLine + GetStack(StackDepth);
                }

                Log.Out(FileName, msg);
            }

            _srvTelCount = -1;
            return true;
        }

        #endregion
        #region section support

        /// <summary>
        /// verwaltet EntryStack (einzelner Stack für die Section Entries pro Tracer)
        /// </summary>
        private TracerEntryStack EntryStack => _entryStack ?? (_entryStack = new TracerEntryStack(this));
        private TracerEntryStack _entryStack;

        /// <summary>
        /// startet eine Section (Block).
        /// </summary>
        /// <param name="text"></param>
        /// <returns>Rückgabeobjekt als close handle sowie für weitere Trace im block.</returns>
        public TracerEntry StartSection(string text)
        {
            var entry = EntryStack.CreateEntry(text);
            Print(entry, true);
            return entry;
        }

        /// <summary>
        /// Ende des Blocks/Section anzeigen über das Objekt, das mit
        /// "StartSection" erzeugt wurde.
        /// </summary>
        /// <param name="entry"></param>
        internal void EndSection(TracerEntry entry)
        {
            // Ignores an entry that has already been closed, or that was removed when an outer
            // section closed, so Close can be called twice.
            if (!EntryStack.Contains(entry))
            {
                return;
            }

            Print(entry, false);
            // Also removes any nested entries opened after this one, so sections left unclosed
            // inside it end without their own closing line.
            EntryStack.RemoveEntry(entry);
        }

        /// <summary>
        /// liefert letzten Entry 
        /// </summary>
        public TracerEntry CurrentEntry => EntryStack.LastEntry;

        /// <summary>
        /// protolliert eine Trace-Ausgabe innerhalb eines Codeblocks einer Section.
        /// </summary>
        internal void Print(TracerEntry entry, string text, bool timeStamp = true)
        {
            if (!IsEnabled)
            {
                return;
            }

            if (!IsTraced)
            {
                return;
            }

            // The timestamp is measured from the tracer's SetStartTime, not from the section
            // start; lines are indented 4 past the section's level.
            var ts = timeStamp ? $"{TimeDiff(_startTime)} ms" : null;
            Log.SectionOut(FileName, text, entry.Level + 4, ts);
        }

        /// <summary>
        /// protolliert eine Trace-Ausgabe innerhalb eines Codeblocks einer Section.
        /// </summary>
        private void Print(TracerEntry entry, bool isStart)
        {
            if (!IsEnabled)
            {
                return;
            }

            if (!IsTraced)
            {
                return;
            }

            string msg;
            string tsmsg;

            if (isStart)
            {
                msg = $"{entry.Text}\n" + "{";
                tsmsg = $"{TimeDiff(_startTime)} ms";
            }
            else
            {
                // Doubled braces give a literal "}"; the duration is measured from this entry's
                // own start.
                msg = $"}} {entry.Text} - Dauer: {TimeDiff(entry.StartTime.Ticks)} ms\n ";
                tsmsg = null;
            }

            Log.SectionOut(FileName, msg, entry.Level, tsmsg);
        }

        #endregion
        #region private helper methods

        /// <summary>
        /// liefert die seit startTime vergangene Zeit
        /// </summary>
        /// <returns>Zeit in ms</returns>
        private long TimeDiff(long startTime)
        {
            // DateTime ticks are 100 ns, so dividing by 10000 gives whole milliseconds. For
            // example, 25000 ticks gives 2 ms.
            return (DateTime.Now.Ticks - startTime) / 10000;
        }

        /// <summary>
        /// bestimmte zusätzlich Info für Plugins als String
        /// </summary>
        /// <param name="withStack">zeige Stack</param>
        /// <returns>Stringinfo</returns>
        private string AdditionalInfo(bool withStack)
        {
            // A component tag set through SetComponent always wins; otherwise the calling DLL is
            // looked up only when a stack is requested, and its name is wrapped in brackets.
            return _PluginInfo ?? ((withStack ? DllCalledAPI(StackDepth) : null) is string s ? "[" + s + "]" : string.Empty);
        }

        private static string GetStack(int stackDepth)
        {
            return RenmeNia.Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>().GetStack(stackDepth);
        }

        private static string DllCalledAPI(int stackDepth)
        {
            return RenmeNia.Core.Services.StaticServices.Pool.GetDependency<RenmeNia.Core.Services.Logging.ITracerService>().GetDllCalledAPI(stackDepth);
        }

        #endregion
    }
}
