using BrireTo.SDK.LorvaDex.Utilities;
using GalaSoft.MvvmLight.Ioc;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// The services the view models take from the application's container (the default
    /// <see cref="SimpleIoc"/>).
    /// </summary>
    public static class IoC
    {
        private static IDispatcherHelper s_dispatcherHelper;
        private static IUserDialogService s_userDialog;

        /// <summary>
        /// The instance registered for <typeparamref name="T"/>; default when none is.
        /// </summary>
        public static T Get<T>() where T : class =>
            SimpleIoc.Default.IsRegistered<T>() ? SimpleIoc.Default.GetInstance<T>() : default;

        /// <summary>
        /// The registered dispatcher, else one that posts to the context it was first asked for on.
        /// </summary>
        public static IDispatcherHelper DispatcherHelper
        {
            get => Get<IDispatcherHelper>() ?? (s_dispatcherHelper ?? (s_dispatcherHelper = new ContextDispatcherHelper()));
            set => s_dispatcherHelper = value;
        }

        /// <summary>
        /// The registered dialogs of the user, else those shown through the default dialog service.
        /// </summary>
        public static IUserDialogService UserDialog
        {
            get => Get<IUserDialogService>() ?? (s_userDialog ?? (s_userDialog = new UserDialogService()));
            set => s_userDialog = value;
        }
    }
}
