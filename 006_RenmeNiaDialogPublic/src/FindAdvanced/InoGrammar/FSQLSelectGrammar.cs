/*
 * Defines the Irony grammar for the SELECT clause: SELECT FROM, then either the ELEMENTS keyword
 * or a classifier of «stereotype», #metaclass# and [profile] parts. The terminal names match those
 * that classifier parse results look up.
 */
using System.Collections.Generic;
using Irony.Parsing;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    class FSQLSelectGrammar : FSQLGrammar
    {
        internal FSQLSelectGrammar()
        {
            var keySelect = ToTerm("SELECT");

            var keyFrom = ToTerm("FROM");

            var keyElements = ToTerm("ELEMENTS");

            // Each delimiter pair has its own escapes, so a » inside a stereotype is written \».
            var TermStereotype = CreateIdentifier(this, "Stereotype", "«", "»", new List<char> { '»', '\\' });
            var TermMetaclass = CreateIdentifier(this, "Metaclass", "#", "#", new List<char> { '#', '\\' });
            var TermProfile = CreateIdentifier(this, "Profile", "[", "]", new List<char> { '[', ']', '\\' });

            //Non-terminal definitions.
            var NonTermSelectExpr = new NonTerminal("Select Expression");
            var NonTermFromExpression = new NonTerminal("From Expression");
            var NonTermClassifier = new NonTerminal("Classifier");

            //define comments
            var LineComment = new CommentTerminal("Line Comment", "--", "\n", "\r\n");
            NonGrammarTerminals.Add(LineComment);

            Root = NonTermSelectExpr;
            NonTermSelectExpr.Rule = keySelect + keyFrom + NonTermFromExpression;
            // ELEMENTS selects without a classifier. A classifier keeps the fixed order
            // stereotype, metaclass, profile, and a profile never stands alone.
            NonTermFromExpression.Rule = keyElements | NonTermClassifier;
            NonTermClassifier.Rule = TermMetaclass
              | TermStereotype
              | (TermStereotype + TermProfile)
              | (TermMetaclass + TermProfile)
              | (TermStereotype + TermMetaclass)
              | (TermStereotype + TermMetaclass + TermProfile)
              ;
        }
    }
}
