/*
 * Maps each translation language to its text; AddEntry keeps the first text for a language and
 * ignores later ones, and GetFlowText returns null for a language without an entry.
 */
using RenmeNia.API.icw2meta;
using System.Collections.Generic;

namespace RenmeNia.Util.Server.F3TextData {
    public class F3TranslationsDictionary : Dictionary<ADModelTranslation, string> {
        internal void AddEntry(ADModelTranslation lang, string flowText) {
            if (this.ContainsKey(lang)) return;
            this.Add(lang, flowText);
        }

        public string GetFlowText(ADModelTranslation lang) {
            if (!this.TryGetValue(lang, out string flowText)) return null;
            return flowText;
        }
    }
}
