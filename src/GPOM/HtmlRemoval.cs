/*
 * Strips markup from a string by copying only the characters that lie outside angle brackets.
 */
namespace GPOM
{
    public static class HtmlRemoval
    {
        /// <summary>
        /// Removes everything from a '&lt;' to the next '&gt;', so "&lt;b&gt;Gefunden&lt;/b&gt;" gives "Gefunden".
        /// </summary>
        public static string StripTagsCharArray(string source)
        {
            // The result can only shrink, so a buffer of the input's length is enough and
            // arrayIndex counts the characters kept; a null source throws here.
            char[] array = new char[source.Length];
            int arrayIndex = 0;
            bool inside = false;
            foreach (char let in source)
            {
                if (let == '<')
                {
                    inside = true;
                }
                else if (let == '>')
                {
                    // Both brackets are dropped themselves, and after an unclosed '<' nothing more
                    // is kept.
                    inside = false;
                }
                else if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
            }
            return new string(array, 0, arrayIndex);
        }
    }
}
