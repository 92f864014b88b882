using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.StatusBar
{
  /// <summary>Represents a statusbar work area item collection.</summary>
  public class StatusBarWorkAreaItems
  {
    private readonly List<StatusBarItemBase> items = new List<StatusBarItemBase>();

    /// <summary>Gets the collection of status bar item definitions to display on the right side of the statusbar.</summary>
    public virtual List<StatusBarItemBase> Items
    {
      get
      {
        return getItems();
      }
    }

    /// <summary>Adds a <see cref="StatusBarItemBase"/> object to this statusbar workarea.</summary>
    /// <param name="item">The item to add.</param>
    public virtual void Add(StatusBarItemBase item)
    {
      oAdd(item);
    }

    /// <summary>Removes all items from this statusbar workarea collection.</summary>
    public virtual void Clear()
    {
      oClear();
    }

    internal ExtStatusBar StatusBar { get; set; }

    private List<StatusBarItemBase> getItems()
    {
      // Returns a copy, so changes to the returned list never reach the status bar; use Add and
      // Clear instead.
      return new List<StatusBarItemBase>(this.items);
    }

    private void oAdd(StatusBarItemBase item)
    {
      // Null items are ignored without error.
      if (item != null)
      {
        this.items.Add(item);
        // StatusBar must be set before Add or Clear is called.
        this.StatusBar.AddItem(item);
      }
    }

    private void oClear()
    {
      this.items.Clear();
      this.StatusBar.ClearWorkAreaItems();
    }
  }
}
