using System.Resources;

namespace AlveRex.MDMUtilities
{
    /// <summary>
    /// Localised texts, read from the string table embedded in the program (MDMStrings.resx).
    /// </summary>
    public static class MDMLocal
    {
        private static readonly ResourceManager strings =
            new ResourceManager("AlveRex.MDMUtilities.MDMStrings", typeof(MDMLocal).Assembly);

        /// <summary>
        /// A key that the table does not hold comes back as the key itself.
        /// </summary>
        public static string getString(string key)
        {
            string value = strings.GetString(key);
            return value ?? key;
        }
    }
}
