using System.Globalization;

namespace SOLNONEX.Office.Shared.Internationalization {
    /// <summary>
    /// The culture the add-ins show their texts in; the shared resources follow it.
    /// </summary>
    public static class Internationalization {
        public static CultureInfo CurrentCulture {
            get { return Resources.Culture ?? CultureInfo.CurrentUICulture; }
            set { Resources.Culture = value; }
        }
    }
}
