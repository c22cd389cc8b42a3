/*
 * Resolves assemblies the runtime could not find. It first reuses an already loaded assembly with
 * the same simple name, ignoring case and version, and otherwise loads "<name>.dll" from the
 * program folder. It returns null when neither exists.
 */
using System;
using System.IO;
using System.Reflection;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Поиск сборок, которые не нашлись сами (дополнения и библиотеки из папки программы).
    /// </summary>
    public class CvType
    {
        public static Assembly ResolveExpectedAssembly(object sender, ResolveEventArgs args)
        {
            string aName = new AssemblyName(args.Name).Name;
            foreach (Assembly aAssembly in AppDomain.CurrentDomain.GetAssemblies())
                if (aAssembly.GetName().Name.Equals(aName, StringComparison.InvariantCultureIgnoreCase)) return aAssembly;
            string aFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, aName + ".dll");
            if (File.Exists(aFileName)) return Assembly.LoadFrom(aFileName);
            return null;
        }
    }
}
