/*
 * Defines an Irony grammar for the filter part of a search query: the input must start with WHERE,
 * followed by conditions joined by AND/OR. Each condition either tests one property (or
 * SPECIFICATIONS) with an operator and a literal, or is a parenthesised sub-select over a named
 * property. A sub-select can be narrowed by a classifier and its own nested WHERE, and its result
 * can be compared with a value. The constructor wires all terms and rules, and CreateStringValue
 * supplies the quoted-string token that the value rules use.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
  using System.Collections.Generic;
  using Irony.Parsing;

  internal class FSQLWhereGrammar : FSQLGrammar
  {
    internal FSQLWhereGrammar()
      : base()
    {
      var TermPropName = CreateIdentifier(this, "TermPropName");
      var TermWhere = ToTerm("WHERE");
      var NonTermWhereExpr = new NonTerminal("Where Expression");
      var NonTermCombinedQuery = new NonTerminal("Combined Query");
      var TermSpecification = ToTerm("SPECIFICATIONS");
      var NonTermPropQuery = new NonTerminal("NonTermPropQuery");
      var NonTermPropNameExpr = new NonTerminal("NonTermPropNameExpr");
      var NonTermPropOpExpr = new NonTerminal("NonTermPropOpExpr");
      var NonTermUnaryOp = new NonTerminal("NonTermUnaryOp");
      var NonTermBinaryOp = new NonTerminal("NonTermBinaryOp");
      var NonTermPropValue = new NonTerminal("NonTermPropValue");
      var NonTermBoolValue = ToTerm("TRUE") | "FALSE";
      // Integer only, with an optional sign, so a value such as 1.5 does not match.
      var NonTermIntValue = new NumberLiteral("TermIntegerValue", NumberOptions.IntOnly | NumberOptions.AllowSign);
      var NonTermStringValue = CreateStringValue("TermStringValue");
      var TermSelect = ToTerm("SELECT");
      var TermFrom = ToTerm("FROM");
      var NonTermSubSelectQuery = new NonTerminal("NonTermSubSelectQuery");
      var NonTermViewClassifierDivider = ToTerm(":");
      var NonTermViewClassifier = new NonTerminal("NonTermViewClassifier");
      var NonTermViewClassifierExpr = new NonTerminal("NonTermViewClassifierExpr");
      var TermStereotype = CreateIdentifier(this, "Stereotype", "«", "»", new List<char>() { '»', '\\' } );
      var TermMetaclass = CreateIdentifier(this, "Metaclass", "#", "#", new List<char>() { '#', '\\' } );
      var TermProfile = CreateIdentifier(this, "Profile", "[", "]", new List<char>() { '[', ']', '\\' } );
      var NonTermSubSelectWhereExpr = new NonTerminal("NonTermSubSelectWhereExpr");
      var NonTermSubSelectOpExpr = new NonTerminal("NonTermSubSelectOpExpr");
      var NonTermSubSelectOp = new NonTerminal("NonTermSubSelectOp");
      var NonTermBoolOp = new NonTerminal("Logical Operator");
      // Because it is a non-grammar terminal, a comment running from -- to the end of the line may
      // appear anywhere and is dropped before parsing.
      var LineComment = new CommentTerminal("Line Comment", "--", "\n", "\r\n");
      NonGrammarTerminals.Add(LineComment);

      // Every input must therefore begin with WHERE; a bare condition is rejected.
      this.Root = NonTermWhereExpr;

      NonTermWhereExpr.Rule = TermWhere + NonTermCombinedQuery;
      // The bare AND/OR form and the parenthesised form both exist so that grouping is optional;
      // without parentheses, AND binds tighter than OR.
      NonTermCombinedQuery.Rule = NonTermPropQuery | NonTermSubSelectQuery | NonTermCombinedQuery + NonTermBoolOp + NonTermCombinedQuery | "(" + NonTermCombinedQuery + NonTermBoolOp + NonTermCombinedQuery + ")";
      NonTermBoolOp.Rule = ToTerm("AND") | "OR";
      RegisterOperators(1, "OR");
      RegisterOperators(2, "AND");
      // The AND/OR keyword is wrapped in a nonterminal, so this flag lets the nonterminal take the
      // keyword's registered precedence when the parser resolves conflicts.
      NonTermBoolOp.SetFlag(TermFlags.InheritPrecedence);
      NonTermPropQuery.Rule = NonTermPropNameExpr + NonTermPropOpExpr;
      NonTermPropNameExpr.Rule = TermSpecification | TermPropName;
      NonTermPropOpExpr.Rule = NonTermUnaryOp | NonTermBinaryOp + NonTermPropValue;
      NonTermUnaryOp.Rule = ToTerm("IS DEFAULT") | "IS NOT DEFAULT" | "IS NULL" | "IS NOT NULL";
      NonTermBinaryOp.Rule = ToTerm("=") | "<>" | ">" | ">=" | "<" | "<=" | "LIKE" | "NOT LIKE" | "CONTAINS" | "REGEXP" | "NOT REGEXP";
      NonTermPropValue.Rule = NonTermStringValue | NonTermIntValue | NonTermBoolValue;
      // Example: (SELECT FROM Owner : «Block» WHERE Name = 'x') > 2.
      NonTermSubSelectQuery.Rule = "(" + TermSelect + TermFrom + TermPropName + NonTermViewClassifierExpr + NonTermSubSelectWhereExpr + ")" + NonTermSubSelectOpExpr;
      NonTermViewClassifierExpr.Rule = NonTermViewClassifierDivider + NonTermViewClassifier | Empty;
      // A profile never stands alone, and the parts must come in the order stereotype, metaclass,
      // profile.
      NonTermViewClassifier.Rule = TermMetaclass | TermStereotype | TermStereotype + TermProfile | TermMetaclass + TermProfile | TermStereotype + TermMetaclass | TermStereotype + TermMetaclass + TermProfile;
      // The nested WHERE reuses the combined-query rule, so sub-selects can nest to any depth.
      NonTermSubSelectWhereExpr.Rule = TermWhere + NonTermCombinedQuery | Empty;
      // A sub-select result can be compared only with an integer or a string, and only with the
      // plain comparison operators.
      NonTermSubSelectOpExpr.Rule = NonTermSubSelectOp + NonTermIntValue | NonTermSubSelectOp + NonTermStringValue | Empty;
      NonTermSubSelectOp.Rule = ToTerm("=") | "<>" | ">" | ">=" | "<" | "<=";
      // These nodes are removed from the parse tree, and their child takes their place. For
      // example, for Name = 'x' the operator and value tokens sit directly under the property
      // operator node.
      MarkTransient(NonTermPropNameExpr, NonTermBinaryOp, NonTermUnaryOp, NonTermPropValue);
    }
    /// <summary>
    /// Reads text in single quotes but reports the token as the returned identifier terminal, which
    /// is the terminal the grammar rules reference.
    /// </summary>
    public IdentifierTerminal CreateStringValue(string name)
    {
      var Result = new IdentifierTerminal(name);
      var TermStringValue = new StringLiteral(name);
      // A fresh table keeps only the two escapes below: a backslash followed by ' gives ', and two
      // backslashes give one.
      TermStringValue.Escapes = new EscapeTable();
      TermStringValue.Escapes.Add('\'', '\'');
      TermStringValue.Escapes.Add('\\', '\\');
      TermStringValue.AddStartEnd("'", StringOptions.None);
      TermStringValue.SetOutputTerminal(this, Result);
      return Result;
    }
    /// <summary>
    /// Builds the same signed, integer-only literal that the constructor creates inline for integer
    /// values.
    /// </summary>
    public static NumberLiteral CreateIntValue(string name) => new NumberLiteral(name, NumberOptions.IntOnly | NumberOptions.AllowSign);
  }
}
