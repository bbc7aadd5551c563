/*
 * Calls the public static Initialize method, which may be inherited, of a named type in an
 * assembly already loaded into the current AppDomain.
 */
namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public static class DynamicLoader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InvokeStatic(string assembly, string qualifiedName, params object[] args)
        {
            AssemblyName assemblyRef = new AssemblyName(assembly);
            // Only assemblies already loaded are searched, and only by simple name, so any version
            // or culture in the string is ignored. No match gives null, and the next line then
            // throws.
            Assembly loadedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault<Assembly>(a => a.GetName().Name == assemblyRef.Name);
            Type target = loadedAssembly.GetType(qualifiedName);
            target.GetMethod("Initialize", BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.Static).Invoke(null, args);
        }
    }
}
