namespace RenmeNia.Windows.Controls.XceedTable
{
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Diagnostics;
	using Xceed.Wpf.DataGrid.Settings;

	public class XTableColumnBlackList
	{
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual bool Add(string objectType, string tableType, string columnId)
		{
			return oAdd(objectType, tableType, columnId);
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual bool Remove(string objectType, string tableType, string columnId)
		{
			return oRemove(objectType, tableType, columnId);
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual bool Contains(string objectType)
		{
			return oContains(objectType);
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual bool Contains(string objectType, string tableType)
		{
			return oContains(objectType, tableType);
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual bool Contains(string objectType, string tableType, string columnId)
		{
			return oContains(objectType, tableType, columnId);
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual System.Collections.Generic.List<string> GetObjectTypes()
		{
			return oGetObjectTypes();
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual System.Collections.Generic.List<string> GetTables(string objectType)
		{
			return oGetTables(objectType);
		}
		
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		public virtual System.Collections.Generic.List<string> GetColumns(string objectType, string tableType)
		{
			return oGetColumns(objectType, tableType);
		}
		
		Dictionary<string, Dictionary<string, HashSet<string>>> blacklist = new Dictionary<string, Dictionary<string, HashSet<string>>>();

		public XTableColumnBlackList()
		{
			blacklist = new Dictionary<string, Dictionary<string, HashSet<string>>>();
		}
		
		public Dictionary<string, HashSet<string>> Get(string objectType)
		{
			if (blacklist.ContainsKey(objectType))
			{
				return blacklist[objectType];
			}

			var hashsets = new Dictionary<string, HashSet<string>>();
			blacklist.Add(objectType, hashsets);
			return hashsets;
		}

		private bool oAdd(string objectType, string tableType, string columnId)
		{
			var rtn = false;
			if (blacklist.ContainsKey(objectType))
			{
				var hashsets = blacklist[objectType];
				if (hashsets.ContainsKey(tableType))
				{
					rtn = hashsets[tableType].Add(columnId);
				}
				else
				{
					var hashset = new HashSet<string>();
					hashset.Add(columnId);
					hashsets.Add(tableType, hashset);
					rtn = true;
				}
			}
			else
			{
				var hashset = new HashSet<string>();
				hashset.Add(columnId);
				var hashsets = new Dictionary<string, HashSet<string>>();
				hashsets.Add(tableType, hashset);
				blacklist.Add(objectType, hashsets);
				rtn = true;
			}

			return rtn;
		}
		
		private bool oRemove(string objectType, string tableType, string columnId)
		{
			if (blacklist.ContainsKey(objectType))
			{
				var hashsets = blacklist[objectType];
				if (hashsets.ContainsKey(tableType))
				{
					var hashset = hashsets[tableType];
					hashset.Remove(columnId);
					if (hashset.Count == 0)
					{
						hashsets.Remove(tableType);
						if (hashsets.Count == 0)
						{
							blacklist.Remove(objectType);
						}
					}
				}
			}
			return false;
		}

		public bool oContains(string objectType)
		{
			return blacklist.ContainsKey(objectType);
		}

		public bool oContains(string objectType, string tableType)
		{
			return Contains(objectType)
				? blacklist[objectType].ContainsKey(tableType)
				: false;
		}

		public bool oContains(string objectType, string tableType, string columnId)
		{
			return oContains(objectType, tableType)
				? blacklist[objectType][tableType].Contains(columnId)
				: false;
		}

		private List<string> oGetObjectTypes()
		{
			var rtn = new List<string>();
			foreach (string key in blacklist.Keys)
			{
				rtn.Add(key);
			}
			return rtn;
		}
		
		private List<string> oGetTables(string objectType)
		{
			var rtn = new List<string>();
            if (blacklist.TryGetValue(objectType, out Dictionary<string, HashSet<string>> value))
            {
                foreach (string key in value.Keys)
				{
					rtn.Add(key);
				}
			}
			return rtn;
		}
		
		private List<string> oGetColumns(string objectType, string tableType)
		{
			var rtn = new List<string>();
			if (blacklist.ContainsKey(objectType))
            {
                if (blacklist[objectType].TryGetValue(tableType, out HashSet<string> value))
                {
                    foreach (string columnId in value)
					{
						rtn.Add(columnId);
					}
				}
			}
			return rtn;
		}
	}
}
