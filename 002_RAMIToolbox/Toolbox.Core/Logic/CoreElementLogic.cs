using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using EA;

namespace Toolbox.Core.Logic
{
    /// <summary>
    /// Finds elements in a repository.
    /// </summary>
    public static class CoreElementLogic
    {
        /// <summary>
        /// Pattern of numbered level keys: when every key of the level settings matches, the
        /// number in the first group orders the levels (e.g. "R1" before "R2"); otherwise the
        /// levels keep the order in which the settings list them.
        /// </summary>
        public static string LevelIdRegEx { get; set; } = @"^R(\d)";

        /// <summary>
        /// Returns every element of the repository, nested ones included, with the given type and
        /// stereotype, e.g. ("Class", "block"). An empty stereotype matches any.
        /// </summary>
        public static List<T> ExtractElementsByType<T>(Repository repository, string type, string stereotype)
        {
            // The element table is read whole and filtered here, so no value goes into the SQL text.
            var rows = XDocument.Parse(repository.SQLQuery("SELECT Object_ID, Object_Type, Stereotype FROM t_object;"))
                .Root.Descendants("Row");
            return rows
                .Where(row => (string)row.Element("Object_Type") == type
                              && (string.IsNullOrEmpty(stereotype) || (string)row.Element("Stereotype") == stereotype))
                .Select(row => (T)(object)repository.GetElementByID(int.Parse((string)row.Element("Object_ID"))))
                .ToList();
        }
    }
}
