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
    /// (their Name, e.g. buttonRibbonLogin). A combo box is given as name=text.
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
                try
                {
                    if (control is RibbonComboBox combo)
                        combo.PerformTextChanged(arg.Contains("=") ? arg.Substring(arg.IndexOf('=') + 1) : combo.Text);
                    else if (control is RibbonButton button)
                        button.PerformClick();
                    else if (control is RibbonGallery gallery)
                        gallery.PerformClick(gallery.Items.FirstOrDefault());
                    Console.WriteLine(name + ": clicked" + (control.Enabled ? "" : " (disabled: the host ignores it)") + ".");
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
    }
}
