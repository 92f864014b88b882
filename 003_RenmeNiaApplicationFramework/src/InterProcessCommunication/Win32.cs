/*
 * Managed declarations of user32 and kernel32 functions for sending WM_COPYDATA between windows,
 * allocating and freeing the local memory that carries the payload, setting and enumerating window
 * properties, enumerating a thread's windows and bringing a window to the front.
 */
using System;
using System.Runtime.InteropServices;
using RenmeNia.Util.Public;
using System.Windows.Threading;

namespace RenmeNia.ApplicationFramework.InterProcessCommunication
{
    public static class Win32
    {
        public const int WM_COPYDATA = 0x4A;

        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT field order: dwData is a caller-chosen value, cbData is
        /// the payload size in bytes and lpData is the payload pointer. lpData must come from
        /// LocalAlloc, because Dispose releases it with LocalFree.
        /// </summary>
        public struct CopyDataStruct : IDisposable
        {
            public IntPtr dwData;
            public Int32 cbData;
            public IntPtr lpData;

            public void Dispose()
            {
                // Zeroing the pointer after the free makes a second Dispose on the same instance
                // do nothing. Because this is a struct, copies made earlier still hold the old
                // pointer.
                if (lpData != IntPtr.Zero)
                {
                    LocalFree(lpData);
                    lpData = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// The structure is passed by ref, so native code receives a pointer to it as lParam, which
        /// is the form WM_COPYDATA expects.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref CopyDataStruct lParam);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LocalAlloc(int flag, int size);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LocalFree(IntPtr p);

        public delegate bool EnumPropsDelegate(IntPtr hWnd, IntPtr propName, IntPtr data);

        [DllImport("user32.dll")]
        public static extern int SetProp(IntPtr hwnd, string propName, IntPtr data);

        [DllImport("user32.dll")]
        public static extern int EnumProps(IntPtr hWnd, EnumPropsDelegate lpEnumFunc);

        public delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "EnumThreadWindows")]
        public static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out UInt32 lpdwProcessId);
        /// <summary>
        /// This overload lets a caller pass IntPtr.Zero as the process id pointer when only the
        /// returned thread id is needed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentThreadId();
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        public static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool BringWindowToTop(IntPtr hWnd);
        /// <summary>
        /// A HandleRef keeps its wrapper object alive until the native call returns.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool BringWindowToTop(HandleRef hWnd);
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, UInt32 nCmdShow);
    }
}
