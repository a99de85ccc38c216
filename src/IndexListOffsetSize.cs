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
    public class IndexListOffsetSize : IndexList
    {
        /// <summary>
        /// Both bounds are inclusive. After construction 0 &lt;= first &lt;= last holds, and Count
        /// is last - first + 1.
        /// </summary>
        protected int first;
        protected int last;

        /// <summary>
        /// Construct an index list of "size" contiguous indices starting at "offset"
        /// </summary>
        /// <param name="offset">First index</param>
        /// <param name="size">Number of indices</param>
        public IndexListOffsetSize(int offset, int size)
        {
            if (offset < 0)
            {
                throw new Exception("This IndexListOffsetSize may not contain negative values");
            }

            if (size <= 0)
            {
                throw new Exception("This IndexListOffsetSize must have non-zero size");
            }

            first = offset;
            // For example, offset 4 with size 3 gives last 6. offset + size - 1 must fit in an
            // int.
            last = first + size - 1;
        }

        /// <summary>
        /// Static function to parse a RangeList
        /// </summary>
        /// <param name="RangeList"></param>
        /// <returns></returns>
        public static IndexListOffsetSize Parse(String RangeList, out EIndexListFactorySide Side)
        {
            // Text written high:low, such as "7:4", keeps OverrideRight. Low:high, such as "4:7",
            // switches to OverrideLeft during the swap below.
            Side = EIndexListFactorySide.OverrideRight;

            IndexListOffsetSize ret = null;
            bool converted = false;

            ret = null;
            String[] ints = null;
            int start = 0;
            int size = 0;

            if (!String.IsNullOrEmpty(RangeList))
            {
                // Only the first two parts are used, so "4:2:9" parses like "4:2".
                ints = RangeList.Split(':');
            }

            if (ints != null)
            {
                // && binds tighter than ||, so this accepts one non-empty part, or at least two
                // parts whose first two are both non-empty. A null or empty string, or a missing
                // bound, throws InvalidCastException below.
                if ((ints.Length == 1 && !String.IsNullOrEmpty(ints[0])) ||
                     ((ints.Length > 1 && !String.IsNullOrEmpty(ints[0]))) &&
                      (!String.IsNullOrEmpty(ints[1])))
                {
                    if (ints.Length == 1)
                    {
                        start = DalConvert.ToI32(ints[0]);
                        size = 1;
                    }
                    else
                    {
                        // The right-hand text is read as left, so the usual high:low form arrives
                        // here without a swap.
                        int left = DalConvert.ToI32(ints[1]);
                        int right = DalConvert.ToI32(ints[0]);

                        // Switch values around
                        if (left > right)
                        {
                            int t = left;
                            left = right;
                            right = t;
                            Side = EIndexListFactorySide.OverrideLeft;
                        }

                        start = left;

                        // For example, "7:4" gives start 4 and size 4. Equal bounds give size 1.
                        size = 1;
                        if (left != right)
                        {
                            size = (right - left) + 1;
                        }
                    }

                    // A negative start makes the constructor throw a plain Exception, not
                    // InvalidCastException.
                    ret = new IndexListOffsetSize(start, size);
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
        public static bool TryParse(String RangeList, out IndexListOffsetSize RangeIndexList, out EIndexListFactorySide Side)
        {
            bool ret = false;

            RangeIndexList = null;
            Side = EIndexListFactorySide.OverrideRight;

            // Any exception from Parse, including constructor checks, becomes false. Out arguments
            // alias the caller's variables, so Side may already be OverrideLeft if Parse swapped
            // the bounds before throwing.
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

        /// <summary>
        /// Shifts all indices by the given offset
        /// </summary>
        /// <param name="offset"></param>
        public override void AdjustOffset(int offset)
        {
            // Shifts that would make any index negative are rejected, and the bounds are left
            // unchanged.
            if (((last + offset) < 0) || ((first + offset) < 0))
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
        public override void InsertIndexAscending(int index)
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
        /// Represenation of this object as a range enumerator object
        /// </summary>
        public override IEnumerable<IndexRange> AsRangeEnumerable()
        {
            // A single ascending range from first to last.
            return new IndexRange[] { new IndexRange(first, last) };
        }

        /// <summary>
        /// Represenation of this object as a range enumerator object
        /// </summary>
        public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
        {
            return new LongIndexRange[] { new LongIndexRange(first, last) };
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
            // The bounds are plain ints, so later AdjustOffset calls on the copy and the source do
            // not affect each other.
            return new IndexListOffsetSize(first, last - first + 1);
        }

        /// <summary>
        /// Creation of a non-adjustable copy of this IndexList
        /// </summary>
        /// <param name="adjustOffset">Amount of adjust offset upon the index</param>
        /// <returns></returns>
        public override IndexList Copy(int adjustOffset)
        {
            // A shift that makes the first index negative throws from the constructor.
            return new IndexListOffsetSize(first + adjustOffset, last - first + 1);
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
            // Contiguity means a bounds check is enough for membership.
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
                // For example, 4..7 gives 4.
                return last - first + 1;
            }
        }

        /// <summary>
        /// IndexListOffsetSize only equals another object if the object is of type IndexList and it has the same values as this object
        /// BUT, it must have at least one "range".  Meaning it can't be an empty IndexList.
        /// </summary>
        public override bool Equals(Object o)
        {
            IndexList index_list = o as IndexList;

            // Any IndexList type with one range and the same lowest and highest index compares
            // equal. The class itself is not compared.
            if (index_list == null || index_list.First != first || index_list.Last != last || index_list.RangeCount != 1)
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
            // The position is the distance from first. For example, with first 4, index 6 is at
            // position 2, and anything outside the bounds gives -1.
            if (index <= last && index >= first)
            {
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
                return first;
            }
        }

        /// <summary>
        /// Return an enumerator for all indices in the index list
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<int> GetIntEnumerator()
        {
            return new IndexListEnumerator(first, last);
        }

        /// <summary>
        /// Hash, equals to "Last + 1", useful for some internal functions
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal lists share last, so this hash stays consistent with Equals.
            return last + 1;
        }

        /// <summary>
        /// Returns an IndexList containing unique indices in list
        /// which are also present in this IndexList
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public override IndexList GetIntersectionWith(IndexList list)
        {
            IndexListStandard result = new IndexListStandard();

            // The result follows this list's ascending order. Removing from the set ensures
            // duplicates in list yield one entry. The result is an IndexListStandard even when
            // empty.
            HashSet<int> indexSet = new HashSet<int>(list);
            foreach (int index in this)
            {
                if (indexSet.Remove(index))
                {
                    result.AppendIndex(index);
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
            return last;
        }

        /// <summary>
        /// The min value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override int GetMinIndex()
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
            // last itself has no successor, so it also gives -1.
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
            // n is a 0-based position. For example, with first 4, n = 2 gives 6, and a negative n
            // gives -1.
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
            // Only range 0 exists; any other range number gives -1, -1. The out parameters hide
            // the fields, hence this.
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
            // first itself has no predecessor, so it gives -1.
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
        /// Returns true if this IndexList contains any of the indices given
        /// if another IndexList
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public override bool IntersectsWith(IndexList list)
        {
            // Stops at the first shared index; otherwise the whole argument is enumerated.
            foreach (int item in list)
            {
                if (ContainsIndex(item))
                {
                    return true;
                }
            }

            return false;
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
            // The argument is tested as a subset of this list. Because this list is contiguous,
            // its min and max lying within the bounds is enough. An empty argument always counts
            // as a subset.
            return ((subIndexList.Count == 0)||
                   ((subIndexList.GetMinIndex() >= first) &&
                   (subIndexList.GetMaxIndex() <= last)));
        }

        /// <summary>
        /// If this indexlist were ordered, what is the highest index?
        /// </summary>
        /// <returns></returns>
        public override int Last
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
        /// <param name="n"></param>
        /// <param name="removeCount"></param>
        /// <returns></returns>
        public override bool RemoveAt(int n, int removeCount)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Convert into a standard indexlist
        /// </summary>
        /// <returns></returns>
        public override IndexList Reverse()
        {
            // The result is a descending IndexListStandard. For example, 4..7 becomes 7,6,5,4.
            return new IndexListStandard(new IndexRange(last, first));
        }

        /// <summary>
        /// Rotate the index values by a specific number
        /// </summary>
        /// <param name="shiftCount"></param>
        /// <returns></returns>
        public override IndexList RotateTowardFirst(int shiftCount)
        {
            // This class cannot reorder its indices, so rotation is delegated to a standard list
            // built from the same bounds.
            return new IndexListStandard(first, last - first + 1).RotateTowardFirst(shiftCount);
        }

        /// <summary>
        /// Rotate the index values by a specific number
        /// </summary>
        /// <param name="shiftCount"></param>
        /// <returns></returns>
        public override IndexList RotateTowardLast(int shiftCount)
        {
            return new IndexListStandard(first, last - first + 1).RotateTowardLast(shiftCount);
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
            // fromN and toN are positions, converted to indices. For example, with first 10,
            // Slice(1,3) gives 11..13. fromN greater than toN is not rejected and passes a
            // descending range.
            fromN += first;
            toN += first;
            if (fromN >= first && fromN <= last && toN >= first && toN <= last)
            {
                return new IndexListStandard(new IndexRange(fromN, toN));
            }
            else
            {
                throw new Exception("Slice is out of range from the source indexList");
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
            IndexListStandard sliceResult = new IndexListStandard();

            // Slice values are positions, so they must lie in 0..(last - first). For example,
            // bounds 10..13 allow positions 0..3.
            if (slice.GetMaxIndex() <= (last - first) && slice.GetMinIndex() >= 0)
            {
                foreach (IndexRange range in slice.AsRangeEnumerable())
                {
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
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public override IndexList Subdivide(int startIndex, int length)
        {
            // Zero length returns an empty list without checking startIndex. Otherwise the last
            // position is startIndex + length - 1.
            if (length == 0)
            {
                return new IndexListStandard();
            }
            return Slice(startIndex, startIndex + length - 1);
        }

        /// <summary>
        /// Returns the index at the specific position in the list
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public override int this[int i]
        {
            get
            {
                return GetNthIndex(i);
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
                // Written high:low, for example "7:4". Parse reads this back with the
                // OverrideRight side.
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

            int left;
            int right;

            // Every side except OverrideLeft writes the high index first. Hex output prefixes each
            // value with 0x in uppercase, for example "0x1F:0x10".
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
        /// Shifts all indices by the given offset
        /// </summary>
        /// <param name="offset"></param>
        public override void AdjustOffset(long offset)
        {
            // Values above Int32.MaxValue are rejected before narrowing. The int overload then
            // applies its own checks.
            if (offset > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            AdjustOffset((int)offset);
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
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        public override void AppendRange(long firstIndex, long lastIndex)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Creation of a non-adjustable copy of this IndexList
        /// </summary>
        /// <param name="adjustOffset">Amount of adjust offset upon the index</param>
        /// <returns></returns>
        public override IndexList Copy(long adjustOffset)
        {
            if (adjustOffset > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return Copy((int)adjustOffset);
        }

        /// <summary>
        /// Returns true if this IndexList contains this index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool ContainsIndex(long index)
        {
            if (index > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return ContainsIndex((int)index);
        }

        /// <summary>
        /// Returns the total number of indices in this IndexList
        /// </summary>
        public override long LongCount
        {
            get
            {
                return Count;
            }
        }

        /// <summary>
        /// Finds the index position (numeric position) of a given index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override long FindIndexPosition(long index)
        {
            if (index > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return FindIndexPosition((int)index);
        }

        /// <summary>
        /// If this indexlist were ordered, what is the lowest index?
        /// </summary>
        public override long LongFirst
        {
            get
            {
                return First;
            }
        }

        /// <summary>
        /// Return a long enumerator for all indices in the index list
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<long> GetLongEnumerator()
        {
            return AsLongEnumerable().GetEnumerator();
        }

        /// <summary>
        /// The max value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override long GetMaxLongIndex()
        {
            return GetMaxIndex();
        }

        /// <summary>
        /// The min value of the indices in this indexlist
        /// </summary>
        /// <returns></returns>
        public override long GetMinLongIndex()
        {
            return GetMinIndex();
        }

        /// <summary>
        /// Return the next index value that is greater than "index"
        /// </summary>
        /// <param name="index"></param>
        /// <returns>-1 if not found</returns>
        public override long GetNextLongIndex(long index)
        {
            if (index > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return GetNextIndex((int)index);
        }

        /// <summary>
        /// Returns the Nth index of the list.
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public override long GetNthLongIndex(long n)
        {
            if (n > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return GetNthIndex((int)n);
        }

        /// <summary>
        /// Returns first and last index values at the specified range position.
        /// </summary>
        /// <param name="rangeN"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        public override void GetNthLongRange(int rangeN, out long first, out long last)
        {
            int firstInt;
            int lastInt;

            GetNthRange(rangeN, out firstInt, out lastInt);
            first = firstInt;
            last = lastInt;
        }

        /// <summary>
        /// Complementary to GetNextLongIndex
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override long GetPrevLongIndex(long index)
        {
            if (index > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return GetPrevIndex((int)index);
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
        /// This function throws the NotModifiableException since this list is not modifiable
        /// </summary>
        /// <param name="index"></param>
        public override void InsertIndexAscending(long index)
        {
            throw new IndexListNotModifiableException();
        }

        /// <summary>
        /// Whether this class is adjustable in some way.
        /// </summary>
        public override bool IsAdjustable
        {
            // Adjustable even though not modifiable, because AdjustOffset shifts the bounds in
            // place.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// If this indexlist were ordered, what is the highest index?
        /// </summary>
        public override long LongLast
        {
            get
            {
                return Last;
            }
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
        public override bool RemoveAt(long n, int removeCount)
        {
            throw new IndexListNotModifiableException();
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
        /// Returns an index list that is a slice of this index list
        /// </summary>
        /// <param name="fromN"></param>
        /// <param name="toN"></param>
        public override IndexList Slice(long fromN, long toN)
        {
            if (fromN > Int32.MaxValue || toN > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return Slice((int)fromN, (int)toN);
        }

        /// <summary>
        /// Returns an indexlist that is a subdivision of this indexlist
        /// </summary>
        /// <param name="startPosition"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public override IndexList Subdivide(long startPosition, long length)
        {
            if (startPosition > Int32.MaxValue || length > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }

            return Subdivide((int)startPosition, (int)length);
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
                if (n > Int32.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return this[(int)n];
            }
        }

        /// <summary>
        /// CopyTo faster implementation
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public override void CopyTo(Array array, int index)
        {
            // Count values are written starting at array[index]. SetValue boxes each int, so the
            // element type must accept it. An array that is too short throws after the earlier
            // elements were written.
            for (int i = 0; i < (last - first + 1); ++i)
            {
                array.SetValue(this[i], i + index);
            }
        }

        #region Private class

        /// <summary>
        /// Private enumerator object
        /// </summary>
        private class IndexListEnumerator : IEnumerator<int>
        {
            int m_First;
            int m_Last;
            /// <summary>
            /// -1 marks the not-started state. Current returns -1 until the first MoveNext.
            /// </summary>
            int m_CurrentIndex = -1;
            /// <summary>
            /// Save off indexes for iteration
            /// </summary>
            /// <param name="first"></param>
            /// <param name="last"></param>
            internal IndexListEnumerator(int first, int last)
            {
                m_First = first;
                m_Last = last;
            }

            public int Current 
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
                    return false;
                }
            }

            public void Reset()
            {
                m_CurrentIndex = -1;
            }
        }

        #endregion
    }
}
