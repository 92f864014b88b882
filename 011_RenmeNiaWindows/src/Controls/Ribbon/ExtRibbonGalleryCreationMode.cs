/*
 * Names three gallery creation modes: drag-drop, point-click and repeated point-click.
 */
namespace RenmeNia.Windows.Controls.Ribbon
{
	public enum ExtRibbonGalleryCreationMode
	{
		DragDrop,
		PointClick,
		RepeatedPointClick
	}
}
