// Stand-in for the client of the Windows service control manager (System.ServiceProcess), which
// Mono does not implement. Framework.Utility compiles it in where the build is not on Windows.
// A service runs here under mono-service: it is Running while mono-service's default lock file,
// /tmp/<service name>.exe.lock, holds the id of a live process, and Stopped otherwise. It cannot
// start a service.
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    class ServiceController
    {
        private string serviceName;

        public ServiceController(string name)
        {
            serviceName = name;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                try
                {
                    int processId = int.Parse(File.ReadAllText("/tmp/" + serviceName + ".exe.lock").Trim());
                    Process.GetProcessById(processId).Dispose();
                    return ServiceControllerStatus.Running;
                }
                catch (IOException) { return ServiceControllerStatus.Stopped; }
                catch (FormatException) { return ServiceControllerStatus.Stopped; }
                catch (ArgumentException) { return ServiceControllerStatus.Stopped; }
            }
        }

        /// <summary>A service is started with mono-service here, never by its clients</summary>
        public void Start()
        {
            throw new InvalidOperationException("The service " + serviceName + " is started with mono-service");
        }

        /// <summary>Nothing to release here: no handle to a service manager is held</summary>
        public void Close()
        {
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now >= end)
                {
                    throw new TimeoutException("The service " + serviceName + " did not reach " + desiredStatus);
                }
                Thread.Sleep(250);
            }
        }
    }
}
