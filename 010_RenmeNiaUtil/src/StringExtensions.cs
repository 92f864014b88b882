namespace RenmeNia.Util
{
    public static class StringExtensions
    {
        /// <summary> true for null and "" </summary>
        public static bool IsEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }
    }
}
