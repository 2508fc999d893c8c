namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// A notification reached the service: its session, text, icon, the program its click starts and its severity
    /// </summary>
    public delegate void NotifyArrivedEventHandler(object sender, uint sessionId, string msg, string iconPath, string appPath, string workPath, string arg, int severity);
}
