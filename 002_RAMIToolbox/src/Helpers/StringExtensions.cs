namespace RAMIToolbox.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Shortens a path to its last segment; the segment is cut to maxChars - 8 characters and
        /// prefixed with "..." and the separator. A path no longer than maxChars is returned
        /// unchanged.
        /// </summary>
        public static string ShortenPathString(this string pathstring, int maxChars, char pathSeparator = '/')
        {
            if (pathstring.Length <= maxChars)
                return pathstring;
            string takeConsiderate = pathstring;
            var charsLeft = 0;

            if (pathstring.Contains(pathSeparator.ToString()))
            {
                var lastIndexOfSlash = pathstring.LastIndexOf(pathSeparator);
                // With a trailing separator the segment before it is used, e.g. "a/b/" gives "b".
                if (lastIndexOfSlash != pathstring.Length - 1)
                {
                    takeConsiderate = pathstring.Substring(
                        lastIndexOfSlash + 1);
                }
                else
                {
                    takeConsiderate =
                        pathstring.Substring(0, pathstring.Length - 1);
                    lastIndexOfSlash = takeConsiderate.LastIndexOf(pathSeparator);
                    takeConsiderate =
                        takeConsiderate.Substring(lastIndexOfSlash + 1);
                }
                charsLeft++;
            }

            // With maxChars below 8 the Substring length is negative and throws.
            if (takeConsiderate.Length > maxChars - 8)
            {
                takeConsiderate = takeConsiderate.Substring(0, maxChars - 8);
                charsLeft++;
            }
            // The first cut already leaves exactly maxChars - 8 characters, so this branch cannot
            // run after it.
            if (takeConsiderate.Length > maxChars - 8)
            {
                takeConsiderate = takeConsiderate.Substring(
                    takeConsiderate.Length -
                    (maxChars - 8));
                charsLeft++;
            }
            // E.g. "dir/verylongname" with maxChars 12 gives ".../very".
            if (charsLeft > 0)
            {
                takeConsiderate = "..." + pathSeparator + takeConsiderate;
            }
            return takeConsiderate;
        }
    }
}
