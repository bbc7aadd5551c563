/*
 * Declares a base class with two overridable boolean flags; as getter-only auto-properties with no
 * constructor, both read false unless a subclass overrides them.
 */
using System.Runtime.CompilerServices;
using System.Reactive.Subjects;
using System.Reactive.Linq;

using Newtonsoft.Json.Linq;

using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Base
{
    public class FileManagerHelperBase
    {
        public virtual bool HasManifest { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public virtual bool IsFileListUpdateRequired { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
