using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// The Data Store abstract base class is a data structure that can be resized on a bit level and provides
/// bitstream operations.  
/// </summary>
/// <remarks>
/// Data is stored most significant bit first.
/// </remarks>
[Serializable]
public abstract class DataStore
{
    #region Nonstatic Members

    /// <summary>
    /// The granularity of this DataStore, in bits.
    /// </summary>
    /// <remarks>
    /// This is 8 bits for ByteData, Stateless DataBuffers, and DynamicDataBuffers.  For FlattenedDataBuffers,
    /// it is the size of the underlying BaseType, which is 8, 16, 32, or 64.
    /// </remarks>
    public abstract int BitGranularity { get; }

    public abstract long MaxBitSize { get; }

    /// <summary>
    /// Indicates whether this DataStore is resizable.
    /// </summary>
    public abstract bool IsResizable { get; }

    /// <summary>
    /// Indicates whether this DataStore is read only.
    /// </summary>
    public abstract bool IsReadOnly { get; }

    /// <summary>
    /// Gets a value indicating whether access to the ICollection is synchronized (thread safe).
    /// </summary>
    public abstract bool IsSynchronized { get; }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the ICollection.
    /// </summary>
    public abstract object SyncRoot { get; }

    /// <summary>
    /// Gets/Sets the size of this DataStore, in bits.
    /// </summary>
    /// <value>integer</value>
    public abstract int BitSize { get; set; }

    /// <summary>
    /// Gets/Sets the size of this DataStore, in bits.
    /// </summary>
    /// <value>integer</value>
    /// <remarks>
    /// Note that get/set on LongBitSize may be slower than BitSize on DataStore classes that
    /// only support 32-bit addressing.
    /// </remarks>
    public abstract long LongBitSize { get; set; }

    /// <summary>
    /// Grows the size of this DataStore.
    /// </summary>
    /// <param name="i8Bits">The number of bits to grow by.</param>
    public abstract void GrowSize(long i8Bits);

    /// <summary>
    /// Gives DataStore a chance to reduce unused memory footprint.  This method is an advisory.  It may or may not
    /// have any effect.  DataStore automatically attempts to manage memory usage conservatively.  
    /// </summary>
    public abstract void TrimCapacity();

    /// <summary>
    /// Gets a string representation of the contents of the DataStore
    /// </summary>
    /// <returns>The result string</returns>
    public abstract override string ToString();

    /// <summary>
    /// Gets a string representation of the contents of the DataStore.  
    /// </summary>
    /// <returns>(where function is of the form 'DataStore("1011")</returns>
    public abstract string __repr__();

    /// <summary>
    /// Clones this DataStore
    /// </summary>
    /// <returns>The copied DataStore</returns>
    public abstract DataStore Clone();

    /// <summary>
    /// Creates a clone of the same type with the same data size, but without any initialization 
    /// (such as static or replicated patterns, and without any metadata such as error indices or cursor
    /// positions.)
    /// </summary>
    public abstract DataStore CreateSizeClone();

    /// <summary>
    /// Reads bits from the DataStore
    /// </summary>
    /// <param name="indices">The indices to read</param>
    public abstract DataStore Read(IndexList indices);

    /// <summary>
    /// Reads bits from the DataStore
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to begin reading</param>
    /// <param name="bitSize">The bit size to read</param>
    public abstract DataStore Read(int bitOffset, int bitSize);

    /// <summary>
    /// Reads bits from the DataStore
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to begin reading</param>
    /// <param name="bitSize">The bit size to read</param>
    public abstract DataStore Read(long bitOffset, long bitSize);

    /// <summary>
    /// Writes data to the DataStore
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="bitOffset">The offset to write data into</param>
    public abstract void Write(DataStore data, int bitOffset);

    /// <summary>
    /// Writes data to the DataStore
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="bitOffset">The offset to write data into</param>
    public abstract void Write(DataStore data, long bitOffset);

    /// <summary>
    /// Writes data to the DataStore
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="indices">The indices to write data into</param>
    public abstract void Write(DataStore data, IndexList indices);

    /// <summary>
    /// Writes data to the DataStore (will also resize DataStore if write goes past end of DataStore)
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="bitDstOffset">The offset to write data into</param>
    /// <param name="bitSize">The number of bits to write</param>
    public abstract void Write(DataStore data, int bitDstOffset, int bitSize);

