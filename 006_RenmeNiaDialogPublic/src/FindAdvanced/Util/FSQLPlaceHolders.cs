/*
 * Collects the placeholder names written as $name$ inside string-literal tokens and stores them as
 * keys with null values. Values can be filled in afterwards, and GetValueString then substitutes
 * them into token text.
 */
using Irony.Parsing;
using RenmeNia.Util.Extensions;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace RenmeNia.Dialog.Public.FindAdvanced.Util
{
    internal class FSQLPlaceHolders : Dictionary<string, string>
    {
        internal FSQLPlaceHolders() : base() { }

        internal FSQLPlaceHolders(Dictionary<string, string> d) : base()
        {
            // A null dictionary leaves the instance empty.
            if (d != null) this.AddRange(d);
        }

        internal void Add(TokenList tokens)
        {
            foreach (Token t in tokens)
            {
                if (t.IsTerminal("TermStringValue"))
                {
                    string value = t.ValueString;
                    // The lazy pattern stops at the next dollar sign, so "$a$ and $b$" yields the
                    // two matches "$a$" and "$b$". Each match value keeps both dollar signs.
                    Regex r = new Regex(@"\$(.*?)\$");
                    foreach (Match m in r.Matches(value))
                    {
                        string mv = m.Value;
                        // Skipping keys that are already present avoids the exception
                        // Dictionary.Add throws on a duplicate, and keeps any value already
                        // assigned to that placeholder.
                        if (!string.IsNullOrWhiteSpace(mv) && !base.ContainsKey(mv))
                        {
                            base.Add(mv, null);
                        }
                    }
                }
            }
        }
    }
}
