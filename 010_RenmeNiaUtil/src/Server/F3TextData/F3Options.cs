using System;

namespace RenmeNia.Util.Server.F3TextData
{
    /// <summary>
    /// Bit flags on a long, combined with bitwise OR, e.g. FlowText | Translations = 9.
    /// </summary>
    [Flags]
    public enum F3Options : long
    {
        /// <summary>
        /// return all flow text
        /// </summary>
        FlowText = 1,

        /// <summary>
        /// return all plain text
        /// </summary>
        PlainText = 2,

        /// <summary>
        /// return all translations
        /// </summary>
        Translations = 8,

        /// <summary>
        /// return all components
        /// </summary>
        All = 15
    }
}
