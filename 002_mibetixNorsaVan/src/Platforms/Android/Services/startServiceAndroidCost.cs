using System.Collections.Generic;
using mibetix.shared;

namespace mibetix.NorsaVan.Platforms.Android.Services
{
    /// <summary>
    /// Starts and stops the cost and the mark foreground work. Without a device there is no
    /// notification to show: the service keeps which foreground work is running.
    /// </summary>
    public class startServiceAndroidCost : IForegroundServiceCost
    {
        private readonly HashSet<string> running = new HashSet<string>();

        public bool IsRunning(string name)
        {
            lock (running) { return running.Contains(name); }
        }

        public void StartCostForegroundServiceCompat()
        {
            lock (running) { running.Add("Cost"); }
        }

        public void StopCostForegroundServiceCompat()
        {
            lock (running) { running.Remove("Cost"); }
        }

        public void StartMarkForegroundServiceCompat()
        {
            lock (running) { running.Add("Mark"); }
        }

        public void StopMarkForegroundServiceCompat()
        {
            lock (running) { running.Remove("Mark"); }
        }
    }
}
