using System;

namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// Represents the next field term in an IndexList
/// </summary>
[Serializable]
internal class RangeRecord : IIndexRange
{
    /// <summary>
    /// First and Last expose the fields through IIndexRange. Both read -1 until they are set.
    /// </summary>
    public int First
    {
        get { return firstValue; }
    }

    public int Last
    {
        get { return lastValue; }
    }

    /// <summary>
    /// A value of -1 marks an unset end. Clear restores this state and resets both operators to
    /// '\0'.
    /// </summary>
    internal int firstValue = -1;
    internal char firstSucceedingRelativeOperator;

    internal int lastValue = -1;
    internal char lastSucceedingRelativeOperator;


    internal void Clear()
    {
        this.firstValue = -1;
        this.firstSucceedingRelativeOperator = '\0';
        this.lastValue = -1;
        this.lastSucceedingRelativeOperator = '\0';
    }
};

/// <summary>
/// Represents the next field term in an IndexList, with long indices
/// </summary>
[Serializable]
internal class LongRangeRecord
{
    internal long firstValue = -1;
    /// <summary>
    /// The default operator here is the character '0', not '\0' as in RangeRecord. Clear restores
    /// '0', so a test for '\0' never matches a cleared record.
    /// </summary>
    internal char firstSucceedingRelativeOperator = '0';

    internal long lastValue = -1;
    internal char lastSucceedingRelativeOperator = '0';


    internal void Clear()
    {
        this.firstValue = -1;
        this.firstSucceedingRelativeOperator = '0';
        this.lastValue = -1;
        this.lastSucceedingRelativeOperator = '0';
    }
}
