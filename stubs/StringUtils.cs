// Stand-in for the maker's Core.Lib string helpers: only the member the library calls.
using System.Globalization;

namespace Core.Lib.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// Parses a number such as "9.5" the same way on every culture.
        /// </summary>
        public static bool TryParseDouble(string value, out double result)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }
    }
}
