/*
 * Gives the app version, read on each access from the build constants the platform registers with
 * the dependency service.
 */
using System;
using BrireTo.SDK.LorvaDex;
using BrireTo.SDK.LorvaDex.Interface;
using Xamarin.Forms;

namespace DrariTec
{
    public class AtlasAppVersion
    {
        public static string Version
        {
            get => DependencyService.Get<IBuildConstants>().Version;
        }
    }
}
