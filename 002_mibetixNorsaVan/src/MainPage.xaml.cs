/*
 * Builds the page, loads the device token saved in Preferences and removes any stored
 * NavigationID. It can also post a test push to that token through Firebase Cloud Messaging and
 * show an alert when the service answers 200 OK.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Text;

namespace mibetix.NorsaVan;

public partial class MainPage : ContentPage
{
    string _deviceToken;
    public MainPage()
	{
		InitializeComponent();

		// If no token was saved, _deviceToken stays null, and registration_ids then holds one null
		// entry.
		if (Microsoft.Maui.Storage.Preferences.ContainsKey("DeviceToken"))
			_deviceToken = Microsoft.Maui.Storage.Preferences.Get("DeviceToken", "");
		if (Microsoft.Maui.Storage.Preferences.ContainsKey("NavigationID"))
		{
			Microsoft.Maui.Storage.Preferences.Remove("NavigationID");
		}
	}
	private async void testNotification() {

		var data = new Dictionary<string, string>();
		data.Add("NavigationID", "1");

		string _urlFCM = "https://fcm.googleapis.com/fcm/send";
		PushNotificationRequest notifData = new PushNotificationRequest
		{

			bodymes = new NotificationMessageBody
			{
				title = "Notif title",
				body = "Notif Body"

			},
			data = data,
			registration_ids = new List<string>() { _deviceToken }
		};
		using (HttpClient client = new HttpClient())
		{
			client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("key", "=YOUR_FCM_SERVER_KEY");
			var jsonBody = JsonConvert.SerializeObject(notifData);
			var response = await client.PostAsync(_urlFCM, new StringContent(jsonBody, Encoding.UTF8, "application/json"));
			// Any status other than 200 OK passes silently, with no alert.
			if (response.StatusCode == System.Net.HttpStatusCode.OK)
			{
				await Application.Current.MainPage.DisplayAlert("Notification sent", "notificaiton sent", "OK");
			}
		}

	}
}
