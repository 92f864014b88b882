/*
 * Holds one text value of an element: the value object, its text definition, the model-language
 * text and the translations per language added later. Equality and hashing go by the value object
 * only.
 */
using RenmeNia.API.icw2meta;
using System;
using System.Text;

namespace RenmeNia.Util.Server.F3TextData {
    public class F3TextValue {

        public MMTextValue OhTextVal { get; }
        public MMText OhTextDef { get; }
        public string MdlLangFlowText { get; }
        public F3TranslationsDictionary LangTexts { get; }

        internal F3TextValue(ARG_TextTransTextValue arg1) {
            OhTextVal = arg1.OhValue;
            OhTextDef = arg1.ValText.OhText;
            MdlLangFlowText = arg1.StrValue;

            LangTexts = new F3TranslationsDictionary();
        }

        internal void AddTranslation(ARG_TextTransTextValue arg) {
            // Entries that are not translations are ignored; for a language already present the
            // first text is kept.
            if (!arg.IsTranslation) return;
            LangTexts.AddEntry(arg.ValLang.OhLang, arg.StrValue);
        }

        /// <summary>
        /// Two instances are equal when their value objects are equal. An MMTextValue passed as obj
        /// is compared with the value object directly.
        /// </summary>
        public override bool Equals(object obj) {
            var other = obj as F3TextValue;
            if (other != null) return OhTextVal.Equals(other.OhTextVal);
            return OhTextVal.Equals(obj as MMTextValue);
        }

        public override int GetHashCode() {
            return OhTextVal.GetHashCode();
        }

        public string GetString(string prefix) {
            // Each nested level is indented by four more spaces.
            string childPrefix = prefix + "    ";

            var sb = new StringBuilder();
            sb.AppendLine(prefix + OhTextDef.DisplayName);
            // Texts pass through FormatFlowText, so tags appear as "..." and each line stops at
            // 120 characters.
            sb.AppendLine(childPrefix + "MdlFlowText:  " + F3TextsUtil.FormatFlowText(MdlLangFlowText));
            foreach (var lang in LangTexts.Keys) {
                sb.AppendLine(childPrefix + lang.DisplayName);
                sb.AppendLine(childPrefix + "    " + F3TextsUtil.FormatFlowText(LangTexts[lang]));
            }
            return sb.ToString();
        }
    }
}
