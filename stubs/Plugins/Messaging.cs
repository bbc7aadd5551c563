// Stand-in for the Plugin.Messaging phone plug-in (not served here). It keeps the mails it was
// asked to send, in order, as a phone's outbox would; nothing leaves this machine.
using System.Collections.Generic;

namespace Plugin.Messaging
{
    public class SentEmail
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class PhoneEmailTask
    {
        public bool CanSendEmail { get; set; } = true;

        public List<SentEmail> Outbox { get; } = new List<SentEmail>();

        public void SendEmail(string to, string subject, string message)
        {
            Outbox.Add(new SentEmail { To = to, Subject = subject, Body = message });
        }
    }

    public static class MessagingPlugin
    {
        public static PhoneEmailTask EmailMessenger { get; } = new PhoneEmailTask();
    }
}
