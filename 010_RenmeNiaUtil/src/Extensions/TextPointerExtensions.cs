/*
 * TextPointer helpers: a marker lookup for the list around a pointer, offsets read from non-public
 * TextPointer properties by reflection (with -1 for a null pointer), and a parent walk up to the
 * owning FlowDocument.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Extensions {
  public static class TextPointerExtensions {

    #region GetTextMarkerStyle

    public static TextMarkerStyle GetTextMarkerStyle(this TextPointer ptr) {
      try {
        ListItem li = ptr.Parent as ListItem;
        // The pointer may sit in the ListItem itself or in a paragraph inside it; anything else,
        // or a logged exception, gives None.
        if (li == null && ptr.Paragraph != null) {
          li = ptr.Paragraph.Parent as ListItem;
        }
        if (li != null) {
          List list = li.List;
          if (list != null) {
            return list.MarkerStyle;
          }
        }
      } catch (Exception ex) {
        Logger.ExceptionOut(ex);
      }
      return TextMarkerStyle.None;
    }

    #endregion

    #region GetCharOffset (GetSymbolOffset)

    public static int GetCharOffset(this TextPointer ptr) {
      if (ptr == null) {
        return -1;
      }
      int sum = (int)ReflectionUtil.GetNonPublicProperty(typeof(TextPointer), ptr, "CharOffset");
      return sum;
    }

    public static int GetSymbolOffset(this TextPointer ptr) {
      if (ptr == null) {
        return -1;
      }
      int sum = (int)ReflectionUtil.GetNonPublicProperty(typeof(TextPointer), ptr, "Offset");
      return sum;
    }

    #endregion

    public static FlowDocument GetDocument(this FrameworkContentElement el) {
      var doc = el.Parent as FlowDocument;
      if (doc != null) {
        return doc;
      }
      // Recurses through FrameworkContentElement parents; returns null once a parent is neither
      // that nor a FlowDocument.
      var parent = el.Parent as FrameworkContentElement;
      if (parent != null) {
        return parent.GetDocument();
      }
      return null;
    }

  }
}