    /// <summary>
    /// Writes data to the DataStore (will also resize DataStore if write goes past end of DataStore)
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="bitDstOffset">The offset to write data into</param>
    /// <param name="bitSize">The number of bits to write</param>
    public abstract void Write(DataStore data, long bitDstOffset, long bitSize);
    
    /// <summary>
    /// Copies data from one location in the DataStore to another location in this or another DataStore, resizing
    /// dst as necessary.
    /// </summary>
    /// <param name="bitOffsetDst">Where to write bits in this DataStore.</param>
    /// <param name="data">The DataStore from which to copy.</param>
    /// <param name="bitOffsetSrc">Where to read bits from.</param>
    /// <param name="bitSize">How many bits to copy.</param>
    public abstract void Copy(int bitOffsetDst, DataStore data, int bitOffsetSrc, int bitSize);

    /// <summary>
    /// Copies data from one location in this DataStore to another location in this or another DataStore, resizing
    /// dst as necessary.
    /// </summary>
    /// <param name="bitOffsetDst">Where to write bits in dst.</param>
    /// <param name="data">The DataStore from which to copy.</param>
    /// <param name="bitOffsetSrc">Where to read bits from.</param>
    /// <param name="bitSize">How many bits to copy.</param>
    public abstract void Copy(long bitOffsetDst, DataStore data, long bitOffsetSrc, long bitSize);

    /// <summary>
    /// Copies data from one location in the DataStore to another location in this or another DataStore, resizing
    /// dst and src as necessary.
    /// </summary>
    /// <param name="bitOffsetDst">Where to write bits in this DataStore.</param>
    /// <param name="dataSrc">The DataStore from which to copy.</param>
    /// <param name="indicesSrc">Where to read bits from.</param>
    public abstract void Copy(int bitOffsetDst, DataStore dataSrc, IndexList indicesSrc);

    /// <summary>
    /// Copies data from one location in the DataStore to another location in this or another DataStore, resizing
    /// dst and src as necessary.
    /// </summary>
    /// <param name="bitOffsetDst">Where to write bits in this DataStore.</param>
    /// <param name="dataSrc">The DataStore from which to copy.</param>
    /// <param name="indicesSrc">Where to read bits from.</param>
    public abstract void Copy(long bitOffsetDst, DataStore dataSrc, IndexList indicesSrc);

    /// <summary>
    /// Copies data from one location in the DataStore to another location in this or another DataStore, resizing
    /// dst and src as necessary.
    /// </summary>
    /// <param name="indicesDst">Where to write bits in this DataStore.</param>
    /// <param name="dataSrc">The DataStore from which to copy.</param>
    /// <param name="bitOffsetSrc">Where to read bits from.</param>
    public abstract void Copy(IndexList indicesDst, DataStore dataSrc, int bitOffsetSrc);

    /// <summary>
    /// Copies data from one location in the DataStore to another location in this or another DataStore, resizing
    /// dst and src as necessary.
    /// </summary>
    /// <param name="indicesDst">Where to write bits in this DataStore.</param>
    /// <param name="dataSrc">The DataStore from which to copy.</param>
    /// <param name="bitOffsetSrc">Where to read bits from.</param>
    public abstract void Copy(IndexList indicesDst, DataStore dataSrc, long bitOffsetSrc);

    /// <summary>
    /// Read a 32-bit uint from the data store
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    public abstract UInt32 ReadUInt32(int bitOffset);

    /// <summary>
    /// Read a 64-bit UInt from the data store
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    public abstract UInt64 ReadUInt64(int bitOffset);

    /// <summary>
    /// Read a 32-bit UInt from the data store
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    /// <param name="bitSize">The bit length of the data</param>
    public abstract UInt32 ReadUInt32(int bitOffset, int bitSize);

    /// <summary>
    /// Read a 64-bit uint from the data store
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    /// <param name="bitSize">The bit length of the data</param>
    public abstract UInt64 ReadUInt64(int bitOffset, int bitSize);

    /// <summary>
    /// Read a 32-bit uint from the data store (long bit offset)
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    public abstract UInt32 ReadUInt32(long bitOffset);

    /// <summary>
    /// Read a 64-bit uint from the data store (long bit offset)
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    public abstract UInt64 ReadUInt64(long bitOffset);

    /// <summary>
    /// Read a 32-bit UInt from the data store (long bit offset)
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    /// <param name="bitSize">The bit length of the data</param>
    public abstract UInt32 ReadUInt32(long bitOffset, long bitSize);

