using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Util.ConfigurationFile
{
    /// <summary>
    /// Answers the user asked to have remembered for a question (the check box of AskBox), kept in
    /// SkippedDialogs.xml in the user's configuration folder. A question with an answer here is not
    /// asked again.
    /// </summary>
    public class SkippedDialogs
    {
        private const string FileName = "SkippedDialogs.xml";

        public static SkippedDialogs Instance { get; } = new SkippedDialogs();

        /// <summary>
        /// One remembered answer as stored in the file.
        /// </summary>
        public class Entry
        {
            public SkippedDialogType Type;
            public bool Answer;
        }

        private readonly Dictionary<SkippedDialogType, bool> _answers = new Dictionary<SkippedDialogType, bool>();

        /// <summary>
        /// Reads the stored answers; without a readable file none are remembered.
        /// </summary>
        public void Load()
        {
            _answers.Clear();
            if (ConfigFile.Load(ConfigFile.GetPath(FileName), typeof(List<Entry>)) is List<Entry> entries)
            {
                foreach (Entry entry in entries)
                    _answers[entry.Type] = entry.Answer;
            }
        }

        /// <summary>
        /// The remembered answer (true for yes), or null when the question is to be asked.
        /// </summary>
        public bool? GetValue(SkippedDialogType type)
        {
            return _answers.TryGetValue(type, out bool answer) ? answer : (bool?)null;
        }

        public void Register(SkippedDialogType type, bool answer)
        {
            _answers[type] = answer;
            ConfigFile.Write(ConfigFile.GetPath(FileName), typeof(List<Entry>),
                _answers.Select(a => new Entry { Type = a.Key, Answer = a.Value }).ToList());
        }
    }
}
