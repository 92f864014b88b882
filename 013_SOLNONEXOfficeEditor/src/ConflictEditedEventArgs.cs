using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Interfaces;
using System;
using System.Collections.Generic;

namespace SOLNONEX.Office.Editor
{
	/// <summary>
	/// Delegato che gestisce la risoluzione del conflitto
	/// </summary>
	/// <param name="sender">mittente del messaggio</param>
	/// <param name="e">parametri per risoluzione del conflitto</param>
	public delegate void ConflictEditedHandler(Object sender, ConflictEditedEventArgs e);
	/// <summary>
	/// Dizionario di parametri di modifica per la risoluzione del conflitto
	/// </summary>
	public class ConflictEditedEventArgs : EventArgs
	{
		public Dictionary<string, string> Properties { get; private set; }
		public ITableElement originalLocalVersion { get; private set; }
		public ITableElement originalRepositoryVersion { get; private set; }

		/// <summary>
		/// Only Properties is set, and left empty; both original versions stay null.
		/// </summary>
		public ConflictEditedEventArgs()
		{
			Properties = new Dictionary<string, string>();
		}

		public ConflictEditedEventArgs(List<PropertyEdit> props,ITableElement local, ITableElement repository)
		{
			Properties = new Dictionary<string, string>();
			originalLocalVersion = local;
			originalRepositoryVersion = repository;

			foreach (PropertyEdit pe in props)
			{
				// Dictionary.Add throws on a repeated Identifier, so each property must appear
				// once in props. Any Selected other than First takes Value2.
				Properties.Add(pe.Identifier, pe.Selected == SelectedValueColumn.First ? pe.Value1 : pe.Value2);
			}
		}
	}
}
