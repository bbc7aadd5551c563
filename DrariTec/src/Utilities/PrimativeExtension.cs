/*
 * XAML markup extension that returns a value of the type of whichever setter ran last.
 */
using Xamarin.Forms.Xaml;

namespace DrariTec.Utilities
{
    public class PrimativeExtension : IMarkupExtension
    {
        private object _value;
        public bool Bool { set => _value = value; }
        public int Int { set => _value = value; }
        public float Float { set => _value = value; }
        public double Double { set => _value = value; }

        /// <summary>
        /// Yields null when no setter was used; if several are used, the last one wins, e.g. Int=3
        /// then Bool=true gives true.
        /// </summary>
        public object ProvideValue(System.IServiceProvider serviceProvider) => _value;
    }
}
