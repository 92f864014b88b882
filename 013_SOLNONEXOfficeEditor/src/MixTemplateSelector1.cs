/*
 * Chooses the DataTemplate for a PropertyEdit cell in the first of two columns. It looks templates
 * up by key in the resources reachable from the cell's ContentPresenter. If the item is not a
 * PropertyEdit or the container is not a ContentPresenter, the method returns null. A cell missing
 * on the server side gets the shared MissingCell template, and any other cell maps its CellType to
 * a key ending in 1.
 */
using SOLNONEX.Office.Shared.Classes;
using System.Windows;
using System.Windows.Controls;

namespace SOLNONEX.Office.Editor
{
	class MixTemplateSelector1 : DataTemplateSelector

	{
		/// <summary>
		/// Seleziona il template della cella in base al tipo di cella
		/// </summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			PropertyEdit propertyEdit = item as PropertyEdit;
			ContentPresenter presenter = container as ContentPresenter;

			if(propertyEdit == null)
			{
				return null;
			}

			if (presenter == null)
			{
				return null;
			}
			
			// This is tested before CellType, so a server-side missing cell never gets an editing
			// template, whatever its type.
			if(propertyEdit.MissingCell == MissingCell.ServerSide)
				return presenter.FindResource("MissingCell") as DataTemplate;

			//Sceglie un template
			DataTemplate template = null;
			// FindResource throws if a key is not found, so null comes back only for a CellType
			// with no case here.
			switch(propertyEdit.CellType)
			{
				case SOLNONEX.Office.Shared.Enums.TYPE.INPUT:
					template = presenter.FindResource("TextBoxCell1") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.Integer:
					template = presenter.FindResource("TextBoxCell1") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.LIST:
					template = presenter.FindResource("ComboBoxCell1") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.READONLY_INPUT:
					template = presenter.FindResource("TextBoxCellRO1") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.READONLY_LIST:
					template = presenter.FindResource("ComboBoxCell1") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.READONLY_NUMBER:
					template = presenter.FindResource("TextBoxCellRO1") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.RICHTEXTINPUT:
					template = presenter.FindResource("richTextCell1") as DataTemplate;
					break;
				default:
					break;
			}

			return template;
		}
	}
}
