/*
 * Logs the process working set and the GC heap size, in kilobytes, to the "Memory" tracer when
 * that tracer is enabled. Print goes through one lazily created instance that arms a single
 * 3-second DispatcherTimer. Calls made while that timer is pending are dropped, so a burst of
 * calls yields one line labelled with the first call's location. When the timer fires it clears
 * itself and queues the measurement at ApplicationIdle priority on the main window's dispatcher,
 * so the figures are taken after pending UI work.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using RenmeNia.Core.Logging;

namespace RenmeNia.Util
{
  public class MemoryTracer
  {
    private static MemoryTracer _tracer;
    private Window _window;

    private static MemoryTracer Instance
    {
      get { return _tracer ?? (_tracer = new MemoryTracer()); }
    }

    public static void Print (Location location = Location.Refresh)
    {
      if (!Tracer.Get("Memory").IsEnabled)
        return;

      Instance.ExecutePrint(location);
    }

    private DispatcherTimer PrintingTimer { get; set; }

    public void ExecutePrint (Location location)
    {
      if (PrintingTimer != null)
        return;

      PrintingTimer = new DispatcherTimer();
      PrintingTimer.Tag = location;
      PrintingTimer.Interval = TimeSpan.FromMilliseconds(3000);
      PrintingTimer.Tick += PrintingTimerCb;
      PrintingTimer.Start();
    }

    private Window InoWindow
    {
      get { return _window ?? (_window = Application.Current.MainWindow); }
    }

    private void PrintingTimerCb (object sender, EventArgs e)
    {
      var timer = (DispatcherTimer) sender;
      var loc = (Location) timer.Tag;

      if (PrintingTimer != null)
      {
        // Clearing the timer here is what lets the next Print arm a fresh one.
        PrintingTimer.Stop();
        PrintingTimer = null;
      }

      InoWindow.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new SendOrPostCallback(a => { PrintMemoryInfo(loc); }), null);
    }

    private void PrintMemoryInfo (Location loc)
    {
      var t = Tracer.Get("Memory");
      var current = System.Diagnostics.Process.GetCurrentProcess();
      current.Refresh();
      var gc = GC.GetTotalMemory(false) / 1024;
      var w = current.WorkingSet64 / 1024;
      var mem = string.Format("Total {0} KB / GC {1} KB", w, gc);
      t.Print(string.Format("{0} - {1}", loc, mem), false);
    }

    public enum Location
    {
      Refresh,
      WindowOpened,
      WindowClosed,
      GarbageCollection,
      CommandDone
    }
  }
}
