/*
 * Checks once, when ServicesInfo is first used, whether the ETService Windows service exists and
 * is running, starts it if it is stopped, and exposes the result through the read-only ETService
 * property.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceProcess;

namespace Framework.Utility
{
    /// <summary>
    /// This class will check the presence/state of prerequisite ETService
    /// </summary>
    sealed public class ServicesInfo
    {
        private static ServiceInfo ETservice;
        
        /// <summary>
        /// Runs once per application domain, so the flags are a snapshot that is never refreshed.
        /// </summary>
        static ServicesInfo()
        {            
            ETservice = new ServiceInfo("ETService");

            Collection<ServiceInfo> services = new Collection<ServiceInfo>();
            services.Add(ETservice);

            checkServices(services);
        }
        /// <summary> Returns ETservice </summary>
        public static Framework.Utility.IServiceInfo ETService { get { return ETservice; } }

        private static void checkServices(Collection<ServiceInfo> services)
        {
            foreach (ServiceInfo service in services)
            {
                if (service.ServiceName == null || service.ServiceName == "") continue;
                ServiceController ctrlr = new ServiceController(service.ServiceName);
                // Present is assumed first; reading Status throws InvalidOperationException for an
                // unknown service, and the outer catch then sets Present false.
                service.Present = true;
                try
                {
                    if (ctrlr.Status.Equals(ServiceControllerStatus.Running))
                    {
                        service.Active = true;
                    }
                    else
                    {
                        try
                        {
                            ctrlr.Start();
                            // A refused start or one that takes longer than five seconds leaves
                            // Active false while Present stays true.
                            ctrlr.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 0, 5));
                            service.Active = true;
                        }
                        catch (System.InvalidOperationException) { service.Active = false; }
                        catch (System.ServiceProcess.TimeoutException) { service.Active = false; }
                    }
                }
                catch (System.InvalidOperationException) { service.Present = false; }
                ctrlr.Close();
            }
        }
    }
}
