/*
 * Wraps one enum value together with a display name, which by default is the enum's own ToString
 * text.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Runtime.CompilerServices;

    public class EnumValueSelection<T> where T: Enum
    {
        private readonly T _value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnumValueSelection(T value)
        {
            this._value = value;
        }

        public T Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._value;
            }
        }

        /// <summary>
        /// Virtual so a subclass can show other text. By default DayOfWeek.Monday gives "Monday",
        /// and a combined flags value gives its names joined by commas.
        /// </summary>
        public virtual string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._value.ToString();
            }
        }
    }
}