    /// <summary>
    /// Read a 64-bit uint from the data store (long bit offset)
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    /// <param name="bitSize">The bit length of the data</param>
    public abstract UInt64 ReadUInt64(long bitOffset, long bitSize);

    /// <summary>
    /// Write a 32-bit uint to a data store, overwriting existing bits but without resizing into unallocated bits
    /// (throws FixedSizeException)
    /// </summary>
    /// <param name="data">The data to write (typically of the same size as the number of bits being overwritten by
    /// the write)
    /// </param>
    /// <param name="bitOffset">The bit offset at which to begin writing the data </param>
    public abstract void WriteUInt32(UInt32 data, int bitOffset);

    /// <summary>
    /// Write a 64-bit uint to a data store, overwriting existing bits but without resizing into unallocated bits
    /// (throws FixedSizeException)
    /// </summary>
    /// <param name="data">The data to write (typically of the same size as the number of bits being overwritten by
    /// the write)
    /// </param>
    /// <param name="bitOffset">The bit offset at which to begin writing the data </param>
    public abstract void WriteUInt64(UInt64 data, int bitOffset);

    /// <summary>
    /// Write a 32-bit uint to a data store, overwriting existing bits but without resizing into unallocated bits
    /// (throws FixedSizeException)
    /// </summary>
    /// <param name="data">The data to write (typically of the same size as the number of bits being overwritten by
    /// the write)
    /// </param>
    /// <param name="bitOffset">The bit offset at which to begin writing the data </param>
    public abstract void WriteUInt32(UInt32 data, long bitOffset);

    /// <summary>
    /// Write a 64-bit uint to a data store, overwriting existing bits but without resizing into unallocated bits
    /// (throws FixedSizeException)
    /// </summary>
    /// <param name="data">The data to write (typically of the same size as the number of bits being overwritten by
    /// the write)
    /// </param>
    /// <param name="bitOffset">The bit offset at which to begin writing the data </param>
    public abstract void WriteUInt64(UInt64 data, long bitOffset);

    /// <summary>
    /// Write a 32-bit uint to a data store, overwriting existing bits but without resizing into unallocated bits
    /// (throws FixedSizeException)
    /// </summary>
    /// <param name="data">The data to write (typically of the same size as the number of bits being overwritten by
    /// the write)
    /// </param>
    /// <param name="bitOffset">The bit offset at which to begin writing the data </param>
    /// <param name="bitSize">The bit size of the data being written.</param>
    public abstract void WriteUInt32(UInt32 data, long bitOffset, int bitSize);

    /// <summary>
    /// Write data to the bit store, resizing if a write extends beyond the end of the current size, at the
    /// indices given.  Where the current size is less than the highest index, the gap is filled with zero bits.
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="indices">The indices at which to write the data</param>
    public virtual void WriteMakeRoom(DataStore data, IndexList indices)
    {
        // The size must reach one past the highest index, e.g. indices 3 and 10 need a BitSize of
        // 11; the store only grows here.
        int iNewEnd = 1 + indices.GetMaxIndex();
        if (BitSize < iNewEnd)
        {
            BitSize = iNewEnd;
        }

        // The resize runs first so that Write never goes past the end.
        Write(data, indices);
    }

    /// <summary>
    /// Write data to the bit store, resizing if a write extends beyond the end of the current size, at the
    /// offset given.  Where the current size is less than the write offset, the gap is filled with zero bits.
    /// </summary>
    /// <param name="data">The data to write</param>
    /// <param name="bitDstOffset">The bit offset at which to write the data</param>
    /// <param name="bitSize">The number of bits to write</param>
    public virtual void WriteMakeRoom(DataStore data, int bitDstOffset, int bitSize)
    {
        // The end is one past the last written bit, e.g. offset 12 and size 8 give 20.
        int iNewEnd = bitDstOffset + bitSize;
        if (BitSize < iNewEnd)
        {
            BitSize = iNewEnd;
        }

        Write(data, bitDstOffset, bitSize);
    }

    public abstract DataStore Copy(IndexList bitOffsetDst);

