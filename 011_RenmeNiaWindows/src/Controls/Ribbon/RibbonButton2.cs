/*
 * Ribbon button that passes its command a flag telling whether this click came within the system
 * double-click time of the previous click.
 */
using RenmeNia.Util.Public;
using System;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class RibbonButton2 : RibbonButton
  {
    public RibbonButton2() { }
    public RibbonButton2(ExtCommand cmd) : base(cmd) { }

    #region Methods

    protected override void OnClick(ActiproSoftware.Windows.Controls.Ribbon.Controls.ExecuteRoutedEventArgs e)
    {
      var timespan = DateTime.Now - LastClickTime;
      LastClickTime = DateTime.Now;
      Command.Execute(timespan <= DoubleClickTime);
    }

    #endregion

    #region Declarations

    /// <summary>
    /// Zero ticks makes the first click's gap huge, so it never counts as a double-click.
    /// </summary>
    private DateTime LastClickTime = new DateTime(0);
    private static readonly TimeSpan DoubleClickTime = new TimeSpan(0, 0, 0, 0, System.Windows.Forms.SystemInformation.DoubleClickTime);

    #endregion
  }
}
