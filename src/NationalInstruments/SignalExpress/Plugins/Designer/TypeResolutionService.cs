using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Windows.Forms;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.Designer
{
    /// <summary>
    /// Allows AppDomain-wide resolution of types
    /// </summary>
    public class TypeResolutionService : ITypeResolutionService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeResolutionService"/> class.
        /// </summary>
        public TypeResolutionService()
        {
        }

        #region ITypeResolutionService Members

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public Assembly GetAssembly(AssemblyName name)
        {
            return GetAssembly(name, true);
        }

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="throwOnErrors">if set to <c>true</c> [throw on errors].</param>
        /// <returns></returns>
        public Assembly GetAssembly(AssemblyName name, bool throwOnErrors)
        {
            // The assembly holding UserControl is returned whatever name or flag is passed.
            return Assembly.GetAssembly(typeof(UserControl));
        }

        /// <summary>
        /// Gets the path of assembly.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public string GetPathOfAssembly(AssemblyName name)
        {
            return null;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public Type GetType(string name)
        {
            return GetType(name, true);
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="throwOnError">if set to <c>true</c> [throw on error].</param>
        /// <returns></returns>
        public Type GetType(string name, bool throwOnError)
        {
            return GetType(name, throwOnError, false);
        }

        /// <summary>
        /// Maps each requested name to its resolved type. Failed lookups are not stored, so they
        /// repeat the full search on every call.
        /// </summary>
        private System.Collections.Hashtable ht = new System.Collections.Hashtable();

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="throwOnError">if set to <c>true</c> [throw on error].</param>
        /// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
        /// <returns></returns>
        public Type GetType(string name, bool throwOnError, bool ignoreCase)
        {
            // If we have the type already, then send the cached
            // version. This helps preventing deallocation problems.
            if (ht.ContainsKey(name))
            {
                return (Type)ht[name];
            }

            // Type.GetType finds types in the calling assembly and mscorlib, or in any assembly
            // when the name is assembly-qualified.
            Type t = Type.GetType(name);

            if (t != null)
            {
                ht[name] = t;
                return t;
            }

            // Fallback: every type of each assembly referenced by this assembly is scanned,
            // comparing full names exactly and case-sensitively.
            AssemblyName[] names = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                                      
            foreach (AssemblyName assemblyName in names)
            {                
                // Assembly.Load throws if a referenced assembly cannot be loaded, and GetTypes can
                // throw ReflectionTypeLoadException.
                Type[] types = Assembly.Load(assemblyName).GetTypes();

                foreach (Type currentType in types)
                {
                    if (currentType.FullName == name)
                    {
                        ht[name] = currentType;
                        return currentType;
                    }
                }
            }

            // Reached when no assembly has a match. The failure is reported through the message
            // sink and null is returned without an exception.
            MessageSink.Sink.DebugFail(this, "Couldn't find type.");
            return null;
        }

        /// <summary>
        /// References the assembly.
        /// </summary>
        /// <param name="name">The name.</param>
        public void ReferenceAssembly(AssemblyName name)
        {
        }

        #endregion
    }
}
