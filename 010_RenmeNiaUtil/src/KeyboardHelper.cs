using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace RenmeNia.Util
{
    /// <summary>
    /// State of the modifier keys, and the character a key gives with the current keyboard layout.
    /// </summary>
    public static class KeyboardHelper
    {
        public static bool IsCtrlKeyDown => (Keyboard.Modifiers & ModifierKeys.Control) != 0;

        public static bool IsShiftKeyDown => (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

        /// <summary> the character of the key with the current modifiers; '\0' when it gives none </summary>
        public static char GetCharFromKey(Key key)
        {
            int virtualKey = KeyInterop.VirtualKeyFromKey(key);
            var keyboardState = new byte[256];
            GetKeyboardState(keyboardState);
            uint scanCode = MapVirtualKey((uint)virtualKey, 0);
            var result = new StringBuilder(2);
            int count = ToUnicode((uint)virtualKey, scanCode, keyboardState, result, result.Capacity, 0);
            return count >= 1 ? result[0] : '\0';
        }

        [DllImport("user32.dll")]
        private static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

        [DllImport("user32.dll")]
        private static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState,
            [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszBuff, int cchBuff, uint wFlags);
    }
}