    /// <summary>
    /// Performs a bitwise operation to another part of the the DataStore.  Both src ranges must be of equal length.
    /// </summary>
    /// <param name="o4DstOffset">Where the result of the operation should be written.</param>
    /// <param name="o4DstSize">How many bits the operation should write.</param>
    /// <param name="cbdSrcA">If cbdSrcB is null: One of the two bit strings to perform the operation on.
    ///                       If cbdSrcB is not null: The DataBuffer on which to operate</param>
    /// <param name="o4SrcAOffset">The starting point of the first portion to operate on.</param>
    /// <param name="o4SrcASize">The size of the first portion to operate on.</param>
    /// <param name="cbdSrcB">If not null: A DataBuffer from which to read the second operand.
    ///                       If null: The DataStore on which to operate</param>
    /// <param name="o4SrcBOffset">The starting point of the second portion to operate on.</param>
    /// <param name="o4SrcBSize">The size of the second portion to operate on (must equal o4SrcASize).</param>
    /// <param name="eboType">The operation to perform.</param>
    public abstract void BitwiseOp(int o4DstOffset, 
                                   int o4DstSize, 
                                   DataStore cbdSrcA, 
                                   int o4SrcAOffset, 
                                   int o4SrcASize, 
                                   DataStore cbdSrcB, 
                                   int o4SrcBOffset, 
                                   int o4SrcBSize, 
                                   EBitwiseOperation eboType);

    /// <summary>
    /// Performs a bitwise operation to another part of the the DataStore.  Both src ranges must be of equal length.
    /// </summary>
    /// <param name="o4DstOffset">Where the result of the operation should be written.</param>
    /// <param name="o4DstSize">How many bits the operation should write.</param>
    /// <param name="cbdSrcA">If cbdSrcB is null: One of the two bit strings to perform the operation on.
    ///                       If cbdSrcB is not null: The DataBuffer on which to operate</param>
    /// <param name="o4SrcAOffset">The starting point of the first portion to operate on.</param>
    /// <param name="o4SrcASize">The size of the first portion to operate on.</param>
    /// <param name="cbdSrcB">If not null: A DataBuffer from which to read the second operand.
    ///                       If null: The DataStore on which to operate</param>
    /// <param name="o4SrcBOffset">The starting point of the second portion to operate on.</param>
    /// <param name="o4SrcBSize">The size of the second portion to operate on (must equal o4SrcASize).</param>
    /// <param name="eboType">The operation to perform.</param>
    public abstract void BitwiseOp(long o4DstOffset, 
                                   long o4DstSize, 
                                   DataStore cbdSrcA, 
                                   long o4SrcAOffset, 
                                   long o4SrcASize, 
                                   DataStore cbdSrcB, 
                                   long o4SrcBOffset, 
                                   long o4SrcBSize, 
                                   EBitwiseOperation eboType);

    /// <summary>
    /// Performs a masked comparison/match of a target value/pattern over an arbitrary range of the data buffer.
    /// </summary>
    /// <param name="bitOffset">The point on which to start the masked match.</param>
    /// <param name="bitSize">The size of the sampled value/pattern (before the mask is applied) and the target mask.</param>
    /// <param name="value">The value to mask.</param>
    /// <param name="mask">The masking value to apply to the value.</param>
    /// <returns>True if the masked value matches.</returns>
    public abstract bool MaskedMatch(int bitOffset, int bitSize, DataStore value, DataStore mask);

    /// <summary>
    /// Performs a masked comparison/match of a target value/pattern over an arbitrary range of the data buffer.
    /// </summary>
    /// <param name="indices">The points at which to perform the masked match.</param>
    /// <param name="value">The value to mask.</param>
    /// <param name="mask">The masking value to apply to the value.</param>
    /// <returns>True if the masked value matches.</returns>
    public abstract bool MaskedMatch(IndexList indices, DataStore value, DataStore mask);

    /// <summary>
    /// Read a byte array from the data store (with non-byte-aligned bit offset)
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start extracting the data, most significant bit first</param>
    /// <param name="byteCount">The byte size of the data</param>
    public abstract byte[] ReadByteArray(int bitOffset, int byteCount);

    /// <summary>
    /// Write a byte array to the data store.
    /// </summary>
    /// <param name="bitOffset">The bit offset at which to start writing the data, most significant bit first</param>
    /// <param name="data">The data</param>
    public abstract void WriteByteArray(byte[] data, int bitOffset);

    /// <summary>
    /// Inserts data into the data store, shifting everything after bitOffset down
    /// </summary>
    /// <param name="data">The data to insert</param>
    /// <param name="bitOffset">The bit offset at which to insert the data</param>
    public abstract void Insert(DataStore data, int bitOffset); 

    /// <summary>
    /// Inserts data into the data store, shifting everything after bitOffset down
    /// </summary>
    /// <param name="data">The data to insert</param>
    /// <param name="bitOffset">The bit offset at which to insert the data</param>
    public abstract void Insert(DataStore data, long bitOffset);

