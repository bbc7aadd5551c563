/*
 * Registers T with a factory that resolves Lazy<T> from the same container and hands out its
 * Value.
 */
namespace BrireTo.SDK.LorvaDex.Extensions {
    using System;

    using GalaSoft.MvvmLight.Ioc;

    using BrireTo.SDK.LorvaDex.Sys;

    public static class SimpleIocExtensions {
        public static void RegisterLazy<T>(this SimpleIoc container) where T : class {
            container.Register(() => container.GetInstance<Lazy<T>>().Value);
        }
    }
}
