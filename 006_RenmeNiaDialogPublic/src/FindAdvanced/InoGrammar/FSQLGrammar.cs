/*
 * Base class for the Find SQL grammars. Its helpers create an identifier terminal whose value can
 * also be written as a delimited string literal. The literal is scanned separately but reported as
 * the identifier terminal, so grammar rules and token lookups see one terminal name.
 */
using Irony.Parsing;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    /// <summary>
    /// Defines a Find SQL language grammar for Irony parser.
    /// </summary>
    abstract class FSQLGrammar : Grammar
    {
        /// <summary>
        /// A backslash followed by a listed character gives that character, so \# keeps a # inside
        /// #...#. Without a list, escapes are turned off entirely.
        /// </summary>
        protected IdentifierTerminal CreateIdentifier(Grammar grammar, string name, string quoteStart, string quoteEnd, List<char> escChars = null)
        {
            var identifier = new IdentifierTerminal(name);
            var str = new StringLiteral(name);
            if (escChars != null)
            {
                str.Escapes = new EscapeTable();
                escChars.ForEach(ec => str.Escapes.Add(ec, ec));
            }
            str.AddStartEnd(quoteStart, quoteEnd, escChars != null ? 0 : StringOptions.NoEscapes);
            str.SetOutputTerminal(grammar, identifier);
            return identifier;
        }
        /// <summary>
        /// The double-quoted form, where \" and \\ give a quote and a backslash.
        /// </summary>
        protected IdentifierTerminal CreateIdentifier(Grammar grammar, string name)
        {
            var identifier = new IdentifierTerminal(name);
            var str = new StringLiteral(name);
            str.Escapes = new EscapeTable();
            str.Escapes.Add('"', '"');
            str.Escapes.Add('\\', '\\');
            str.AddStartEnd("\"", 0);
            str.SetOutputTerminal(grammar, identifier);
            return identifier;
        }
    }
}
