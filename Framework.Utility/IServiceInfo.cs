namespace Framework.Utility
{
    public interface IServiceInfo
    {
        /// <summary>
        /// The serice name
        /// </summary>
        string ServiceName { get; }
        /// <summary>
        /// True if the service is instaled in the sytem.
        /// </summary>
        bool Present { get; }
        /// <summary>
        /// True if the service is running
        /// </summary>
        bool Active { get; }
    }    
}
