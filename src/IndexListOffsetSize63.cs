using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// An Index list whose indices are a non-repeating list from offset..(offset+size-1)
    /// </summary>
    [Serializable]
    public class IndexListOffsetSize63 : IndexList, IEnumerable<long>, IEnumerable
    {
        /// <summary>
        /// first and last are inclusive bounds with 0 &lt;= first &lt;= last. No list-editing
        /// member changes them. Only AdjustOffset does, shifting both by the same amount, so the
        /// count never changes.
        /// </summary>
        protected long first;
        protected long last;

        /// <summary>
        /// Construct an index list of "size" contiguous indices starting at "offset"
        /// </summary>
        /// <param name="offset">First index</param>
        /// <param name="size">Number of indices</param>
        public IndexListOffsetSize63(long offset, long size)
        {
            // Keeping every index non-negative means the -1 used by the enumerator and returned by
            // the lookup members is never a real index.
            if (offset < 0)
            {
                throw new Exception("Cannot have negative values");
            }

            if (size <= 0)
            {
                throw new Exception("This IndexListSizeBased must have non-zero size");
            }

            // Bounds are inclusive, so offset 4 with size 3 gives 4..6.
            first = offset;
            last = first + size - 1;
        }

        /// <summary>
        /// Static function to parse a RangeList
        /// </summary>
        /// <param name="RangeList"></param>
        /// <returns></returns>
        public static IndexListOffsetSize63 Parse(String RangeList, out EIndexListFactorySide Side)
        {
            Side = EIndexListFactorySide.OverrideRight;

            IndexListOffsetSize63 ret = null;
            bool converted = false;

            ret = null;
            String[] ints = null;
            long start = 0;
            long size = 0;

            if (!String.IsNullOrEmpty(RangeList))
            {
                ints = RangeList.Split(':');
            }

            if (ints != null)
            {
                // Because && binds tighter than ||, this reads as "one non-empty field, or at
                // least two fields whose first two are non-empty". So ints[1] is only read when it
                // exists. Fields after the second are never read, and a null or empty RangeList
                // falls through to the throw below.
                if ((ints.Length == 1 && !String.IsNullOrEmpty(ints[0])) ||
                     ((ints.Length > 1 && !String.IsNullOrEmpty(ints[0]))) &&
                      (!String.IsNullOrEmpty(ints[1])))
                {
                    if (ints.Length == 1)
                    {
                        // A single field such as "7" gives the one-element list 7..7.
                        start = (long)DalConvert.ToU64(ints[0]);
                        size = 1;
                    }
                    else
                    {
                        // The text is written high:low, the same order ToString() produces, so the
                        // second field is taken as the left (low) bound. For "5:2", left is 2 and
                        // right is 5, giving start 2 and size 4, and Side stays OverrideRight.
                        long left = (long)DalConvert.ToU64(ints[1]);
                        long right = (long)DalConvert.ToU64(ints[0]);

                        // Switch values around
                        if (left > right)
                        {
                            // When the low value was written first, as in "2:5", the bounds are
                            // swapped and Side becomes OverrideLeft to record which field held the
                            // first index. The resulting list is 2..5 either way.
                            long t = left;
                            left = right;
                            right = t;
                            Side = EIndexListFactorySide.OverrideLeft;
                        }

                        start = left;

                        // Equal bounds, as in "3:3", give one index, the same as the single-field
                        // form.
                        size = 1;
                        if (left != right)
                        {
                            size = (right - left) + 1;
                        }
                    }

                    // Sign checks are left to the constructor. Its exception leaves Parse as is,
                    // instead of as the InvalidCastException below.
                    ret = new IndexListOffsetSize63(start, size);
                    converted = true;
                }
            }

            if (!converted)
            {
                // Error out
                throw new InvalidCastException(String.Format("Invalid Index List Offset Size Specified ({0})!", RangeList));
            }

            return ret;
        }

        /// <summary>
        /// A parse function that does not throw exceptions
        /// </summary>
        /// <param name="RangeList"></param>
        /// <param name="RangeIndexList"></param>
        /// <returns>Returns true if convertion was successful</returns>
        public static bool TryParse(String RangeList, out IndexListOffsetSize63 RangeIndexList, out EIndexListFactorySide Side)
        {
            bool ret = false;

            RangeIndexList = null;
            // Assigned before the call because an out parameter must hold a value on every return,
            // and Parse may throw before setting it.
            Side = EIndexListFactorySide.OverrideRight;

            // Every exception type is swallowed, so any failure inside Parse just produces false,
            // with RangeIndexList left null.
            try
            {
                RangeIndexList = Parse(RangeList, out Side);
                ret = true;
            }
            catch (Exception)
            {
            }

            return ret;
        }

        #region Sixty-three bit enumerator class

        /// <summary>
        /// Sixty-three bit enumerator object
        /// </summary>
        private class IndexListOffsetSize63Enumerator : IEnumerator<long>
        {
            long m_First;
            long m_Last;
            /// <summary>
            /// -1 marks "before the first MoveNext". It can never be a real index because the
            /// constructor and AdjustOffset keep first at zero or above. Reading Current before
            /// MoveNext therefore returns -1.
            /// </summary>
            long m_CurrentIndex = -1;
            /// <summary>
            /// Save off indexes for iteration
            /// </summary>
            /// <param name="first"></param>
            /// <param name="last"></param>
            internal IndexListOffsetSize63Enumerator(long first, long last)
            {
                m_First = first;
                m_Last = last;
            }

            public long Current
            {
                get
                {
                    return m_CurrentIndex;
                }
            }

            public void Dispose() { }


            object IEnumerator.Current
            {
                get 
                {
                    return m_CurrentIndex;
                }
            }

            public bool MoveNext()
            {
                // Initial condition
                if (-1 == m_CurrentIndex)
                {
                    m_CurrentIndex = m_First;
                    return true;
                }

                // Only goes up to the last one
                if (m_CurrentIndex < m_Last)
                {
                    m_CurrentIndex++;
                    return true;
                }
                else
                {
                    // Once last has been returned, the index stays at last, so further MoveNext
                    // calls keep returning false until Reset. Comparing with < before incrementing
                    // lets a last of long.MaxValue be reached without overflowing.
                    return false;
                }
            }

            public void Reset()
            {
                m_CurrentIndex = -1;
            }
        }

        #endregion

        /// <summary>
        /// Shifts all indices by the given offset
        /// </summary>
        /// <param name="offset"></param>
        public override void AdjustOffset(int offset)
        {
            AdjustOffset((long)offset);
        }

        /// <summary>
        /// Shifts all indices by the given offset
        /// </summary>
        /// <param name="offset"></param>
        public override void AdjustOffset(long offset)
        {
            // Checking the bounds refuses any shift that would take an index below zero. For 3..6,
            // an offset of -3 gives 0..3, but -4 throws. Because GetHashCode derives from last,
            // shifting an instance also changes its hash code.
            if ((last + offset < 0) || (first + offset < 0))
            {
                throw new ArgumentException();
            }

            first += offset;
            last += offset;
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        public override void AppendIndex(int index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        public override void AppendIndex(long index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        public override void InsertIndexAscending(int index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        public override void InsertIndexAscending(long index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        public override void AppendRange(int firstIndex, int lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        public override void AppendRange(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Represenation of this object as a range enumerator object
        /// </summary>
        public override IEnumerable<IndexRange> AsRangeEnumerable()
        {
            // No lower check is needed because first is never negative. A range past
            // Int32.MaxValue must be read through AsLongRangeEnumerable.
            if (first > Int32.MaxValue || last > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return new IndexRange[] { new IndexRange((int)first, (int)last) };
        }

        /// <summary>
        /// Represenation of this object as a range enumerator object
        /// </summary>
        public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
        {
            return new LongIndexRange[] { new LongIndexRange(first, last) };
        }

        /// <summary>
        /// Represenation of this object as a long enumerator object
        /// </summary>
        public override IEnumerable<long> AsLongEnumerable()
        {
            return this;
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        public override void Clear()
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Creation of a non-adjustable copy of this IndexList
        /// </summary>
        /// <returns></returns>
        public override IndexList Copy()
        {
            // last - first + 1 recovers the size, so 3..6 is copied with size 4.
            return new IndexListOffsetSize63(first, last - first + 1);
        }

        /// <summary>
        /// Creation of a non-adjustable copy of this IndexList
        /// </summary>
        /// <param name="adjustOffset">Amount of adjust offset upon the index</param>
        /// <returns></returns>
        public override IndexList Copy(int adjustOffset)
        {
            return Copy((long)adjustOffset);
        }

        /// <summary>
        /// Creation of a non-adjustable copy of this IndexList
        /// </summary>
        /// <param name="adjustOffset">Amount of adjust offset upon the index</param>
        /// <returns></returns>
        public override IndexList Copy(long adjustOffset)
        {
            // Only first moves and the size is kept. For 3..6 with adjustOffset 2, the copy is
            // 5..8, and this instance is unchanged. A shift below zero makes the constructor
            // throw.
            return new IndexListOffsetSize63(first + adjustOffset, last - first + 1);
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public override IndexList Concatenate(IndexList list)
        {
            throw new IndexListNotModifiableException();
        }
        
        /// <summary>
        /// Returns true if this IndexList contains this index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool ContainsIndex(int index)
        {
            return ContainsIndex((long)index);
        }

        /// <summary>
        /// Returns true if this IndexList contains this index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool ContainsIndex(long index)
        {
            // Both bounds are inclusive: 3..6 contains 3 and 6.
            if (index > last)
            {
                return false;
            }

            if (index < first )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the total number of indices in this IndexList
        /// </summary>
        public override int Count
        {
            get
            {
                // Throws OverflowException when there are more than Int32.MaxValue indices;
                // LongCount never does.
                return checked((int)LongCount);
            }
        }

        /// <summary>
        /// Returns the total number of indices in this IndexList
        /// </summary>
        public override long LongCount
        {
            get
            {
                // For 10..14 this gives 5. It is never zero.
                return last - first + 1;
            }
        }

        /// <summary>
        /// IndexListOffsetSize63 only equals another object if the object is of type IndexList and it has the same values as this object
        /// BUT, it must have at least one "range".  Meaning it can't be an empty IndexList.
        /// </summary>
        public override bool Equals(Object o)
        {
            IndexList index_list = o as IndexList;

            // Any IndexList with one range and the same LongFirst and LongLast counts as equal,
            // whatever its concrete type. A list reporting no ranges never matches.
            if (index_list == null || index_list.LongFirst != this.LongFirst || index_list.LongLast != this.LongLast || index_list.RangeCount != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the index position (numeric position) of a given index.
        /// Example: if this indexlist contains {4,3,2,1} and you want
        /// to know at which position contains the index "2", this function
        /// returns 2, since {4,3,[2],1} is at position 2 from 0 if {0,1,2,...}
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override int FindIndexPosition(int index)
        {
            // The result is -1 or at most index, so this checked cast cannot overflow.
            return checked((int)FindIndexPosition((long)index));
        }

        /// <summary>
        /// Finds the index position (numeric position) of a given index.
        /// Example: if this indexlist contains {4,3,2,1} and you want
        /// to know at which position contains the index "2", this function
        /// returns 2, since {4,3,[2],1} is at position 2 from 0 if {0,1,2,...}
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override long FindIndexPosition(long index)
        {
            if (index <= last && index >= first)
            {
                // Position is counted from first: for 10..14, index 12 sits at position 2.
                return index - first; 
            }

            return -1;
        }

        /// <summary>
        /// If this indexlist were ordered, what is the lowest index?
        /// </summary>
        /// <returns></returns>
        public override int First
        {
            get
            {
                return checked((int)LongFirst);
            }
        }

        /// <summary>
        /// If this indexlist were ordered, what is the lowest index?
        /// </summary>
        /// <returns></returns>
        public override long LongFirst
        {
            get
            {
                return first;
            }
        }

        /// <summary>
        /// Return a long enumerator for all indices in the index list
        /// </summary>
        /// <returns></returns>
        public IEnumerator<long> GetEnumerator()
        {
            return GetLongEnumerator();
        }

        /// <summary>
        /// Return an int enumerator for all indices in the index list
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<int> GetIntEnumerator()
        {
            // The bounds are checked up front so the cast inside Select never truncates. The
            // OverflowException comes when the enumerator is requested, not during iteration.
            if (last > Int32.MaxValue || first > Int32.MaxValue)
            {
                throw new OverflowException();
            }
            else
            {
                return ((IEnumerable<long>)this).Select(x => (int)x).GetEnumerator();
            }
        }

        /// <summary>
        /// Return a long enumerator for all indices in the index list
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<long> GetLongEnumerator()
        {
            return new IndexListOffsetSize63Enumerator(first, last);
        }

        /// <summary>
        /// Hash, equals to "Last + 1", useful for some internal functions
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // For last 9 this gives 10. Equal lists share last and so share a hash code.
            return (int)last + 1;
        }

        /// <summary>
        /// Returns an IndexList containing unique indices in list
        /// which are also present in this IndexList
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public override IndexList GetIntersectionWith(IndexList list)
        {
            IndexListStandard63 result = new IndexListStandard63();

            // The set holds the other list's distinct indices. Remove returns true only the first
            // time an index is met, so each common index is inserted once, in this list's
            // ascending order. Time and memory grow with the size of the other list.
            HashSet<long> indexSet = new HashSet<long>(list.AsLongEnumerable());
            foreach (long index in AsLongEnumerable())
            {
                if (indexSet.Remove(index))
                {
                    result.InsertIndexAscending(index);
                }
            }

            return result;
        }

        /// <summary>
        /// The max value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override int GetMaxIndex()
        {
            return checked((int)last);
        }

        /// <summary>
        /// The max value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override long GetMaxLongIndex()
        {
            return last;
        }

        /// <summary>
        /// The min value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override int GetMinIndex()
        {
            return checked((int)GetMinLongIndex());
        }

        /// <summary>
        /// The min value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override long GetMinLongIndex()
        {
            return first;
        }

        /// <summary>
        /// Return the next index value that is greater than "index"
        /// </summary>
        /// <param name="index"></param>
        /// <returns>-1 if not found</returns>
        public override int GetNextIndex(int index)
        {
            return checked((int)GetNextLongIndex(index));
        }

        /// <summary>
        /// Return the next index value that is greater than "index"
        /// </summary>
        /// <param name="index"></param>
        /// <returns>-1 if not found</returns>
        public override long GetNextLongIndex(long index)
        {
            // For 3..6, 5 gives 6. Both 6 (the last) and anything outside, including 2, give -1;
            // an index below the list does not return first.
            if (index < first || index >= last)
            {
                return - 1;
            }

            return index + 1;
        }

        /// <summary>
        /// Returns the Nth index of the list.  If this indexlist were
        /// expanded/serial, and contained {4,3,2,1}, then this function
        /// would return 3 for GetNthIndex(1), since this function returns
        /// the index itself; not the index number
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public override int GetNthIndex(int n)
        {
            return checked((int)GetNthLongIndex(n));
        }

        /// <summary>
        /// Returns the Nth index of the list.  If this indexlist were
        /// expanded/serial, and contained {4,3,2,1}, then this function
        /// would return 3 for GetNthIndex(1), since this function returns
        /// the index itself; not the index number
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public override long GetNthLongIndex(long n)
        {
            // n is a position turned into an index. For 10..14, n = 2 gives 12, while n = 5 gives
            // 15 and fails the check. A negative n lands below first. Both failures yield -1.
            n += first;

            if (n < first || n > last)
            {
                return -1;
            }

            return n;
        }

        /// <summary>
        /// Returns first and last index values at the specified range position.
        /// </summary>
        /// <param name="rangeN"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        public override void GetNthRange(int rangeN, out int first, out int last)
        {
            long firstLong;
            long lastLong;

            GetNthLongRange(rangeN, out firstLong, out lastLong);
            // The checked casts throw only when range 0 reaches past Int32.MaxValue; the -1
            // results always fit.
            first = checked((int)firstLong);
            last = checked((int)lastLong);
        }

        /// <summary>
        /// Returns first and last index values at the specified range position.
        /// </summary>
        /// <param name="rangeN"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        public override void GetNthLongRange(int rangeN, out long first, out long last)
        {
            // There is always exactly one range, at position 0; any other rangeN gives -1 for
            // both. The parameters shadow the fields, hence this.first and this.last.
            if (rangeN == 0)
            {
                first = this.first;
                last = this.last;
            }
            else
            {
                first = -1;
                last = -1;
            }
        }

        /// <summary>
        /// Complementary to GetNextIndex
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override int GetPrevIndex(int index)
        {
            // The result is -1 or index - 1 with index above first >= 0, so it always fits in int.
            return (int)GetPrevLongIndex(index);
        }

        /// <summary>
        /// Complementary to GetNextIndex
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override long GetPrevLongIndex(long index)
        {
            // For 3..6, 4 gives 3. Both 3 (the first) and anything outside, including 7, give -1.
            if (index <= first || index > last)
            {
                return -1;
            }

            return index - 1;
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        public override void InsertRangeAtZero(int firstIndex, int lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        public override void InsertRangeAtZero(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Returns true if this IndexList contains any of the indices given
        /// if another IndexList
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public override bool IntersectsWith(IndexList list)
        {
            // Stops at the first index of the other list that lies within first..last. An empty
            // list gives false.
            foreach (long item in list.AsLongEnumerable())
            {
                if (ContainsIndex(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Whether this class is adjustable in some way.
        /// </summary>
        public override bool IsAdjustable
        {
            get
            {
                // Adjustable though not modifiable: AdjustOffset shifts the bounds in place, while
                // every add, insert, remove, resize or clear throws
                // IndexListNotModifiableException.
                return true;
            }
        }

        /// <summary>
        /// IndexListOffsetSizes are always ascending
        /// </summary>
        public override bool IsAscending
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// IndexListOffsetSizes are always contiguous
        /// </summary>
        public override bool IsContiguous
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// IndexListOffsetSizes always contain at least one range
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // The constructor requires size >= 1 and AdjustOffset keeps the size, so there is
                // always at least one index.
                return false;
            }
        }
        
        /// <summary>
        /// IndexListOffsetSizes are never modifiable
        /// </summary>
        public override bool IsModifiable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// IndexListOffsetSizes are, by definition, non-repeating
        /// </summary>
        public override bool IsNonRepeating
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// IndexListOffsetSizes are, by definition, successive
        /// </summary>
        public override bool IsSuccessive
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Whether this index list is a perfect subset of another
        /// IndexList
        /// </summary>
        /// <param name="subIndexList"></param>
        /// <returns></returns>
        public override bool IsSubset(IndexList subIndexList)
        {
            // Because this list is contiguous, any list whose lowest and highest indices lie
            // within first..last is contained in it. An empty list counts as a subset, and its min
            // and max are not read.
            return (subIndexList.Count == 0) ||
                    ((subIndexList.GetMinLongIndex() >= first) &&
                    (subIndexList.GetMaxLongIndex() <= last));
        }

        /// <summary>
        /// If this indexlist were ordered, what is the highest index?
        /// </summary>
        /// <returns></returns>
        public override int Last
        {
            get
            {
                return checked((int)last);
            }
        }

        /// <summary>
        /// If this indexlist were ordered, what is the highest index?
        /// </summary>
        /// <returns></returns>
        public override long LongLast
        {
            get
            {
                return last;
            }
        }

        /// <summary>
        /// Returns the number of ranges contained by this IndexList
        /// </summary>
        public override int RangeCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="indices"></param>
        /// <returns></returns>
        public override bool Remove(IndexList indices)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool Remove(int index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool Remove(long index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="n"></param>
        /// <param name="removeCount"></param>
        /// <returns></returns>
        public override bool RemoveAt(int n, int removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="n"></param>
        /// <param name="removeCount"></param>
        /// <returns></returns>
        public override bool RemoveAt(long n, int removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Convert into a standard indexlist
        /// </summary>
        /// <returns></returns>
        public override IndexList Reverse()
        {
            // The result is an IndexListStandard63 built from the range given as last, first. This
            // instance is not changed.
            return new IndexListStandard63(new LongIndexRange(last, first));
        }

        /// <summary>
        /// Rotate the index values by a specific number
        /// </summary>
        /// <param name="shiftCount"></param>
        /// <returns></returns>
        public override IndexList RotateTowardFirst(int shiftCount)
        {
            // Rotation is done by an IndexListStandard63 built from the same first and size, so
            // the result is never this type and this instance is unchanged.
            return new IndexListStandard63(first, last - first + 1).RotateTowardFirst(shiftCount);
        }

        /// <summary>
        /// Rotate the index values by a specific number
        /// </summary>
        /// <param name="shiftCount"></param>
        /// <returns></returns>
        public override IndexList RotateTowardLast(int shiftCount)
        {
            return new IndexListStandard63(first, last - first + 1).RotateTowardLast(shiftCount);
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="strIndices"></param>
        /// <param name="startSide"></param>
        public override void SetFromString(String strIndices, EIndexListFactorySide startSide)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="numIndices"></param>
        public override void SimpleResize(int numIndices)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Returns an index list that is a slice of this index list
        /// </summary>
        /// <param name="fromN"></param>
        /// <param name="toN"></param>
        public override IndexList Slice(int fromN, int toN)
        {
            return Slice((long)fromN, (long)toN);
        }

        /// <summary>
        /// Returns an index list that is a slice of this index list
        /// </summary>
        /// <param name="fromN"></param>
        /// <param name="toN"></param>
        public override IndexList Slice(long fromN, long toN)
        {
            // fromN and toN are positions, not indices. Both must fall inside the list, otherwise
            // an empty list is returned rather than an exception. For 10..14, Slice(1, 3) gives
            // 11..13 and Slice(3, 6) gives an empty list.
            fromN += first;
            toN += first;
            if (fromN >= first && fromN <= last && toN >= first && toN <= last)
            {
                return new IndexListStandard63(new LongIndexRange(fromN, toN));
            }
            else
            {
                return new IndexListStandard63();
            }
        }

        /// <summary>
        /// Slices this indexlist into a new indexlist, where the "slice" indexlist is a set of offsets into
        /// this indexlist
        /// </summary>
        /// <param name="slice"></param>
        /// <returns></returns>
        public override IndexList Slice(IndexList slice)
        {
            IndexListStandard63 sliceResult = new IndexListStandard63();

            // Every value in slice is a position and must lie in 0..(last - first). Unlike
            // Slice(long, long), an out-of-range slice throws here.
            if (slice.GetMaxIndex() <= (last - first) && slice.GetMinIndex() >= 0)
            {
                foreach (LongIndexRange range in slice.AsLongRangeEnumerable())
                {
                    // Positions become indices by adding first, so for 10..14 the slice range 0..1
                    // becomes 10..11. Ranges are appended in slice's own range order.
                    sliceResult.AppendRange(range.first + first, range.last + first);
                }
            }
            else
            {
                throw new Exception("Slice is out of range from the source indexList");
            }

            return sliceResult;
        }

        /// <summary>
        /// Returns whether this indexlist starts with index 0
        /// </summary>
        /// <returns></returns>
        public override bool StartsWithZero
        {
            get
            {
                return first == 0;
            }
        }

        /// <summary>
        /// Returns an indexlist that is a subdivision of this indexlist
        /// </summary>
        /// <param name="startPosition"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public override IndexList Subdivide(int startPosition, int length)
        {
            return Subdivide((long)startPosition, (long)length);
        }

        /// <summary>
        /// Returns an indexlist that is a subdivision of this indexlist
        /// </summary>
        /// <param name="startPosition"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public override IndexList Subdivide(long startPosition, long length)
        {
            // A zero length returns an empty list. Otherwise positions
            // startPosition..startPosition+length-1 are sliced, so (1, 3) on 10..14 gives 11..13.
            // A request reaching past the end yields an empty list through Slice.
            if (length == 0)
            {
                return new IndexListStandard63();
            }
            return Slice(startPosition, startPosition + length - 1);
        }

        /// <summary>
        /// Returns the index at the specific position in the list
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public override int this[int n]
        {
            get 
            {
                return GetNthIndex(n);
            }
        }

        /// <summary>
        /// Returns the index at the specific position in the list
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public override long this[long n]
        {
            get
            {
                return GetNthLongIndex(n);
            }
        }

        /// <summary>
        /// Convert this into a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (last != first)
            {
                // Written high:low, so 2..5 gives "5:2". Parse reads that back to the same list
                // with Side OverrideRight. A single index gives just the number.
                return String.Format("{0}:{1}", last, first);
            }
            else
            {
                return last.ToString();
            }
        }

        /// <summary>
        /// Convert this into a string with specified side and hex builder
        /// </summary>
        /// <param name="startSide">Side whose index is written first</param>
        /// <param name="hex">Should use hex IndexLists or not?</param>
        /// <returns></returns>
        public override string ToString(EIndexListFactorySide startSide, bool hex)
        {
            // Single element lists simply produce the index
            if (first == last)
            {
                if (hex)
                {
                    return "0x" + first.ToString("X");
                }
                else
                {
                    return first.ToString();
                }
            }

            long left;
            long right;

            // Any side other than OverrideLeft writes high:low. OverrideLeft writes low:high, the
            // order for which Parse reports OverrideLeft. In hex, 10..11 with OverrideRight gives
            // "0xB:0xA".
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                left = last;
                right = first;
            }
            else
            {
                left = first;
                right = last;
            }

            return String.Format((hex) ? "0x{0:X}:0x{1:X}" : "{0}:{1}", left, right);
        }

        /// <summary>
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="strIndices"></param>
        public override void SetFromString(String strIndices)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Whether this indexlist supports integral 32 bit indices
        /// </summary>
        public override bool SupportsInt32Indices
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Whether this indexlist supports integral 64 bit indices
        /// </summary>
        public override bool SupportsInt64Indices
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// CopyTo faster implementation
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public override void CopyTo(Array array, int index)
        {
            for (int i = 0; i < (last - first + 1); ++i)
            {
                // Writes first, first+1, ... into array from position index onward, so the array
                // needs LongCount slots after index. SetValue receives a boxed long, so the
                // element type must accept one, such as long[] or object[].
                array.SetValue(this[(long)i], i + index);
            }
        }

    }
}
