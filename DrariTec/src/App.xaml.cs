using System;
using System.Threading;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;
using BrireTo.Models;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;
using BrireTo.SDK.BraviRa.Interface;
using BrireTo.SDK.BraviRa.Utilities;
using BrireTo.SDK.BraviRa.Services;
using BrireTo.SDK.VelveDor.Interface;
using BrireTo.SDK.VelveDor;
using BrireTo.SDK.LDDialogServiceStd;
using BrireTo.SDK.ObviRa.Interface;
using BrireTo.SDK.ObviRa.Home;
using BrireTo.SDK.VelveDor.ViewModels;
using BrireTo.SDK.VelveDor.ViewModels.Dialogs;
using BrireTo.SDK.VelveDor.ViewModels.FileManagement;
using BrireTo.SDK.VelveDor.Base;
using BrireTo.SDK.VelveDor.Utilities;
using BrireTo.SDK.ObviRa.Models;
using BrireTo.SDK.TeldeVex;
using BrireTo.SDK.TeldeVex.Interface;
using BrireTo.SDK.TelvoTec.Core;
using BrireTo.SDK.TelvoTec.Interface;
using TranslatorServices = BrireTo.SDK.TelvoTec.Core.ServiceLocator;
using DrariTec.Connection;
using DrariTec.Utilities;
using DrariTec.ViewModels;
using DrariTec.Views;
using Xamarin.Forms;

namespace DrariTec
{
    public partial class App : Application
    {
        // Theme: This flag indicates of the current theme is Solvavex based
        public static bool IsSolvavex;

        private static NavigationPage s_navPage;

        /// <summary>
        /// The language is loaded in the constructor, before OnStart builds any page, so pages
        /// created later see it.
        /// </summary>
        public App()
        {
            InitializeComponent();
            LoadLanguage();
        }

        /// <summary>
        /// Sets the offered languages, then the interface language from the phone, then the thread
        /// culture, in that order: the thread culture needs the interface language (LocalLanguage)
        /// set before it.
        /// </summary>
        protected void LoadLanguage()
        {
            AppDebug.Log("Initializing language (3 steps)");

            //-----------------------------------------------------------------
            // Offered languages
            // Setup the allowable languages in our strings repository
            var table = new StringResourceLanguageMap
            {
                ["en"] = "English",
                ["es"] = "Spanish",
                ["fr"] = "French",
                ["de"] = "German",
                ["it"] = "Italian"
            };

            // Only the codes in this table are offered as interface languages.
            AppResource.SetLanguageList(table.GetOrderedLangList());

            //-----------------------------------------------------------------
            // Interface language from the phone
            // Specify the backend and language to use (possibly EN)
            AppResource.LocalLanguage = DependencyService.Get<ISystemSettings>().InterfaceLanguage;

            AppDebug.Log($"User interface language is [{AppResource.LocalLanguage}]");

            //-----------------------------------------------------------------
            // Thread culture
            // Since this app began as an Android port we have a legacy usage
            // of Thread.CurrentThread.CurrentCulture throughout the app, so
            // we need to assign this app's language to that variable, else
            // we would find after a language switch that various aspects of
            // the app (device list, user settings page, etc) would always
            // retain the app-startup value.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(AppResource.LocalLanguage);
        }

