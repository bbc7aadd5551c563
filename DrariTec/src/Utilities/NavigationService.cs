using BrireTo.SDK.LorvaDex.Interface;
using GalaSoft.MvvmLight.Views;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Navigation service.
    /// </summary>
    public partial class NavigationService : INavigationService
    {
        /// <summary>
        /// The pages by key.
        /// </summary>
        private readonly Dictionary<string, Type> _pagesByKey;
        /// <summary>
        /// The navigation.
        /// </summary>
        private NavigationPage _navigation;

        /// <summary>
        /// Occurs when popped to root.
        /// </summary>
        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        /// <summary>
        /// Gos to home.
        /// </summary>
        public void GoHome()
        {
            // The pop is started but not awaited, so the page may still be on the stack when this
            // returns.
            _navigation.PopToRootAsync();
        }

        /// <summary>
        /// Gets the current page key.
        /// </summary>
        /// <value>The current page key.</value>
        public string CurrentPageKey
        {
            get
            {
                lock (_pagesByKey)
                {
                    if (_navigation.CurrentPage == null)
                    {
                        return null;
                    }

                    // First throws if the current page's type was never configured. When several
                    // keys share a type, the first key in enumeration order wins.
                    return (from p in _pagesByKey
                            where p.Value == _navigation.CurrentPage.GetType()
                            select p.Key).First();
                }
            }
        }

        /// <summary>
        /// Gos to back.
        /// </summary>
        public void GoBack()
        {
            // Not awaited, like GoHome.
            _navigation.PopAsync();
        }

        /// <summary>
        /// Navigates to.
        /// </summary>
        /// <param name="pageKey">Page key.</param>
        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        /// <summary>
        /// Navigates to.
        /// </summary>
        /// <param name="pageKey">Page key.</param>
        /// <param name="parameter">Parameter.</param>
        public void NavigateTo(string pageKey, object parameter)
        {
            Type pageType;
            lock (_pagesByKey)
            {
                if (!_pagesByKey.TryGetValue(pageKey, out pageType))
                {
                    throw new ArgumentException(string.Format("Unable to find page {0}.", pageKey), "pageKey");
                }
            }

            var obj = GetDataContext();
            if (obj != null)
            {
                // The parameter reaches the data context only when that context implements
                // IVmParameter<object>. Otherwise it is dropped without error.
                if (parameter != null)
                {
                    var aParameter = obj as IVmParameter<object>;
                    if (aParameter != null)
                    {
                        aParameter.Value = parameter;
                    }
                }
            }

            // Each call builds a new page, its constructor's arguments taken from the container. The
            // push is not awaited.
            _navigation.PushAsync(CreatePage(pageType));
        }

        /// <summary>
        /// Configure the specified pageKey and pageType.
        /// </summary>
        /// <returns>The configure.</returns>
        /// <param name="pageKey">Page key.</param>
        /// <param name="pageType">Page type.</param>
        public void Configure(string pageKey, Type pageType)
        {
            lock (_pagesByKey)
            {
                // Configuring an existing key replaces its page type.
                _pagesByKey[pageKey] = pageType;
            }
        }

        /// <summary>
        /// Initialize the specified navigation.
        /// </summary>
        /// <returns>The initialize.</returns>
        /// <param name="navigation">Navigation.</param>
        public void Initialize(NavigationPage navigation)
        {
            // Must run before any navigation call. Calling it twice subscribes the Popped handler
            // twice.
            _navigation = navigation;
            _navigation.Popped += _navigation_Popped;
        }

        /// <summary>
        /// Handle _navigation_ Popped event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void _navigation_Popped(object sender, NavigationEventArgs e)
        {
            var obj = GetDataContext();

            // Raised on every pop, not only when the root is reached.
            PoppedToRoot?.Invoke(sender, e);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DrariTec.Utilities.NavigationService"/> class.
        /// </summary>
        public NavigationService()
        {
            _pagesByKey = new Dictionary<string, Type>();
        }

        private readonly GalaSoft.MvvmLight.Ioc.SimpleIoc _container;

        /// <summary>
        /// The view model of the page in front.
        /// </summary>
        private object GetDataContext()
        {
            return _navigation?.CurrentPage?.BindingContext;
        }

        /// <summary>
        /// A navigation service whose pages get what their constructors take (a view model) from
        /// the container.
        /// </summary>
        public NavigationService(GalaSoft.MvvmLight.Ioc.SimpleIoc container) : this()
        {
            _container = container;
        }

        /// <summary>
        /// A page of the type; each constructor parameter is resolved from the container, afresh for
        /// each page (a meter page takes the meter shown now).
        /// </summary>
        private Page CreatePage(Type pageType)
        {
            var constructor = pageType.GetConstructors().OrderBy(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p => _container.GetInstanceWithoutCaching(p.ParameterType)).ToArray();
            return (Page)constructor.Invoke(arguments);
        }
    }
}
