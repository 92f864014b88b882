using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SOLNONEX.Office.Editor
{
	/// <summary>
	/// Classe statica estensione di DependencyObject
	/// </summary>
	public static class DependencyObjectExtender
	{
		/// <summary>
		/// Trova la prima istanza del padre del tipo T a cui appartiene l'oggetto dependency
		/// </summary>
		/// <typeparam name="T">tipo del padre</typeparam>
		/// <param name="child">dependencyobject sorgente</param>
		/// <returns>oggetto trovato, altrimenti null</returns>
		public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
		{
			DependencyObject parentObject = GetParentObject(child);

			if(parentObject == null)
			{
				return null;
			}

			T parent = parentObject as T;
			if(parent != null)
			{
				return parent;
			}
			else
			{
				// Climbs one level per call until a T is found; a missing parent ends with null,
				// and a null child also yields null.
				return parentObject.TryFindParent<T>();
			}
		}

		/// <summary>
		/// Ritorna il padre dell'oggetto dependency per gli oggetti di framework, VisualTree e ContentElement
		/// </summary>
		/// <param name="child">oggetto dependency sorgente</param>
		/// <returns>padre dell'oggetto, null se non trovato</returns>
		public static DependencyObject GetParentObject(DependencyObject child)
		{
			if(child == null)
			{
				return null;
			}

			ContentElement contentElement = child as ContentElement;

			if(contentElement != null)
			{
				// VisualTreeHelper.GetParent does not accept a ContentElement, so this branch
				// always returns before it, trying the content parent and then the logical parent.
				DependencyObject parent = ContentOperations.GetParent(contentElement);
				if(parent != null)
				{
					return parent;
				}

				FrameworkContentElement fce = contentElement as FrameworkContentElement;
				return fce != null ? fce.Parent : null;
			}

			FrameworkElement frameworkElement = child as FrameworkElement;
			if(frameworkElement != null)
			{
				DependencyObject parent = frameworkElement.Parent;
				if(parent != null)
				{
					return parent;
				}
			}

			// Reached by framework elements without a logical parent and by any other visual.
			return VisualTreeHelper.GetParent(child);
		}

		/// <summary>
		/// Trova tutta la lista dei figli del tipo T dell'oggetto parent
		/// </summary>
		/// <typeparam name="T">tipo del figlio</typeparam>
		/// <param name="parent">oggetto padre</param>
		/// <returns>lista dei figli trovati, vuota se nessuno trovato</returns>
		public static List<T> GetChilds<T>(this DependencyObject parent) where T : DependencyObject
		{
			List<T> childsList = new List<T>();

			for(Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				DependencyObject childVisual = VisualTreeHelper.GetChild(parent, i);

				if(childVisual is T)
				{
					childsList.Add(childVisual as T);
				}
				// Depth-first: each match is added before its descendants, and the walk continues
				// below a match, so nested T elements are returned too.
				childsList.AddRange(GetChilds<T>(childVisual));
			}

			return childsList;
		}          
	}
}
