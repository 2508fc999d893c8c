namespace Framework.Utility.CommonFunctions
{
    /// <summary>
    /// The OBR (one button recovery) key was pushed
    /// </summary>
    public delegate void OBRPushedEventHandler();
}
