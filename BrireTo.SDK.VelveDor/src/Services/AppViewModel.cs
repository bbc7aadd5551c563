using System;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.VelveDor
{
    /// <summary>
    /// The state of the application the view models share: who is logged in.
    /// </summary>
    public class AppViewModel
    {
        private JObject _currentUser;

        public static AppViewModel Instance { get; } = new AppViewModel();

        /// <summary>
        /// Raised with the new user (null at log out).
        /// </summary>
        public event EventHandler<JObject> CurrentUserChanged;

        /// <summary>
        /// The logged-in user's information; null while nobody is logged in.
        /// </summary>
        public JObject GetCurrentUser() => _currentUser;

        public void SetCurrentUser(JObject user)
        {
            _currentUser = user;
            CurrentUserChanged?.Invoke(this, user);
        }
    }
}
