/*
 * Groups a display name, an InstrumentMode, LdbinFilename, three download and translate flags and
 * an IoFileInfo from the Legacy namespace. Every public property has a setter and no getter, so
 * callers can assign values through these properties but never read them back through them, and
 * the private m_ fields have no other accessor here.
 */
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Legacy;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class SlmFileInfo
    {
        private string m_strDisplayName;
        private InstrumentMode m_eMode;
        private string m_strLdbinFilename;
        private bool m_bMarkedForDownload;
        private bool m_bDownloadSucceeded;
        private bool m_bTranslateSucceeded;
        private IoFileInfo m_Iof;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlmFileInfo()
        {
        }

        public string DisplayName { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public InstrumentMode Mode { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public string LdbinFilename { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public bool MarkedForDownload { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public bool DownloadSucceeded { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public bool TranslateSucceeded { [MethodImpl(MethodImplOptions.NoInlining)]set { } }

        public IoFileInfo Iof { [MethodImpl(MethodImplOptions.NoInlining)]set { } }
    }
}
