using System.Collections.Generic;
using mibetix.shared;

namespace mibetix.NorsaVan.Platforms.Android.Services
{
    /// <summary>
    /// Starts and stops the app's foreground work (the general one and the materials one). Without a
    /// device there is no notification to show: the service keeps which foreground work is running.
    /// </summary>
    public class startServiceAndroid : IForegroundService
    {
        private readonly HashSet<string> running = new HashSet<string>();

        public bool IsRunning(string name)
        {
            lock (running) { return running.Contains(name); }
        }

        public void StartForegroundServiceCompat()
        {
            lock (running) { running.Add("Foreground"); }
        }

        public void StopForegroundServiceCompat()
        {
            lock (running) { running.Clear(); }
        }

        public void MaterialsForegroundServiceCompat()
        {
            lock (running) { running.Add("Materials"); }
        }
    }
}
