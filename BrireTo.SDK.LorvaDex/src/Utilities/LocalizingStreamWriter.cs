/*
 * Writes log text to a file after passing it through Localizer. While the FileDebug setting
 * differs from DEBUG_DISABLED, it also stamps lines and adjusts their endings, and Flush acts only
 * in that mode.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Utilities {
    public class LocalizingStreamWriter:StreamWriter {
        public LocalizingStreamWriter(string path, bool append) : base(path, append)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Write(string value)
        {
            try
            {
                var localized = Localizer.Localize(value);

                // With debug disabled, the localized text is written as it is, with no stamp and
                // no change to the line ending.
                if(AppSettings.VelmeRa.Instance.FileDebug.Value != Legacy.Functions.DEBUG_DISABLED)
                {
                    var addTimestamp = false;
                    // Text starting with ERROR: gets a stamp, but its line ending is left
                    // untouched.
                    if (localized.StartsWith("ERROR:", StringComparison.InvariantCulture))
                    {
                        addTimestamp = true;
                    }
                    else
                    {
                        // Text already ending in NewLine is written unchanged; anything else is
                        // stamped and closed. For example, with NewLine \r\n, both abc and abc\n
                        // become the stamp, a space and abc\r\n.
                        if (this.NewLine == "\r\n" && localized.EndsWith("\r\n"))
                        {
                            // great
                        }
                        else if (this.NewLine == "\n" && localized.EndsWith("\n"))
                        {
                            // great
                        }
                        else
                        {
                            addTimestamp = true;
                            if (this.NewLine == "\r\n" && !localized.EndsWith("\r\n") && localized.EndsWith("\n"))
                            {
                                localized = localized.Substring(0, localized.Length - 1) + "\r\n";
                            }
                            else
                            {
                                if (!localized.EndsWith(this.NewLine))
                                {
                                    localized = localized + this.NewLine;
                                }
                            }
                        }
                    }
                    if (addTimestamp)
                    {
                        try
                        {
                            // Invariant culture keeps the stamp format fixed; if building the
                            // stamp fails, the error is logged and the text goes out without one.
                            var ts = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff", System.Globalization.CultureInfo.InvariantCulture) + " ";
                            localized = ts + localized;
                        }
                        catch(Exception ex)
                        {
                            Log.E(ex);
                        }
                    }
                }
                base.Write(localized);
            }
            catch (Exception)
            {
                // If localizing or reformatting threw, the original unlocalized text is written
                // instead, and a second failure is dropped.
                try
                {
                    base.Write(value);
                }
                catch (Exception)
                {
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Flush()
        {
            try
            {
                // While debug is disabled, an explicit Flush call leaves any buffered text in
                // place.
                if (AppSettings.VelmeRa.Instance.FileDebug.Value != Legacy.Functions.DEBUG_DISABLED)
                {
                    base.Flush();
                }
            }
            catch (Exception ex)
            {
                Log.E(ex);
            }
        }
    }
}
