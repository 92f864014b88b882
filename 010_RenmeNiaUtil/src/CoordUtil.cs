namespace RenmeNia.Util
{
    /// <summary>
    /// Coordinates of the application and of the screen
    /// </summary>
    public static class CoordUtil
    {
        /// <summary> application units per screen pixel (WPF units are already device independent pixels) </summary>
        public const double App2ScreenFactor = 1.0;
    }
}
