/*
 * Holds four free-text job note fields (user, location, job description and note) as settable
 * strings, with no checks on their length or content.
 */
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    /// <summary>
    /// Free-text job notes stored with a measurement.
    /// </summary>
    public class GeneralInfo : IGeneralInfo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GeneralInfo()
        { 
            {
                _user = "";
                _location = "";
                _jobDescription = "";
                _note = "";
            }
        }

        private string _user;
        /// <summary>
        /// User is an auto-property, so any string, null included, is stored exactly as given.
        /// </summary>
        public string User
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private string _location;

        public string Location
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private string _jobDescription;

        /// <summary>
        /// Job description text of any length is accepted; nothing trims, validates or limits it.
        /// </summary>
        public string JobDescription
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private string _note;

        /// <summary>
        /// Note follows the same rule as the other fields: the setter stores whatever string it
        /// receives.
        /// </summary>
        public string Note
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
