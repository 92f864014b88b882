/*
 * RibbonButton subclass whose initialization override only calls the base, so it adds no behavior.
 */
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using System;
using System.Windows;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class RibbonToggleButton : RibbonButton
  {
    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
    }
  }
}
