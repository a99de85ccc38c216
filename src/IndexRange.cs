using System;

namespace Intel.DAL.Common.BinaryUtilities;

[Serializable]
public struct IndexRange
{
    internal int first;
    internal int last;

    public int First { get { return first; } }
    public int Last { get { return last; } }

    public static explicit operator IndexRange(LongIndexRange range)
    {
        // The conversion throws when either end exceeds int.MaxValue, so positive long values
        // never wrap in the casts below.
        if (range.First > int.MaxValue || range.Last > int.MaxValue) throw new ArgumentOutOfRangeException();
        return new IndexRange((int) range.First, (int) range.Last);
    }

    /// <summary>
    /// A single index gives a range where first equals last.
    /// </summary>
    public IndexRange(int index) { this.last = this.first = index; }
    public IndexRange(int firstIndex, int lastIndex) { this.first = firstIndex; this.last = lastIndex; }
}

[Serializable]
public struct LongIndexRange
{
    internal long first;
    internal long last;

    public long First { get { return first; } }
    public long Last { get { return last; } }

    /// <summary>
    /// Widening from int to long cannot lose a value, so no range check is needed.
    /// </summary>
    public static explicit operator LongIndexRange(IndexRange range)
    {
        return new LongIndexRange(range.First, range.Last);
    }

    internal LongIndexRange(long index) { this.last = this.first = index; }
    internal LongIndexRange(long firstIndex, long lastIndex) { this.first = firstIndex; this.last = lastIndex; }
}
