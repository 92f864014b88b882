using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Core.Logging
{
    /// <summary>
    /// Section/Block-Code-Trace
    /// </summary>
    public class TracerEntry
    {
        /// <summary>
        /// Name der Section aus der Section-Konstruktion
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Startzeitpunkt
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Textebene
        /// </summary>
        internal int Level { get; private set; }

        /// <summary>
        /// Tracer der den Block protokolliert
        /// </summary>
        internal Tracer Tracer { get; private set; }

        /// <summary>
        /// Erzeugen Entry Objekt
        /// </summary>
        /// <param name="tracer"></param>
        /// <param name="cnt">bereits existierende Einträge</param>
        /// <param name="text"></param>
        internal static TracerEntry Create(Tracer tracer, int cnt, string text)
        {
            // The indentation is 4 per open entry. For example, the third nested section, with 2
            // entries already open, gets level 8.
            return new TracerEntry
            {
                Tracer = tracer,
                Text = text,
                StartTime = DateTime.Now,
                Level = 4 * cnt
            };
        }

        /// <summary>
        /// schließt Block explizit über "close".
        /// </summary>
        public void Close()
        {
            // An entry made with the parameterless constructor has no tracer, so Close and Print
            // do nothing for it.
            Tracer?.EndSection(this);
        }

        /// <summary>
        /// protokoliert eine Zeitstempel-Zeile im mit dieser Section assoziierten Tracer
        /// </summary>
        /// <param name="text"></param>
        /// <param name="timeStamp"></param>
        public void Print(string text, bool timeStamp = true)
        {
            Tracer?.Print(this, text, timeStamp);
        }
    }

    /// <summary>
    /// Each tracer has one stack, in opening order; the list index of an entry equals its nesting
    /// depth when it was created.
    /// </summary>
    internal class TracerEntryStack : List<TracerEntry>
    {
        private readonly Tracer _tracer;

        internal TracerEntryStack(Tracer tracer)
        {
            _tracer = tracer;
        }

        /// <summary>
        /// erzeuge neuen Eintrag
        /// </summary>
        internal TracerEntry CreateEntry(string text)
        {
            var res = TracerEntry.Create(_tracer, Count, text);
            Add(res);
            return res;
        }

        /// <summary>
        /// entferne Eintrag und bereits neu angelegte Einträge
        /// </summary>
        public void RemoveEntry(TracerEntry entry)
        {
            int idx = IndexOf(entry);
            if (idx != -1)
            {
                // Removes from the end backwards, so indexes stay valid while entries are removed.
                for (int i = Count - 1; i >= idx; i--)
                {
                    RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Liefer letzten Eintrag que TracerEntry
        /// </summary>
        internal TracerEntry LastEntry => (Count > 0) ? this.Last() : new TracerEntry();
    }
}
