using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLite;
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.TeldeVex
{
    /// <summary>
    /// Helpers shared by the repositories.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The table names of the entity types loaded in this process: the TableAttribute name where
        /// one is given, else the type's name.
        /// </summary>
        public static List<string> GetTableNames()
        {
            var names = new List<string>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }

                foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && typeof(IEntity).IsAssignableFrom(t)))
                    names.Add(type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name);
            }
            return names;
        }
    }

    /// <summary>
    /// Debug output of the repositories.
    /// </summary>
    public static class Printer
    {
        public static void Debug(string message) => System.Diagnostics.Debug.WriteLine(message);
    }
}
