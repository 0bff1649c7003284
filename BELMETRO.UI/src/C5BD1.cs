namespace BELMETRO.UI
{
    /// <summary>
    /// The program's hidden strings are not decoded here: every text gives empty text.
    /// </summary>
    internal static class C5BD1
    {
        internal static string c50CrQmICsBTBEw1s5J5d82s(string text)
        {
            return string.Empty;
        }
    }
}
