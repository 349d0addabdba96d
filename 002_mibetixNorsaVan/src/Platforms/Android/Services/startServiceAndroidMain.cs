using System.Collections.Generic;
using mibetix.shared;

namespace mibetix.NorsaVan.Platforms.Android.Services
{
    /// <summary>
    /// Starts and stops the main foreground work. Without a device there is no notification to
    /// show: the service keeps which foreground work is running.
    /// </summary>
    public class startServiceAndroidMain : IForegroundServiceMain
    {
        private readonly HashSet<string> running = new HashSet<string>();

        public bool IsRunning(string name)
        {
            lock (running) { return running.Contains(name); }
        }

        public void StartMainForegroundServiceCompat()
        {
            lock (running) { running.Add("Main"); }
        }

        public void StopMainForegroundServiceCompat()
        {
            lock (running) { running.Clear(); }
        }

        public void StartMainsForegroundServiceCompat()
        {
            lock (running) { running.Add("Mains"); }
        }
    }
}
