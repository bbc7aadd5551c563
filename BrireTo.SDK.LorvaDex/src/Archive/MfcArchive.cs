/*
 * MfcArchive is an Archive built on the same stream and mode. It overrides Read for decimal, bool,
 * DateTime and string, and adds Read overloads for DateTime? and CTime, plus a separately named
 * BaseRead for bool.
 */
using System;

namespace BrireTo.SDK.LorvaDex.Archive
{
    public class MfcArchive : Archive
    {
        /// <summary>
        /// Adds nothing of its own here; the stream and mode go straight to the Archive
        /// constructor, the only one available.
        /// </summary>
        public MfcArchive(System.IO.Stream stream, ArchiveOp op) : base(stream, op)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Read(out decimal d)
        {
            d = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Read(out bool b)
        {
            b = default;
        }

        /// <summary>
        /// Not an override and not virtual: it has its own name, so calling Read(out bool) never
        /// reaches it, and callers must pick it explicitly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BaseRead(out bool b)
        {
            b = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Read(out DateTime dt)
        {
            dt = default;
        }

        /// <summary>
        /// A new overload, not an override: DateTime? and DateTime are distinct types, so a
        /// DateTime? variable passed as out selects this method and a DateTime variable selects the
        /// override above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Read(out DateTime? dt)
        {
            dt = default;
        }

        /// <summary>
        /// Returns a CTime, a reference type, through the out parameter; `default` makes it null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Read(out CTime ct)
        {
            ct = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Read(out string s)
        {
            s = default;
        }
    }
}
