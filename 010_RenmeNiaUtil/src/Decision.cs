namespace RenmeNia.Util
{
    /// <summary>
    /// Justifications of suppressed code analysis messages
    /// </summary>
    public static class Decision
    {
        public const string ByDesign = "By design";
    }
}
