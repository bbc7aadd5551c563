/*
 * Holds one static cookie jar shared by all code. Anyone can read it, but only derived types can
 * assign it, and it stays null until one does.
 */
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Net;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.BraviRa.Utilities
{
    public class LDCookieManager
    {
        static ICookieJar _cookieJar;

        public static ICookieJar CookieJar
        {
            protected set { _cookieJar = value; }
            get { return _cookieJar; }
        }
    }
}
