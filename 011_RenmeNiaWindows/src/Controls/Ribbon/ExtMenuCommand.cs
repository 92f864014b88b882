
/*
 * Ribbon button subclass that adds nothing to the base RibbonButton.
 */
namespace RenmeNia.Windows.Controls.Ribbon
{
  public class ExtMenuCommand : RibbonButton
  {
    #region Constructors

    public ExtMenuCommand() { }

    #endregion Constructors
  }
}
