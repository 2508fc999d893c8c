namespace Framework.Library.Enum
{
    /// <summary>
    /// Screen edge of an appbar (the shell's ABE_ numbers)
    /// </summary>
    public enum ABEdge
    {
        ABE_LEFT = 0,
        ABE_TOP = 1,
        ABE_RIGHT = 2,
        ABE_BOTTOM = 3
    }
}
