/*
 * Holds autocomplete entries. xIntellisenseEntry is a plain text, link and bitmap record, and
 * IntellisenseList collects IntellisenseItem objects, dropping duplicates on add and reordering
 * them for display. SortEntries either groups items by the SortingGroups type their OH object
 * conforms to, or, with no groups, keeps items without a Url first in their order and puts the
 * sorted link items after them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Util;
using RenmeNia.Util.Server;
using RenmeNia.API.icw2elem;
using RenmeNia.Windows.Controls.Intellisense;

namespace RenmeNia.Windows.Controls.RichText
{
	/// <summary>
	/// Container class for elements in Intellisense popup list.
	/// </summary>
	public class xIntellisenseEntry
	{
		public string Text { get; private set; }
		public string Hyperlink { get; private set; }
		public string BitmapName { get; private set; }

		public xIntellisenseEntry(string text, string hyperlink, string bmpName)
		{
			Text = text;
			Hyperlink = hyperlink;
			BitmapName = bmpName;
		}

	}

	/// <summary>
	/// List class with useful operations for Intellisense elements derived from <b>List</b>
	/// </summary>
	public class IntellisenseList : List<IntellisenseItem>
	{

		/// <summary>
		/// List of types for sorting of entries
		/// </summary>
		public List<Type> SortingGroups { get; set; }

		public void AddList(List<string> l, string sep = "")
		{
			foreach (var s in l)
			{
				AddEntry(s + sep);
			}
		}

		/// <summary>
		/// The AddEntry2 overloads append a space, so accepting an entry also types a trailing
		/// space.
		/// </summary>
		public void AddEntry2(string s)
		{
			AddEntry(s + " ");
			
		}

		public void AddEntry2(string s, string hyperlink, string bmpName = null)
		{
			AddEntry(s + " ", hyperlink, bmpName);
		}

		public void AddEntry(string s, string hyperlink = null, string bmpName = null, ELElement oh = null)
		{
			var item = new IntellisenseItem(s, hyperlink, bmpName, oh);

			// Duplicates are judged by IntellisenseItem equality; a repeat is dropped silently.
			if (!Contains(item))
			{
				Add(item);
			}
		}

		/// <summary>
		/// Puts the entry at the front, also with a trailing space.
		/// </summary>
		public void InsertEntry(string s, string bmpName = null)
		{
			var item = new IntellisenseItem(s + " ", null, bmpName,null);

			if (!Contains(item))
			{
				Insert(0, item);
			}
		}


		/// <summary>
		/// Sorts elements.
		/// </summary>
		/// <returns> </returns>
		public IntellisenseList SortEntries()
		{
			// Each item goes into the group GetInterface picks for its OH type; each group is
			// sorted with the default comparer, and the groups are concatenated in dictionary key
			// order.
			var result = new IntellisenseList();
			if (SortingGroups != null && SortingGroups.Count > 0)
			{
				var sortingGroupLists = new Dictionary<Type, List<IntellisenseItem>>();
				foreach (var groupType in SortingGroups)
				{
					var sortingGroupEntry = new List<IntellisenseItem>();
					sortingGroupLists.Add(groupType, sortingGroupEntry);
					foreach (var item in this)
					{
						var objType = item.OH.GetType();
						var itemType = GetInterface(objType);
						if (itemType == groupType)
							sortingGroupEntry.Add(item);
					}
				}

				foreach(var key in sortingGroupLists.Keys)
					sortingGroupLists[key].Sort();

				foreach (var key in sortingGroupLists.Keys)
				{
					foreach (var item in sortingGroupLists[key])
					{
						result.Add(item);
					}
				}

				// If some items matched no group, the counts differ and the list itself is
				// returned unsorted.
				return Count == result.Count ? result : this;
			}
			else
			{
				// move the links to bottom and sort them
				var normals = new List<IntellisenseItem>();
				var links = new List<IntellisenseItem>();
				foreach(var i in this)
				{
					if (i.Url == null)
					{
						normals.Add(i);
					}
					else
					{
						links.Add(i);
					}
				}

				links.Sort();
				result.AddRange(normals);
				result.AddRange(links);
				return result;
			}
		}

		/// <summary>
		/// Returns the last type in SortingGroups that objType conforms to, or null when none does.
		/// </summary>
		private Type GetInterface(Type objType)
		{
			Type result = null;
			foreach (var groupType in SortingGroups)
			{
				if (VOclService.IsConform(objType, new Type[] { groupType } ))
					result = groupType;
			}

			return result;
		}

	}
}
