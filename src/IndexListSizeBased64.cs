/**************************************************************************\
**
**  Description: Provides an abstract way to handle different types of index lists which have the same 
**               size and pattern in different images likely. In this representational class, indices
**               start from zero as its base for its indices. This is a read-only class.
**
\**************************************************************************/

using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// Represents index list of size n starting from the index zero until n-1 continously without any empty or insertions.
    /// </summary>
    [Serializable()]
    public class IndexListSizeBased64 : IndexList64
    {
        /// <summary>
        /// Represents the indices 0 through size-1 as one ascending, gap-free range by storing only
        /// the last index, so every query reduces to a bounds check against `last`. Every mutating
        /// member throws IndexListNotModifiableException. Derived results such as reversals,
        /// rotations, slices and offset copies come back as new IndexListStandard64 or
        /// IndexListOffsetSize64 objects. Iteration uses a private enumerator that counts from 0 up
        /// to `last`. The `last` field is set once in the constructor and is always at least 0.
        /// </summary>
        protected long last;
        public IndexListSizeBased64(long size)
        {
            // A size of 0 or less is rejected, so `last` is never negative; methods such as
            // GetNthIndex depend on that.
            if (size <= 0L)
            {
                throw new Exception("This IndexListSizeBased must have non-zero size");
            }
            // Example: size 5 gives last 4, covering indices 0, 1, 2, 3 and 4.
            last = size - 1L;
        }

        public override void AdjustOffset(long offset)
        {
            throw new IndexListNotModifiableException();
        }

        public override void AppendIndex(long index)
        {
            throw new IndexListNotModifiableException();
        }

        public override void InsertIndexSorted(long index)
        {
            throw new IndexListNotModifiableException();
        }

        public override void AppendRange(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override IEnumerable<IndexRange64> AsRangeEnumerable()
        {
            return new IndexRange64[1] { new IndexRange64(0L, last) };
        }

        public override void Clear()
        {
            throw new IndexListNotModifiableException();
        }

        public override IndexList64 Copy()
        {
            return new IndexListSizeBased64(last + 1L); ;
        }

        public override IndexList64 Copy(long adjustOffset)
        {
            // The copy keeps the count (last + 1) and starts at adjustOffset instead of zero.
            // Because it is no longer zero-based, a different list type is returned.
            return new IndexListOffsetSize64(adjustOffset, last + 1L);
        }

        public override IndexList64 Concatenate(IndexList64 list)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool ContainsIndex(long index)
        {
            return index <= last && index >= 0L;
        }

        public override long Count
        {
            get { return last + 1L; } // last is equal to size-1 because our First will always start from zero now.
        }

        public override bool Equals(object o)
        {
            // Equality compares shape, not type: any IndexList64 with one range, first index 0 and
            // the same last index counts as equal.
            IndexList64 indexList = o as IndexList64;
            if (indexList == null)
            {
                return false;
            }
            else
            {
                return indexList.First == 0L && indexList.Last == last && indexList.RangeCount == 1;
            }
        }

        public override long FindIndexPosition(long index)
        {
            // Because the list starts at zero and has no gaps, an index's position is the index
            // itself; anything outside 0..last gives -1.
            if (index < 0 || index > last)
            {
                return -1L;
            }
            else
            {
                return index;
            }
        }

        public override long First
        {
            get { return 0L; }
        }

        public override IEnumerator<long> GetEnumerator()
        {
            return new IndexList64Enumerator(last);
        }

        public override int GetHashCode()
        {
            // Two instances with the same `last` produce the same hash, which keeps it consistent
            // with Equals for this type. Example: last 4 gives 5.
            return (int)this.last + 1;
        }

        public override long GetMaxIndex()
        {
            return last;
        }

        public override long GetMinIndex()
        {
            return 0;
        }

        public override long GetNextIndex(long index)
        {
            // The last index has no successor, so `index >= last` returns -1. Example with last 4:
            // 3 gives 4, 4 gives -1, -1 gives -1.
            if (index < 0L || index >= last)
            {
                return -1;
            }
            else
            {
                return index + 1;
            }
        }

        public override long GetNthIndex(long n)
        {
            // Casting to ulong turns any negative n into a value above every non-negative `last`,
            // so one comparison rejects both negative and too-large positions. Example with last
            // 4: n = -1 becomes 0xFFFFFFFFFFFFFFFF and gives -1; n = 4 gives 4; n = 5 gives -1.
            if ((unchecked((ulong)n)) > (unchecked((ulong)last)))//Make use of the fact that conversion from signed to unsigned reverses the sign. (Beautifull ah!?)
            {
                return -1L;
            }
            else
            {
                return n;
            }
        }

        public override void GetNthRange(int rangeN, out long first, out long last)
        {
            // Only range 0 exists. The out parameter `last` hides the field, which is why the
            // field is read through `this.last`.
            if (rangeN == 0)
            {
                first = 0;
                last = this.last;
            }
            else
            {
                first = -1;
                last = -1;
            }
        }

        public override long GetPrevIndex(long index)
        {
            // Index 0 has no predecessor, so values of 0 or less return -1, as do values above
            // `last`.
            if (index <= 0 || index > last)
            {
                return -1;
            }
            else
            {
                return index - 1;
            }
        }

        public override void InsertRangeAtZero(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool IntersectsWith(IndexList64 list)
        {
            // Returns on the first index of the other list that falls within 0..last. If there is
            // no match, the whole other list is enumerated.
            foreach (long otherIndex in list)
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

        public override bool IsSubset(IndexList64 subIndexList)
        {
            //Short cut for the standard check. Most often, we would just be comparing with whether its "Standard" or not.
            if (subIndexList.RangeCount == 1
                && FindIndexPosition(subIndexList.Last) != -1L
                && FindIndexPosition(subIndexList.First) != -1L)
            {
                return true;
            }

            bool bIsSubSet = true;
            // This path runs when the shortcut fails. It checks each position j of the other list
            // in turn and stops at the first index that falls outside 0..last. If the other list
            // has Count 0, the loop never runs and the result is true.
            for (long i = subIndexList.Count, j = 0; j < i && bIsSubSet == true; j++)
            {
                //Some extreme caching strategies might be useful here for repeating ordered checks. But, there are so many combinations 
                //and one cannot determine succesful utilization of the cache if there is one here. So, caching is not put here.
                if (FindIndexPosition(subIndexList.GetNthIndex(j)) == -1L)
                {
                    bIsSubSet = false;
                }
            }
            return bIsSubSet;
        }

        public override long Last
        {
            get { return this.last; }
        }

        public override int RangeCount
        {
            get { return 1; }
        }

        public override bool Remove(IndexList64 indices)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool Remove(long index)
        {
            throw new IndexListNotModifiableException();
        }

        public override bool RemoveAt(long n, long removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        public override IndexList64 Reverse()
        {
            // The result is a single range that runs from `last` down to 0, for example 4,3,2,1,0
            // when last is 4.
            return new IndexListStandard64(new IndexRange64(last, 0L));
        }

        public override IndexList64 RotateTowardFirst(long shiftCount)
        {
            // The rotation is delegated to an IndexListStandard64 built from 0 and the count, so
            // this object stays unchanged.
            return new IndexListStandard64(0L, last + 1L).RotateTowardFirst(shiftCount);
        }

        public override IndexList64 RotateTowardLast(long shiftCount)
        {
            return new IndexListStandard64(0L, last + 1L).RotateTowardLast(shiftCount);
        }

        public override void SetFromString(string strIndices, EIndexListFactorySide startSide)
        {
            throw new IndexListNotModifiableException();
        }

        public override void SimpleResize(long numIndices)
        {
            throw new IndexListNotModifiableException();
        }

        public override IndexList64 Slice(long fromN, long toN)
        {
            // Positions equal indices here, so both ends are checked against 0..last. An
            // out-of-range request returns an empty list rather than throwing. The two ends are
            // not compared with each other, so fromN 3 and toN 1 produce a range from 3 to 1.
            if (fromN >= 0L && fromN <= last && toN >= 0L && toN <= last)
            {
                return new IndexListStandard64(new IndexRange64(fromN, toN));
            }
            else
            {
                return new IndexListStandard64();
            }
        }

        public override IndexList64 Slice(IndexList64 slice)
        {
            // Only the given list's minimum and maximum are checked against 0..last. If both fit,
            // a copy of that list is returned, not a list built from this one.
            if (slice.GetMaxIndex() <= last && slice.GetMinIndex() >= 0L)
            {
                return slice.Copy();
            }
            else
            {
                return new IndexListStandard64();
            }
        }

        public override bool StartsWithZero
        {
            get { return true; }
        }

        public override IndexList64 Subdivide(long startIndex, long length)
        {
            // A zero length returns an empty list directly, because Slice(start, start - 1) would
            // not describe an empty range.
            if (length == 0)
            {
                return new IndexListStandard64();
            }
            // Example with last 9: start 8 and length 2 give Slice(8, 9), which holds indices 8
            // and 9. Start 8 and length 3 give Slice(8, 10), which is out of range, so the result
            // is empty.
            return Slice(startIndex, startIndex + length - 1L);
        }

        public override long this[long i]
        {
            get { return GetNthIndex(i); }
        }

        public override string ToString()
        {
            // The default text puts the higher end first, so size 5 prints "4:0". A one-element
            // list prints just "0".
            if (last != 0L)
            {
                return last + ":0";
            }
            else
            {
                return "0";
            }
        }

        public override string ToString(EIndexListFactorySide startSide, bool hex) 
        {
            // Only OverrideLeft puts 0 first. Any other side value uses the "last:0" order.
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                if (hex == false)
                {
                    if (last != 0L)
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
                    if (last != 0L)
                    {
                        // Hex output uses lowercase digits, so last 255 gives "0xff:0x0".
                        return "0x" + last.ToString("x") + ":0x0";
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
                    if (last != 0L)
                    {
                        return "0:" + last;
                    }
                    else
                    {
                        return "0";
                    }
                }
                else
                {
                    if (last != 0L)
                    {
                        // In this branch only `last` gets a hex prefix, so last 255 gives
                        // "0:0xff". A one-element list returns "0" here, not "0x0".
                        return "0:0x" + last.ToString("x");
                    }
                    else
                    {
                        return "0";
                    }
                }
            }
        }

        public override string ToString(EIndexListFactorySide startSide)
        {
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                if (last != 0L)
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
                if (last != 0L)
                {
                    return "0:" + last;
                }
                else
                {
                    return "0";
                }
            }
        }

        private class IndexList64Enumerator : IEnumerator<long>
        {
            long last; //Contains last index. Not a nice idea to store this here. We needed faster index checks.

            long currentIndex = -1L; //Starts from -1. Will move to the start position when MoveNext is called first.

            internal IndexList64Enumerator(long last)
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

            /// <summary>
            /// Moves from -1 up to `last` one step per call, yielding 0 through last. Once `last`
            /// is reached, currentIndex stays there and every later call returns false.
            /// </summary>
            public bool MoveNext()
            {
                if (currentIndex < last)
                {
                    this.currentIndex++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                // Going back to -1 means the next MoveNext starts again at index 0.
                this.currentIndex = -1L;
            }
        }
    }
}
