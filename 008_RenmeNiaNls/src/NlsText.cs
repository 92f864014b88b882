namespace RenmeNia.Nls
{
    using System.Text;

    /// <summary>
    /// Verwaltung von NLS-Texten
    /// </summary>
    public static class NlsText
    {
        /// <summary>
        /// Formatierung eines Textes gemäß Ressource und Format-Parameter
        /// </summary>
        /// <param name="format">Text-Format</param>
        /// <param name="args">Format-Paramter</param>
        /// <returns>NLS-Text</returns>
        public static string Get(string format, params object[] args)
        {
            return sGet(format, args);
        }

        /// <summary>
        /// The arguments are filled into the placeholders of the format, so "{0} of {1}" with 3 and
        /// 5 gives "3 of 5".
        /// </summary>
        private static string sGet(string format, params object[] args)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(format, args);
            return sb.ToString();
        }

    }
}
