/*
 * Builds the text values of one element from its server result, keeping only allowed text
 * definitions; entries with a value object become new F3TextValue items and, when requested,
 * entries without one are attached to them as translations.
 */
using RenmeNia.API.icw2meta;
using System.Collections.Generic;
using System.Text;

namespace RenmeNia.Util.Server.F3TextData {
    public class F3TextValueList : List<F3TextValue> {
        internal F3TextValueList(ARG_TextTransElem elem, List<MMText> validTextDefs, bool alsoTranslations) {
            foreach (var x in elem.SeqValue) {
                if (!validTextDefs.Contains(x.ValText.OhText)) continue;

                if (x.OhValue != null) {
                    Add(new F3TextValue(x));
                    continue;
                }

                if (!alsoTranslations) continue;
                // A translation is attached to the item for its text definition that this loop
                // added earlier, so it relies on the value entry preceding its translations in
                // SeqValue.
                AddTranslation(x);
            }
        }

        private void AddTranslation(ARG_TextTransTextValue value) {
            if (value.OhValue != null) return;
            // Model-locale text is skipped because the item already holds it as MdlLangFlowText.
            if (value.ValLang.IsModelLocale) return;
            MMText txtDef = value.ValText.OhText;
            this.Get(txtDef).AddTranslation(value);
        }

        internal F3TextValue Get(MMText txtDef) {
            foreach (var tv in this) {
                if (tv.OhTextDef.Equals(txtDef)) return tv;
            }
            return null;
        }

        internal F3TextValue Get(MMTextValue txtVal) {
            foreach (var tv in this) {
                if (tv.OhTextVal.Equals(txtVal)) return tv;
            }
            return null;
        }

        public string GetString(string prefix) {
            var sb = new StringBuilder();
            foreach (var x in this) {
                sb.Append(x.GetString(prefix));
            }
            return sb.ToString();
        }
    }
}
