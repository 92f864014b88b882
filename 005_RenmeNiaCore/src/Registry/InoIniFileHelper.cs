/*
 * Reads and writes an INI file through the Win32 private-profile functions in kernel32, always
 * against the one path given at construction. Listing a section's keys copies the section into a
 * 1000-byte unmanaged buffer and splits it into entry names. Single values are read through a
 * 256-character builder, and writes pass straight through. IsSection is built on the key listing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace RenmeNia.Core.Registry
{
    /// <summary>
    /// Ini File Helper
    /// </summary>
    public class InoIniFileHelper
    {
        /// <summary>
        /// File path
        /// </summary>
        public readonly string Path;

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSection")]
        private static extern int GetPrivateProfileSection(string secName, IntPtr lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        /// Initializes a new instance of the InoIniFileHelper class
        /// </summary>
        /// <param name="path">File path</param>
        public InoIniFileHelper(string path)
        {
            this.Path = path;
        }

        /// <summary>
        /// IsSection
        /// </summary>
        /// <param name="section">Section</param>
        /// <returns>bool</returns>
        public virtual bool IsSection(string section)
        {
            // A section counts as present only when it holds at least one entry, so an empty or
            // absent section both give false.
            return (this.GetValueNames(section).Count > 0);
        }

        /// <summary>
        /// GetValueNames
        /// </summary>
        /// <param name="section">Section</param>
        /// <returns>List string</returns>
        public virtual List<string> GetValueNames(string section)
        {
            List<string> retVal = new List<string>();
            // The unmanaged buffer's size is passed as nSize below; it is released only after the
            // string has been copied out.
            IntPtr pReturnedString = Marshal.AllocCoTaskMem(1000);
            int pLen = InoIniFileHelper.GetPrivateProfileSection(section, pReturnedString, 1000, this.Path);

            if (pLen != 0)
            {
                // Entries come back NUL-separated; dropping the last character removes the
                // trailing separator so Split yields no empty tail, e.g. "a=1\0b=2\0" with pLen 8
                // becomes "a=1\0b=2", giving ["a=1", "b=2"].
                string[] values = Marshal.PtrToStringAnsi(pReturnedString, (int)(pLen - 1)).Split('\0');
                foreach (string val in values)
                {
                    // Keeps the text before the first '=', so "a=1" yields "a"; an entry without
                    // '=' is kept whole.
                    retVal.Add(val.Split('=')[0]);
                }
            }

            Marshal.FreeCoTaskMem(pReturnedString);
            return retVal;
        }

        /// <summary>
        /// GetValue
        /// </summary>
        /// <param name="section">Section</param>
        /// <param name="key">Key</param>
        /// <returns>string</returns>
        public virtual string GetValue(string section, string key)
        {
            StringBuilder pReturnedString = new StringBuilder(256);
            // With an empty default, a missing key and an empty value both return length 0, so
            // both map to null.
            int pLen = InoIniFileHelper.GetPrivateProfileString(section, key, string.Empty, pReturnedString, pReturnedString.Capacity, this.Path);
            if (pLen != 0)
            {
                return pReturnedString.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// SetValue
        /// </summary>
        /// <param name="section">Section</param>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        /// <returns>bool</returns>
        public virtual bool SetValue(string section, string key, string value)
        {
            // Returns the Win32 success flag unchanged.
            return InoIniFileHelper.WritePrivateProfileString(section, key, value, this.Path);
        }
    }
}
