using System.Globalization;

/// <summary>
/// Stand-in for the string table of the tool that hid the program's own strings: the real table
/// can't be had, so this decodes nothing and returns the id's decimal text. What needs the real
/// words (property names raised through it, entity sets named through it, saved keys) gets this
/// text instead.
/// </summary>
internal static class StringLookup
{
    public static string A(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
