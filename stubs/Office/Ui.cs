// Stand-in for Office (Microsoft.Office.Core): the ribbon, task pane and command bar types the add-ins name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
	public enum RibbonControlSize
	{
		RibbonControlSizeRegular = 0,
		RibbonControlSizeLarge = 1
	}

	public enum MsoCTPDockPositionRestrict
	{
		msoCTPDockPositionRestrictNone = 0,
		msoCTPDockPositionRestrictNoChange = 1,
		msoCTPDockPositionRestrictNoHorizontal = 2,
		msoCTPDockPositionRestrictNoVertical = 3
	}

	/// <summary>The host's handle on a loaded ribbon.</summary>
	public interface IRibbonUI
	{
	}

	public class CommandBarControl
	{
		public int Id { get; set; }
		public string Tag { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
	}

	public class CommandBar
	{
		public CommandBar(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public List<CommandBarControl> Controls { get; } = new List<CommandBarControl>();

		/// <summary>Finds a control of this bar by id and/or tag; null when there is none.</summary>
		public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null)
		{
			return Controls.FirstOrDefault(c =>
				(Id == null || Id is System.Reflection.Missing || Convert.ToInt32(Id) == c.Id) &&
				(!(Tag is string tag) || tag == c.Tag) &&
				(!(Visible is bool visible) || !visible || c.Visible));
		}
	}

	public class CommandBars : IEnumerable
	{
		private readonly List<CommandBar> _bars = new List<CommandBar>();

		/// <summary>A bar by name; the host creates it on first use.</summary>
		public CommandBar this[object Index]
		{
			get
			{
				if (Index is string name)
				{
					var bar = _bars.FirstOrDefault(b => b.Name == name);
					if (bar == null) _bars.Add(bar = new CommandBar(name));
					return bar;
				}
				return _bars[Convert.ToInt32(Index) - 1];
			}
		}

		public IEnumerator GetEnumerator() => _bars.GetEnumerator();
	}
}
