/*
 * Exports a list of PRPresContext diagrams to a path. It reports through a per-diagram callback
 * and an end-of-sequence callback, and takes a ColorSelection and an optional K_LOCALE.
 */
using System;
using System.Windows;
using RenmeNia.Util.Public;
using System.Windows.Media.TextFormatting;
using System.Collections.Generic;
using System.Windows.Threading;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2pres;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface ISvgExporter
    {
        void Export(IList<PRPresContext> diagrams, string path, Action<object, IEnumerable<object>> diagramReadyForExport, Action<object> sequenceFinished, ColorSelection colorId, K_LOCALE? languageId);
    }
}
