/*
 * A console program that runs in one pass: argument check, load, printed report, then container
 * write, with the int returned from Main as the process exit code. A single CAEXDocument is loaded
 * once and used by every later step.
 */
using System;
using System.Collections.Generic;
using System.IO;

using AML.Container;
using CAEX_ClassModel;
using CAEX_ClassModel.Validation;

namespace AMLEngineExample
{
    /// <summary>
    /// Loads the .aml file given on the command line, prints its validation issues, libraries and
    /// hierarchies, and writes the self-contained .amlx container beside it.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Returns 1 for a wrong argument count and 0 after the container is written; exceptions
        /// from loading or writing are not caught here.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: AMLEngineExample <file.aml>");
                return 1;
            }
            // The path is made absolute so the .amlx lands beside the input whatever the working
            // directory, e.g. "models/plant.aml" gives ".../models/plant.amlx".
            string amlPath = Path.GetFullPath(args[0]);
            CAEXDocument document = CAEXDocument.LoadFromFile(amlPath);

            Console.WriteLine("Validation issues:");
            foreach (ValidationElement issue in document.Tables.GetAllValidationIssues())
            {
                Console.WriteLine("  " + issue.OldGeneratedValidationText);
            }

            CAEXFileType caexFile = document.CAEXFile;
            // Each library kind has its own loop, so output is grouped by kind rather than by
            // document order.
            foreach (InterfaceClassLibType library in caexFile.InterfaceClassLibraries())
            {
                Console.WriteLine("InterfaceClassLib:  " + library.Name.Value);
            }
            foreach (RoleClassLibType library in caexFile.RoleClassLibraries())
            {
                Console.WriteLine("RoleClassLib:       " + library.Name.Value);
            }
            foreach (SystemUnitClassLibType library in caexFile.SystemUnitClassLibraries())
            {
                Console.WriteLine("SystemUnitClassLib: " + library.Name.Value);
            }
            foreach (InstanceHierarchyType hierarchy in caexFile.InstanceHierarchies())
            {
                Console.WriteLine("InstanceHierarchy:  " + hierarchy.Name.Value);
            }

            // The container step saves the document in place before packing it.
            string containerPath = Path.ChangeExtension(amlPath, ".amlx");
            // The list is passed in empty and read after the call; every entry it then holds is
            // printed.
            var missingParts = new List<string>();
            document.CreateAMLSelfContainingContainerWithAllReferencesResolved(containerPath, null, missingParts);
            Console.WriteLine("Written: " + containerPath);
            foreach (string missing in missingParts)
            {
                Console.WriteLine("  missing part: " + missing);
            }
            // Missing parts do not change the exit code.
            return 0;
        }
    }
}
