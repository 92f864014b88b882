/*
 * Finds homepage entries by reflection over every assembly loaded in the current app domain. In
 * each assembly, GetObjects picks the first concrete exported type that implements IHomepageAble,
 * creates a fresh instance and invokes a named method on it. GetEntries joins the entry lists from
 * all assemblies. HandleEntry asks each assembly in turn and passes the entry to the first one
 * whose list contains it. Failures in any assembly are swallowed, so that assembly is simply
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Returns object instances that implement the <see cref="IHomepageAble"/> interface
    /// </summary>
    public class HomepageManager
    {
        /// <summary>
        /// Interfaces are matched by their full name
        /// ("RenmeNia.ApplicationFramework.Public.IHomepageAble"), not by type identity.
        /// </summary>
        private static string HOMEPAGE_INTERFACE = $"{nameof(RenmeNia)}.{nameof(ApplicationFramework)}.{nameof(Public)}.{nameof(IHomepageAble)}";

        public static bool HandleEntry(HomepageEntry entry)
        {
            if (entry == null)
                return false;

            // search the entries manually
            foreach (Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    // Any result that is not exactly a List<HomepageEntry> becomes null, and the
                    // assembly is skipped.
                    var entries = GetObjects(loadedAssembly, HOMEPAGE_INTERFACE, nameof(IHomepageAble.GetHomepageEntries),  System.Array.Empty<object>()) as List<HomepageEntry>;
                    if (entries != null)
                    {
                        // Contains compares with Equals, so an equal entry from a new call also
                        // matches the given instance.
                        if (entries.Where(e => e != null).Contains(entry))
                        {
                            // GetObjects creates a separate instance for this call, distinct from
                            // the one that listed the entries.
                            object resultObj = GetObjects(loadedAssembly, HOMEPAGE_INTERFACE, nameof(IHomepageAble.HandleEntry), new object[] {entry});
                            // A null or non-bool result does not end the search; the loop goes on
                            // to the next assembly.
                            if (resultObj is bool result)
                                return result;
                        }
                    }
                }
                catch (Exception) { }
            }
            return  false;
        }

        /// <summary>
        /// Gets a list of <see cref="HomepageEntry"/>s by all classes that implement <seealso cref="IHomepageAble"/>
        /// </summary>
        public static List<HomepageEntry> GetEntries()
        {
            Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            var entries = new List<HomepageEntry>();

            foreach (Assembly loadedAssembly in loadedAssemblies)
            {
                try
                {
                    var localEntries = GetObjects(loadedAssembly, HOMEPAGE_INTERFACE, nameof(IHomepageAble.GetHomepageEntries), System.Array.Empty<object>()) as List<HomepageEntry>;
                    if (localEntries != null)
                    {
                        // Null items inside a list are kept here, unlike in HandleEntry.
                        entries.AddRange(localEntries);
                    }
                }
                catch (Exception){ }
            }

            return entries;
        }

        /// <summary>
        /// Executes a method in an assembly.
        /// </summary>
        /// <param name="interfaceName">Some class in the assembly has to implement this interface, or makes no sense anyway..</param>
        private static object GetObjects(Assembly assembly, string interfaceName, string methodName, object[] parameters)
        {
            Type declaringType = null;
            if (assembly.IsDynamic)
            {
                return null;
            }

            // Only the first matching type per assembly is used; further implementers in the same
            // assembly are ignored.
            Type type = assembly.GetExportedTypes().Where(x => !x.IsAbstract).ToList().FirstOrDefault(d => (d.GetInterfaces().ToList()).Exists(t => t.FullName == interfaceName));
            if (type != null)
            {
                declaringType = type;
            }

            if (declaringType == null)
            {
                return null;
            }

            // Lookup is by name only, so overloaded methods make GetMethod throw, which the
            // callers catch.
            var methodInfo = declaringType.GetMethod(methodName);
            if (methodInfo != null)
            {
                // This needs a public parameterless constructor.
                object instance = Activator.CreateInstance(declaringType);
                if (instance != null)
                {
                    try
                    {
                        // Exceptions raised inside the invoked method end up as a null result.
                        return methodInfo.Invoke(instance, parameters);
                    }
                    // ReSharper disable once EmptyGeneralCatchClause
                    catch (Exception)
                    {
                        // do not do anything
                    }
                }
            }

            return null;
        }

        public HomepageManager()
        {
        }
    }
}
