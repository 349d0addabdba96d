/*
 * On Android 8.0 (API 26) and later, sets up push notifications at process start: the small icon,
 * the default channel id and name, and a custom sound from a raw resource, then initializes the
 * plugin. On older versions none of this runs. The MAUI app itself comes from MauiProgram.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Plugin.FirebasePushNotification;
using mibetix.NorsaVan;

namespace mibetix.NorsaVan;

[Application]
public class MainApplication : MauiApplication
{
    internal static readonly string Channel_ID = "CBChannel2";
    internal static readonly int NotificationID = 101;

    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }
    public override void OnCreate()
    {

        base.OnCreate();


        // Notification channels exist only from API 26 (O), so the whole push setup is gated on
        // it.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {

          
            FirebasePushNotificationManager.IconResource = Resource.Drawable.alert_small;
            FirebasePushNotificationManager.DefaultNotificationChannelId = Channel_ID;
            FirebasePushNotificationManager.DefaultNotificationChannelName = "ObnoRa";

            var SoundUri = Android.Net.Uri.Parse($"{ContentResolver.SchemeAndroidResource}://{ApplicationContext?.PackageName}/{Resource.Raw.samsung_doorbell}");

            var attributes = new AudioAttributes.Builder()
                    .SetUsage(AudioUsageKind.Notification)
                    .SetContentType(AudioContentType.Sonification)
                    .Build();

            FirebasePushNotificationManager.SoundUri = SoundUri;
            // Initialize comes after IconResource, the channel id and name, and SoundUri are
            // assigned, so it runs with those values already set.
            FirebasePushNotificationManager.Initialize(this,false,true,true);

        }

    }



    protected override MauiApp CreateMauiApp()

    {



        return MauiProgram.CreateMauiApp();
    }


}
