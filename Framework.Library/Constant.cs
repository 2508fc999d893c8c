namespace Framework.Library
{
    /// <summary>
    /// Framework constants
    /// </summary>
    public static class Constant
    {
        /// <summary>Height of the bar in pixels at 96 DPI: the height of its background images</summary>
        public const int AppBarHeight = 60;
    }
}
