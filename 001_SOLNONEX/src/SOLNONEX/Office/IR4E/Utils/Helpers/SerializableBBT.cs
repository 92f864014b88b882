/*
 * A serializable table template holding cells, merged ranges and a map from cell identifiers
 * (keys) to UUIDs (values). Lookups match a string against either side of the map and fall back to
 * the input when no pair matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
	[Serializable]
	public class SerializableBBT
	{
		public string Name { get; set; }
		public bool IsTableTemplate { get; set; }
		public DateTime DateCreated { get; set; }
		public string StereotypeName { get; set; }
		public string StereotypeUuid { get; set; }
		public Dictionary<string, string> TemplateMappings { get; set; }
		public List<SerializableCell> Cells = new List<SerializableCell>();
		public List<MergeRange> MergedRanges = new List<MergeRange>();

		public int Rows
		{
			get
			{
				// Takes the largest end row, so cells ending at rows 2 and 5 give 5; an empty list
				// returns 0 because Max would throw.
				return Cells.Count == 0 ? 0 : Cells.Max(o => o.RelativeEnd.Row);
			}
		}

		public int Columns
		{
			get
			{
				return Cells.Count == 0 ? 0 : Cells.Max(o => o.RelativeEnd.Column);
			}
		}

		public SerializableCell GetTemplateCell(string identifier)
		{
			// With no match, FirstOrDefault yields a pair whose Key and Value are null, which the
			// checks below test for; TemplateMappings must not be null.
			KeyValuePair<string, string> associatedMapping = TemplateMappings.FirstOrDefault(p => p.Key == identifier || p.Value == identifier);

			return associatedMapping.Value != null
				? Cells.FirstOrDefault(p => p.Identifier == associatedMapping.Key || p.Identifier == associatedMapping.Value)
				: Cells.FirstOrDefault(p => p.Identifier == identifier);
		}

		public string GetCellUuid(string identifier)
		{
			var associatedMapping = TemplateMappings.FirstOrDefault(p => p.Key == identifier || p.Value == identifier);
			return string.IsNullOrEmpty(associatedMapping.Key) ? identifier : associatedMapping.Value;
		}
		
		public string GetCellIdentifier(string uuid)
		{
			var associatedMapping = TemplateMappings.FirstOrDefault(p => p.Key == uuid || p.Value == uuid);
			return string.IsNullOrEmpty(associatedMapping.Key) ? uuid : associatedMapping.Key;
		}
	}
}
