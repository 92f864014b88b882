/*
 * Mirrors MixTemplateSelector1 for the second column: the same null checks on item and container,
 * and the same CellType mapping but with keys ending in 2. The only other difference is the
 * missing-cell test. Here a cell missing on the document side gets the MissingCell template, so
 * the two selectors mask opposite sides.
 */
using SOLNONEX.Office.Shared.Classes;
using System.Windows;
using System.Windows.Controls;

namespace SOLNONEX.Office.Editor
{
	class MixTemplateSelector2 : DataTemplateSelector
	{
		/// <summary>
		/// Seleziona il template della cella in base al tipo di cella
		/// </summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			PropertyEdit propertyEdit = item as PropertyEdit;
			ContentPresenter presenter = container as ContentPresenter;

			if (propertyEdit == null)
			{
				return null;
			}

			if (presenter == null)
			{
				return null;
			}
			
			//usa il template della cella mancante se la cella è missing 
			if(propertyEdit.MissingCell == MissingCell.DocumentSide)		
				return presenter.FindResource("MissingCell") as DataTemplate;
			
			//Sceglie un template
			DataTemplate template = null;
			// READONLY_LIST reuses the editable ComboBoxCell2 key, while READONLY_INPUT and
			// READONLY_NUMBER share TextBoxCellRO2. Unmatched types fall to default and return
			// null.
			switch (propertyEdit.CellType)
			{
				case SOLNONEX.Office.Shared.Enums.TYPE.INPUT:
					template = presenter.FindResource("TextBoxCell2") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.Integer:
					template = presenter.FindResource("TextBoxCell2") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.LIST:
					template = presenter.FindResource("ComboBoxCell2") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.READONLY_INPUT:
					template = presenter.FindResource("TextBoxCellRO2") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.READONLY_LIST:
					template = presenter.FindResource("ComboBoxCell2") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.READONLY_NUMBER:
					template = presenter.FindResource("TextBoxCellRO2") as DataTemplate;
					break;
				case SOLNONEX.Office.Shared.Enums.TYPE.RICHTEXTINPUT:
					template = presenter.FindResource("richTextCell2") as DataTemplate;
					break;
					
				default:
					break;
			}

			return template;
		}
	}
}
