// Stand-in for the services the phone's platform (the iOS head, 004, and the OS) gives the app
// through DependencyService: the phone's language, the build's constants, the busy indicator and
// dialogs, the presenting of pages by name, the app's update manager factory, and its Bluetooth
// (PhoneBluetooth.cs).
using System.Globalization;
using System.Threading.Tasks;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.VelveDor.ViewModels;
using DrariTec.Utilities;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;

namespace Phone
{
    /// <summary>
    /// The phone's settings: its interface language is this machine's.
    /// </summary>
    public class PhoneSystemSettings : ISystemSettings
    {
        public string InterfaceLanguage => CultureInfo.CurrentUICulture.Name is string name && name.Length > 0 ? name : "en";
    }

    /// <summary>
    /// Presents the app's pages by name, through the app's navigation.
    /// </summary>
    public class PhonePageService : IPageService
    {
        public Task PushNewPageAsync(string viewName)
        {
            if (!string.IsNullOrEmpty(viewName) && SimpleIoc.Default.IsRegistered<INavigationService>())
                SimpleIoc.Default.GetInstance<INavigationService>().NavigateTo(viewName);
            return Task.CompletedTask;
        }
    }

    public static class PhoneServices
    {
        public static void Register()
        {
            DependencyService.Register<ISystemSettings, PhoneSystemSettings>();
            DependencyService.Register<IBuildConstants, BuildConstants>();
            DependencyService.RegisterSingleton<IBusyIndicator>(DialogService.Default);
            DependencyService.RegisterSingleton<ILDDialogService>(DialogService.Default);
            DependencyService.Register<IPageService, PhonePageService>();
            DependencyService.Register<IUpdateManagerFactory, UpdateManagerFactory>();
            DependencyService.RegisterSingleton<DrariTec.Connection.IPhoneBluetooth>(PhoneBluetooth.Default);
        }
    }
}
