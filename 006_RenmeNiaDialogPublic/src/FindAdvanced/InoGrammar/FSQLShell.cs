/*
 * Runs a complete advanced-find query. The constructor splits the text into top-level tokens with
 * FSQLPreparser, and those tokens then drive error reporting, editor coloring, placeholder
 * collection and the search itself. GetSearchResult maps the requested scope to a starting element
 * list. It then executes the executable tokens in order, adding their hits to one result set, or
 * removing them after an EXCEPT token. PlaceHolders collects placeholders from WHERE tokens on
 * first access and asks the user for their values in a dialog. GetArg turns a query made of a
 * single advanced-search token into one find term.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using RenmeNia.API.icw2elem;
	using RenmeNia.API.icw2meta;
	using RenmeNia.API.srv;
	using RenmeNia.ApplicationFramework.Find;
	using static RenmeNia.ApplicationFramework.Find.Finder;
	using RenmeNia.ApplicationFramework.Public;
	using RenmeNia.Dialog.Public.FindAdvanced.Util;
	using RenmeNia.Dialog.Public.Find;
	using RenmeNia.Nls;
	using RenmeNia.Util;
	using RenmeNia.Util.Extensions;
	using RenmeNia.Util.Public;
	using RenmeNia.Windows.Controls;

	class FSQLShell
	{
		private readonly string _queryName;
		private FSQLPlaceHolders _placeHolders;
		/// <summary>
		/// Static, so all shells share one window configuration for the placeholder dialog. It is
		/// passed by reference so each ShowDialog call can update it.
		/// </summary>
		private static WindowConfig _dlgConfig;

		internal Model RefModel { get; }
        internal PreparserToplevelTokenList TopLevelTokens { get; }

        internal FSQLShell(Model mdl, string queryName, string text, Dictionary<string, string> placeholders = null)
        {
            this.RefModel = mdl;
            _queryName = queryName;

            if (placeholders != null)
            {
                _placeHolders = new FSQLPlaceHolders(placeholders);
            }

            TopLevelTokens = FSQLPreparser.GetTokens(RefModel, text);
        }

        /// <summary>
        /// Null when the text produced no tokens; otherwise the final token, cast to
        /// PreparserToplevelToken.
        /// </summary>
        internal PreparserToplevelToken LastToplevelToken
        {
            get
            {
                if (!(TopLevelTokens.Count > 0))
                {
                    return null;
                }

                return (PreparserToplevelToken)TopLevelTokens[TopLevelTokens.Count - 1];
            }
        }

        /// <summary>
        /// Returns the preparser's error text and its position. When no error was recorded,
        /// errorPos is -1 and the result is null.
        /// </summary>
        internal string Parse(out int errorPos)
        {
            errorPos = TopLevelTokens.ErrorPos;
            if (errorPos == -1)
            {
                return null;
            }

            return TopLevelTokens.ErrorText;
        }

        /// <summary>
        /// Resets the whole document to black, then lets each token paint its own range.
        /// BeginChange and EndChange group this into one change, and because an exception is logged
        /// instead of rethrown, EndChange is still reached.
        /// </summary>
        internal void Colorize(System.Windows.Controls.RichTextBox edit)
        {
            if (TopLevelTokens == null)
            {
				return;
            }

            var doc = edit.Document;
			edit.BeginChange();

		    try
		    {
                new TextRange(doc.ContentStart, doc.ContentEnd).SetForeground(System.Windows.Media.Brushes.Black);

		        foreach (PreparserToken ptoken in TopLevelTokens)
		        {
                    ptoken.Colorize(doc);
		        }
		    }
		    catch (Exception x)
		    {
			    Logger.ExceptionOut(x);
		    }

            edit.EndChange();
        }

		/// <summary>
		/// Placeholders given to the constructor are used as they are. Otherwise they are collected
		/// on first access from WHERE tokens that have a parsing result. If any exist, the user
		/// fills them in. Cancelling resets the field to null, so the next access asks again, and
		/// returns null.
		/// </summary>
		internal FSQLPlaceHolders PlaceHolders
		{
			get
			{
				if (_placeHolders == null)
				{
					_placeHolders = new FSQLPlaceHolders();
					var tokenList = this.TopLevelTokens.GetSearchExprTokenList();

					foreach (PreparserSearchExprToken token in tokenList)
					{
						if (token.TType == PreparserToken.TokenType.Where && token.ParsingResult != null)
						{
							_placeHolders.Add(token.ParsingResult.Tokens);
						}
					}

					if (_placeHolders.Count > 0)
					{
						var dialog = new FindPlaceHolderReplaceDialog(_placeHolders);

						if (_queryName != null)
						{
							dialog.Title = string.Format(NlsDlg.FindDialogTitle, _queryName);
						}

						// GetValueOrDefault turns a null dialog result into false, which is
						// handled as a cancel.
						if (!dialog.ShowDialog(ref _dlgConfig, true).GetValueOrDefault())
						{
							_placeHolders = null;
							return null;
						}
					}
				}

				return _placeHolders;
			}

			set
			{
				_placeHolders = value;
			}
		}

		internal List<ADClientAble> GetSearchResult(Dictionary<string, string> placeHolders, out bool canceled)
		{
			return this.GetSearchResult(SearchScope.Model, null, false, new FSQLPlaceHolders(placeHolders), out canceled);
		}

		internal List<ADClientAble> GetSearchResult(List<ELElement> elements, bool recursive, Dictionary<string, string> placeHolders, out bool canceled)
		{
			return this.GetSearchResult(SearchScope.ElementList, elements, recursive, new FSQLPlaceHolders(placeHolders), out canceled);
		}

		/// <summary>
		/// Each non-executable token sets negate, which applies to every executable token after it
		/// until the next non-executable token. Example: A EXCEPT B returns A's hits minus those of
		/// B. If any token reports cancellation, the method returns an empty list with canceled set
		/// to true.
		/// </summary>
		internal List<ADClientAble> GetSearchResult(SearchScope scope, List<ELElement> elements, bool recursive, FSQLPlaceHolders placeHolders, out bool canceled, IFindOptions searchOptions = null)
		{
            canceled = false;

            object objScriptSearchOptions = null;
            if (searchOptions != null)
            {
                searchOptions.Options.TryGetValue(ScriptSearchOptions.OptionKey, out objScriptSearchOptions);
            }

            // The scope replaces the caller's elements only when RefModel equals Ino.Model,
            // Ino.Site is set and the options do not hold ScriptSearchOptionsOnlyPlaceholders.
            // Otherwise the given elements and recursive flag are kept as they are.
            if (this.RefModel.Equals(Ino.Model) && Ino.Site != null && !(objScriptSearchOptions is ScriptSearchOptionsOnlyPlaceholders))
		    {
				switch(scope)
				{
					// ElementList keeps the caller's list and Model passes no elements.
					// ResultRegion takes the elements of the element table window. Selection and
					// SelectedArea both take the site selection, and only SelectedArea searches it
					// recursively.
					case SearchScope.ElementList:
						break;
					case SearchScope.Model:
						elements = null;
						recursive = false;
						break;
					case SearchScope.ResultRegion:
						elements = new List<ELElement>(WorkArea.SendRequestElementsWindowMessage(
                            Ino.Site.GetToolWorkArea("InoElementTableWindow")));
						recursive = false;
					break;
                    case SearchScope.Selection:
						elements = Ino.Site.Selection.ToList();
					    recursive = false;
					    break;
                    case SearchScope.SelectedArea:
                        elements = Ino.Site.Selection.ToList();
                        recursive = true;
                        break;
                }
			}

            var resList = new ElementSet();

            if (TopLevelTokens.Count == 0)
            {
                return new List<ADClientAble>();
            }

            // The connection cache is cleared once per search, before any token runs.
            this.RefModel.Server.Connection.CacheClear();
            var negate = false;

            foreach (PreparserToken token in TopLevelTokens)
            {
                var xtoken = token as IExecutableToken;
                if (xtoken != null)
                {
                    var subRes = xtoken.ExecuteSearch(placeHolders, elements, recursive, out canceled, searchOptions);
                    if (canceled)
                    {
                        return new List<ADClientAble>();
                    }

                    // Empty sub-results are skipped. Under negate, each hit is removed from what
                    // earlier tokens added, so EXCEPT only subtracts and never adds.
                    if (subRes.Count > 0)
                    {
                        if (negate)
                        {
                            // EXCEPT
                            foreach (ADClientAble adc in subRes)
                            {
                                resList.Remove(adc);
                            }
                        }
                        else
                        {
                            resList.AddRange(subRes);
                        }
                    }
                }
                else
                {
                    negate = token.TType == PreparserToken.TokenType.Except;
                }
            }

            return resList.ToList<ADClientAble>();
        }

		/// <summary>
		/// Only a query of exactly one PreparserAdvSearchToken yields a term. Empty or combined
		/// queries return null.
		/// </summary>
		public ARG_XFindTerm GetArg()
		{
			if (TopLevelTokens.Count == 1)
			{
				var token = TopLevelTokens[0] as PreparserAdvSearchToken;

				if (token != null)
				{
					return token.GetArg(null);
				}
			}

			return null;
		}
	}
}
