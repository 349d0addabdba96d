/*
 * Sets the root page, makes the Android window resize when the soft keyboard opens, and handles
 * opened push notifications: if a notification's data has an "update" key, a fixed store link is
 * opened.
 */
using Plugin.FirebasePushNotification;

namespace mibetix.NorsaVan;

public partial class App : Application
{
	public App()
	{
		InitializeComponent();
		MainPage = new MainPage();
		Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Microsoft.Maui.Controls.Application.Current.On<Microsoft.Maui.Controls.PlatformConfiguration.Android>(), Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);

        CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
        {
            // Exceptions thrown inside the loop are caught and ignored. Failures inside the
            // unawaited launch task are not caught here.
            try
            {
                foreach (var data in p.Data)
                {
                    if (data.Key == "update")
                    {
                        Launcher.Default.TryOpenAsync("https://play.google.com/store/apps/details?id=com.obnora.obnora&hl=en&gl=US");
                    }
                }
            }
            catch (Exception)
            {
            }
        };
    }
}
