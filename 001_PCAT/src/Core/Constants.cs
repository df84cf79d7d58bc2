namespace PCAT.Core
{
    /// <summary>
    /// Separator sets for string.Split. They are arrays because .NET Framework has no
    /// Split(char, StringSplitOptions) overload.
    /// </summary>
    public static class Constants
    {
        public static readonly char[] NEW_LINE_SPLIT_CHARACTERS = { '\r', '\n' };

        public static readonly char[] COMMA_SPLIT_CHARACTER = { ',' };
    }
}
