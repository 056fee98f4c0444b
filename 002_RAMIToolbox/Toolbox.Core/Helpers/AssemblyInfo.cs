using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Toolbox.Core.Helpers
{
    /// <summary>
    /// Provides access to the location and version of an add-in assembly.
    /// </summary>
    public class AssemblyInfo
    {
        private readonly Assembly _assembly;

        public AssemblyInfo(Assembly assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// The folder the assembly was loaded from; the add-in's data files and AddIn.config live
        /// there.
        /// </summary>
        public string AssemblyDirectory
        {
            get
            {
                UriBuilder uri = new UriBuilder(_assembly.CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        public Version AssemblyVersion
        {
            get { return _assembly.GetName().Version; }
        }

        /// <summary>
        /// Returns the caller as "Type.Method", e.g. "Addin.EA_MenuClick", for log lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentMethod()
        {
            var method = new StackFrame(1).GetMethod();
            return method == null ? "" : method.DeclaringType?.Name + "." + method.Name;
        }
    }
}
