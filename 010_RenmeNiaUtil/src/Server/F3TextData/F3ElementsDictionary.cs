/*
 * Maps model elements to their text values, filtered by the F3Options flags. The constructor
 * collects the model's locale translations once; each Add call fetches text values and
 * translations for a batch of elements across those languages and stores one F3TextValueList per
 * element. Font properties of the text definitions in use are read from the server on first access
 * and cached from then on.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Util.Public;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Util.Server.F3TextData {
    public class F3ElementsDictionary : Dictionary<MMTextAble, F3TextValueList> {
        /// <summary>
        /// Null until either font property is first read; GetFontAttributes then fills both from
        /// the entries present at that moment, and later Add calls do not refresh them.
        /// </summary>
        Dictionary<MMText, bool> _textFontChangeable = null;
        public Dictionary<MMText, bool> MMTextFontChangeable {
            get {
                if (_textFontChangeable == null) {
                    GetFontAttributes();
                }
                return _textFontChangeable;
            }
        }

        Dictionary<MMText, string> _textFont = null;
        public Dictionary<MMText, string> MMTextFont {
            get {
                if (_textFont == null) {
                    GetFontAttributes();
                }
                return _textFont;
            }
        }


        F3Options _options;
        SrvContext _srvContext;
        ADModelTranslation _mdlLang;
        List<ADModelTranslation> _langList;

        public F3ElementsDictionary(SrvContext ctx, F3Options options = F3Options.All) {
            _srvContext = ctx;
            _options = options;

            _langList = new List<ADModelTranslation>();
            // Only locales with a translation object are kept; the one flagged as model locale is
            // also stored in _mdlLang.
            foreach (ARG_M2LocaleDetails x in ctx.AsExcellenceModel.ModelRoot.GetM2LocaleDetails().Where(arg => arg.OhTrans != null).ToList()) {
                if (x.IsModelLocale) {
                    _mdlLang = (ADModelTranslation)x.OhTrans;
                }
                _langList.Add((ADModelTranslation)x.OhTrans);
            }
        }

        public void Add(List<MMTextAble> elList) {
            var tt = ADModelTranslationHelper.GetTextTranslations(_srvContext, _langList, elList);
            ADTranslationAbleHelper.GetTranslations(_srvContext,
                 ListUtil.Filter<ELUUIDAble>(elList), ListUtil.Filter<ADTranslationAble>(_langList), true, false);

            var textDefList = new List<MMText>();
            // Text definitions are kept by kind: FlowText admits flow texts and PlainText the
            // others, so with neither flag no values are stored.
            foreach (var x in tt.SeqText) {
                if (_options.HasFlag(F3Options.FlowText) && x.IsFlow) textDefList.Add(x.OhText);
                if (_options.HasFlag(F3Options.PlainText) && !x.IsFlow) textDefList.Add(x.OhText);
            }

            foreach (var x in tt.SeqElem) {
                var ftvl = new F3TextValueList(x, textDefList, _options.HasFlag(F3Options.Translations));
                // Dictionary.Add throws for a key already present, so adding an element that this
                // or an earlier call already added throws.
                base.Add(x.OhElem, ftvl);
            }
        }

        private void GetFontAttributes() {
            // Both fields are assigned before the loop, so the property getters used below see
            // non-null dictionaries and do not call back into this method.
            _textFontChangeable = new Dictionary<MMText, bool>();
            _textFont = new Dictionary<MMText, string>();
            List<MMText> textList = new List<MMText>();
            // Collects each distinct text definition used by any element, so one server request
            // covers all of them.
            foreach (var e in this.Keys) {
                foreach (var tv in this[e]) {
                    if (!textList.Contains(tv.OhTextDef)) textList.Add(tv.OhTextDef);
                }
            }

            if (textList.Count == 0) {
                return;
            }

            var elInfo = ServerUtilities.GetElementInfos(_srvContext, textList, ELProperties.Local_IsFontChangeable, ELProperties.Local_TEXT_FontName);
            foreach (var x in textList) {
                var dict = elInfo[x];

                MMTextFontChangeable.Add(x, (bool)dict[ELProperties.Local_IsFontChangeable]);
                MMTextFont.Add(x, (string)dict[ELProperties.Local_TEXT_FontName]);
            }
        }

        public string GetString(int maxElCnt = 10) {
            int elCnt = 0;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var elk in this.Keys) {
                sb.AppendLine(elk.DisplayName);
                sb.Append(this[elk].GetString("    "));

                elCnt++;
                // Stops after maxElCnt elements; since elCnt is at least 1 here, a value of 0 or
                // less prints every element.
                if (elCnt == maxElCnt) { return sb.ToString(); }
            }
            return sb.ToString();
        }
    }

}
