/*
 * Defines the Irony grammar for one COLLECT or NAVIGATE clause. The clause is the keyword, a
 * property name, and optionally a colon followed by a classifier made of «stereotype», #metaclass#
 * and [profile] parts. The scanner skips line comments that start with --.
 */
using System.Collections.Generic;
using Irony.Parsing;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    class FSQLCollectGrammar : FSQLGrammar
    {
        internal FSQLCollectGrammar()
        {

            var keyCollect = ToTerm("COLLECT");
            var keyNavigate = ToTerm("NAVIGATE");

            // The property name may be written in double quotes and is reported as the
            // TermPropName terminal, which FSQLCollectParsingResult searches for.
            var TermPropName = CreateIdentifier(this, "TermPropName");
            var TermOpColon = ToTerm(":");
            var TermStereotype = CreateIdentifier(this, "Stereotype", "«", "»", new List<char> { '»', '\\' });
            var TermMetaclass = CreateIdentifier(this, "Metaclass", "#", "#", new List<char> { '#', '\\' });
            var TermProfile = CreateIdentifier(this, "Profile", "[", "]", new List<char> { '[', ']', '\\' });

            var NonTermSubSelectQuery = new NonTerminal("NonTermSubSelectQuery");
            var NonTermViewClassifier = new NonTerminal("NonTermViewClassifier");
            var NonTermViewClassifierExpr = new NonTerminal("NonTermViewClassifierExpr");

            NonTermSubSelectQuery.Rule = 
                (keyCollect | keyNavigate)
                + TermPropName
                + NonTermViewClassifierExpr;

            // The Empty alternative lets a clause end right after the property name, so COLLECT
            // "x" parses without a classifier.
            NonTermViewClassifierExpr.Rule = (TermOpColon + NonTermViewClassifier) | Empty;

            // A profile never stands alone and always comes last, and a stereotype always comes
            // before a metaclass, so «S» #M# [P] parses but #M# «S» does not.
            NonTermViewClassifier.Rule =
                TermMetaclass
                | TermStereotype
                | (TermStereotype + TermProfile)
                | (TermMetaclass + TermProfile)
                | (TermStereotype + TermMetaclass)
                | (TermStereotype + TermMetaclass + TermProfile)
                ;

            var LineComment = new CommentTerminal("Line Comment", "--", "\n", "\r\n");
            NonGrammarTerminals.Add(LineComment);

            Root = NonTermSubSelectQuery;
        }
    }
}
