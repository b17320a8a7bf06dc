/*
 * String helpers for job file names: IsNumber checks every character with char.IsDigit, and ToInt
 * parses the string, returning 0 on failure.
 */
namespace IZConsoleHistory.Classes
{
    static class Extended
    {
        public static bool IsNumber(this string _string)
        {
            // An empty string has no characters, so it counts as a number.
            foreach (char item in _string)
            {
                if (!char.IsDigit(item))
                    return false;
            }
            return true;
        }

        public static int ToInt(this string _string)
        {
            int iResult = 0;
            int.TryParse(_string, out iResult);
            return iResult;
        }
    }
}
