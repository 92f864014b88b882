/*
 * Starts a native repository server for one repository name on a BackgroundWorker and shows any
 * startup error message in an error dialog once the worker completes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.ApplicationFramework.Local;

internal class StartServerThread
{
    #region Fields

    private readonly string RepName;
    private readonly BackgroundWorker SrvBackgroundWorker;

    #endregion

    #region Constructor

    /// <summary>
    /// The worker starts as soon as the object is constructed, so no further call is needed.
    /// </summary>
    internal StartServerThread(string repName)
    {
        RepName = repName;
        SrvBackgroundWorker = new BackgroundWorker {WorkerSupportsCancellation = true};
        SrvBackgroundWorker.DoWork += ServerDoWorkCb;
        SrvBackgroundWorker.RunWorkerCompleted += ServerCompletedCb;
        SrvBackgroundWorker.RunWorkerAsync();
    }

    #endregion

    #region WorkerThread

    private void ServerDoWorkCb(object sender, DoWorkEventArgs e)
    {
        // The flags passed map in order to the native parameters init, readOnly, quickStart and
        // verboseMode. A non-null returned string is treated as an error message. The exception
        // thrown here reaches ServerCompletedCb as e.Error.
        string errorMessage = IntPtrToString(SrvStartInThread(RepName, 0, 0, 1, 1));
        SrvBackgroundWorker.CancelAsync();
        if (errorMessage != null)
            throw new Exception(errorMessage);
    }

    private void ServerCompletedCb(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Error != null)
            Msg.Error(e.Error);
    }

    [DllImport(@"C:\v12.2.1\exe\w32-dev10\inosrv1.DLL", CallingConvention=CallingConvention.Cdecl)]
    private static extern IntPtr SrvStartInThread(string repName, int init, int readOnly, int quickStart, int verboseMode);
    #endregion

    #region Private Methods
    /// <summary>
    /// Marshal.PtrToStringAnsi returns null for a zero pointer, which is what lets a zero pointer
    /// from the native call mean "no error".
    /// </summary>
    private static string IntPtrToString(IntPtr pInfo)
    {
        return Marshal.PtrToStringAnsi(pInfo);
    }
    #endregion
}
