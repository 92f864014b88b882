using System;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using SOLNONEX.Office.IR4E;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// Does Excel's part for the add-in: opens Excel with a workbook, loads the add-in (factory,
    /// add-in, ribbons, startup, ribbon load) and clicks the ribbon controls named on the command
    /// line, e.g. "ExcelHost.exe buttonRibbonLogin buttonRibbonEinstellungen", as far as a user can
    /// reach them.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var excel = new Excel.Application();
            excel.Workbooks.Add();

            var addIn = new ThisAddIn(new Microsoft.Office.Tools.Excel.ApplicationFactory(), excel);
            var ribbons = addIn.CreateRibbonObjects().OfType<RibbonBase>().ToList();
            addIn.OnStartup();
            foreach (var ribbon in ribbons)
                ribbon.PerformLoad();
            foreach (var tab in ribbons.SelectMany(r => r.Tabs))
                Console.WriteLine("Ribbon tab " + tab.Label + ": " + string.Join(", ", tab.Groups.Select(g => g.Label)));

            int result = 0;
            foreach (var name in args)
            {
                var place = ribbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups.SelectMany(g => g.Items
                    .Select(c => new { Tab = t, Group = g, Button = c as RibbonButton }))).FirstOrDefault(p => p.Button?.Name == name);
                if (place == null)
                {
                    Console.Error.WriteLine(name + ": no such ribbon button");
                    result = 1;
                    continue;
                }
                var button = place.Button;
                // A user reaches only a visible, enabled control in a visible group and tab.
                if (!place.Tab.Visible || !place.Group.Visible || !button.Visible)
                {
                    Console.WriteLine(name + ": not visible, not clicked");
                    continue;
                }
                if (!button.Enabled)
                {
                    Console.WriteLine(name + ": disabled, not clicked");
                    continue;
                }
                try
                {
                    button.PerformClick();
                    Console.WriteLine(name + ": clicked; task panes: " + addIn.CustomTaskPanes.Count);
                }
                catch (Exception ex)
                {
                    // Under Mono the add-in's WPF screens and what holds them do not load.
                    Console.Error.WriteLine(name + ": " + ex.GetType().Name + ": " + ex.Message);
                    result = 2;
                }
            }

            addIn.OnShutdown();
            foreach (var ribbon in ribbons)
                ribbon.Dispose();
            return result;
        }
    }
}
