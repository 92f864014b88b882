/*
 * Builds tooltip content for tree grid column headers and cell values, or returns null when
 * CreateNothing is set or any step throws. A header tooltip presents the column header. A value
 * tooltip either loads the template column's cell template or evaluates the text column's binding
 * against the node, then wraps the result with the node as DataContext. For the tree column,
 * ancestor tooltips are built recursively and stacked above the node's own entry, each indented by
 * its position in the stack.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
  /// <summary>
  /// Implements default handler for column and value tooltips.
  /// </summary>
  public class TreeGridDefaultColumnTooltipHandler : ITreeGridColumnTooltipHandler
  {
    /// <summary>
    /// A throwaway element that gives a column's binding a target, so the bound value can be read
    /// back once through Value and then released.
    /// </summary>
    class BindValue : FrameworkElement
    {
      public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(object), typeof(BindValue));

      /// <summary>
      /// Gets information about the value property.
      /// </summary>
      public virtual object Value
      {
        get
        {
          return GetValue(ValueProperty);
        }
        private set
        {
          SetValue(ValueProperty, value);
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether the tooltip is hidden.
    /// </summary>
    public bool HideToolTip { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether no tooltip content is created.
    /// </summary>
    public bool CreateNothing { get; set; }

    #region column tooltips
    UIElement ITreeGridColumnTooltipHandler.CreateHeader(ITreeGridNode node, TreeGridColumn col)
    {
      if (!CreateNothing)
      {
        try
        {
          return new ContentPresenter { Content = col.Header };
        }
        catch { }
      }
      return null;
    }

    UIElement ITreeGridColumnTooltipHandler.CreateValue(ITreeGridNode node, TreeGridColumn col)
    {
      if (!CreateNothing)
      {
        try
        {
          if (col is TreeGridTemplateColumn)
          {
            var templateColumn = col as TreeGridTemplateColumn;
            if (templateColumn.CellTemplate != null)
            {
              var obj = templateColumn.CellTemplate.LoadContent();
              var uiResult = WrapContent(node, obj);
              if (templateColumn.IsTreeColumn)
              {
                if (uiResult != null)
                {
                  // parent tooltip
                  UIElement parentToolTip = null;
                  // Ancestor tooltips are built through the same interface call, so the chain runs
                  // up to the top node. When HideRoot is set, the hidden root's entry is left out.
                  if (node.Parent != null)
                  {
                    if (!node.Root.Tree.HideRoot || node.Parent != node.Root)
                    {
                      parentToolTip = ((ITreeGridColumnTooltipHandler)this).CreateValue(node.Parent, col);
                    }
                  }
                  if (parentToolTip is StackPanel)
                  {
                    // add offset and add 
                    var stack = parentToolTip as StackPanel;
                    // The new entry is indented by the number of entries already stacked: with two
                    // ancestors already shown, its left margin grows by 16.
                    AddOffset(stack.Children.Count, uiResult);
                    stack.Children.Add(uiResult);
                    return parentToolTip;
                  }
                  else
                  {
                    if (parentToolTip == null) return uiResult;
                    
                    // The parent produced a single element, so a new stack starts with it, and
                    // this entry is indented one step (8).
                    var stack = new StackPanel { Children = { parentToolTip } };
                    AddOffset(1, uiResult);
                    stack.Children.Add(uiResult);
                    return stack;
                  }
                }
              }
              else
              {
                return uiResult;
              }
            }
          }
          else
          {
            // The Binding property is read by reflection from TreeGridTextColumn. For a column of
            // any other type, this call throws, and the catch returns null.
            var binding = typeof(TreeGridTextColumn).GetProperty("Binding").GetValue(col, null) as Binding;
            if (binding != null && binding.Mode != BindingMode.OneWayToSource)
            {
              var bindValue = new BindValue();
              bindValue.DataContext = node;
              BindingOperations.SetBinding(bindValue, BindValue.ValueProperty, binding);
              try
              {
                // Value is read right after the binding is set, while the element still holds the
                // node as DataContext. The finally block clears the binding whether or not
                // wrapping succeeds.
                return WrapContent(node, bindValue.Value);
              }
              finally
              {
                BindingOperations.ClearBinding(bindValue, BindValue.ValueProperty);
              }
            }
          }
        }
        catch { }
      }
      return null;
    }

    private static void AddOffset(int off, UIElement uiResult)
    {
      if (uiResult is FrameworkElement)
      {
        var frameEl = uiResult as FrameworkElement;
        var margin = frameEl.Margin;
        margin.Left = margin.Left + off * 8;
        frameEl.Margin = margin;
      }
    }

    private static UIElement WrapContent(ITreeGridNode node, object result)
    {
      if (result == null) return null;
      // A FrameworkElement goes into a ContentControl. Any other object goes into a
      // ContentPresenter, which chooses how to display it.
      if (result is FrameworkElement)
      {
        return new ContentControl { DataContext = node, Content = result };
      }
      else
      {
        return new ContentPresenter { DataContext = node, Content = result };
      }
    }

    /// <summary>
    /// Walks a dotted path by reflection: for "A.B", it reads A on propValue and then B on that
    /// result. An empty path, or any missing property or null step, gives null.
    /// </summary>
    private static object GetValue(object propValue, string path)
    {
      if (string.IsNullOrEmpty(path)) return null;
      try
      {
        foreach (var p in path.Split('.'))
        {
          propValue = propValue.GetType().GetProperty(p).GetValue(propValue, null);
        }
        return propValue;
      }
      catch { }
      return null;
    }
    #endregion coll tooltips

    /// <summary>
    /// Resets the handler.
    /// </summary>
    public void Reset()
    {
    }
  }
}
