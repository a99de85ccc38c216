/**************************************************************************\
**
**  Description: Provides an abstract way to handle different types of index lists which have the same 
**               size and pattern in different images likely. In this representational class, indices
**               start from zero as its base for its indices. This is a read-only class.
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
    public class IndexListSizeBased : IndexList
    {
        //We will store the last value.
        protected int last;

        /// <summary>
        /// Construct a new IndexListSizeBased object with numIndices elements indexed from zero onwards.
        /// </summary>
        /// <param name="size">The number of elements in this index list.</param>
        public IndexListSizeBased(int size)
        {
            if (size <= 0)
            {
                throw new Exception("This IndexListSizeBased must have non-zero size");
            }
            else
            {
                last = size - 1; //Store the last position to increase the index range checking performance.
            }
        }

        /// <summary>
        /// Adjust to the offset amount positively offset can be negative, but not logically usefull so it is not adjusted
        /// </summary>
        /// <param name="offset">The offset that is needed to add to existing indexes.</param>
        public override void AdjustOffset(int offset)
        {
            throw new IndexListNotModifiableException(); //Adjusted index list will not be SizeBased.
        }

        /// <summary>
        /// Adds an index to the start or end of the objects indices, according to the IndexSortOderIsAscending property of this object.
        /// </summary>
        /// <param name="index">The index to add to the ranges in this list.</param>
        public override void AppendIndex(int index)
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
        
        public override void AppendRange(int firstIndex, int lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override IEnumerable<IndexRange> AsRangeEnumerable()
        {
            return new IndexRange[1] { new IndexRange(0, last) } ;
        }

        public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
        {
            return new LongIndexRange[1] { new LongIndexRange(0, last) };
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
            return new IndexListSizeBased(last + 1);;
        }

        public override IndexList Copy(int adjustOffset)
        {
            // A shifted list no longer starts at zero, so it is returned as an IndexListOffsetSize
            // made from the offset and the count (last + 1).
            return new IndexListOffsetSize(adjustOffset, last + 1);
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

        /// <summary>
        /// Checks if this object contains the given index.
        /// </summary>
        /// <param name="index">The index value to look for.</param>
        /// <returns>True if the index is found in this object, otherwise false.</returns>
        public override bool ContainsIndex(int index)
        {
            return index <= last && index >= 0;
        }

        /// <summary>
        /// Gets the total number of indices that are being represented in this index list.
        /// </summary>
        public override int Count
        {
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
                // This matches any IndexList with one range from 0 to last, whatever its concrete
                // type. GetHashCode returns Count so that equal lists give equal hashes.
                return indexList.First == 0 && indexList.Last == last && indexList.RangeCount == 1;
            }
        }

        /// <summary>
        /// Finds the position of the given index value. (Returns its position from the start of this IndexList object).
        /// </summary>
        /// <param name="index">The index to search for.</param>
        /// <returns>The position of this index from the start of this object. If the index is not found, then returns -1.</returns>
        public override int FindIndexPosition(int index)
        {
            if (index < 0 || index > last)
            {
                return -1;
            }
            else
            {
                // Because the list starts at zero and has no gaps, an index's position is the
                // index itself.
                return index;
            }
        }

        /// <summary>
        /// Gets the first index in this IndexList object.
        /// </summary>
        public override int First
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the enumerator to enumerate all the indices (and not ranges) specified in this object one at a time.
        /// </summary>
        /// <returns>The enumerator to return individual indices specified in this object one by one.</returns>
        public override IEnumerator<int> GetIntEnumerator()
        {
            return new IndexListSizeBasedEnumerator(last);
        }

        public override int GetHashCode()
        {
            return this.last + 1;
        }

        public override IndexList GetIntersectionWith(IndexList list)
        {
            IndexListStandard newList = new IndexListStandard();

            // The result follows this list's ascending order and holds each shared index once. If
            // the other list is empty, the result is an empty IndexListStandard.
            HashSet<int> otherIndices = new HashSet<int>(list.AsEnumerable());
            foreach (int index in this)
            {
                if (otherIndices.Remove(index))
                {
                    newList.AppendIndex(index);
                }
            }
            return newList;
        }

        /// <summary>
        /// Finds the maximum index value in this IndexList.
        /// For empty IndexList objects, it must return minimum signed integer value.
        /// </summary>
        /// <returns>The maximum index value.</returns>
        public override int GetMaxIndex()
        {
            return last;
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
        public override int GetNextIndex(int index)
        {
            // Casting to uint turns any negative index into a huge value, so one comparison
            // rejects both negatives and last itself. For example, with last 4: index 2 gives 3,
            // index 4 gives -1, and index -1 becomes 0xFFFFFFFF and gives -1.
            if (unchecked((uint)index >= (uint)last))
            {
                return -1;
            }
            else
            {
                return index + 1;
            }
        }

        /// <summary>
        /// Gets the nth index from this IndexList.
        /// </summary>
        /// <param name="n">The position of the index that is being returned.</param>
        /// <returns>The nth index from this IndexList.</returns>
        public override int GetNthIndex(int n)
        {
            // Here the comparison is > rather than >=, so n == last is still valid. With last 4: n
            // 4 gives 4, and n -1 or 5 gives -1.
            if ((unchecked((uint)n))>(unchecked((uint)last)))//Make use of the fact that conversion from signed to unsigned reverses the sign. (Beautifull ah!?)
            {
                return -1;
            }
            else
            {
                return n;
            }
        }

        public override void GetNthRange(int rangeN, out int first, out int last)
        {
            if (rangeN == 0)
            {
                first = 0;
                // The out parameter named last hides the field, so the field must be read through
                // this.
                last = this.last;
            }
            else
            {
                first = -1;
                last = -1;
            }
        }

        public override int GetPrevIndex(int index)
        {
            // Index 0 has no predecessor, so this returns -1 for it as well as for indices outside
            // the list.
            if (index <= 0 || index > last)
            {
                return -1;
            }
            else
            {
                return index - 1;
            }
        }

        public override void InsertRangeAtZero(int firstIndex, int lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool IntersectsWith(IndexList list)
        {
            foreach (int otherIndex in list)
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
            // && binds tighter than ||, so an empty list passes. Otherwise checking only the min
            // and max is enough, because this list holds every index between 0 and last.
            return subIndexList.IsEmpty || subIndexList.GetMinIndex() >= 0 && subIndexList.GetMaxIndex() <= last;
        }

        public override int Last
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
        /// Makes a copy of the list, reverses the indices over the range starting from the first index to the last index.
        /// </summary>
        /// <returns>The reversed IndexList object.</returns>
        public override IndexList Reverse()
        {
            // The single range runs from last down to 0, so the indices come out in descending
            // order.
            return new IndexListStandard(new IndexRange(last, 0));
            
        }

        /// <summary>
        /// Makes a new IndexList object with all the indices shifted towards the start of the list by the specified amount.  
        /// This rotation of indices wraps the first indices at the start of the object to the end.
        /// </summary>
        /// <param name="shiftCount">The amount to shift the indices.</param>
        /// <returns>The new IndexList object with the shifted indices.</returns>
        public override IndexList RotateTowardFirst(int shiftCount)
        {
            // This list is expanded into an IndexListStandard starting at 0 with last + 1 indices,
            // and rotation follows that type's rules.
            return new IndexListStandard(0, last + 1).RotateTowardFirst(shiftCount);
        }

        /// <summary>
        /// Makes a new IndexList object with all the indices shifted towards the end of the list by the specified amount.  
        /// This rotation of indices wraps the last indices at the end of the object to the start.
        /// </summary>
        /// <param name="shiftCount">The amount to shift the indices.</param>
        /// <returns>The new IndexList object with the shifted indices.</returns>
        public override IndexList RotateTowardLast(int shiftCount)
        {
            return new IndexListStandard(0, last + 1).RotateTowardLast(shiftCount);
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
            // Both ends must lie within 0..last. Since positions equal indices, the positions are
            // used directly as the range. Out-of-range requests throw rather than returning an
            // empty list.
            if (fromN >= 0 && fromN <= last && toN >= 0 && toN <= last)
            {
                return new IndexListStandard(new IndexRange(fromN, toN));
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
                // Positions equal indices in this list, so selecting the slice's positions gives
                // the same indices as the slice itself.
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

        public override IndexList Subdivide(int startIndex, int length)
        {
            // Length 0 is handled before Slice, which would otherwise receive toN = startIndex -
            // 1. As an example, start 2 with length 3 gives Slice(2, 4).
            if (length == 0)
            {
                return new IndexListStandard();
            }
            return Slice(startIndex, startIndex + length - 1);
        }

        /// <summary>
        /// Gets the nth index from this IndexList.
        /// </summary>
        /// <param name="i">The position of the index to return. It is zero-based.</param>
        /// <returns>The index at the position i.</returns>
        public override int this[int i]
        {
            get { return GetNthIndex(i); }
        }

        public override string ToString()
        {
            // The default text lists the high end first; for example, size 5 gives "4:0", and size
            // 1 gives "0".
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
            // OverrideLeft puts zero first, as in "0:4". The hex forms use uppercase digits, so
            // last 255 gives "0xFF:0x0", or "0x0:0xFF" with OverrideLeft.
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

#region "choices"
        public override void AdjustOffset(long offset)
        {
            throw new IndexListNotModifiableException();
        }

        public override void AppendIndex(long index)
        {
            throw new IndexListNotModifiableException();
        }

        public override void AppendRange(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// The long overloads reject values above int.MaxValue before narrowing to int, then defer
        /// to the int overloads.
        /// </summary>
        public override IndexList Copy(long adjustOffset)
        {
            if (adjustOffset > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return new IndexListOffsetSize((int)adjustOffset, last + 1);
        }

        public override bool ContainsIndex(long index)
        {
            if (index > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return ContainsIndex((int)index);
        }

        public override long LongCount
        {
            get { return Count; }
        }

        public override long FindIndexPosition(long index)
        {
            if (index > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return FindIndexPosition((int)index);
        }

        public override long LongFirst
        {
            get { return First; }
        }

        public override IEnumerator<long> GetLongEnumerator()
        {
            return this.AsLongEnumerable().GetEnumerator();
        }

        public override long GetMaxLongIndex()
        {
            return GetMaxIndex();
        }

        public override long GetMinLongIndex()
        {
            return GetMinIndex();
        }

        public override long GetNextLongIndex(long index)
        {
            if (index > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return GetNextIndex((int)index);
        }
        public override long GetNthLongIndex(long n)
        {
            if (n > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return GetNthIndex((int)n);
        }


        public override void GetNthLongRange(int rangeN, out long first, out long last)
        {
            int tmp_first;
            int tmp_last;
            // The int range is widened into the long out parameters; range 0 gives 0..last and any
            // other range gives -1, -1.
            GetNthRange(rangeN, out tmp_first, out tmp_last);
            first = tmp_first;
            last = tmp_last;
        }


        public override long GetPrevLongIndex(long index)
        {
            if (index > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return GetPrevIndex((int)index);
        }

        public override void InsertRangeAtZero(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override void InsertIndexAscending(long index)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool IsAdjustable
        {
            get { return false; }
        }

        public override long LongLast
        {
            get { return Last; }
        }

        public override bool Remove(long index)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool RemoveAt(long n, int removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        public override void SetFromString(string strIndices)
        {
            throw new IndexListNotModifiableException();
        }

        public override IndexList Slice(long fromN, long toN)
        {
            if (fromN > int.MaxValue || toN > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return(Slice((int)fromN, (int)toN));
        }

        public override IndexList Subdivide(long startPosition, long length)
        {
            if (startPosition > int.MaxValue || length > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            return Subdivide((int)startPosition, (int)length);
        }

        public override long this[long n]
        {
            get {
                if (n > int.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return this[(int)n];
            }
        }


#endregion

        public override void CopyTo(Array array, int index)
        {
            // This writes Count values starting at array[index], so the array needs room for last
            // + 1 slots from there; for example, last 2 with index 5 fills slots 5, 6 and 7.
            for (int i = 0; i <= last; i++)
            {
                array.SetValue(this[i], i + index);
            }
        }

        private class IndexListSizeBasedEnumerator : IEnumerator<int>
        {
            int last; //Contains last index. Not a nice idea to store this here. We needed faster index checks.

            int currentIndex = -1; //Starts from -1. Will move to the start position when MoveNext is called first.

            internal IndexListSizeBasedEnumerator(int last)
            {
                this.last = last; //Assign the last so that its value is stored in this object.
            }

            public int Current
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
                // With last 2 this yields 0, 1 and 2, then returns false, and Current stays at
                // last until Reset.
                if (currentIndex < last)
                {
                    this.currentIndex++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                this.currentIndex = -1;
            }
        }
    }
}