    /// <summary>
    /// Delete a given number of consecutive bits from a given offset in the datastore
    /// </summary>
    /// <param name="bitOffset"></param>
    /// <param name="bitSize"></param>
    public abstract void Delete(int bitOffset, int bitSize);

    /// <summary>
    /// Delete a given number of consecutive bits from a given offset in the datastore
    /// </summary>
    /// <param name="bitOffset"></param>
    /// <param name="bitSize"></param>
    public abstract void Delete(long bitOffset, long bitSize);

    /// <summary>
    /// Finds the last set bit in the dataStore within the specified range.
    /// </summary>
    /// <param name="bitOffset">Offset of the range to search.</param>
    /// <param name="bitSize">Size of the range to search.</param>
    /// <returns>Last set bit index, or -1 if no set bits.</returns>
    public abstract int FindLast(int bitOffset, int bitSize);

    /// <summary>
    /// Finds the last set bit in the dataStore within the specified range.
    /// </summary>
    /// <param name="bitOffset">Offset of the range to search.</param>
    /// <param name="bitSize">Size of the range to search.</param>
    /// <returns>Last set bit index, or -1 if no set bits.</returns>
    public abstract long FindLast(long bitOffset, long bitSize);

    /// <summary>
    /// Returns the result of comparing this range of this DataStore to the values in another range 
    /// in another DataStore. 
    /// </summary>
    /// <param name="bitOffset">The position in this DataStore at which to start comparing</param>
    /// <param name="bitSize">The size of the range to compare in this DataStore</param>
    /// <param name="data">The DataStore against which to compare the values in this range in this DataStore</param>
    /// <param name="dataBitOffset">The bit position in data at which to start comparing</param>
    /// <param name="dataBitSize">The size of the range to compare in data</param>
    /// <returns>0 if there are mismatches, 1 if they match, and -1 if the lengths differ</returns>
    public abstract int Compare(int bitOffset, int bitSize, DataStore data, int dataBitOffset, int dataBitSize);

    /// <summary>
    /// Returns the result of comparing this range of this DataStore to the values in another range 
    /// in another DataStore. 
    /// </summary>
    /// <param name="bitOffset">The position in this DataStore at which to start comparing</param>
    /// <param name="bitSize">The size of the range to compare in this DataStore</param>
    /// <param name="data">The DataStore against which to compare the values in this range in this DataStore</param>
    /// <param name="dataBitOffset">The bit position in data at which to start comparing</param>
    /// <param name="dataBitSize">The size of the range to compare in data</param>
    /// <returns>0 if there are mismatches, 1 if they match, and -1 if the lengths differ</returns>
    public abstract long Compare(long bitOffset, long bitSize, DataStore data, long dataBitOffset, long dataBitSize);

    /// <summary>
    /// Converts the range to a UInt32.
    /// </summary>
    /// <pre>
    /// Size must be UInt32.
    /// </pre>
    /// <returns>The value of the range.</returns>
    public abstract UInt32 ToUInt32(); 

    /// <summary>
    /// Converts the range to a hex string.
    /// </summary>
    public abstract string ToHex();
    /// <summary>
    /// Converts the range to a UInt64.
    /// </summary>
    /// <pre>
    /// Size must be UInt64.
    /// </pre>
    /// <returns>The value of the range.</returns>
    public abstract UInt64 ToUInt64();

    #endregion
}

/// <summary>
/// An ordered list of bit indices, exposed both as a non-generic IList and as
/// IEnumerable&lt;int&gt;.
/// </summary>
[Serializable]
public abstract class IndexList : IList, IEnumerable<int>
{
    /// <summary>
    /// By default only int indices are supported; subclasses that handle long indices override both
    /// flags.
    /// </summary>
    public virtual bool SupportsInt32Indices
    {
        get { return true; }
    }

    public virtual bool SupportsInt64Indices
    {
        get { return false; }
    }

    public virtual IEnumerable<long> AsLongEnumerable()
    {
        // Widens each index to long, but enumerates through the int enumerator, so it covers only
        // what that yields.
        return this.AsEnumerable().Select(x => (long)x);
    }

    public abstract void AdjustOffset(int offset);
    public abstract void AdjustOffset(long offset);

    public abstract void AppendIndex(int index);
    public abstract void AppendIndex(long index);

    public abstract void AppendRange(int firstIndex, int lastIndex);
    public abstract void AppendRange(long firstIndex, long lastIndex);