        /// <summary>
        /// Registrations happen here rather than in the constructor. The main page is resolved only
        /// after everything it may need is in the container.
        /// </summary>
        protected override void OnStart()
        {
            AppDebug.Log("Application Startup");

            var container = SimpleIoc.Default;
            var nav = new NavigationService(container);
            var bin = new RecycleBinMobile(container);

            var buildConstants = DependencyService.Get<IBuildConstants>();
            AppDebug.Log($"Application version is {buildConstants.Version}");

            // Any failure while registering or resolving leaves the app on an empty ContentPage
            // instead of crashing.
            try
            {
                container.Register<INavigationService>(() => nav);
                container.Register(() => bin);

                // Register the main application view model into SimpleIoc
                container.Register(() => new MainPageViewModel(container));

                // These checks keep a factory registered earlier, for example by platform code,
                // from being replaced.
                if (!container.IsRegistered<IModelFactory>())
                {
                    container.Register<IModelFactory>(() => new MobileModelFactory(container.GetInstance<ICommonUtilities>()));
                }

                if (!container.IsRegistered<IUpdateManagerFactory>())
                {
                    container.Register<IUpdateManagerFactory>(() => DependencyService.Get<IUpdateManagerFactory>());
                }

                RegisterServices(container);
                DialogViewService.InitializeDialogs();
                TrustCertificates();
                nav.Configure(ViewData.ViewNames.VwSettings, typeof(SettingsPage));
                nav.Configure(ViewData.ViewNames.VwAddMeter, typeof(AddMeterPage));
                nav.Configure(ViewData.ViewNames.VwOpenFiles, typeof(OpenFilesPage));
                nav.Configure(SpartanPageLocator.DosimeterPage, typeof(DosimeterPage));
                nav.Configure(SpartanPageLocator.Model831APage, typeof(Model831APage));
                nav.Configure(SpartanPageLocator.HVMPage, typeof(HVMPage));
                nav.Configure(SpartanPageLocator.SoundAdvisorPage, typeof(SoundAdvisorPage));
                nav.Configure(SpartanPageLocator.DosimeterFilePage, typeof(DosimeterFilePage));
                nav.Configure(ViewData.ViewNames.VwChart, typeof(ChartPage));

                var mainPage = container.GetInstance<MainPage>();

                MainPage = mainPage;
                // s_navPage stays null if the main page's current page is not a NavigationPage.
                // OnSleep allows for that with ?.
                s_navPage = mainPage.CurrentPage as NavigationPage;
            }
            catch (Exception e)
            {
                AppDebug.Log($"Startup failed ({e.Message})");
                MainPage = new ContentPage();
            }
        }

