namespace k
{
    internal partial class dl
    {
        /// <summary>
        /// The program's hidden strings are not decoded here: every id gives empty text.
        /// </summary>
        internal static string esp(int b)
        {
            return string.Empty;
        }

        /// <summary>
        /// Opaque check: true where the caller builds its controls (2068, 2072), false elsewhere.
        /// </summary>
        internal static bool esn(int b)
        {
            return b == 2068 || b == 2072;
        }
    }
}
