/*
 * Queues user notifications and delivers them on a background thread to remote subscribers,
 * starting the notification center process when needed. SetNotification stamps each message with
 * the active console session id, adds it to a locked list and signals an AutoResetEvent; the first
 * message also starts the dispatcher thread. The dispatcher wakes on that event and drains the
 * whole list under the lock. For each message it makes sure the center is running, then fires
 * OnNotifyArrivedEvent asynchronously. ServiceStop notifies OnServiceStop subscribers and then
 * lets the dispatcher end. NotificationCtrlSingleton exposes one shared instance.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Lifetime;
using Framework.Library;
using Framework.Library.Enum;
using Framework.Library.Struct;
using Framework.Model.ControllerInterface;

namespace Framework.Model.Controller
{
    public class NotificationCtrlSingleton
    {
        NotificationCtrlSingleton()
        {
        }

        /// <summary>
        /// Lazily created shared instance; the nested holder's static field is built on the first
        /// read of this property.
        /// </summary>
        public static NotificationCtrl notificationControl
        {
            get { return SingletonHolder.notification; }
        }

        /// <summary>
        /// Nested class for lazy instantication.
        /// </summary>
        class SingletonHolder
        {
            /// <summary>
            /// An explicit static constructor keeps the runtime from initialising the field early,
            /// so creation waits until first use.
            /// </summary>
            static SingletonHolder() { }
            internal static readonly NotificationCtrl notification = new NotificationCtrl();
        }
    }

    public class NotificationCtrl : MarshalByRefObject, INotificationCtrl
    {
        /// <summary>
        /// Pending messages. Every access holds notificationQueueLock, and the dispatcher empties
        /// the list after each wake.
        /// </summary>
        private List<NotificationMessage> notificationQueue = new List<NotificationMessage>();
        private object notificationQueueLock = new object();
        /// <summary>
        /// Written only inside the EnableDispatch setter under enableDispatchLock; the getter and
        /// the dispatcher loop read it without that lock.
        /// </summary>
        private bool enableDispatch = false;
        private object enableDispatchLock = new object();
        /// <summary>
        /// The current dispatcher thread, or null when none is running. The dispatcher loop
        /// compares itself with this field to decide whether to keep going.
        /// </summary>
        private Thread dispatcher = null;
        /// <summary>
        /// Wake-up signal for the dispatcher. Several Set calls before one WaitOne collapse into a
        /// single wake, which loses nothing because each wake drains the entire queue.
        /// </summary>
        private AutoResetEvent dispatchMutex = new AutoResetEvent(false);
        private NotifyArrivedEventHandler NotifyArrivedEvent;
        private OnServiceStopEventHandler OnServiceStopEvent;

        #region Event Declaration
        public event NotifyArrivedEventHandler OnNotifyArrivedEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                NotifyArrivedEvent += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                NotifyArrivedEvent -= value;
            }
        }

        public event OnServiceStopEventHandler OnServiceStop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnServiceStopEvent += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnServiceStopEvent -= value;
            }
        }
        #endregion Event Declaration

        #region public method
        /// <summary>
        /// Both overloads only queue the message; delivery happens later on the dispatcher thread.
        /// </summary>
        public void SetNotification(string Message, string IconPath, string ClickAction, NotifySeverity Severity)
        {
            storeNotification(Message, IconPath, ClickAction, Severity);
        }

        public void SetNotification(string Message, string IconPath, ProcessParam ClickAction, NotifySeverity Severity)
        {
            storeNotification(Message, IconPath, ClickAction, Severity);
        }

        /// <summary>
        /// Service-stop subscribers are called asynchronously, so dispatch is switched off right
        /// after their calls start, not after they finish.
        /// </summary>
        public void ServiceStop()
        {
            if (OnServiceStopEvent != null)
            {
                Delegate[] clients = OnServiceStopEvent.GetInvocationList();
                foreach (OnServiceStopEventHandler onServiceStophandler in clients)
                {
                    try
                    {
                        // A client that is gone, or whose handler throws, fails only at EndInvoke
                        onServiceStophandler.BeginInvoke(delegate(IAsyncResult result)
                        {
                            try { onServiceStophandler.EndInvoke(result); }
                            catch { OnServiceStop -= onServiceStophandler; }
                        }, null);
                    }
                    catch
                    {
                        OnServiceStopEvent -= onServiceStophandler;
                    }
                }
            }
            EnableDispatch = false;
        }

        #endregion public method

        #region private method
        private bool EnableDispatch
        {
            get { return enableDispatch; }
            // Switching on starts a thread only if none is recorded. Switching off signals the
            // event so a dispatcher blocked in WaitOne wakes, sees the flag and exits; the thread
            // reference is then dropped.
            set
            {
                lock (enableDispatchLock)
                {
                    enableDispatch = value;
                    if (enableDispatch)
                    {
                        if (dispatcher == null)
                        {
                            dispatcher = new Thread(new ThreadStart(dispatchNotification));
                            dispatcher.Name = "Notification Dispatcher Thread";
                            dispatcher.Start();
                        }
                    }
                    else
                    {
                        dispatchMutex.Set();
                        dispatcher = null;
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the notification center runs in the active console session, detected by a
        /// global named mutex that carries the session id. If the mutex cannot be opened, the
        /// executable is started once and the check repeats every 600 ms, at most 20 times, about
        /// 12 seconds in all. The mutex is opened only to test that it exists and is closed at
        /// once.
        /// </summary>
        public void LaunchNotificationCenter()
        {
            int maxTry = 20;
            int milliseconds = 600;
            bool hasMutex = false;

            uint sessionId = Win32Lib.WTSGetActiveConsoleSessionId();
            string NotificationMutexName = string.Format("Global\\NotificationCore_{0}", sessionId);

            System.Threading.Mutex ntfyMutex = null;
            do
            {
                try
                {
                    ntfyMutex = System.Threading.Mutex.OpenExisting(NotificationMutexName);
                }
                catch (System.Threading.WaitHandleCannotBeOpenedException)
                {
                    if (!hasMutex)
                    {
                        string NotificationRoot = Helper.NotificationLoc;
                        ProcessParam param = new ProcessParam();
                        param.FileName = "Framework.NotificationCenter.exe";
                        param.WorkingDirectory = NotificationRoot;
                        new ProcessCtrl().ExecuteProcess(ProcessRunType.Async, param);
                        // hasMutex marks that the process has been launched, so later retries only
                        // wait.
                        hasMutex = true;
                    }
                    System.Threading.Thread.Sleep(milliseconds);
                    maxTry--;
                }
            } while ((ntfyMutex == null) && (maxTry > 0));
            if (ntfyMutex != null)
                ntfyMutex.Close();
        }

        private void storeNotification(string message, string path, string action, NotifySeverity severity)
        {
            // With a plain action string, that string becomes the file name, while "Temp" and
            // "None" fill the working directory and arguments.
            storeNotification(message, path, action, "Temp", "None", Convert.ToInt32(severity));
        }

        private void storeNotification(string message, string path, ProcessParam action, NotifySeverity severity)
        {
            storeNotification(message, path, action.FileName, action.WorkingDirectory, action.Arguments, Convert.ToInt32(severity));
        }

        private void storeNotification(string message, string path, string fileName, string workingDirectory, string arguments, int severity)
        {
            uint sessionId = Win32Lib.WTSGetActiveConsoleSessionId();
            NotificationMessage notify = new NotificationMessage(sessionId
                                                       ,message
                                                       ,path
                                                       , fileName, workingDirectory, arguments
                                                       ,severity
                );
            lock (notificationQueueLock)
            {
                notificationQueue.Add(notify);
            }
            // After ServiceStop has switched dispatch off, the next message starts a fresh
            // dispatcher here; otherwise Set just wakes the running one.
            if (!EnableDispatch)
            {
                EnableDispatch = true;
            }
            dispatchMutex.Set();
        }

        private void dispatchNotification()
        {
            // A dispatcher that ServiceStop let go ends here, though a new one has been started since
            while (enableDispatch && dispatcher == Thread.CurrentThread)
            {
                // Blocks until a message arrives or dispatch is switched off. After a stop wake
                // the queue is still drained once before the loop condition ends the thread.
                dispatchMutex.WaitOne();
                // update runs while this lock is held and can wait about 12 seconds in
                // LaunchNotificationCenter, so storeNotification callers block on the lock
                // meanwhile.
                lock (notificationQueueLock)
                {
                    if (notificationQueue.Count > 0)
                    {
                        foreach (NotificationMessage notify in notificationQueue)
                        {
                            update(notify.SessionId, notify.Message, notify.IconPath, notify.AppPath, notify.WorkPath, notify.Argument, notify.Severity);
                        }
                        notificationQueue.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Called once per queued message. It ensures the center is running, then sends the message
        /// fields to each subscriber, with this controller as sender, without waiting for them.
        /// </summary>
        private void update(uint Id, string message, string iconPath, string fileName, string workingDirectory, string arguments, int severity)
        {
            LaunchNotificationCenter();
            if (NotifyArrivedEvent != null)
            {
                Delegate[] clients = NotifyArrivedEvent.GetInvocationList();
                foreach (NotifyArrivedEventHandler onNotifyArrivedhandler in clients)
                {
                    try
                    {
                        // A client that is gone, or whose handler throws, fails only at EndInvoke
                        onNotifyArrivedhandler.BeginInvoke(this, Id, message, iconPath, fileName, workingDirectory, arguments, severity, delegate(IAsyncResult result)
                        {
                            try { onNotifyArrivedhandler.EndInvoke(result); }
                            catch { OnNotifyArrivedEvent -= onNotifyArrivedhandler; }
                        }, null);
                    }
                    catch
                    {
                        // Reached when BeginInvoke throws at once; the handler is dropped so later
                        // messages skip it.
                        NotifyArrivedEvent -= onNotifyArrivedhandler;
                    }
                }
            }
        }
        #endregion private method

        /// <summary>
        /// Infinite lease so the singleton and its subscribers stay connected while idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }
    }
}
