using System;
using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// Description of IndexList64.
/// </summary>
internal class RangeRecord64
{
     /// <summary>
     /// A value of -1 marks an unset end, matching INVALID_INDEX. Clear restores this state and
     /// resets both operators to '\0'.
     /// </summary>
     internal long firstValue = -1;
     internal char firstSucceedingRelativeOperator;
     
     internal long lastValue = -1;
     internal char lastSucceedingRelativeOperator;
    
     internal void Clear()
     {     
           this.firstValue = -1;
           this.firstSucceedingRelativeOperator = '\0';
           this.lastValue = -1;
           this.lastSucceedingRelativeOperator = '\0';
     }
}
  
/// <summary>
/// Description of IndexRange64.
/// </summary>
[ Serializable ]
public struct IndexRange64
{
    public long First { get { return first; } }
    public long Last  { get { return last;  } }
    
    /// <summary>
    /// A range built from one index has First equal to Last.
    /// </summary>
    internal IndexRange64(long index)              { this.last = this.first = index; }
    /// <summary>
    /// The int overload widens to long, so the stored value is unchanged.
    /// </summary>
    internal IndexRange64(int index)               { this.last = this.first = index; }
    internal IndexRange64(long firstIndex, long lastIndex) { this.first = firstIndex; this.last = lastIndex; }
    
    internal long first;
    internal long last;
}

/// <summary>
/// SerializableAttribute is not inherited, so each concrete subclass needs its own attribute to be
/// serializable.
/// </summary>
[ Serializable ]
public abstract class IndexList64 : IEnumerable<long>
{
    /// <summary>
    /// Each field is one static instance shared by every user. Any change made through a modifiable
    /// list would be seen by all of them.
    /// </summary>
    public static readonly IndexList64 FIXED_SIZE_1     = new IndexListSizeBased64( 1 );
    public static readonly IndexList64 FIXED_SIZE_2     = new IndexListSizeBased64( 2 );
    public static readonly IndexList64 FIXED_SIZE_4     = new IndexListSizeBased64( 4 );
    public static readonly IndexList64 FIXED_SIZE_8     = new IndexListSizeBased64( 8 );
    public static readonly IndexList64 FIXED_SIZE_16    = new IndexListSizeBased64( 16 );
    public static readonly IndexList64 FIXED_SIZE_32    = new IndexListSizeBased64( 32 );
    public static readonly IndexList64 FIXED_SIZE_64    = new IndexListSizeBased64( 64 );
    public static readonly IndexList64 SINGLE_0         = new IndexListSingle64( 0 );    
    
    /// <summary>
    /// This is the same -1 that RangeRecord64 uses to mark an unset value.
    /// </summary>
    public const       long            INVALID_INDEX    = -1;
    
    public abstract void AdjustOffset(long offset);
    
    public abstract void AppendIndex(long index);
    public abstract void AppendRange(long firstIndex, long lastIndex);
    
    public abstract IEnumerable<IndexRange64> AsRangeEnumerable();
    
    public abstract void Clear();
    
    public abstract IndexList64 Copy();
    public abstract IndexList64 Copy(long adjustOffset);
    public abstract IndexList64 Concatenate(IndexList64 list);  
    
    public abstract bool    ContainsIndex(long index);
           
    public abstract long Count { get; }
    
    public abstract override bool Equals(object o);
    
    public abstract long          FindIndexPosition(long index);
    
    public abstract long First { get; }
    
    public abstract IEnumerator<long> GetEnumerator();
    
    public abstract override int GetHashCode();
    
    public abstract long GetMaxIndex();
    public abstract long GetMinIndex();
    public abstract long GetNextIndex(long index);
    public abstract long GetNthIndex(long n);
    /// <summary>
    /// The range number is an int, which matches the int RangeCount, even though the indices
    /// themselves are long.
    /// </summary>
    public abstract void GetNthRange(int rangeN, out long first, out long last);
    public abstract long GetPrevIndex(long index);
    
    public abstract void InsertRangeAtZero(long firstIndex, long lastIndex);
    public abstract void InsertIndexSorted(long index);
    
    public abstract bool IntersectsWith(IndexList64 list);
    
    public abstract bool    IsAscending { get; }
    public abstract bool    IsSuccessive { get; }
    public abstract bool    IsContiguous { get; }
    public abstract bool    IsEmpty { get; }
    public abstract bool    IsModifiable { get; }
    public abstract bool    IsNonRepeating { get; }
    public abstract bool    IsSubset(IndexList64 subIndexList);
    
    public abstract long Last    { get; }
    
    public abstract int RangeCount { get; }

    public abstract bool Remove(long index);
    public abstract bool Remove(IndexList64 indicies);
    public abstract bool RemoveAt(long n, long removeCount);
    
    public abstract IndexList64 Reverse();
    public abstract IndexList64 RotateTowardFirst(long shiftCount);
    public abstract IndexList64 RotateTowardLast(long shiftCount);
    
    public abstract void SetFromString(string strIndices, EIndexListFactorySide startSide);
    
    public abstract void SimpleResize( long numIndices );
    public abstract IndexList64 Slice( IndexList64 slice );
    public abstract IndexList64 Slice( long fromN, long toN );
    
    public abstract bool StartsWithZero { get; }

    public abstract IndexList64 Subdivide( long startIndex, long length );
       
    public abstract long this[long i] { get; }
    
    public abstract string ToString(EIndexListFactorySide startSide);
    public abstract string ToString(EIndexListFactorySide startSide, bool hex);
    public abstract override string ToString();
    
    /// <summary>
    /// The non-generic enumerator forwards to the generic one, so both yield the same sequence.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
