namespace Framework.Model.ControllerInterface
{
    /// <summary>
    /// The service is stopping
    /// </summary>
    public delegate void OnServiceStopEventHandler();
}
