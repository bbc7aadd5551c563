/*
 * Holds a cookie's name, value, expiry time and HttpOnly flag. When the type loads, it also builds
 * four regular expressions for a cookie header string: the leading name=value pair and the
 * max-age, expires and httponly attributes. An expiry of DateTime.MinValue stands for a cookie
 * with no expiry.
 */
using System;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class LDCookie
    {
        private static Regex _nameValue;
        private static Regex _maxAge;
        private static Regex _expires;
        private static Regex _httpOnly;

        private LDCookie(string cookie) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LDCookie() : base()
        {
            // DateTime.MinValue is the "no expiry" marker, so a new cookie never reads as expired.
            this._expiry = DateTime.MinValue;
            this._name = "";
            this._value = "";
            this._isHttpOnly = false;
        }

        public bool Expired
        {
            // True only when an expiry was set and it lies before the current local time; for
            // example, an expiry an hour ago gives true, while MinValue gives false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._expiry != DateTime.MinValue && this._expiry < DateTime.Now; }
        }

        public DateTime Expires
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._expiry = value; }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._name = value; }
        }

        public string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._value = value; }
        }

        public bool HttpOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isHttpOnly = value; }
        }

        private DateTime _expiry;
        private string _name;
        private string _value;
        private bool _isHttpOnly;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static LDCookie()
        {
            // Anchored at the start and lazy up to the first ';' or the end of the string, so
            // "id=42; path=/" yields name "id" and value "42"; both name and value need at least
            // one character.
            LDCookie._nameValue = new Regex(@"^(.+?)=(.+?)(?:;|\z)", RegexOptions.Compiled);
            // Each attribute pattern requires a preceding ';', so it cannot match the leading
            // pair, and IgnoreCase accepts spellings such as "Max-Age" or "HttpOnly".
            LDCookie._maxAge = new Regex(@";\s*max-age=(.+?)(?:;|\z)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            LDCookie._expires = new Regex(@";\s*expires=(.+?)(?:;|\z)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            LDCookie._httpOnly = new Regex(@";\s*httponly\s*(?:;|\z)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }
    }//END CLASS DEFINITION LDCookie
}
