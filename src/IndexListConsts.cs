using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// This class provides a list of the most common types of IndexLists as constants which
/// can be referenced without having to allocate new IndexList's and consume space.
/// </summary>
public static class IndexListConsts
{
    /// <summary>
    /// These are single shared instances. Referring to them avoids allocating an equal list each
    /// time.
    /// </summary>
    public static readonly IndexList SINGLE_0         = new IndexListSingle( 0 );
    public static readonly IndexList FIXED_SIZE_1     = new IndexListSizeBased( 1 );
    public static readonly IndexList FIXED_SIZE_2     = new IndexListSizeBased( 2 );
    public static readonly IndexList FIXED_SIZE_4     = new IndexListSizeBased( 4 );
    public static readonly IndexList FIXED_SIZE_8     = new IndexListSizeBased( 8 );
    public static readonly IndexList FIXED_SIZE_16    = new IndexListSizeBased( 16 );
    public static readonly IndexList FIXED_SIZE_32    = new IndexListSizeBased( 32 );
    public static readonly IndexList FIXED_SIZE_64    = new IndexListSizeBased( 64 );
    public static readonly IndexList FIXED_SIZE_128   = new IndexListSizeBased( 128 );
    
    /// <summary>
    /// The keys are 1 through 64 only. FIXED_SIZE_128 is not listed, so indexing with 128 or any
    /// other size throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<int, IndexList> FIXED_SIZE_TABLE = new Dictionary<int,IndexList>()
    {
        {1, FIXED_SIZE_1 },
        {2, FIXED_SIZE_2 },
        {4, FIXED_SIZE_4 },
        {8, FIXED_SIZE_8 },
        {16, FIXED_SIZE_16 },
        {32, FIXED_SIZE_32 },
        {64, FIXED_SIZE_64 },
    };
    /// <summary>
    /// The int and long sentinels are both -1. They differ only in type.
    /// </summary>
    public const       int            INVALID_INDEX    = -1;
    public const       long           INVALID_INDEX_LONG = -1;
}
