/*
 * Archive is a base class for reading and writing typed values over a System.IO.Stream. The
 * ArchiveOp passed to its constructor picks one of two modes, Load or Store. It keeps a
 * BinaryWriter, a BinaryReader, that mode and a disposed flag as private state, and offers
 * set-only properties through which they can be assigned. Each value type has a virtual Write
 * overload and a matching virtual Read overload that hands the value back through an out
 * parameter, so a subclass such as MfcArchive can replace the handling of single types. Serialize
 * accepts any IArchive, and disposal follows the usual Dispose() / Dispose(bool) pattern.
 */
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;

namespace BrireTo.SDK.LorvaDex.Archive
{
    public class Archive : IArchive, IDisposable
    {
        /// <summary>
        /// Private, so subclasses reach it only through the set-only Writer property, which lets
        /// them assign a writer but not read one back.
        /// </summary>
        private BinaryWriter _writer;

        private BinaryReader _reader;

        /// <summary>
        /// Holds ArchiveOp.Load or ArchiveOp.Store; the enum has no other named members.
        /// </summary>
        private ArchiveOp _op;

        private bool _disposed;

        /// <summary>
        /// Protected and set-only: a subclass can write `Writer = w;`, but an expression such as
        /// `var w = Writer;` does not compile, because there is no getter.
        /// </summary>
        protected BinaryWriter Writer
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Unlike Writer and Operation, this setter is public, so any caller holding an Archive can
        /// assign it; it still has no getter.
        /// </summary>
        public BinaryReader Reader
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        protected ArchiveOp Operation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Declaring this constructor leaves the class with no parameterless one, so every subclass
        /// must chain to it, as MfcArchive does with base(stream, op).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Archive(Stream stream, ArchiveOp op)
        {
        }

        /// <summary>
        /// Overloads are chosen by the argument's static type: Write('A') binds here, Write(65)
        /// binds to Write(int), and only Write((byte)65) reaches Write(byte).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(char ch)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(byte n)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(ushort n)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(short n)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(uint n)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(int n)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(ulong n)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(long n)
        {
        }

        /// <summary>
        /// Literal suffixes pick among the three floating overloads: Write(1.5f) goes to float,
        /// Write(1.5) to double and Write(1.5m) to decimal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(float d)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(double d)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(decimal d)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(DateTime dt)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(bool b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(string s)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(Guid guid)
        {
        }

        /// <summary>
        /// Takes the whole array, with no length argument; the matching Read(out byte[], int)
        /// instead needs the caller to give the size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Write(byte[] buffer)
        {
        }

        /// <summary>
        /// Every Read returns its value through an out parameter, so each body must assign it on
        /// all paths; `default` yields null here and zero or false for the value types. MfcArchive
        /// overrides this overload, as it does the decimal, bool and DateTime ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out string s)
        {
            s = default;
        }

        /// <summary>
        /// The variable passed as out must match the parameter type exactly, so a ushort variable
        /// selects Read(out ushort), and an int variable cannot bind to Read(out long).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out byte n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out ushort n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out short n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out uint n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out int n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out ulong n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out long n)
        {
            n = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out char ch)
        {
            ch = default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out float d)
        {
            d = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out double d)
        {
            d = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out decimal d)
        {
            d = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out DateTime dt)
        {
            dt = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out bool b)
        {
            b = default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out Guid guid)
        {
            guid = default;
        }

        /// <summary>
        /// This is the only Read overload with an input as well as an out value: bufferSize tells
        /// it how many bytes the caller expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Read(out byte[] buffer, int bufferSize)
        {
            buffer = default;
        }

        /// <summary>
        /// Archive itself implements IArchive, so one Archive can be handed to another's Serialize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Serialize(IArchive ar)
        {
        }

        /// <summary>
        /// Public, non-virtual entry point of the dispose pattern; subclasses change disposal by
        /// overriding Dispose(bool) below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        /// <summary>
        /// Protected virtual hook of the dispose pattern; disposing tells a call from Dispose()
        /// apart from one made during finalization.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
