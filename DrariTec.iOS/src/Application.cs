using System;
using System.Linq;
using System.Security;

using Foundation;
using UIKit;
using DrariTec.Utilities;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace DrariTec.iOS
{
    /// <summary>
    /// Main has an empty body. Launch work belongs in AppDelegate, as the comment inside says.
    /// </summary>
    public class Application
    {
        // This is the main entry point of the application.
        // We will initialize our Xamarin.Forms from the
        // AppDelegate.FinishedLaunching method so this
        // method is obselete.
        [Obsolete]
        static void Main(string[] args)
        {
        }
    }
}
