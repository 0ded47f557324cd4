/*
 * Turns stored settings text into ints, bools and strings, and substitutes a fallback whenever the
 * text is empty or does not parse.
 */
namespace AlneZo
{
    /// <summary>
    /// Reads settings text with fallbacks: a value that does not parse gives the fallback.
    /// </summary>
    public static class DefaultValues
    {
        public static string Int()
        {
            return Int(0);
        }

        public static string Int(int value)
        {
            return value.ToString();
        }

        public static int Int(string value)
        {
            return Int(value, 0);
        }

        public static int Int(string value, int fallback)
        {
            int result;
            // int.TryParse fails on null, empty or non-numeric text, so for example Int("12a", 5)
            // gives 5.
            return int.TryParse(value, out result) ? result : fallback;
        }

        public static int Int(string value, string fallback)
        {
            // The fallback text is parsed as well, so Int("x", "7") gives 7 and Int("x", "y")
            // gives 0.
            return Int(value, Int(fallback, 0));
        }

        public static bool Bool(string value)
        {
            return Bool(value, false.ToString());
        }

        public static bool Bool(string value, string fallback)
        {
            bool result;
            if (bool.TryParse(value, out result))
            {
                return result;
            }
            // When neither the value nor the fallback parses, the result is false. bool.TryParse
            // ignores case, so "TRUE" and "true" both parse.
            return bool.TryParse(fallback, out result) && result;
        }

        public static string String(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