        /// <summary>
        /// The services the pages and view models take, with the app's own mobile classes where
        /// it has them, else the SDK's; a service registered earlier (by the platform) is kept.
        /// </summary>
        private static void RegisterServices(SimpleIoc container)
        {
            void Add<TService>(Func<TService> create) where TService : class
            {
                if (!container.IsRegistered<TService>())
                    container.Register(create);
            }

            Add<IBuildConstants>(() => DependencyService.Get<IBuildConstants>());
            Add<ILDDialogService>(() => DependencyService.Get<ILDDialogService>());
            Add(() => new FileDialogService());
            // The settings file dialogs find the app's file dialogs through the service locator.
            Splat.Locator.CurrentMutable.Register(() => new BrireTo.SDK.DalvaTor.ViewModels.GlobalViewModel(container.GetInstance<FileDialogService>()), typeof(BrireTo.SDK.DalvaTor.ViewModels.GlobalViewModel));
            Add<ILogProvider>(() => new NullLogProvider());
            Add<IPersistenceManager>(() => new OptionsFileManager(container.GetInstance<IDataStoreProvider>(), container.GetInstance<ILdEnvironment>()));
            Add<IDispatcherHelper>(() => new ContextDispatcherHelper(SynchronizationContext.Current));
            Add<IFileSystemHelper>(() => new NoOpFileSystemHelper());
            Add<ILdEnvironment>(() => new LdEnvironment(container.GetInstance<IFileSystemHelper>(), container.GetInstance<IBuildConstants>()));
            Add<IPathProvider>(() => new MetadataOnlyPathProvider());
            Add<IDataStoreProvider>(() => new DataStoreProvider(container.GetInstance<IPathProvider>(), container.GetInstance<ILdEnvironment>()));
            Add<IAsyncConditional>(() => new AsyncConditional());
            Add<ICommonUtilities>(() => new CommonUtilities(container.GetInstance<ILdEnvironment>(), container.GetInstance<ILogProvider>(),
                container.GetInstance<IDataStoreProvider>(), container.GetInstance<IAsyncConditional>(),
                container.GetInstance<IDispatcherHelper>(), container.GetInstance<IPersistenceManager>()));
            // One known-meter list for the panel, the monitors and the add-meter page.
            Add<KnownMeterReader>(() => container.GetInstance<KnownMeterManager>());
            Add<IConnectionService>(() => new ConnectionService(container.GetInstance<ILogProvider>()));
            Add(() => new KnownMeterManager(container.GetInstance<IPersistenceManager>(), container.GetInstance<IDataStoreProvider>(),
                container.GetInstance<ILogProvider>()));
            Add<INetworkStatusInfo>(() => new NetworkStatusInfo());
            Add<IDeviceInfoQueryService>(() => new DeviceInfoQueryService());
            Add<IAutomatedDownloadManager>(() => new NullAutomatedDownloadManager());
            Add<IPortProvider>(() => new NullPortProvider());
            Add<IOwnMeterCollection>(() => new NullOwnMeterCollection());
            Add<IRemoteResourceCache>(() => new RemoteResourceCache(new StartProcess()));
            Add<ISpartanConnectedDeviceHelper>(() => new NullSpartanConnectedDeviceHelper());
            // The translators of downloaded files are built with the mappers the service locator holds.
            if (!TranslatorServices.Instance.IsRegistered<ICompanyMapper>())
            {
                TranslatorServices.Instance.Register<ICompanyMapper>(new CompanyMapper());
                TranslatorServices.Instance.Register<IJobMapper>(new JobMapper());
            }
            Add<IRepositoryProvider>(() => new RepositoryProvider());
            Add(() => new FileManagerModel(container.GetInstance<IRepositoryProvider>(), container.GetInstance<IPathProvider>(),
                container.GetInstance<IPersistenceManager>(), container.GetInstance<ILogProvider>()));
            Add<ISendEmail>(() => new SendEmail());
            Add<ITrustCerts>(() => new TrustedCerts());
            Add<DevicePanelViewModelMobile>(() => new DevicePanelViewModelMobile(container.GetInstance<KnownMeterReader>(),
                container.GetInstance<IConnectionService>(), container.GetInstance<IModelFactory>(), container.GetInstance<INavigationService>(),
                container.GetInstance<IPersistenceManager>(), container.GetInstance<IAutomatedDownloadManager>(), container.GetInstance<IPortProvider>(),
                container.GetInstance<IOwnMeterCollection>(), container.GetInstance<IRemoteResourceCache>(),
                container.GetInstance<ISpartanConnectedDeviceHelper>(), container.GetInstance<ICommonUtilities>())
            {
                fileManagerModel = container.GetInstance<FileManagerModel>()
            });
            Add<DevicePanelViewModel>(() => container.GetInstance<DevicePanelViewModelMobile>());
            Add(() => new ModifyConnectionDialogViewModel());
            Add(() => new ExistingPlotsViewModel());
            // An open measurement plays its sound records through the phone's player.
            Add<ILDWavePlayer>(() => new MobileWavePlayer());
            Add(() => new SpartanFileViewModel());
            Add(() => new OpenFivesPlotViewModel());
            // The meter pages take the meter the panel shows now, and its file manager.
            Add(() => container.GetInstance<DevicePanelViewModelMobile>().SelectedDevice as M730MeterViewModel);
            Add(() => container.GetInstance<DevicePanelViewModelMobile>().SelectedDevice as GeneralMeterViewModel);
            Add(() => container.GetInstance<DevicePanelViewModelMobile>().SelectedDevice as M831CMeterViewModel);
            Add(() => container.GetInstance<DevicePanelViewModelMobile>().FileManagerOf(
                container.GetInstance<DevicePanelViewModelMobile>().SelectedDevice as MeterViewModelBase));
            Add(() => new MainPage(container.GetInstance<MainPageViewModel>(), container.GetInstance<DevicePanelViewModelMobile>(),
                container.GetInstance<INavigationService>()));
        }

        /// <summary>
        /// When the app sleeps while the busy indicator shows, the top page is popped and the busy
        /// state cleared, so the app does not resume stuck behind it.
        /// </summary>
        protected override void OnSleep()
        {
            AppDebug.Log("Sleep");
            // Enabled is compared as a string, so only the exact text "True" counts.
            if (DependencyService.Get<IBusyIndicator>().Enabled == "True")
            {
                s_navPage?.PopAsync(true);
                DependencyService.Get<ILDDialogService>().StopBusy();
            }
        }

        protected override void OnResume()
        {
            AppDebug.Log("Resume");
        }
    }
}
