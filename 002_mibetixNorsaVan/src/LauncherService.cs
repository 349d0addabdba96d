/*
 * Opens a URI through MAUI's Browser API and reports success as a bool. A false from OpenAsync and
 * any thrown exception both yield false.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Threading.Tasks;
using mibetix.shared;

namespace mibetix.NorsaVan
{
    public class LauncherService : ILauncherServiceInterface
    {
        public async Task<bool> openURi(string Uri)
        {

            try
            {

                // SystemPreferred lets the platform choose between an in-app browser view and an
                // external browser.
                if (await Microsoft.Maui.ApplicationModel.Browser.Default.OpenAsync(Uri, BrowserLaunchMode.SystemPreferred))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // An unexpected error occurred. No browser may be installed on the device.
                return false;
            }
        }
    }
}
