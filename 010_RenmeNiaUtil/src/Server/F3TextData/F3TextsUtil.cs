/*
 * Shortens texts for the debug strings: FormatFlowText replaces each tag with "...", so
 * "<b>Hi</b>" gives "...Hi...", and both methods turn newlines into spaces and keep at most 120
 * characters, with FormatPlainText treating null as empty.
 */
using RenmeNia.API.icw2meta;
using System;
using System.Text.RegularExpressions;

namespace RenmeNia.Util.Server.F3TextData {
    static class F3TextsUtil {
        internal static string FormatFlowText(string ftext) {
            Regex regex = new Regex("<.*?>");
            foreach (var m in regex.Matches(ftext)) {
                string sm = m.ToString();
                ftext = ftext.Replace(sm, "...");
            }
            ftext = ftext.Replace("\n", " ");

            return ftext.Substring(0, Math.Min(ftext.Length, 120));
        }

        internal static string FormatPlainText(string ftext) {
            if (ftext == null) ftext = "";
            ftext = ftext.Replace("\n", " ");

            return ftext.Substring(0, Math.Min(ftext.Length, 120));

        }
    }
}
