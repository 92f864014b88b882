using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
  /// <summary>
  /// Implements ITreeGridCheckHandlerData interface.
  /// </summary>
  public class TreeGridCheckHandlerData : DependencyObject, ITreeGridCheckHandlerData
  {
    private readonly ITreeGridNode _Node;

    /// <summary>
    /// This properties makes binding with check data control.
    /// </summary>
    public virtual ITreeGridNode Node
    {
      get { return _Node; }
    }

    /// <summary>
    /// This property makes binding with check data control.
    /// </summary>
    public static readonly DependencyProperty IsCheckedProperty =
        DependencyProperty.Register("IsChecked", typeof (bool?),
          typeof (TreeGridCheckHandlerData));

    /// <summary>
    /// Gets or sets the state of a check box of a tree node.
    /// </summary>
    public virtual bool? IsChecked
    {
      get { return (bool?)GetValue(IsCheckedProperty); }
      set { SetValue(IsCheckedProperty, value); }
    }

    /// <summary>
    /// Registered as bool? but read as bool; the constructor sets it to true, so the cast in the
    /// getter finds a value.
    /// </summary>
    public static readonly DependencyProperty IsEnabledProperty =
    DependencyProperty.Register("IsEnabled", typeof(bool?), typeof(TreeGridCheckHandlerData));

    /// <summary>
    /// A constructor.
    /// </summary>
    /// <param name="node"></param>
    public TreeGridCheckHandlerData(ITreeGridNode node)
    {
      // Set before _Node, so OnPropertyChanged sees a null Node and does not call the check
      // handler during construction.
      IsChecked = false;
      IsEnabled = true;
      _Node = node;
    }

    /// <summary>
    /// Gets or sets the setting that specifies checkbox enabled for node.
    /// </summary>
    public bool IsEnabled
    {
      get { return (bool)GetValue(IsEnabledProperty); }
      set { SetValue(IsEnabledProperty, value); }
    }

    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);

      // Every IsChecked change, whether from a binding, a click or code, goes to the tree's check
      // handler.
      if (e.Property == IsCheckedProperty && Node != null)
      {
        Node.Root.Tree.CheckHandler.HandleIsCheckedChanged(Node, (bool?)e.OldValue);
      }
    }
  }
}
