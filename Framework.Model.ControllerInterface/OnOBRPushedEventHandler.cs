namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The OBR (one button recovery) key was pushed
    /// </summary>
    public delegate void OnOBRPushedEventHandler();
}