    public abstract IEnumerable<IndexRange> AsRangeEnumerable();
    public abstract IEnumerable<LongIndexRange> AsLongRangeEnumerable();

    public abstract void Clear();

    public abstract IndexList Copy();

    public abstract IndexList Copy(int adjustOffset);
    public abstract IndexList Copy(long adjustOffset);

    public abstract IndexList Concatenate(IndexList list);
     

    public abstract bool ContainsIndex(int index);
    public abstract bool ContainsIndex(long index);

    public abstract int Count { get; }
    public abstract long LongCount { get; }

    /// <summary>
    /// Equals and GetHashCode are both abstract, so each subclass must define them together and
    /// keep them consistent.
    /// </summary>
    public abstract override bool Equals(object o);

    /// <summary>
    /// IList.Add accepts only a boxed int, an IIndexRange or an IList; a boxed long throws
    /// ArgumentException here, unlike Contains.
    /// </summary>
    public int Add(object value)
    {
        if (value == null)
        {
            // Null is rejected rather than ignored.
            throw new ArgumentNullException("value", "Null argument passed to IndexList.Add");
        }

        // Count is taken before appending, so the returned position is where the first added index
        // lands.
        int i = Count;

        if (value is int)
        {
            AppendIndex((int)value);
        }
        else if (value is IIndexRange)
        {
            IIndexRange range = value as IIndexRange;
            // A range appends every index from First through Last.
            AppendRange(range.First, range.Last);
        }
        else if (value is IList)
        {
            // Each element is cast to int, so a list holding other types throws
            // InvalidCastException. Adding the list to itself enumerates a copy, so [1,2] becomes
            // [1,2,1,2].
            foreach (int j in value == this ? Copy() : value as IList)
            {
                AppendIndex(j);
            }
        }
        else
        {
            throw new ArgumentException("Argument is the wrong type.");
        }

        // Only the starting position is returned, even when a range or list added several indices.
        return i;
    }

    public bool Contains(object value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value", "Null argument passed to IndexList.Contains");
        }

