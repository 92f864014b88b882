/*
 * Adds classifier handling to a parse result. It reads the Stereotype, Metaclass and Profile
 * terminals from the parse tree and joins their source text for display. It then turns their
 * values into classifier arguments for the parsed model through FSQLServerData.GetClassifierArgs3.
 */
using System;
using Irony.Parsing;
using RenmeNia.API.srv;
using RenmeNia.API.icw2meta;
using RenmeNia.Dialog.Public.FindAdvanced.Util;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
  class FSQLClassifierParsingResult : FSQLParsingResult
  {
    protected FSQLClassifierArgs _classifierArgs;

    internal FSQLClassifierParsingResult(Model mdl, Grammar g, string text) : base(mdl, g, text)
    {
    }
    protected string Stereotype
    {
      get { return GetValue("Stereotype"); }
    }
    protected string Metaclass
    {
      get { return GetValue("Metaclass"); }
    }
    protected string Profile
    {
      get { return GetValue("Profile"); }
    }
    /// <summary>
    /// The value is the token's processed ValueString, while GetText returns the raw source text
    /// with its delimiters; both give null when the terminal does not occur.
    /// </summary>
    protected string GetValue(string s)
    {
      return GetTerminal(s)?.ValueString;
    }
    protected string GetText(string s)
    {
      return GetTerminal(s)?.Text;
    }
    /// <summary>
    /// Joins the raw texts in stereotype, metaclass, profile order with single spaces and skips
    /// absent parts. A stereotype and a profile give "«A» [P]", and no parts give an empty string.
    /// </summary>
    protected string ClassifierString
    {
      get
      {
        var cs = string.Empty;
        var x = GetText("Stereotype");
        if (x != null)
          cs += x + " ";
        x = GetText("Metaclass");
        if (x != null)
          cs += x + " ";
        x = GetText("Profile");
        if (x != null)
          cs += x + " ";
        return cs.TrimEnd();
      }
    }
    /// <summary>
    /// Computed on the first read and stored in _classifierArgs; a null result is not stored, so
    /// the next read asks the server again.
    /// </summary>
    internal override FSQLClassifierArgs ClassifierOutArgs
    {
      get
      {
        if (_classifierArgs == null)
          _classifierArgs = FSQLServerData.GetClassifierArgs3(InoModel, Stereotype, Metaclass, Profile);
        return _classifierArgs;
      }
    }
  }
}
