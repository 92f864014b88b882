/*
 * Builds GetNlsText delegates that produce text on demand, either a fixed string or a filled
 * format pattern.
 */
namespace RenmeNia.Util.UndoRedo.RakNls
{
    public static class NlsHelper
    {
        public static GetNlsText CreateGetNlsText(string text)
        {
            return new GetNlsText(() => text);
        }

        public static GetNlsText CreateGetNlsText(GetNlsText text, object arg1)
        {
            // The pattern is read from text() on each call; for example, "Moved {0}" with arg1 3
            // gives "Moved 3".
            return new GetNlsText(() => string.Format(text(), arg1));
        }

        public static GetNlsText CreateGetNlsText(GetNlsText text, object arg1, object arg2)
        {
            return new GetNlsText(() => string.Format(text(), arg1, arg2));
        }

        public static GetNlsText CreateDynamicGetNlsText(GetNlsText text, GetNlsArg arg1)
        {
            // The argument is also re-read on each call.
            return new GetNlsText(() => string.Format(text(), arg1()));
        }
    }
}
