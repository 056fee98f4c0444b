/*
 * Shortens a path string for display by keeping only its last segment and then, if needed, only
 * the first maxChars minus 8 characters, with three dots and the separator in front.
 */
namespace RAMIToolbox.Helpers
{
    public static class StringExtensions
    {
        public static string ShortenPathString(this string pathstring, int maxChars, char pathSeparator = '/')
        {
            if (pathstring.Length <= maxChars)
                return pathstring;
            string shortened = pathstring;
            var cuts = 0;

            if (pathstring.Contains(pathSeparator.ToString()))
            {
                var lastIndexOfSlash = pathstring.LastIndexOf(pathSeparator);
                // A trailing separator is dropped first, so "a/dir/" keeps "dir".
                if (lastIndexOfSlash != pathstring.Length - 1)
                {
                    shortened = pathstring.Substring(
                        lastIndexOfSlash + 1);
                }
                else
                {
                    shortened =
                        pathstring.Substring(0, pathstring.Length - 1);
                    lastIndexOfSlash = shortened.LastIndexOf(pathSeparator);
                    shortened =
                        shortened.Substring(lastIndexOfSlash + 1);
                }
                cuts++;
            }

            // Example: "a/b/longname.txt" with maxChars 10 becomes "longname.txt", then "lo", and
            // is returned as ".../lo". A maxChars below 8 makes the Substring length negative,
            // which throws.
            if (shortened.Length > maxChars - 8)
            {
                shortened = shortened.Substring(0, maxChars - 8);
                cuts++;
            }
            if (shortened.Length > maxChars - 8)
            {
                shortened = shortened.Substring(
                    shortened.Length -
                    (maxChars - 8));
                cuts++;
            }
            if (cuts > 0)
            {
                shortened = "..." + pathSeparator + shortened;
            }
            return shortened;
        }
    }
}
