/**************************************************************************\
**
**  Description: Provides an abstract way to handle different types of index lists which have the same 
**               size and pattern in different images likely. In this representational class, indices
**               start from zero as its base for its indices. This is a read-only class.
**               Supports ranges of Int32 or Int64.
**
\**************************************************************************/

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// Represents index list of size n starting from the index zero until n-1 continously without any empty or insertions.
    /// </summary>
    [Serializable()]
    public class IndexListSizeBased63 : IndexList, IEnumerable<long>
    {
        //We will store the last value.
        protected long last;

        /// <summary>
        /// Construct a new IndexListSizeBased object with numIndices elements indexed from zero onwards.
        /// </summary>
        /// <param name="size">The number of elements in this index list.</param>
        public IndexListSizeBased63(long size)
        {
            // Rejecting zero and negative sizes keeps last at 0 or more. IsEmpty always returning
            // false depends on this, and so does the unsigned comparison in GetNthLongIndex.
            if (size <= 0)
            {
                throw new Exception("This IndexListSizeBased must have non-zero size");
            }
            else
            {
                // The largest accepted size, long.MaxValue, gives last = long.MaxValue - 1, so
                // last + 1 in LongCount, Copy and the rotations cannot overflow.
                last = size - 1; //Store the last position to increase the index range checking performance.
            }
        }

        /// <summary>
        /// Adjust to the offset amount positively offset can be negative, but not logically usefull so it is not adjusted
        /// </summary>
        /// <param name="offset">The offset that is needed to add to existing indexes.</param>
        public override void AdjustOffset(long offset)
        {
            throw new IndexListNotModifiableException(); //Adjusted index list will not be SizeBased.
        }
        public override void AdjustOffset(int offset)
        {
            throw new IndexListNotModifiableException(); //Adjusted index list will not be SizeBased.
        }

        /// <summary>
        /// Adds an index to the start or end of the objects indices, according to the IndexSortOderIsAscending property of this object.
        /// </summary>
        /// <param name="index">The index to add to the ranges in this list.</param>
        public override void AppendIndex(long index)
        {
            throw new IndexListNotModifiableException();
        }
        public override void AppendIndex(int index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Inserts a single index either as a start or end to the set of indices.
        /// </summary>
        /// <param name="index">The index that is being added to the set of indices.</param>
        public override void InsertIndexAscending(long index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Inserts a single index either as a start or end to the set of indices.
        /// </summary>
        /// <param name="index">The index that is being added to the set of indices.</param>
        public override void InsertIndexAscending(int index)
        {
            throw new IndexListNotModifiableException();
        }

        public override void AppendRange(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override void AppendRange(int firstIndex, int lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override IEnumerable<IndexRange> AsRangeEnumerable()
        {
            // The checked cast throws OverflowException when last is past int.MaxValue. The long
            // range view does not have this limit.
            return new IndexRange[1] { new IndexRange(0, checked((int)last)) };
        }

        public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
        {
            return new LongIndexRange[1] { new LongIndexRange(0, last) };
        }

        public override IEnumerable<long> AsLongEnumerable()
        {
            // Returning this yields the indices lazily from the enumerator; no collection of
            // values is built.
            return this;
        }

        /// <summary>
        /// Clears out the indices and ranges so that this object becomes empty.
        /// </summary>
        public override void Clear()
        {
            throw new IndexListNotModifiableException();
        }

        public override IndexList Copy()
        {
            // last + 1 gives back the size, so the copy describes the same 0..last list.
            return new IndexListSizeBased63(last + 1); ;
        }

        public override IndexList Copy(long adjustOffset)
        {
            // A list with an offset no longer starts at zero, so the copy has to be of the
            // offset-and-size type.
            return new IndexListOffsetSize63(adjustOffset, last + 1);
        }

        public override IndexList Copy(int adjustOffset)
        {
            return new IndexListOffsetSize63(adjustOffset, last + 1);
        }

        /// <summary>
        /// Concatenates the given IndexList object to the end of this object using the property IndexSortOrderIsAscending.
        /// </summary>
        /// <param name="list">The index list to append to the end of this object.</param>
        /// <returns>A new concatenated IndexList object that was based on this object.</returns>
        public override IndexList Concatenate(IndexList list)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool IsAdjustable
        {
            get { return false; }
        }

        /// <summary>
        /// Checks if this object contains the given index.
        /// </summary>
        /// <param name="index">The index value to look for.</param>
        /// <returns>True if the index is found in this object, otherwise false.</returns>
        public override bool ContainsIndex(long index)
        {
            return index <= last && index >= 0;
        }

        /// <summary>
        /// Checks if this object contains the given index.
        /// </summary>
        /// <param name="index">The index value to look for.</param>
        /// <returns>True if the index is found in this object, otherwise false.</returns>
        public override bool ContainsIndex(int index)
        {
            return ContainsIndex((long)index);
        }


        /// <summary>
        /// Gets the total number of indices that are being represented in this index list.
        /// </summary>
        public override int Count
        {
            // For example, a size of 2147483648 has a LongCount that does not fit in an int, so
            // this throws OverflowException.
            get { return checked((int)LongCount); } // last is equal to size-1 because our First will always start from zero now.
        }

        /// <summary>
        /// Gets the total number of indices that are being represented in this index list.
        /// </summary>
        public override long LongCount
        {
            // This cannot overflow, because the constructor keeps last at long.MaxValue - 1 or
            // below.
            get { return last + 1; } // last is equal to size-1 because our First will always start from zero now.
        }

        public override bool Equals(object o)
        {
            IndexList indexList = o as IndexList;
            if (indexList == null)
            {
                return false;
            }
            else
            {
                // Any IndexList with a single range from 0 to the same last counts as equal,
                // whatever its concrete type.
                return indexList.LongFirst == 0 && indexList.LongLast == LongLast && indexList.RangeCount == 1;
            }
        }

        /// <summary>
        /// Finds the position of the given index value. (Returns its position from the start of this IndexList object).
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The position of this index from the start of this object. If the index is not found, then returns -1.</returns>
        public override long FindIndexPosition(long index)
        {
            // Because the list starts at zero with no gaps, the position of an index is the index
            // itself.
            if (index < 0 || index > last)
            {
                return -1;
            }
            else
            {
                return index;
            }
        }

        /// <summary>
        /// Finds the position of the given index value. (Returns its position from the start of this IndexList object).
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The position of this index from the start of this object. If the index is not found, then returns -1.</returns>
        public override int FindIndexPosition(int index)
        {
            // Positions equal indices here, so the result is either -1 or the int passed in, and
            // the checked cast never throws.
            return checked((int)FindIndexPosition((long)index));
        }

        /// <summary>
        /// Gets the first index in this IndexList object.
        /// </summary>
        public override int First
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the first index in this IndexList object.
        /// </summary>
        public override long LongFirst
        {
            get { return 0; }
        }

        public System.Collections.Generic.IEnumerator<long> GetEnumerator()
        {
            return GetLongEnumerator();
        }

        /// <summary>
        /// Gets the enumerator to enumerate all the indices (and not ranges) specified in this object one at a time.
        /// </summary>
        /// <returns>The enumerator to return individual indices specified in this object one by one.</returns>
        public override IEnumerator<long> GetLongEnumerator()
        {
            // The enumerator keeps its own copy of last. This list cannot change, so there is
            // nothing to invalidate the enumerator while it runs.
            return new IndexListSizeBased63Enumerator(last);
        }

        public override IEnumerator<int> GetIntEnumerator()
        {
            // This fails before any element is produced when last is past the int range. Because
            // of this, the unchecked cast in the Select below never wraps.
            if (last > int.MaxValue)
            {
                throw new System.OverflowException();
            }
            // The cast to IEnumerable<long> picks the generic GetEnumerator, which gives longs to
            // convert one at a time.
            return ((IEnumerable<long>)this).Select(x => (int)x).GetEnumerator();
        }

        public override int GetHashCode()
        {
            // The hash is the size, for example 10 when last is 9. The unchecked keeps sizes
            // beyond the int range from throwing; they wrap instead.
            return unchecked((int)this.last + 1);
        }

        public override IndexList GetIntersectionWith(IndexList list)
        {
            IndexListStandard63 newList = new IndexListStandard63();

            // Remove returns true only the first time a value is met, so an index repeated in the
            // other list appears once in the result. This loop runs over all last + 1 indices of
            // this list.
            HashSet<long> otherIndices = new HashSet<long>(list.AsLongEnumerable());
            foreach (long index in this.AsLongEnumerable())
            {
                if (otherIndices.Remove(index))
                {
                    // This list is enumerated from 0 upward, so each insertion keeps the new list
                    // ascending.
                    newList.InsertIndexAscending(index);
                }
            }
            return newList;
        }

        /// <summary>
        /// Finds the maximum index value in this IndexList.
        /// For empty IndexList objects, it must return minimum signed integer value.
        /// </summary>
        /// <returns>The maximum index value.</returns>
        public override long GetMaxLongIndex()
        {
            return last;
        }

        public override long GetMinLongIndex()
        {
            return 0;
        }

        /// <summary>
        /// Finds the maximum index value in this IndexList.
        /// For empty IndexList objects, it must return minimum signed integer value.
        /// </summary>
        /// <returns>The maximum index value.</returns>
        public override int GetMaxIndex()
        {
            // This throws OverflowException when last is past int.MaxValue. GetMaxLongIndex has no
            // such limit.
            return checked((int)last);
        }

        public override int GetMinIndex()
        {
            return 0;
        }

        /// <summary>
        /// Gets the next index i.e. immediately after the given index. If the given index is not found in the object, then returns -1.
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The next index after the specified index. If the given index is not found in this object, then returns -1.</returns>
        public override long GetNextLongIndex(long index)
        {
            // last itself has no successor, so the check uses >= and returns -1 for it.
            if (index < 0 || index >= last)
            {
                return -1;
            }
            else
            {
                return index + 1;
            }
        }

        /// <summary>
        /// Gets the next index i.e. immediately after the given index. If the given index is not found in the object, then returns -1.
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The next index after the specified index. If the given index is not found in this object, then returns -1.</returns>
        public override int GetNextIndex(int index)
        {
            // Gives -1 or index + 1. When index is int.MaxValue and last is larger, index + 1 is
            // 2147483648, and the checked cast throws OverflowException.
            return checked((int)GetNextLongIndex(index));
        }

        /// <summary>
        /// Gets the nth index from this IndexList.
        /// </summary>
        /// <param name="n">The position of the index that is being returned.</param>
        /// <returns>The nth index from this IndexList.</returns>
        public override long GetNthLongIndex(long n)
        {
            // A negative n turns into 2^63 or more when cast to ulong, and last is never negative,
            // so this one comparison rejects both negative and too large positions. For example,
            // with last = 9, n = -1 becomes 18446744073709551615 and n = 10 stays 10; both exceed
            // 9 and give -1.
            if ((unchecked((ulong)n)) > (unchecked((ulong)last)))//Make use of the fact that conversion from signed to unsigned reverses the sign. (Beautifull ah!?)
            {
                return -1;
            }
            else
            {
                return n;
            }
        }

        /// <summary>
        /// Gets the nth index from this IndexList.
        /// </summary>
        /// <param name="n">The position of the index that is being returned.</param>
        /// <returns>The nth index from this IndexList.</returns>
        public override int GetNthIndex(int n)
        {
            // The result is either -1 or n itself, so an int n always fits and this cast never
            // throws.
            return checked((int)GetNthLongIndex(n));
        }

        public override void GetNthLongRange(int rangeN, out long first, out long last)
        {
            if (rangeN == 0)
            {
                first = 0;
                // this.last is required here because the out parameter named last hides the field.
                last = this.last;
            }
            else
            {
                // Every rangeN other than 0, including negative ones, gives -1 for both ends,
                // because this list has exactly one range.
                first = -1;
                last = -1;
            }
        }

        public override void GetNthRange(int rangeN, out int first, out int last)
        {
            long tmp_first;
            long tmp_last;
            GetNthLongRange(rangeN, out tmp_first, out tmp_last);
            // Both casts throw OverflowException for range 0 when last exceeds int.MaxValue.
            first = checked((int)tmp_first);
            last = checked((int)tmp_last);
        }

        public override long GetPrevLongIndex(long index)
        {
            // Index 0 has no predecessor, so the check uses <= and returns -1 for it.
            if (index <= 0 || index > last)
            {
                return -1;
            }
            else
            {
                return index - 1;
            }
        }

        /// <summary>
        /// Gets the previous index i.e. immediately before the given index. If the given index is not found in the object, then returns -1.
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The previous index before the given index. If the given index is not found in this object, then returns -1.</returns>
        public override int GetPrevIndex(int index)
        {
            // The result is either -1 or index - 1, which is at least 0, so this cast never
            // throws.
            return checked((int)GetPrevLongIndex(index));
        }

        public override void InsertRangeAtZero(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override void InsertRangeAtZero(int firstIndex, int lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool IntersectsWith(IndexList list)
        {
            // This stops at the first index of the other list that falls in 0..last. When nothing
            // matches, the whole other list is enumerated.
            foreach (long otherIndex in list.AsLongEnumerable())
            {
                if (ContainsIndex(otherIndex))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool IsAscending
        {
            get { return true; }
        }

        public override bool IsContiguous
        {
            get { return true; }
        }

        public override bool IsEmpty
        {
            get { return false; }
        }

        public override bool IsModifiable
        {
            get { return false; }
        }

        public override bool IsNonRepeating
        {
            get { return true; }
        }

        public override bool IsSuccessive
        {
            get { return true; }
        }

        public override bool IsSubset(IndexList subIndexList)
        {
            // An empty list is always a subset. Otherwise checking only the minimum and maximum is
            // enough, because this list holds every value from 0 to last with no gaps. The &&
            // binds tighter than the ||.
            return subIndexList.IsEmpty || subIndexList.GetMinLongIndex() >= 0 && subIndexList.GetMaxLongIndex() <= last;
        }

        public override int Last
        {
            get { return checked((int)last); }
        }

        public override long LongLast
        {
            get { return last; }
        }

        public override int RangeCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Removes all the indices from this object which are specified in the given indices parameter.
        /// </summary>
        /// <param name="indices">The IndexList object whose indices are used to perform the removal.</param>
        /// <returns>True if any indices were removed, otherwise false.</returns>
        public override bool Remove(IndexList indices)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Finds and removes the first index found in this IndexList object.
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>True if the index was found and successfully removed, otherwise false.</returns>
        public override bool Remove(int index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Finds and removes the first index found in this IndexList object.
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>True if the index was found and successfully removed, otherwise false.</returns>
        public override bool Remove(long index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Removes removeCount number of indices from the nth position in this IndexList.
        /// </summary>
        /// <param name="n">The position to look for the first index.</param>
        /// <param name="removeCount">The total number of indices to remove starting from the nth position in this IndexList.</param>
        /// <returns>True if the range was successfully removed.</returns>
        /// <remarks>
        /// removeCount must be non-negative.
        /// The number of indices remaining in the object will be (old count - removeCount).
        /// </remarks>
        public override bool RemoveAt(int n, int removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Removes removeCount number of indices from the nth position in this IndexList.
        /// </summary>
        /// <param name="n">The position to look for the first index.</param>
        /// <param name="removeCount">The total number of indices to remove starting from the nth position in this IndexList.</param>
        /// <returns>True if the range was successfully removed.</returns>
        /// <remarks>
        /// removeCount must be non-negative.
        /// The number of indices remaining in the object will be (old count - removeCount).
        /// </remarks>
        public override bool RemoveAt(long n, int removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Makes a copy of the list, reverses the indices over the range starting from the first index to the last index.
        /// </summary>
        /// <returns>The reversed IndexList object.</returns>
        public override IndexList Reverse()
        {
            // The range runs from last down to 0, so the result is descending. That cannot be
            // expressed by this ascending-only type.
            return new IndexListStandard63(new LongIndexRange(last, 0));
        }

        /// <summary>
        /// Makes a new IndexList object with all the indices shifted towards the start of the list by the specified amount.  
        /// This rotation of indices wraps the first indices at the start of the object to the end.
        /// </summary>
        /// <param name="shiftCount">The amount to shift the indices.</param>
        /// <returns>The new IndexList object with the shifted indices.</returns>
        public override IndexList RotateTowardFirst(int shiftCount)
        {
            // A rotated list no longer starts at zero in order. For example, 0..9 rotated by 3
            // gives 3..9 then 0..2. The work is therefore handed to a general list built from this
            // one.
            return new IndexListStandard63(0, last + 1).RotateTowardFirst(shiftCount);
        }

        /// <summary>
        /// Makes a new IndexList object with all the indices shifted towards the end of the list by the specified amount.  
        /// This rotation of indices wraps the last indices at the end of the object to the start.
        /// </summary>
        /// <param name="shiftCount">The amount to shift the indices.</param>
        /// <returns>The new IndexList object with the shifted indices.</returns>
        public override IndexList RotateTowardLast(int shiftCount)
        {
            // The same applies here: a list rotated toward the end cannot stay size-based, so the
            // general list does the rotation.
            return new IndexListStandard63(0, last + 1).RotateTowardLast(shiftCount);
        }

        public override void SetFromString(string strIndices, EIndexListFactorySide startSide)
        {
            throw new IndexListNotModifiableException();
        }

        public override void SimpleResize(int numIndices)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Gets the subset of indices in the IndexList object from the specified start position to the end position.
        /// </summary>
        /// <param name="fromN">The start position of the range to return.</param>
        /// <param name="toN">The end position of the range to return.</param>
        /// <returns>The subset of indices in the IndexList object from the specified start position to the end position.</returns>
        public override IndexList Slice(int fromN, int toN)
        {
            return Slice((long)fromN, (long)toN);
        }

        /// <summary>
        /// Gets the subset of indices in the IndexList object from the specified start position to the end position.
        /// </summary>
        /// <param name="fromN">The start position of the range to return.</param>
        /// <param name="toN">The end position of the range to return.</param>
        /// <returns>The subset of indices in the IndexList object from the specified start position to the end position.</returns>
        public override IndexList Slice(long fromN, long toN)
        {
            // Positions and indices coincide, so both bounds must lie within 0..last. A fromN
            // greater than toN is not rejected; it is passed straight into LongIndexRange, the
            // same way Reverse builds its descending range.
            if (fromN >= 0 && fromN <= last && toN >= 0 && toN <= last)
            {
                return new IndexListStandard63(new LongIndexRange(fromN, toN));
            }
            else
            {
                throw new Exception("Slice is out of range from the source indexList");
            }
        }

        /// <summary>
        /// Gets the subset of indices in the IndexList object from the specified start position to the end position.
        /// </summary>
        /// <param name="slice">The index list object to use, the number of indices must be less than or equal to the number of indices in this IndexListStandard obejct.</param>
        public override IndexList Slice(IndexList slice)
        {
            if (slice.GetMaxIndex() <= last && slice.GetMinIndex() >= 0)
            {
                return slice.Copy();
            }
            else
            {
                throw new Exception("Slice is out of range from the source indexList");
            }
        }

        public override bool StartsWithZero
        {
            get { return true; }
        }

        public override IndexList Subdivide(int startPosition, int length)
        {
            return Subdivide((long)startPosition, (long)length);
        }

        public override IndexList Subdivide(long startIndex, long length)
        {
            // A zero length would otherwise ask for Slice(start, start - 1). That call throws when
            // start is 0 and gives a one-step reversed range when start is larger.
            if (length == 0)
            {
                return new IndexListStandard63();
            }
            return Slice(startIndex, startIndex + length - 1);
        }

        /// <summary>
        /// Gets the nth index from this IndexList.
        /// </summary>
        /// <param name="n">The position of the index to return. It is zero-based.</param>
        /// <returns>The index at the position n.</returns>
        public override int this[int n]
        {
            get { return GetNthIndex(n); }
        }

        /// <summary>
        /// Gets the nth index from this IndexList.
        /// </summary>
        /// <param name="i">The position of the index to return. It is zero-based.</param>
        /// <returns>The index at the position i.</returns>
        public override long this[long i]
        {
            get { return GetNthLongIndex(i); }
        }

        public override string ToString()
        {
            // A one-element list prints as "0" rather than "0:0". Otherwise the larger end comes
            // first, for example "9:0" for size 10.
            if (last != 0)
            {
                return last + ":0";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Converts the IndexList object to a string including the ":" delimiters.
        /// </summary>
        /// <returns>The converted string.</returns>
        public override string ToString(EIndexListFactorySide startSide, bool hex)
        {
            // With OverrideLeft, zero is written on the left, for example "0:9". Every other side
            // puts last first, for example "9:0".
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                if (hex == false)
                {
                    if (last != 0)
                    {
                        return last + ":0";
                    }
                    else
                    {
                        return "0";
                    }
                }
                else
                {
                    if (last != 0)
                    {
                        // For example, size 256 gives "0xFF:0x0". Hex output always carries the 0x
                        // prefix on both ends.
                        return "0x" + last.ToString("X") + ":0x" + "0";
                    }
                    else
                    {
                        return "0x0";
                    }
                }
            }
            else
            {
                if (hex == false)
                {
                    if (last != 0)
                    {
                        return "0" + ":" + last;
                    }
                    else
                    {
                        return "0";
                    }
                }
                else
                {
                    if (last != 0)
                    {
                        return "0x0" + ":0x" + last.ToString("X");
                    }
                    else
                    {
                        return "0x0";
                    }
                }
            }
        }

        /// <summary>
        /// Converts the IndexList object to a string including the ":" delimiters.
        /// </summary>
        public string ToString(EIndexListFactorySide startSide)
        {
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                if (last != 0)
                {
                    return last + ":0";
                }
                else
                {
                    return "0";
                }
            }
            else
            {
                if (last != 0)
                {
                    return "0" + ":" + last;
                }
                else
                {
                    return "0";
                }
            }
        }

        public override void SetFromString(string strIndices)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool SupportsInt32Indices
        {
            get { return false; }
        }
        public override bool SupportsInt64Indices
        {
            get { return true; }
        }

        public override void CopyTo(Array array, int index)
        {
            // Index i is written at array position index + i, so the array needs LongCount free
            // slots starting at index. For example, size 3 with index 5 fills slots 5, 6 and 7
            // with 0, 1 and 2.
            for (int i = 0; i <= last; i++)
            {
                array.SetValue(this[i], i + index);
            }
        }

        /// <summary>
        /// This enumerator yields 0 through last in ascending order.
        /// </summary>
        private class IndexListSizeBased63Enumerator : IEnumerator<long>
        {
            long last; //Contains last index. Not a nice idea to store this here. We needed faster index checks.

            long currentIndex = -1; //Starts from -1. Will move to the start position when MoveNext is called first.

            internal IndexListSizeBased63Enumerator(long last)
            {
                this.last = last; //Assign the last so that its value is stored in this object.
            }

            public long Current
            {
                get { return currentIndex; }
            }

            public void Dispose()
            {
                //There are no resources to dispose in our Enumerator.
            }

            object IEnumerator.Current
            {
                get { return currentIndex; }
            }

            public bool MoveNext()
            {
                // Once Current reaches last, further calls keep returning false and Current stays
                // at last.
                if (currentIndex < last)
                {
                    this.currentIndex++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                // Going back to -1 makes the next MoveNext yield 0 again.
                this.currentIndex = -1;
            }
        }
    }
}
