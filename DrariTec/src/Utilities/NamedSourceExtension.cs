using BrireTo.SDK.LorvaDex.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;

namespace DrariTec.Utilities
{
    /// <summary>
    /// Named source extension.
    /// </summary>
    public class NamedSourceExtension : IMarkupExtension
    {
        /// <summary>
        /// The key property.
        /// </summary>
        public static readonly BindableProperty KeyProperty = BindableProperty.Create("Key", typeof(string), typeof(NamedSourceExtension), propertyChanged: NamedSourceKeyChanged);
        /// <summary>
        /// The sources.
        /// </summary>
        private static Dictionary<string, WeakReference<object>> _sources = new Dictionary<string, WeakReference<object>>();
        /// <summary>
        /// The source.
        /// </summary>
        private string _source;

        /// <summary>
        /// Sets the key.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="value">Value.</param>
        public static void SetKey(BindableObject obj, string value)
        {
            obj.SetValue(KeyProperty, value);
        }

        /// <summary>
        /// Named source key changed.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void NamedSourceKeyChanged(BindableObject obj, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Add the specified key and target.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="target">Target.</param>
        public static void Add(string key, object target)
        {
            // Holds weak references, so a registered object can still be collected. Once it is,
            // lookups by its key return null.
            _sources[key] = new WeakReference<object>(target);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DrariTec.Utilities.NamedSourceExtension"/> class.
        /// </summary>
        public NamedSourceExtension()
        {
            // Until Source is set, lookups use the empty key.
            this._source = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DrariTec.Utilities.NamedSourceExtension"/> class.
        /// </summary>
        /// <param name="source">Source.</param>
        public NamedSourceExtension(string source)
        {
            this._source = source;
        }

        /// <summary>
        /// Sets the source.
        /// </summary>
        /// <value>The source.</value>
        public string Source
        {
            // Setting Source also drops a registration under that key whose target has been
            // collected. A null value throws from TryGetValue.
            set
            {
                this._source = value;
                if (_sources.TryGetValue(value, out WeakReference<object> wr) && !wr.TryGetTarget(out _))
                {
                    _sources.Remove(value);
                }
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            object result;
            // Returns null both for an unknown key and for a target that has been collected.
            if (_sources.TryGetValue(this._source, out WeakReference<object> wr) && wr.TryGetTarget(out result))
            {
                return result;
            }
            return null;
        }
    }
}
