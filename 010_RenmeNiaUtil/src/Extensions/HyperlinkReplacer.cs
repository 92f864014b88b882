/*
 * Protects selected hyperlinks while a document's text is processed. The constructor maps a
 * numbered placeholder to each hyperlink of type IntElement, Image or IOSpec, and Replace puts the
 * placeholder text in place of each link's content. Restore later splits runs that contain
 * placeholders back into text and new hyperlinks. It needs the placeholder strings to survive
 * unchanged, since each match is looked up as a key.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using RenmeNia.Nls;
using RenmeNia.Util.Document;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Extensions {
  internal class HyperlinkReplacer : Dictionary<string, Hyperlink> {
    private readonly Dictionary<Run, List<Inline>> _replaceDictionary = new Dictionary<Run, List<Inline>>();
    private const string BEGINTAG = "#b#";
    private const string ENDTAG = "#e#";

    internal HyperlinkReplacer(FlowDocument flowDoc) {
      DocumentParser.ParseBlocks(flowDoc.Blocks, ExtractHyperlinksCb, 0L, false);
    }

    private void ExtractHyperlinksCb(TextElement el, object par) {
      Hyperlink hlink = el as Hyperlink;
      if (hlink == null) {
        return;
      }
      var linkType = hlink.GetLinkType();
      if (linkType != HyperlinkType.IntElement && linkType != HyperlinkType.Image && linkType != HyperlinkType.IOSpec) {
        return;
      }
      // Keys run #b#00001#e#, #b#00002#e# and so on, numbered by the current count.
      string replaceStr = $"{BEGINTAG}{Count + 1:D5}{ENDTAG}";
      Add(replaceStr, hlink);
    }

    public void Replace(FlowDocument flowDoc) {
      foreach (var item in this) {
        item.Value.Inlines.Clear();
        item.Value.Inlines.Add(new Run(" " + item.Key + " "));
      }
    }

    public void Restore(FlowDocument flowDoc) {
      DocumentParser.ParseBlocks(flowDoc.Blocks, RestoreHyperlinksCb, 0L, false);
      // Edits happen after the walk, from the collected runs, so the tree is not changed while it
      // is being traversed.
      foreach (var run in _replaceDictionary.Keys) {
        if (run.Parent is Paragraph) {
          var para = (Paragraph)run.Parent;
          foreach (var inline in _replaceDictionary[run]) {
            Run r = inline as Run;
            // Test if Inline is not an empty Run (deleted EmptySpaceLink) 
            if (r == null || !string.IsNullOrEmpty(r.Text)) {
              para.Inlines.InsertBefore(run, inline);
            }
          }
          // Pieces are inserted before the placeholder run, which is then removed. A run still
          // inside a hyperlink instead has that link's content reset to the reference text, and
          // runs under other parents are left alone.
          para.Inlines.Remove(run);
        } else if (run.Parent is Hyperlink) {
          var hyper = (Hyperlink)run.Parent;
          hyper.Inlines.Clear();
          hyper.Inlines.Add(new Run(string.Format("<<{0}>>", NlsName.ElementReference)));
        }
      }
    }

    private void RestoreHyperlinksCb(TextElement el, object par) {
      Run r = el as Run;
      if (r == null) {
        return;
      }
      List<Inline> inlines = Split(r);
      // A single piece means the begin tag appeared without a complete placeholder, so the run
      // stays as it is.
      if (inlines == null || inlines.Count == 1) {
        return;
      }
      _replaceDictionary.Add(r, inlines);
    }

    private List<Inline> Split(Run r) {
      List<Inline> inlineList = new List<Inline>();
      if (!r.Text.Contains(BEGINTAG)) {
        return null;
      }
      // Split yields one more text piece than there are matches, so the pieces alternate, starting
      // and ending with text: "a #b#00001#e# b" gives "a ", a link, then " b".
      string[] texts = Regex.Split(r.Text, BEGINTAG + "[0-9]*" + ENDTAG);
      int nextText = 0;
      MatchCollection matches = Regex.Matches(r.Text, BEGINTAG + "[0-9]*" + ENDTAG);
      // Text pieces and links alternate, starting with a text piece, which is empty when the
      // placeholder opens the run.
      bool isHyper = false;
      int nextHyper = 0;
      while ((nextText < texts.Length) || (nextHyper < matches.Count)) {
        if (isHyper) {
          Hyperlink hyper = new Hyperlink();
          hyper.NavigateUri = this[matches[nextHyper].Value].NavigateUri;
          hyper.Inlines.Add(new Run(string.Format("<<{0}>>", NlsName.ElementReference)));
          inlineList.Add(hyper);
          nextHyper++;
        } else {
          inlineList.Add(new Run(texts[nextText]));
          nextText++;
        }
        isHyper = !isHyper;
      }
      return inlineList;
    }

  }
}
