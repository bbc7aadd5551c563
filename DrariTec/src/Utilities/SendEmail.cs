using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Messaging;
using System;
using System.Globalization;
using BrireTo.SDK.ObviRa.Home;
using Xamarin.Forms;

namespace DrariTec.Utilities
{

    public class SendEmail : ISendEmail
    {
        /// <summary>
        /// async void, so callers cannot await this, and an exception from a missing JSON key is not
        /// returned to them. Without a location fix within the timeout the mail goes without it.
        /// </summary>
        public async void SendEmailWithAttachment(JObject info)
        {
            // Gets the geolocator for the device's current location
            var locator = CrossGeolocator.Current;
            // Desired accuracy in metres is asked for before the position request, which then
            // waits up to 5 seconds.
            locator.DesiredAccuracy = 50;

            // Gets the device's current location
            Position position = null;
            try
            {
                position = await locator.GetPositionAsync(TimeSpan.FromSeconds(5));
            }
            catch (Exception e)
            {
                AppDebug.Log($"No location for the mail ({e.Message})");
            }
            // The mail is skipped silently when the device cannot send e-mail.
            var emailMessenger = MessagingPlugin.EmailMessenger;
            if (emailMessenger.CanSendEmail)
            {
                string language = info["language"].Value<string>();
                string to = "reports@mail.example";
                string subject = info["subject"].Value<string>();
                // The "data" object becomes the body as indented JSON text, followed by the
                // location written in the report's language; no attachment is added.
                string body = info["data"].Value<JObject>().ToString();
                if (position != null)
                {
                    body += Environment.NewLine + string.Format(new CultureInfo(language), "Location: {0:F6}; {1:F6}", position.Latitude, position.Longitude);
                }

                emailMessenger.SendEmail(to, subject, body);
            }
        }
    }
}
