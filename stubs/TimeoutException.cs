// Part of the stand-in for System.ServiceProcess (stubs/ServiceController.cs): the exception that
// ServiceController.WaitForStatus throws when the service does not reach the status in time.
namespace System.ServiceProcess
{
    class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message)
        {
        }
    }
}
