/*
 * Android launcher activity that hosts the MAUI app in portrait. It swallows the hardware Back
 * key. It passes both the launching intent and any later re-delivered intent to the Firebase push
 * plugin. On creation, it copies a "NavigationID" string extra from the launch intent into
 * Preferences, where other code can read it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Plugin.FirebasePushNotification;
using mibetix.shared;
using mibetix.shared.Helpers;

namespace mibetix.NorsaVan;




[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
    internal static readonly string Channel_ID = "CBChannel2";
    internal static readonly int NotificationID = 101;


    public static IAppSharedStateInterface AppSharedStateInterface;
    public override bool DispatchKeyEvent(KeyEvent e)
    {


        if (e.KeyCode == Keycode.Back)
        {
            return true; //by Setting this property to true Back button will be disabled.
        }
        else
            return base.DispatchKeyEvent(e);
    }
    /// <summary>
    /// With SingleTop launch mode, an intent aimed at this activity while it is already on top
    /// arrives here instead of creating a new instance, so push data reaches the plugin by this
    /// route too.
    /// </summary>
    protected override void OnNewIntent(Intent intent)
    {
        base.OnNewIntent(intent);

        FirebasePushNotificationManager.ProcessIntent(this, intent,true);




    }
    protected override void OnResume()
    {
        base.OnResume();


    }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        try
        {



        FirebasePushNotificationManager.ProcessIntent(this, Intent, true);


        // The fingerprint plugin calls this lambda whenever it needs the foreground activity to
        // show its prompt.
        Plugin.Fingerprint.CrossFingerprint.SetCurrentActivityResolver(() => this);




        // Extras is null when the activity was started without any, such as from some launchers;
        // skipping avoids iterating a null bundle.
        if (Intent.Extras != null)
        {
            foreach (var key in Intent.Extras.KeySet())
            {
                if (key == "NavigationID")
                {
                    var value = Intent.Extras.GetString(key);


                    if (Preferences.ContainsKey("NavigationID"))
                    {
                        Preferences.Remove("NavigationID");
                    }

                    // Only the last launch's value is kept, because any earlier entry is removed
                    // first.
                    Preferences.Set("NavigationID", value);

                }
            }
        }



        }
        catch (Exception ex)
        {

        }

     

    }
}