        // Only a boxed int or long is accepted; other numeric types throw ArgumentException rather
        // than return false.
        if (value is int)
        {
            return ContainsIndex((int) value);
        }
        else if (value is long)
        {
            return ContainsIndex((long)value);
        }
        else
        {
            throw new ArgumentException(
                "Bad argument passed to IndexList.Contains of type " + value.GetType().ToString());
        }
    }


    public int IndexOf(object value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value", "Null argument passed to IndexList.IndexOf");
        }

        if (value is int)
        {
            return FindIndexPosition((int) value);
        }
        else if (value is long)
        {
            // The long position is cast to int without a check, so positions above int.MaxValue
            // lose their high bits.
            return (int)FindIndexPosition((long)value);
        }
        else
        {
            throw new ArgumentException(
                "Bad argument passed to IndexList.IndexOf of type " + value.GetType().ToString());
        }
    }

    public abstract int FindIndexPosition(int index);
    public abstract long FindIndexPosition(long index);

    /// <summary>
    /// The setter of the IList indexer calls this, so by default both insertion and indexed
    /// assignment throw.
    /// </summary>
    public virtual void Insert(int position, object value)
    {
        throw new NotSupportedException();
    }

    public abstract int First { get; }
    public abstract long LongFirst { get; }

    /// <summary>
    /// Derived from IsAdjustable, so subclasses control it only through that flag.
    /// </summary>
    public bool IsFixedSize
    {
        get { return !IsAdjustable; }
    }

    /// <summary>
    /// Derived from IsModifiable, so a list is read-only exactly when its count cannot change.
    /// </summary>
    public bool IsReadOnly
    {
        get { return !IsModifiable; }
    }

    /// <summary>
    /// This is the precursor to Enumeration; returns an int.
    /// </summary>
    public abstract IEnumerator<int> GetIntEnumerator();
    public abstract IEnumerator<long> GetLongEnumerator();

    /// <summary>
    /// Both the generic and the non-generic enumeration go through GetIntEnumerator; long indices
    /// need GetLongEnumerator.
    /// </summary>
    public virtual IEnumerator<int> GetEnumerator()
    {
        return GetIntEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetIntEnumerator();
    }

    public abstract override int GetHashCode();

    public abstract IndexList GetIntersectionWith(IndexList list);

    /// <summary>
    /// WriteMakeRoom uses this to size a DataStore before writing.
    /// </summary>
    public abstract int GetMaxIndex();
    public abstract long GetMaxLongIndex();

    public abstract int GetMinIndex();
    public abstract long GetMinLongIndex();

    public abstract int GetNextIndex(int index);
    public abstract long GetNextLongIndex(long index);

    public abstract int GetNthIndex(int n);
    public abstract long GetNthLongIndex(long n);

    // Note that we use Int32's here rather than enumerable
    //  for performance purposes
    public abstract void GetNthRange(int rangeN, out int first, out int last);
    public abstract void GetNthLongRange(int rangeN, out long first, out long last);

    public abstract int GetPrevIndex(int index);
    public abstract long GetPrevLongIndex(long index);

    public abstract void InsertRangeAtZero(int firstIndex, int lastIndex);
    public abstract void InsertRangeAtZero(long firstIndex, long lastIndex);

    public abstract void InsertIndexAscending(int index);
    public abstract void InsertIndexAscending(long index);

    public abstract bool IntersectsWith(IndexList list);

    /// <summary>
    /// Returns whether copy, adjust, and slice operations are O(n), O(1) respectively.
    /// </summary>
    public abstract bool IsAdjustable { get; }

    /// <summary>
    /// IsAscending is equivalent to IsSuccessive in current implementation.
    /// </summary>
    public abstract bool IsAscending { get; }

    public abstract bool IsSuccessive { get; }

    public abstract bool IsContiguous { get; }

    public abstract bool IsEmpty { get; }

    /// <summary>
    /// Returns whether modifications that change the number of indices in the list
    /// (e.g. through Remove(), RemoveAt(), and SetFromString()) will work without error.
    /// </summary>
    public abstract bool IsModifiable { get; }

    public abstract bool IsNonRepeating { get; }

    public abstract bool IsSubset(IndexList subIndexList);

    public abstract int Last { get; }
    public abstract long LongLast { get; }

    /// <summary>
    /// This method returns the number of ranges that would be needed to represent
    /// the IndexList in string form.
    /// </summary>
    public abstract int RangeCount { get; }

    /// <summary>
    /// Remove a index from the enumeration.  **MAY NOT BE MODIFIABLE**
    /// </summary>
    /// <param name="index">index to remove</param>
    /// <returns>true if a index was removed, false if index was not contained</returns>
    public abstract bool Remove(int index);
    public abstract bool Remove(long index);

    public abstract bool Remove(IndexList indices);

    /// <summary>
    /// IList.Remove returns void, so the bool from the typed overloads is dropped; removing an
    /// absent index raises no error.
    /// </summary>
    public void Remove(object value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value", "Null argument passed to IndexList.Remove");
        }

        if (value is int)
        {
            Remove((int)value);
        }
        else if (value is long)
        {
            Remove((long)value);
        }
        else
        {
            throw new ArgumentException(
                "Bad argument passed to IndexList.Remove of type " + value.GetType().ToString());
        }
    }

    /// <summary>
    /// A false result from the counted overload becomes ArgumentOutOfRangeException, as the IList
    /// contract expects.
    /// </summary>
    public void RemoveAt(int position)
    {
        if (!RemoveAt(position, 1))
        {
            throw new ArgumentOutOfRangeException();
        }
    }

    public abstract bool RemoveAt(int n, int removeCount);
    public abstract bool RemoveAt(long n, int removeCount);

    /// <summary>
    /// Returns an IndexList with the same indices as the current list's,
    /// but with the two ends of the index list reversed.
    /// </summary>
    public abstract IndexList Reverse();

    
    /// <summary>
    /// Returns an IndexList that has the indices of this IndexList, but with the
    /// index buffer shifted shiftCount bits toward the zero-side, readjusting zero
    /// as necessary.  
    /// 
    /// It is like rotating the zero index through the index list toward the first index of this
    /// IndexList.  In the case wheresuccessive indices are missing on the zero side, zero would be
    /// reajusted the number of indices to the zero side of the list.
    /// 
    /// To mathematically rotate a list of indices with zero as one possible index, would basically
    /// require the zero index be migrated toward the first index, but not past the zero.  This can only
    /// be achieved if there are enough empty indices at the end of the buffer.
    /// </summary>
    /// <param name="shiftCount">The number of index positions to shift</param>
    /// <returns>An IndexList in which each index has moved shiftCount positions to zero.</returns>
    public abstract IndexList RotateTowardFirst(int shiftCount);

    /// <summary>
    /// Returns an IndexList that has the indices of this IndexList, but with the
    /// index buffer shifted shiftCount bits toward the last-side, readjusting zero
    /// as necessary.  
    /// 
    /// This is the opposite of RotateTowardFirst, which rotates before adjust zero.  In
    /// this particular rotation, zero is adjusted before the rotation takes place.  This is equivalent to 
    /// shifting the indices away from zero the number of index positions away zero has been adjusted.
    /// 
    /// It can also be thought of rotating the indices such that a selected index becomes zero index.
    /// </summary>
    /// <param name="shiftCount">The number of positions to pivot around (step toward/away from zero)</param>
    /// <returns>An IndexList with each index shifted shiftCount positions toward the last index.</returns>
    public abstract IndexList RotateTowardLast(int shiftCount);

    public abstract void SetFromString(string strIndices);
    public abstract void SetFromString(string strIndices, EIndexListFactorySide startSide);
    
    public abstract void SimpleResize(int numIndices);
    
    /// <summary>
    /// <remarks>Note that Slicing does not result in an adjustment of zero. That must be done separately.</remarks>
    /// 
    /// Slices the IndexList given by the slicing IndexList.  
    /// 
    /// Given the IndexList [1-255], for example, [5-10].Slice[1-2] = [6,7],
    /// [5-10].Slice([1-2,4] = [6,7,9].  Given [1,2,3,5,20-30,50]
    /// .Slice([8,9,10,14-20,0-3,4,5]) = [2,3,5,20,21,22,30]
    /// </summary>
    /// <param name="slice">The IndexList used to select indicies from this IndexList</param>
    /// <returns>An IndexList of the same size as slice, but with the new index values.</returns>
    public abstract IndexList Slice(IndexList slice);

    /// <summary>
    /// Returns an IndexList of size toN-fromN+1, containing all the indices in this IndexList
    /// in the order from offset fromN to offset toN.  For example, given this IndexList of [1-5], 
    /// Slice(0,0) would contain only the first index, Slice(0,1) would contains indices 1 and 2,
    /// Slice(4,4) would contain only the fifth index, and Slice(5,5) would throw an exception.
    /// </summary>
    /// <param name="fromN">The IndexList is of size toN-fromN+1 and contains all the indices in this IndexList
    /// from offset fromN to offset toN.  If fromN is greater than toN, elements are returned in reverse order.</param>
    /// <param name="toN">See fromN</param>
    public abstract IndexList Slice(int fromN, int toN);
    public abstract IndexList Slice(long fromN, long toN);

    public abstract bool StartsWithZero { get; }

    public abstract IndexList Subdivide(int startPosition, int length);
    public abstract IndexList Subdivide(long startPosition, long length);

    /// <summary>
    /// Returns the index at the specified offset
    /// </summary>
    public abstract int this[int n]
    {
        get;
    }

    public abstract long this[long n]
    {
        get;
    }

    /// <summary>
    /// Implemented explicitly because the public int indexer has the same parameter type; the
    /// getter boxes GetNthIndex, and the setter inserts instead of replacing.
    /// </summary>
    object IList.this[int position]
    {
        get { return GetNthIndex(position); }
        set { Insert(position, value); }
    }

    public abstract override string ToString();
    public abstract string ToString(EIndexListFactorySide startSide, bool hex);

    /// <summary>
    /// Copying to an Array is not supported by default.
    /// </summary>
    public virtual void CopyTo(Array array, int index)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Not synchronized by default; a caller that locks must use SyncRoot, which is the list
    /// itself.
    /// </summary>
    public virtual bool IsSynchronized
    {
        get { return false; }
    }

    public virtual object SyncRoot
    {
        get { return this; }
    }
}


/// <summary>
/// Exception thrown for a Bad IndexList String
/// </summary>
[Serializable]
public class BadIndexListStringException : Exception
{
    /// <param name="message">The passed message</param>
    /// <param name="strIndices">The IList source String (Caret points to the wrapped character)</param>
    /// <param name="i">The cursor position into the String</param>
    internal BadIndexListStringException(string message, string strIndices, int i) : 
        base("Bad IndexList string:\n" + strIndices + "\n" + 
        new string(' ', i) + "^ (position " + i + ")\n" + message)
    {}
}

/// <summary>
/// Exception thrown when IndexList is not modifiable
/// </summary>
[Serializable]
public class IndexListNotModifiableException : Exception
{
    public IndexListNotModifiableException() : base("IndexList is not modifiable.")
    {
    }
}
