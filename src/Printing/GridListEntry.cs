namespace LORRIRIA.Printing
{
    /// <summary>
    /// One line of a report's information list: what it is and its value, e.g. "Delay:" and
    /// "01:30:00".
    /// </summary>
    public class GridListEntry
    {
        public GridListEntry()
        {
        }

        public GridListEntry(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }

    /// <summary>Makes the information line of one value.</summary>
    internal interface GridEntryGenerator<T>
    {
        GridListEntry GenerateEntry(T value);
    }

    /// <summary>Makes a named information line of one value.</summary>
    internal interface GridEntryGeneratorBase<T>
    {
        GridListEntry GenerateEntry(string name, T value);
    }

    /// <summary>Makes a named information line of two values.</summary>
    internal interface PairGridEntryGenerator<T1, T2>
    {
        GridListEntry GenerateEntry(string name, T1 value1, T2 value2);
    }

    /// <summary>Makes a named information line of three values.</summary>
    internal interface TripleGridEntryGenerator<T1, T2, T3>
    {
        GridListEntry GenerateEntry(string name, T1 value1, T2 value2, T3 value3);
    }
}
