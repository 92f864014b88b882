/*
 * Parses one clause text with a given grammar and exposes the tree, its tokens and its errors for
 * completion logic. The constructor also works out two completion flags. IsCompleted means the
 * whole text parses and ends in whitespace. IsCompletedWithPattern means the text ends inside a
 * word and everything before the last whitespace parses. Derived classes supply classifier
 * arguments and the scope table; the base members throw.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Dialog.Public.FindAdvanced.Util;
using System.Collections.Generic;
using Irony;
using Irony.Parsing;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
  /// <summary>
  /// <para>
  /// The parsing result class holds the Tree as well as the grammar information and results of parsing.
  /// </para>
  /// <para>
  /// Note that the field "IsCompleted" is an interesting one. This quality is used to detect if an input string
  /// is "incomplete". This is an important concept for all types of visual intellisense assistance interfaces.
  /// </para>
  /// </summary>
  abstract class FSQLParsingResult
  {
    private readonly Parser _parser;

    internal RenmeNia.API.srv.Model InoModel { get; }

    internal bool IsCompletedWithPattern { get; }

    /// <summary>
    /// Built once on first access from the tree's tokens, with the end-of-file outline token left
    /// out.
    /// </summary>
    private TokenList _tokens;
    internal TokenList Tokens
    {
      get
      {
        if (_tokens == null)
        {
          _tokens = new TokenList();
          foreach (var t in Tree.Tokens)
          {
            if (t.Category != TokenCategory.Outline || !Equals(t.Value, "EOF"))
            {
              _tokens.Add(t);
            }
          }
        }
        return _tokens;
      }
    }

    internal FSQLParsingResult(Model mdl, Grammar g, string text)
    {
      InoModel = mdl;
      // For null or empty text no parser is created, so Tree, Grammar and Errors are null and both
      // flags stay false.
      if (string.IsNullOrEmpty(text))
      {
        return;
      }

      var lang = new LanguageData(g);

      _parser = new Parser(lang);

      _parser.Context.TracingEnabled = true;
      _parser.Parse(text, "<source>");
      // The text is non-empty here, so reading its last character is in range.
      var isFinalSpace = char.IsWhiteSpace(text[text.Length - 1]);
      var pt = _parser.Context?.CurrentParseTree;
      IsCompleted = isFinalSpace && (pt != null && pt.Status == ParseTreeStatus.Parsed);
      IsCompletedWithPattern = false;
      // For "SELECT FROM ELEMENTS x", the text before the last whitespace, "SELECT FROM ELEMENTS",
      // parses, so the flag is true while the partly typed word is left out. Text with no
      // whitespace at all leaves the flag false.
      if (!char.IsWhiteSpace(text[text.Length - 1]))
      {
        string s = null;
        for (var i = text.Length - 1; i >= 0; i--)
        {
          if (char.IsWhiteSpace(text[i]))
          {
            s = text.Substring(0, i);
            break;
          }
        }
        if (s != null)
        {
          var p = new Parser(lang);
          p.Context.TracingEnabled = true;
          p.Parse(s, "<source>");
          var pt2 = p?.Context?.CurrentParseTree;
          IsCompletedWithPattern = (pt2 != null && pt2.Status == ParseTreeStatus.Parsed);
        }
      }
    }

    internal ParseTree Tree => _parser?.Context?.CurrentParseTree;
    internal FSQLGrammar Grammar => (FSQLGrammar)_parser?.Context?.Language?.Grammar;
    internal LogMessageList Errors
    {
      get
      {
        return Tree?.ParserMessages;
      }
    }

    internal bool IsCompleted { get; }

    internal virtual FSQLClassifierArgs ClassifierInArgs
    {
      get
      {
        throw new System.Exception("Derived Class Responsibility");
      }
    }
    internal virtual FSQLClassifierArgs ClassifierOutArgs
    {
      get
      {
        throw new System.Exception("Derived Class Responsibility");
      }
    }

    /// <summary>
    /// Searches the full tree tokens, not the filtered Tokens list, and returns the first token of
    /// the given terminal name or null.
    /// </summary>
    protected Token GetTerminal(string ttype)
    {
      foreach (var t in Tree.Tokens)
      {
        if (t.IsTerminal(ttype))
        {
          return t;
        }
      }
      return null;
    }

    internal virtual List<TblItem> GetScopeTableItems()
    {
      throw new System.Exception("Derived Class Responsibility");
    }
  }
}
