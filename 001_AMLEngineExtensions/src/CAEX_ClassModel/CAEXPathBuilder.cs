namespace CAEX_ClassModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Builds and splits CAEX paths: "Lib/Class/SubClass" for classes, "ID:Interface" for
    /// interfaces, optionally prefixed with "alias@" for a class in a referenced document.
    /// </summary>
    public static class CAEXPathBuilder
    {
        public const char PathSeparator = '/';
        public const char InterfaceSeparator = ':';
        public const char AliasSeparator = '@';

        /// <summary>
        /// Joins the names of the elements, root first, for example "Lib/Class".
        /// </summary>
        public static string CAEXPath(List<XmlElement> elements)
        {
            return string.Join(PathSeparator.ToString(), elements.Select(e => e.GetAttribute("Name")));
        }

        /// <summary>
        /// The object names of a path; a part in square brackets may hold separators and is given
        /// without the brackets. The alias of "alias@Lib/Class" comes first with <paramref name="withAlias"/>
        /// and is dropped otherwise.
        /// </summary>
        public static IEnumerable<string> PathPartObjectNames(string path, bool withAlias)
        {
            StringBuilder part = new StringBuilder();
            int depth = 0;
            bool first = true;
            foreach (char c in path ?? string.Empty)
            {
                if (c == '[' || (c == ']' && depth > 0))
                {
                    depth += c == '[' ? 1 : -1;
                    if (depth > 1 || (c == ']' && depth > 0))
                        part.Append(c);
                }
                else if (depth == 0 && (c == PathSeparator || c == InterfaceSeparator || (first && c == AliasSeparator)))
                {
                    if (c != AliasSeparator || withAlias)
                        yield return part.ToString();
                    part.Clear();
                    first = false;
                }
                else
                {
                    part.Append(c);
                }
            }

            if (part.Length > 0)
                yield return part.ToString();
        }

        /// <summary>
        /// Writes the leading GUID of an interface path in its normal form, so that different spellings
        /// of one reference give the same key.
        /// </summary>
        /// <param name="isPath">true when the reference has more than one part</param>
        public static string NormalizePath(string path, out bool isPath)
        {
            List<string> parts = PathPartObjectNames(path, false).ToList();
            isPath = parts.Count > 1;
            if (path.IsInterfacePath() && parts[0].IsGUID())
                return parts[0].NormalizedGUID() + path.Substring(path.IndexOf(InterfaceSeparator));
            return path;
        }
    }

    /// <summary>
    /// String tests and conversions for IDs and paths.
    /// </summary>
    public static class CAEXStringExtensions
    {
        public static bool IsGUID(this string value)
        {
            Guid guid;
            return Guid.TryParse(value, out guid);
        }

        /// <summary>
        /// A GUID in the form "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx" (lower case); other strings unchanged.
        /// </summary>
        public static string NormalizedGUID(this string value)
        {
            Guid guid;
            return Guid.TryParse(value, out guid) ? guid.ToString("D") : value;
        }

        /// <summary>
        /// True for a reference to an interface, "ID:Interface".
        /// </summary>
        public static bool IsInterfacePath(this string value)
        {
            int colon = value == null ? -1 : value.IndexOf(CAEXPathBuilder.InterfaceSeparator);
            return colon > 0 && colon < value.Length - 1;
        }
    }
}
