using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using SOLNONEX.Office.IR4W;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    /// <summary>
    /// Does the host's part for the Word add-in and no more: makes the Word stand-in with one
    /// document, loads the add-in as the VSTO runtime does (factory, add-in, ribbons, Startup,
    /// ribbon Load) and clicks the ribbon controls named on the command line, in that order
    /// (their Name, e.g. buttonRibbonLogin). A combo box is given as name=text. Only what a user
    /// can reach is clicked: an enabled, visible control in a visible group on a visible tab;
    /// for any other it says why it is not clicked.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var application = new Word.Application();
            var document = application.Documents.Add();
            document.Content.Text = "Requirements\r";

            var addIn = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), application);
            var ribbons = addIn.CreateRibbonObjects();
            addIn.OnStartup();
            Console.WriteLine("Add-in started in Word with document " + document.Name + ".");
            foreach (RibbonBase ribbon in ribbons)
            {
                try
                {
                    ribbon.PerformLoad();
                    Console.WriteLine("Ribbon " + ribbon.Name + " loaded.");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ribbon " + ribbon.Name + " Load: " + ex.GetType().Name + ": " + ex.Message);
                }
            }

            var controls = ribbons.OfType<RibbonBase>().SelectMany(r => r.Tabs).SelectMany(t => t.Groups)
                .SelectMany(g => g.Items).ToDictionary(c => c.Name, c => c);
            int result = 0;
            foreach (var arg in args)
            {
                var name = arg.Split('=')[0];
                RibbonControl control;
                if (!controls.TryGetValue(name, out control))
                {
                    Console.WriteLine(name + ": no such control. Controls: " + string.Join(", ", controls.Keys));
                    result = 1;
                    continue;
                }
                var unreachable = Unreachable(control);
                if (unreachable != null)
                {
                    Console.WriteLine(name + ": not clicked, " + unreachable + ".");
                    continue;
                }
                try
                {
                    if (control is RibbonComboBox combo)
                        combo.PerformTextChanged(arg.Contains("=") ? arg.Substring(arg.IndexOf('=') + 1) : combo.Text);
                    else if (control is RibbonButton button)
                        button.PerformClick();
                    else if (control is RibbonGallery gallery)
                        gallery.PerformClick(gallery.Items.FirstOrDefault());
                    Console.WriteLine(name + ": clicked.");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(name + ": " + ex.GetType().Name + ": " + ex.Message);
                    result = 1;
                }
            }
            Console.WriteLine("Document text: " + document.Content.Text.Replace("\r", " | "));
            Console.WriteLine("Content controls: " + document.ContentControls.Count);
            addIn.OnShutdown();
            return result;
        }

        /// <summary>
        /// Why a user can't reach the control (a hidden tab, group or control, or a disabled
        /// control), or null when he can.
        /// </summary>
        private static string Unreachable(RibbonControl control)
        {
            var group = control.Parent as RibbonGroup;
            var tab = group?.Parent as RibbonTab;
            if (tab != null && !tab.Visible)
                return "its tab " + tab.Name + " is hidden";
            if (group != null && !group.Visible)
                return "its group " + group.Name + " is hidden";
            if (!control.Visible)
                return "it is hidden";
            return control.Enabled ? null : "it is disabled";
        }
    }
}
