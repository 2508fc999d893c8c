namespace Framework.Utility
{
    class ServiceInfo : IServiceInfo
    {
        #region IServiceInfo Members

        /// <summary>
        /// The serice name
        /// </summary>
        public string ServiceName { get { return serviceName; } set { serviceName = value; } }
        /// <summary>
        /// True if the service is instaled in the sytem.
        /// </summary>
        public bool Present { get { return isPresent; } set { isPresent = value; } }
        /// <summary>
        /// True if the service is running
        /// </summary>
        public bool Active { get { return isActive; } set { isActive = value; } }

        #endregion

        private string serviceName = "";
        private bool isPresent = false;
        private bool isActive = false;
        /// <summary>
        /// Constructs an instance with the given service name.
        /// </summary>
        /// <param name="name">The name of the service</param>
        public ServiceInfo(string name)
        {
            serviceName = name;
        }
        public ServiceInfo(string name, bool present, bool active)
        {
            serviceName = name;
            isPresent = present;
            isActive = active;
        }
    }
}
