using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// This IndexList derivative handles 63-bit (long) indices.
    /// IndexListStandard63 stores its indices as LongIndexRange ranges.
    /// </summary>
    [Serializable]
    public class IndexListStandard63 : IndexList, IEnumerable<long>
    {
        /// <summary>
        /// Each range is inclusive at both ends. A range with first greater than last holds a
        /// descending run. The order of the ranges is the order of the indices, and neighbouring
        /// ranges may share a boundary value.
        /// </summary>
        private List<LongIndexRange> ranges;
        /// <summary>
        /// count is a cached total of all range sizes. Every mutator has to keep it in step,
        /// because Count, LongCount, RotateToward* and the enumerator read it without rescanning
        /// the ranges.
        /// </summary>
        private Int64 count;

        #region standard indexer & virtual properties

        public override int this[int i]
        {
            get
            {
                try
                {
                    // Any failure, including overflow from the checked narrowing, reads as -1, so
                    // -1 also covers an out-of-range position.
                    return this.GetNthIndex(i);
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }

        public override long this[long n]
        {
            get
            {
                try
                {
                    return this.GetNthLongIndex(n);
                }
                catch (Exception)
                {
                    return -1;
                }
            }
        }

        public override int Count
        {
            // Throws OverflowException once the list holds more than int.MaxValue indices. Use
            // LongCount in that case.
            get { return checked((int)count); }
        }

        public override Int32 RangeCount
        {
            get { return ranges.Count; }
        }

        public override int First
        {
            // Throws OverflowException for an index above int.MaxValue, and gives -1 for an empty
            // list.
            get { return checked((int)LongFirst); }
        }

        public override long LongFirst
        {
            get
            {
                if (ranges.Count == 0)
                {
                    return -1;
                }
                else
                {
                    return ranges[0].first;
                }
            }
        }

        public override int Last
        {
            get { return checked((int)LongLast); }
        }

        public override long LongLast
        {
            get
            {
                if (ranges.Count == 0)
                {
                    return -1;
                }
                else
                {
                    return ranges[ranges.Count - 1].last;
                }
            }
        }

        public override bool SupportsInt32Indices
        {
            get { return false; }
        }

        public override bool SupportsInt64Indices
        {
            get { return true; }
        }

        public override bool IsEmpty
        {
            get { return ranges.Count == 0; }
        }

        public override bool IsNonRepeating
        {
            // This is not cached, and it visits every index on each call.
            get { return _isNonRepeating(); }
        }

        #endregion standard indexer & virtual properties

        #region constructors

        // default
        public IndexListStandard63()
        {
            this.ranges = new List<LongIndexRange>();
        }

        // factory and string construction
        public IndexListStandard63(string strIndices)
        {
            // Constructors that parse strings rely on InitFromString to allocate ranges.
            this.InitFromString(strIndices, EIndexListFactorySide.Default);
        }

        public IndexListStandard63(string strIndices, EIndexListFactorySide startSide)
        {
            this.InitFromString(strIndices, startSide);
        }

        // single range
        public IndexListStandard63(LongIndexRange range)
        {
            this.ranges = new List<LongIndexRange>(1) { range };
            // Math.Abs covers descending ranges. Example: 10..7 counts 4.
            this.count = Math.Abs(range.last - range.first) + 1;
        }

        // collection of indices
        public IndexListStandard63(IEnumerable<LongIndexRange> ranges)
        {
            this.ranges =new List<LongIndexRange>();
            foreach (var r in ranges)
            {
                // Neighbouring input ranges that continue each other merge, so RangeCount can end
                // up lower than the number of input ranges.
                this.AppendRange(r.first, r.last);
            }
        }

        public IndexListStandard63(IEnumerable<long> indices)
        {
            ranges = new List<LongIndexRange>();
            foreach (var n in indices)
            {
                var l = n;
                AppendIndex(l);
            }
        }

        // range
        public IndexListStandard63(long startIndex, long length)
        {
            this.ranges = new List<LongIndexRange>(1);
            if (length != 0)
            {
                // Example: start 5 and length 3 give 5..7. A length of zero leaves the list empty.
                this.ranges.Add(new LongIndexRange(startIndex, length + startIndex - 1));
            }
            this.count = length;
        }

        // single index
        public IndexListStandard63(long singleIndex)
        {
            this.ranges = new List<LongIndexRange>(1) { new LongIndexRange(singleIndex) };
            this.count = 1;
        }

        // multiple lists!
        public IndexListStandard63(params IndexList[] lists)
        {
            this.ranges = new List<LongIndexRange>();
            foreach (var list in lists)
            {
                // The lists are joined in argument order, and a list end that meets the next
                // list's start merges with it.
                foreach (var r in list.AsLongRangeEnumerable())
                {
                    AppendRange(r.first, r.last);
                }
            }

        }

        #endregion constructors


        #region Append/Insert methods

        /// Append this Index to the end of the IndexList
        /// </summary>
        /// <param name="index">An appendable index</param>
        public override void AppendIndex(int index)
        {
            AppendIndex((long)index);
        }

        /// Append this Index to the end of the IndexList
        /// </summary>
        /// <param name="index">An appendable index</param>
        public override void AppendIndex(long index)
        {
            if (ranges.Count == 0)
            {
                ranges.Add(new LongIndexRange(index));
            }
            else
            {
                long rangeLast = ranges[ranges.Count - 1].first;
                long rangeFirst = ranges[ranges.Count - 1].last;

                if ((rangeLast <= rangeFirst && rangeFirst == (index - 1))
                    || (rangeLast >= rangeFirst && rangeFirst == index + 1))
                {
                    ranges[ranges.Count - 1] = new LongIndexRange(rangeLast, index);
                }
                else
                {
                    ranges.Add(new LongIndexRange(index));
                }
            }
            // count grows by one whether the index extended the last range or started a new one.
            count++;
        }

        /// <summary>
        /// Insert this index into the (imputed, according to the start index) indices such that the list stays ascending
        /// </summary>
        /// <param name="index">The index we want to insert</param>
        public override void InsertIndexAscending(int index)
        {
            InsertIndexAscending((long)index);
        }

        /// <summary>
        /// Insert this index into the (imputed, according to the start index) indices such that the list stays ascending
        /// </summary>
        /// <param name="index">The index we want to insert</param>
        public override void InsertIndexAscending(long index)
        {
            // An empty list is accepted even though IsAscending reports false for it.
            if (!IsAscending && !IsEmpty)
            {
                throw new Exception("InsertIndexAscending called when IndexList is not ascending.");
            }

            // maintain (possibly broken) legacy behavior if we are empty, and just add this one.
            if (ranges.Count == 0)
            {
                ranges.Add(new LongIndexRange(index));
                count++;
                return;
            }

            //// this is a long implementation of of the IndexArray implementation, and is only valid if the
            //// ranges do not overlap.

            for (int i = 0; i < ranges.Count; i++)
            {
                long last = ranges[i].last;

                if (index < last)
                {
                    long first = ranges[i].first;

                    if (index < (first - 1))
                    {
                        ranges.Insert(i, new LongIndexRange(index));
                        count++;
                        return;
                    }
                    else if (index == (first - 1))
                    {
                        ranges[i] = new LongIndexRange(index, last);
                        count++;
                        return;
                    }
                    else
                    {
                        // An index inside a range splits it at that index, so the index appears
                        // twice. Example: 3..7 with 5 inserted becomes 3..5 and 5..7, which is
                        // still non-decreasing, and count grows by one.
                        ranges.Insert(i, new LongIndexRange(first, index));
                        ranges[i + 1] = new LongIndexRange(index, last);
                        count++;
                        return;
                    }
                }
                else if (index == last)
                {
                    // Inserting a value equal to a range's last index adds a duplicate
                    // single-value range right after it.
                    ranges.Insert(i + 1, new LongIndexRange(index, index));
                    count++;
                    return;
                }
                else if (index == (last + 1))
                {
                    if (i < (ranges.Count - 1))
                    {
                        long next = ranges[i + 1].first;

                        // The next range starts on the same value as this one ends, so the search
                        // continues there. This keeps the new index after the duplicate boundary
                        // value.
                        if (next == last)
                        {
                            continue;
                        }
                        else if (next == (index + 1))
                        {
                            ranges[i] = new LongIndexRange(ranges[i].first, ranges[i + 1].last);
                            ranges.RemoveAt(i + 1);
                            count++;
                            return;
                        }
                    }

                    ranges[i] = new LongIndexRange(ranges[i].first, index);
                    count++;
                    return;
                }
            }

            // Reached only when the index is more than one above every range's last index, so it
            // becomes its own single-value range at the end.
            ranges.Add(new LongIndexRange(index));
            count++;
        }

        /// Append this range of indices to the end of the indices
        /// </summary>
        /// <param name="firstIndex">An first appendable index, can be less that the lastIndex</param>
        /// <param name="lastIndex">The last appendable index</param>
        public override void AppendRange(int firstIndex, int lastIndex)
        {
            AppendRange((long)firstIndex, (long)lastIndex);
        }

        /// Append this range of indices to the end of the indices
        /// </summary>
        /// <param name="firstIndex">An first appendable index, can be less that the lastIndex</param>
        /// <param name="lastIndex">The last appendable index</param>
        public override void AppendRange(long firstIndex, long lastIndex)
        {
            if (ranges.Count == 0)
            {
                ranges.Add(new LongIndexRange(firstIndex, lastIndex));
            }
            else
            {
                long rangeFirst = ranges[ranges.Count - 1].first;
                long rangeLast = ranges[ranges.Count - 1].last;
                bool lastIsLargerThanFirst = ranges[ranges.Count - 1].last > ranges[ranges.Count - 1].first;

                // Same-direction continuation extends the last range in place. For example, 3..5
                // then 6..9 gives 3..9, and 9..7 then 6..2 gives 9..2.
                if ((rangeFirst <= rangeLast && firstIndex <= lastIndex && (firstIndex - rangeLast == 1))
                    || (rangeFirst >= rangeLast && firstIndex >= lastIndex && (rangeLast - firstIndex == 1)))
                {
                    ranges[ranges.Count - 1] = new LongIndexRange(rangeFirst, lastIndex);
                }
                else if (lastIsLargerThanFirst && (rangeLast + 1 == firstIndex))
                {
                    ranges[ranges.Count - 1] = new LongIndexRange(rangeFirst, firstIndex);
                    ranges.Add(new LongIndexRange(firstIndex - 1, lastIndex));
                }
                else if (!lastIsLargerThanFirst && (rangeLast - 1 == firstIndex))
                {
                    ranges[ranges.Count - 1] = new LongIndexRange(rangeFirst, firstIndex);
                    ranges.Add(new LongIndexRange(firstIndex + 1, lastIndex));
                }
                else
                {
                    ranges.Add(new LongIndexRange(firstIndex, lastIndex));
                }
            }

            // count always grows by the inclusive size of the appended range, whether it merged or
            // not. Example: 6..2 adds 5.
            count += (Math.Abs(lastIndex - firstIndex) + 1);
        }

        /// <summary>
        /// Insert this range of indices into the beginning of the indices (with appropriate back-imputed indices)
        /// </summary>
        /// <param name="firstIndex">The first index in the range -- offset to the virtual beginning of the list</param>
        /// <param name="lastIndex">The last index in the range -- able to be either greater than or less than firstIndex</param>
        public override void InsertRangeAtZero(int firstIndex, int lastIndex)
        {
            InsertRangeAtZero((long)firstIndex, (long)lastIndex);
        }

        /// <summary>
        /// Insert this range of indices into the beginning of the indices (with appropriate back-imputed indices)
        /// </summary>
        /// <param name="firstIndex">The first index in the range -- offset to the virtual beginning of the list</param>
        /// <param name="lastIndex">The last index in the range -- able to be either greater than or less than firstIndex</param>
        public override void InsertRangeAtZero(long firstIndex, long lastIndex)
        {
            if (ranges.Count == 0)
            {
                ranges.Add(new LongIndexRange(firstIndex, lastIndex));
            }
            else
            {
                long rangeFirst = ranges[0].first;
                long rangeLast = ranges[0].last;
                bool lastIsLargerThanFirst = ranges[0].last > ranges[0].first;

                // The new range ends one step before the first range in the same direction, so the
                // two merge. Example: 0..2 in front of 3..9 gives 0..9.
                if ((firstIndex <= lastIndex && rangeFirst <= rangeLast && (rangeFirst - lastIndex == 1))
                    || (firstIndex >= lastIndex && rangeFirst >= rangeLast && (lastIndex - rangeFirst == 1)))
                {
                    ranges[0] = new LongIndexRange(firstIndex, rangeLast);
                }
                else if (lastIsLargerThanFirst && rangeFirst + 1 == lastIndex && lastIndex <= firstIndex)
                {
                    ranges[0] = new LongIndexRange(rangeFirst + 1, rangeLast);
                    ranges.Insert(0, new LongIndexRange(firstIndex, lastIndex - 1));
                }
                else if (!lastIsLargerThanFirst && (rangeFirst - 1 == lastIndex && lastIndex >= firstIndex))
                {
                    ranges[0] = new LongIndexRange(rangeFirst - 1, rangeLast);
                    ranges.Insert(0, new LongIndexRange(firstIndex, lastIndex + 1));
                }
                else
                {
                    ranges.Insert(0, new LongIndexRange(firstIndex, lastIndex));
                }
            }

            count += (Math.Abs(lastIndex - firstIndex) + 1);
        }

        #endregion Append/Insert methods

        #region indexing

        #region get Nth Index with out of bounds retval

        /// <summary>
        /// Get the n-th index in the IndexList
        /// </summary>
        /// <param name="n">The number of the desired index</param>
        /// <returns>The index requested, or -1 if n>= indices.Length</returns>
        public override int GetNthIndex(int n)
        {
            // Throws OverflowException for a value above int.MaxValue. The -1 sentinel itself
            // narrows without error.
            return checked((int)GetNthLongIndex(n));
        }

        /// <summary>
        /// Get the n-th index in the IndexList
        /// </summary>
        /// <param name="n">The number of the desired index</param>
        /// <returns>The index requested, or -1 if n>= indices.Length</returns>
        public override long GetNthLongIndex(long n)
        {
            // Skips whole ranges by subtracting their sizes. Example: ranges 10..12 and 20..18
            // with n = 4 skip 3 values, then give 20 - 1 = 19. Returns -1 when n is at or beyond
            // LongCount.
            for (int r = 0; r < ranges.Count; r++)
            {
                long rangeCount;
                long rangeFirst = ranges[r].first;
                long rangeLast = ranges[r].last;

                //! normal (_mathematical_) semantics, where we count up
                if (rangeFirst <= rangeLast)
                {
                    rangeCount = rangeLast - rangeFirst + 1;
                    if (n < rangeCount)
                    {
                        return rangeFirst + n;
                    }
                }
                else // has a negative slope, so counting down
                {
                    rangeCount = rangeFirst - rangeLast + 1;
                    if (n < rangeCount)
                    {
                        return rangeFirst - n;
                    }
                }
                n -= rangeCount;
            }
            return -1;
        }

        #endregion get Nth Index with out of bounds retval

        /// <summary>
        /// Find the position of an existing index
        /// </summary>
        /// <param name="index">A valid indexible index</param>
        /// <returns>The size_t position of that index</returns>
        public override int FindIndexPosition(int index)
        {
            return checked((int)FindIndexPosition((long)index));
        }

        /// <summary>
        /// Find the position of an existing index
        /// </summary>
        /// <param name="index">A valid indexible index</param>
        /// <returns>The size_t position of that index</returns>
        public override long FindIndexPosition(long index)
        {
            long position = 0;

            long i;
            // Returns the position of the first range that holds the index, so later duplicates
            // are never reported. Example: ranges 10..12 and 20..18 with index 19 give 3 + 1 = 4.
            for (i = 0; i < ranges.Count; i++)
            {
                long rangeFirst = ranges[(int)i].first;
                long rangeLast = ranges[(int)i].last;
                long rangeCount = rangeFirst > rangeLast ? rangeFirst - rangeLast + 1 : rangeLast - rangeFirst + 1;

                {
                    if (rangeLast >= rangeFirst && index >= rangeFirst && index <= rangeLast)
                    {
                        position += index - rangeFirst;
                        break;
                    }

                    if (rangeFirst >= rangeLast && index >= rangeLast && index <= rangeFirst)
                    {
                        position += rangeFirst - index;
                        break;
                    }
                }

                position += rangeCount;
            }

            // The loop ran to the end without a break, which means the index is absent.
            if (i == ranges.Count)
            {
                position = -1;
            }

            return position;
        }

        #region get the next / prev index with -1 retval

        /// <summary>
        /// Get the next index in sequence, according to the imputed series of IndexList.
        /// </summary>
        /// <param name="index">A valid, found, index in ascending manner.</param>
        /// <returns>The next index in sequence.  -1 if out of bounds.</returns>
        public override int GetNextIndex(int index)
        {
            return checked((int)GetNextLongIndex(index));
        }

        /// <summary>
        /// Get the next index in sequence, according to the imputed series of IndexList.
        /// </summary>
        /// <param name="index">A valid, found, index in ascending manner.</param>
        /// <returns>The next index in sequence.  -1 if out of bounds.</returns>
        public override long GetNextLongIndex(long index)
        {
            for (int i = 0; i < ranges.Count; i++)
            {
                long first = ranges[i].first;
                long last = ranges[i].last;

                // Only the first range holding the index is used. At a range's last value the
                // answer is the next range's first value, which also covers single-value ranges.
                if ((index <= last && index >= first) || (index >= last && index <= first))
                {
                    if (index == last)
                    {
                        if ((i = i + 1) >= ranges.Count)
                        {
                            break;
                        }
                        else
                        {
                            return ranges[i].first;
                        }
                    }
                    else if (last <= first)
                    {
                        return index - 1;
                    }
                    else
                    {
                        return index + 1;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Get the prev index in sequence, according to the imputed series of IndexList.
        /// </summary>
        /// <param name="index">A valid, found, index in ascending manner.</param>
        /// <returns>The next index in sequence.  -1 if out of bounds.</returns>
        public override int GetPrevIndex(int index)
        {
            return checked((int)GetPrevLongIndex(index));
        }

        /// <summary>
        /// Get the prev index in sequence, according to the imputed series of IndexList.
        /// </summary>
        /// <param name="index">A valid, found, index in ascending manner.</param>
        /// <returns>The next index in sequence.  -1 if out of bounds.</returns>
        public override long GetPrevLongIndex(long index)
        {
            for (int i = 0; i < ranges.Count; i++)
            {
                long first = ranges[i].first;
                long last = ranges[i].last;

                if ((index <= last && index >= first) || (index >= last && index <= first))
                {
                    // At a range's first value the answer is the previous range's last value, or
                    // -1 for the very first range.
                    if (index == first)
                    {
                        if (i == 0)
                        {
                            break;
                        }
                        else
                        {
                            return ranges[i - 1].last;
                        }
                    }
                    else if (last <= first)
                    {
                        return index + 1;
                    }
                    else
                    {
                        return index - 1;
                    }
                }
            }

            return -1;
        }

        #endregion get the next / prev index with -1 retval

        // get the endpoints of the n-th range (0 is the first range)
        public override void GetNthRange(int rangeN, out int first, out int last)
        {
            long f, l;

            GetNthLongRange(rangeN, out f, out l);
            first = checked((int)f);
            last = checked((int)l);
        }

        public override void GetNthLongRange(int rangeN, out long first, out long last)
        {
            // An out-of-range or negative range number gives -1 for both endpoints instead of
            // throwing.
            if ((rangeN < ranges.Count) && (rangeN >= 0))
            {
                first = ranges[rangeN].first;
                last = ranges[rangeN].last;
            }
            else
            {
                first = -1;
                last = -1;
            }
        }

        #endregion indexing

        #region list mechanics

        /// <summary>
        /// Setup a new IndexList allocation from a comma-separated string
        /// </summary>
        /// <param name="strIndices">a comma-separated string of numbers or hex numbers (with 0x), and colon-separated ranges of num1:num2 numbers or hex numbers</param>
        /// <param name="startSide">an EIndexListFactorySide end specifier setting the imputed side for parse conflicts</param>
        public override void SetFromString(string strIndices, EIndexListFactorySide startSide)
        {
            // Existing content is cleared first, so the parsed ranges replace the old ones and are
            // never appended to them.
            if (ranges.Count != 0)
            {
                this.Clear();
            }

            var settings = new IndexListFactorySettings();
            settings.Side = startSide;
            settings.IndexSize = EIndexListFactoryIndexSize.Only63;
            // The parse is restricted to 63-bit indices. Appending its ranges one by one merges
            // any neighbours that continue each other.
            IndexList parse = IndexListFactory.CreateIndexList(strIndices, settings);

            foreach (var r in parse.AsLongRangeEnumerable())
            {
                this.AppendRange(r.first, r.last);
            }
        }

        /// <summary>
        /// Determine if the passed IndexList is a subset of this
        /// </summary>
        /// <param name="subIndexList">Another IndexList object that may be a subset of this</param>
        /// <returns>true if this has all the indices in subIndexList, otherwise false</returns>
        public override bool IsSubset(IndexList subIndexList)
        {
            bool retval = true;

            // When both lists are single contiguous ranges, finding both endpoints inside this one
            // range proves that every index between them is inside it as well.
            if (subIndexList.RangeCount == 1
                && this.RangeCount == 1
                && this.FindIndexPosition(subIndexList.LongLast) != -1
                && this.FindIndexPosition(subIndexList.LongFirst) != -1)
            {
                return true;
            }

            foreach (var i in subIndexList.AsLongEnumerable())
            {
                // The general path looks up every index of subIndexList, at a cost of roughly
                // subIndexList's count times this list's range count.
                if (this.FindIndexPosition(i) < 0)
                {
                    retval = false;
                    break;
                }
            }

            return retval;
        }

        /// <summary>
        /// Adjust all indices (very unsafe, but should work efficiently) for internal ranges
        /// </summary>
        /// <param name="offset">The number of indices to adjust up (or down if negative)</param>
        public override void AdjustOffset(int offset)
        {
            AdjustOffset((long)offset);
        }

        /// <summary>
        /// Adjust all indices (very unsafe, but should work efficiently) for internal ranges
        /// </summary>
        /// <param name="offset">The number of indices to adjust up (or down if negative)</param>
        public override void AdjustOffset(long offset)
        {
            for (int rangeN = 0; rangeN < ranges.Count; rangeN++)
            {
                LongIndexRange line = ranges[rangeN];
                line.last = line.last + offset;
                line.first = line.first + offset;
                // Throws ArgumentException as soon as a shifted endpoint goes negative. Ranges
                // processed before that point keep their new values.
                if (line.last < 0 || line.first < 0)
                {
                    throw new System.ArgumentException();
                }
                //this is ugly because I have to reassign on a pass-by-value object
                ranges[rangeN] = line;
            }
        }

        /// <summary>
        /// Concatenate indices to the end of this IndexList
        /// </summary>
        /// <param name="list">The (comma separated) list of indices to add</param>
        /// <returns>A reference to this</returns>
        public override IndexList Concatenate(IndexList list)
        {
            // The source ranges are copied first. The enumerable may be this list's own live range
            // list, and appending to it while enumerating would throw InvalidOperationException,
            // for example when a list is concatenated with itself.
            foreach (var r in new List<LongIndexRange>(list.AsLongRangeEnumerable()))
            {
                this.AppendRange(r.first, r.last);
            }

            return this;
        }

        public override IndexList Subdivide(int startPosition, int length)
        {
            if (length == 0)
            {
                return new IndexListStandard63();
            }
            if (startPosition < 0)
            {
                throw new System.Exception("startPosition < 0");
            }
            // Converts a start and a length to inclusive positions. Example: start 2 and length 3
            // give Slice(2, 4).
            return Slice(startPosition, startPosition + length - 1); // propagation of GetIndexList's inclusive indices
        }

        public override IndexList Subdivide(long startPosition, long length)
        {
            if (length == 0)
            {
                return new IndexListStandard63();
            }
            if (startPosition < 0)
            {
                throw new System.Exception("startPosition < 0");
            }
            return Slice(startPosition, startPosition + length - 1); // propagation of GetIndexList's inclusive indices
        }

        /// <summary>
        /// Shift all indices by some offset toward the front.
        /// </summary>
        /// <param name="shiftCount">Number of indices to shift</param>
        /// <returns>A new IndexListStandard of the desired Index order</returns>
        public override IndexList RotateTowardFirst(int shiftCount)
        {
            if (shiftCount < 0) { throw new System.ArgumentException("ShiftCount must be positive, but was negative."); }

            // there are no indices or a single index, rotate is objectively stupid (and will cause problems with subsequent
            // calculations if not checked)
            if (count < 2)
            {
                // Guards the modulo below. With count 0, shiftCount % count would throw
                // DivideByZeroException.
                return this.Copy();
            }

            //if shiftCount is greater than this.count, convert it to be within bounds (we don't care about the rotations)
            shiftCount = checked((int)(shiftCount % count));

            // don't shift if shiftCount is zero
            if (shiftCount == 0)
            {
                return this.Copy();
            }
            else
            {
                // take shiftCount to the end of the indexlist, then append all the stuff until shiftCount - 1
                return this.Slice(shiftCount, count - 1).Concatenate(this.Slice(0, shiftCount - 1));
            }
        }

        /// <summary>
        /// Shift all indices by some offset toward the back.
        /// </summary>
        /// <param name="shiftCount">Number of indices to shift</param>
        /// <returns>A new IndexListStandard of the desired Index order</returns>
        public override IndexList RotateTowardLast(int shiftCount)
        {
            if (shiftCount < 0) { throw new System.ArgumentException("ShiftCount must be positive, but was negative."); }

            // there are no indices or a single index, rotate is objectively stupid (and will cause problems with subsequent
            // calculations if not checked)
            if (count < 2)
            {
                return this.Copy();
            }

            //if shiftCount is greater than this.count, convert it to be within bounds (we don't care about the rotations)
            shiftCount = checked((int)(shiftCount % count));

            // don't shift if shiftCount is zero
            if (shiftCount == 0)
            {
                return this.Copy();
            }
            else
            {
                // take the first whatever from the end of the index list, then add all the indices from (0, size of the first)
                long firstSize = count - shiftCount;
                return this.Slice(firstSize, count - 1).Concatenate(this.Slice(0, firstSize - 1));
            }
        }

        /// <summary>
        /// Create a reversed version of this list.  For this list 1,3,5,6,10..1 the reverse will be 1..10,6,5,3,1,
        /// where 1..10 signifies that the ranges are reversed, as well, of course.
        /// </summary>
        /// <returns>a reversed copy (invert of the order of ranges) of this.</returns>
        public override IndexList Reverse()
        {
            IndexListStandard63 reverse = new IndexListStandard63();
            for (int r = ranges.Count - 1; r >= 0; r--)
            {
                // Each range is written with its endpoints swapped and the ranges are walked from
                // the back, so the whole sequence is mirrored. Neighbours may merge on the way.
                reverse.AppendRange(ranges[r].last, ranges[r].first);
            }

            return reverse;
        }

        /// <summary>
        /// Does this list intersect with another list (i.e., share 1 or more elements.
        /// </summary>
        /// <param name="list">indices to check for intersection with these indices</param>
        /// <returns>true if this intersects, false if not.</returns>
        public override bool IntersectsWith(IndexList list)
        {
            foreach (long n in list.AsLongEnumerable())
            {
                if (this.ContainsIndex(n))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Does this list contain the Index indicated
        /// </summary>
        /// <param name="n">index to check for containment within these indices</param>
        /// <returns>true if this contains the index, false if not.</returns>
        public override bool ContainsIndex(int index)
        {
            return ContainsIndex((long)index);
        }

        /// <summary>
        /// Does this list contain the Index indicated
        /// </summary>
        /// <param name="n">index to check for containment within these indices</param>
        /// <returns>true if this contains the index, false if not.</returns>
        public override bool ContainsIndex(long index)
        {
            foreach (LongIndexRange range in ranges)
            {
                if ((index <= range.last && index >= range.first) || (index >= range.last && index <= range.first))
                {
                    return true;
                }
            }
            return false;
        }

        public override IndexList GetIntersectionWith(IndexList list)
        {
            IndexListStandard63 intersectionList = new IndexListStandard63();

            // Removing each matched value from the set means any value appears in the result at
            // most once. The result follows this list's order.
            HashSet<long> temp = new HashSet<long>(list.AsLongEnumerable());

            foreach (long value in this.AsLongEnumerable())
            {
                if (temp.Remove(value))
                {
                    intersectionList.AppendIndex(value);
                }
            }

            return intersectionList;
        }

        public override void Clear()
        {
            this.count = 0;
            this.ranges.Clear();
        }

        #endregion list mechanics

        #region standard (object-agnostic) operators

        /// <summary>
        /// Serialize the indices into a comma separated string
        /// </summary>
        /// <returns>the string object</returns>
        public override string ToString()
        {
            return ToString(EIndexListFactorySide.Default, false);
        }

        /// <summary>
        /// Serialize the indices into a string
        /// </summary>        
        /// <param name="startSide">if another ill-defined range is read in, treat the last ( EIndexListFactorySide::EndInFront) or first ( EIndexListFactorySide::EndInBack) value as it's ending.  0x0 => both.</param>
        /// <returns>the string object</returns>
        public override string ToString(EIndexListFactorySide startSide, bool hex)
        {
            string rangeMask = hex ? "0x{0:x}:0x{1:x}" : "{0}:{1}";

            if (ranges.Count == 0)
            {
                // An empty list serializes to an empty string rather than to any placeholder
                // value.
                return "";
            }
            StringBuilder sb = new StringBuilder();

            // By default the ranges are written last to first, and each range is written as
            // last:first. Only OverrideLeft keeps the stored order. Example: ranges 1..3 and 7
            // give "7,3:1" by default and "1:3,7" with OverrideLeft.
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                for (int r = ranges.Count - 1; r >= 0; r--)
                {
                    long first = ranges[r].first;
                    long last = ranges[r].last;

                    if (first != last)
                    {
                        sb.Append(String.Format(rangeMask, last, first));
                    }
                    else
                    {
                        if (hex)
                        {
                            // A single hex index uses upper-case digits, while hex ranges use the
                            // lower-case mask above.
                            sb.Append("0x" + first.ToString("X"));
                        }
                        else
                        {
                            sb.Append(first);
                        }
                    }

                    if (r > 0)
                    {
                        sb.Append(",");
                    }
                }
            }
            else
            {
                for (int i = ranges.Count - 1, r = 0; r <= i; r++)
                {
                    long first = ranges[r].first;
                    long last = ranges[r].last;

                    if (first != last)
                    {
                        sb.Append(String.Format(rangeMask, first, last));
                    }
                    else
                    {
                        if (hex)
                        {
                            sb.Append("0x" + first.ToString("X"));
                        }
                        else
                        {
                            sb.Append(first);
                        }
                    }

                    if (r < i)
                    {
                        sb.Append(",");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Test for equivalence (all numbers in ranges are the same).
        /// 
        /// Note that if the ranges in lh object are specified differently
        /// than ranges in rh, this function will still return true, provided
        /// that everything ultimately is the same.
        /// </summary>
        /// <param name="o">another IndexList to test for equivalence</param>
        /// <returns>true if they are equivalent, false if not</returns>
        public override bool Equals(object o)
        {
            IndexList rh = o as IndexList;

            if (rh == null)
            {
                return false;
            }

            if ((this.LongCount != rh.LongCount) || this.RangeCount != rh.RangeCount)
            {
                return false;
            }

            //! if the two have the same number of ranges and the same number of indices, there is one case where they may not be the same.  If two ranges of the form _x..3,4_ were specified.  We need to shortcircuit that with  this check
            if (rh.RangeCount == 1)
            {
                if ((this.ranges[0].First != rh.LongFirst) || (this.ranges[0].Last != rh.LongLast))
                {
                    return false;
                }
            }
            else // rh.RangeCount > 1, which means even if the counts are the same, we need to go one by one
            {
                // this should always be true, since we have checked RangeCount already
                IndexListStandard63 indices = o as IndexListStandard63;

                // Lists with more than one range compare equal only when both are
                // IndexListStandard63 and every stored range matches endpoint for endpoint.
                if (indices == null)
                {
                    // failure: these are not two comparable index types
                    return false;
                }
                else
                {
                    for (int i = 0; i < this.RangeCount; i++)
                    {
                        if (this.ranges[i].First == indices.ranges[i].First
                            && this.ranges[i].Last == indices.ranges[i].Last)
                        {
                            continue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            // success
            return true;
        }

        public override int GetHashCode()
        {
            // The hash depends only on the last index, which is consistent with Equals because
            // equal lists share their last index. An empty list hashes to 0, since -1 + 1 = 0.
            // LongLast is truncated to 32 bits before the addition.
            return unchecked((int)LongLast + 1);
        }

        /// <summary>
        /// Allies a resize to correctly change the index list length.
        /// </summary>
        /// <param name="numIndices">The number to modify the length by</param>
        public override void SimpleResize(int numIndices)
        {
            if (numIndices < -count)
            {
                throw new System.ArgumentException("Cannot have a negative number of indices");
            }

            else if (numIndices > 0)
            {
                // On an empty list LongLast is -1, so growing appends from 0. Example: last 9 and
                // numIndices 3 append 10..12.
                long end = LongLast;
                AppendRange(end + 1, end + numIndices);
            }
            else if (numIndices < 0)
            {
                // Shrinking removes from the tail. Example: count 10 and numIndices -3 call
                // RemoveAt(7, 3).
                RemoveAt(count + numIndices, -numIndices);
            }
        }

        /// <summary>
        /// Get the largest index
        /// </summary>
        /// <returns>the largest index present in the list</returns>
        public override long GetMaxLongIndex()
        {
            // Starting at -1 makes an empty list return -1, the same sentinel that LongFirst and
            // LongLast use.
            long maximum = -1;
            for (int r = 0; r < ranges.Count; r++)
            {
                long first = ranges[r].first;

                if (first > maximum)
                {
                    maximum = first;
                }

                long last = ranges[r].last;
                if (last > maximum)
                {
                    maximum = last;
                }
            }
            return maximum;
        }

        /// <summary>
        /// Get the largest index
        /// </summary>
        /// <returns>the largest index present in the list</returns>
        public override int GetMaxIndex()
        {
            return checked((int)GetMaxLongIndex());
        }

        /// <summary>
        /// Get the smallest index
        /// </summary>
        /// <returns>the smallest index present in the list</returns>
        public override long GetMinLongIndex()
        {
            long minimum = long.MaxValue;
            // Without this check an empty list would return the long.MaxValue seed.
            if (ranges.Count == 0)
            {
                return -1;
            }

            for (int r = 0; r < ranges.Count; r++)
            {
                long first = ranges[r].first;

                if (first < minimum)
                {
                    minimum = first;
                }

                long last = ranges[r].last;
                if (last < minimum)
                {
                    minimum = last;
                }
            }
            return minimum;
        }

        /// <summary>
        /// Get the smallest index
        /// </summary>
        /// <returns>the smallest index present in the list</returns>
        public override int GetMinIndex()
        {
            return checked((int)GetMinLongIndex());
        }

        /// <summary>
        /// Setup a new IndexList allocation from a comma-separated string
        /// </summary>
        /// <param name="strIndices">a comma-separated string of numbers or hex numbers (with 0x), and colon-separated ranges of num1:num2 numbers or hex numbers</param>
        private void InitFromString(string strIndices, EIndexListFactorySide startSide)
        {
            // Constructors arrive here before ranges has been allocated. SetFromString-style reuse
            // arrives with ranges already set and needs them cleared.
            if (ranges == null)
            {
                ranges = new List<LongIndexRange>();
            }
            else
            {
                this.Clear();
            }

            var settings = new IndexListFactorySettings();
            settings.Side = startSide;
            settings.IndexSize = EIndexListFactoryIndexSize.Only63;
            IndexList parse = IndexListFactory.CreateIndexList(strIndices, settings);

            foreach (var r in parse.AsLongRangeEnumerable())
            {
                this.AppendRange(r.first, r.last);
            }
        }

        /// <summary>
        /// This determines if the indices of this object contain repetitions.
        /// 
        /// This is a consideration for more advanced operators such a GetIntersection,
        /// GetDifference, and GetUnion.
        /// </summary>
        /// <returns>true if the Indices of this list don't contain any repetitions (false otherwise)</returns>
        private bool _isNonRepeating()
        {
            Hashtable hash = new Hashtable();

            // we need a value to put into the hash table, -- so this'll do.
            object temp = new object();

            // A single range is a strictly monotonic run, so it cannot repeat a value.
            if (ranges.Count <= 1)
            {
                return true;
            }

            for (int r = 0; r < ranges.Count; r++)
            {
                long first = ranges[r].first;
                long last = ranges[r].last;

                // count the number of elements in this range
                long rangeCount = (first > last ? first - last + 1 : last - first + 1);

                // this will be either the first or last -- this is the bottom of the range of indices
                long loIndex = first > last ? last : first;

                long hiIndex = loIndex + rangeCount;
                for (long i = loIndex; i < hiIndex; i++)
                {
                    try
                    {
                        // Hashtable.Add throws ArgumentException on a key that is already present,
                        // and that exception is how a repeat is detected. The table holds up to
                        // count boxed keys.
                        hash.Add(i, temp);
                    }
                    catch (System.ArgumentException)
                    {
                        // exception for repetition means that this has repetition, and we are not unique.
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion standard (object-agnostic) operators

        #region IndexList implementation/wrappers

        #region duplicate/convert

        /// <summary>
        /// Generate a copy of this list
        /// </summary>
        /// <returns>The copy (property() list of indices, equivalent modulo assignment)</returns>
        public override IndexList Copy()
        {
            IndexListStandard63 copy = new IndexListStandard63();
            foreach (var range in this.ranges)
            {
                // Ranges are copied as stored, bypassing AppendRange, so the copy keeps exactly
                // the same range layout and the same count.
                copy.ranges.Add(range);
            }
            copy.count = count;

            return copy;
        }

        /// <summary>
        /// Generate a copy of this list with some adjust offset
        /// </summary>
        /// <param name="adjustOffset">the amount, positive or negative, to adjust the current range to on the copied list</param>
        /// <returns>The copy (adjusted as stated by the param, equivalent modulo assignment)</returns>
        public override IndexList Copy(int adjustOffset)
        {
            return this.Copy((long)adjustOffset);
        }

        /// <summary>
        /// Generate a copy of this list with some adjust offset
        /// </summary>
        /// <param name="adjustOffset">the amount, positive or negative, to adjust the current range to on the copied list</param>
        /// <returns>The copy (adjusted as stated by the param, equivalent modulo assignment)</returns>
        public override IndexList Copy(long adjustOffset)
        {
            IndexListStandard63 copy = new IndexListStandard63();
            foreach (var range in this.ranges)
            {
                // Every shifted endpoint is checked before it is added, so a failing offset throws
                // while this list stays untouched.
                if (range.last + adjustOffset < 0 || range.first + adjustOffset < 0)
                {
                    throw new ArgumentException();
                }

                copy.ranges.Add(new LongIndexRange(range.first + adjustOffset, range.last + adjustOffset));
            }
            copy.count = count;

            return copy;
        }

        /// <summary>
        /// Return an enumerable that wraps the ranges collection
        /// </summary>
        /// <returns>An enumerable collection of IndexRange</returns>
        public override IEnumerable<IndexRange> AsRangeEnumerable()
        {
            // ConvertAll builds a new list, so later changes to this object do not show up in the
            // result.
            return this.ranges.ConvertAll<IndexRange>(x => (IndexRange)x);
        }

        /// <summary>
        /// Return an enumerable that wraps the ranges collection
        /// </summary>
        /// <returns>An enumerable collection of LongIndexRange</returns>
        public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
        {
            // Returns the live internal list, not a copy. Any mutation of this object while a
            // caller is still enumerating it makes that enumeration throw.
            return this.ranges;
        }

        /// <summary>
        /// Return an enumerable that wraps the individual indices
        /// </summary>
        /// <returns>An enumerable of each ascending or descending index in the collection, in the order given in the collection</returns>
        public override IEnumerable<long> AsLongEnumerable()
        {
            // Enumeration goes through IndexListLongEnumerator, which yields each index in stored
            // order.
            return this;
        }

        #endregion duplicate/convert

        #region virtual properties

        /// <summary>
        /// This list can pretty much always be adjusted if need be.
        ///
        /// This does not gaurantee that the indices in question will be in-bounds, and that any data elements
        /// will even exist in the array -- merely that the indices can point at those data elements all the same.
        ///
        /// For instance, the list [-1, -2, 3, 4...] etc... once adjusted by 1, would be [0, -1, 4, 5, 6...]. However,
        /// this list does have a negative index, and would either be rejected conditionally or would cause a panic in 
        /// later builds.
        ///
        /// Everything is stored internally as a signed value (an Int64), thus any absolute index is
        /// ill-defined without an adjustment first. Callers should generally assume the values output by an
        /// adjustable list are correct by context, and should only need to check for return false on a adjustment.
        /// </summary>
        public override bool IsAdjustable
        {
            get { return true; }
        }

        /// <summary>
        /// All indices for this list are either incremented or decremented for really
        /// every element in the list -- equivalently, the ranges associated with
        /// any IndexRange should be in an ascending or descending order.
        /// 
        /// For instance:
        /// [0,1,2,3,4,5,6,7,8,9] is ascending.
        /// [9,8,7,6,5,4,3,2,1,0] is descending.
        /// [9,8,7,0,1,2,3,4,5,6] is neither.
        /// </summary>
        public override bool IsAscending
        {
            // An empty list is neither successive nor ascending.
            get { return (this.IsSuccessive && this.LongFirst <= this.LongLast); }
        }

        /// <summary>
        /// All indices for this list are successive -- either incremented or decremented for really every element in the list -- however, they can be in any order.
        /// 
        /// For instance:
        /// [0,1,2,3,4,5,6,7,8,9] is successive AND ascending.
        /// [9,8,7,6,5,4,3,2,1,0] is successive and NOT ascending.
        /// [9,8,7,0,1,2,3,4,5,6] is neither successive NOR ascending.
        /// </summary>
        public override bool IsSuccessive
        {
            get
            {
                if (IsEmpty)
                {
                    return false;
                }

                if (this.LongFirst <= this.LongLast)
                {
                    // standard ascending IndexList -- [0,1,2,3,4,5,6,7,8,9] is ascending
                    long lastLast = -1; // the last index of all the others
                    // Every range has to run upward, and each one may start no lower than where
                    // the previous one ended. Equal boundaries are allowed, so a shared duplicate
                    // boundary value still counts as ascending.
                    foreach (LongIndexRange range in ranges)
                    {
                        if (range.first > range.last || range.first < lastLast)
                        {
                            return false;
                        }
                        else
                        {
                            lastLast = range.last;
                        }
                    }
                }
                else
                {
                    // standard descending IndexList -- [9,8,7,6,5,4,3,2,1,0] is descending
                    long lastLast = long.MaxValue; // the last index of all the others
                    foreach (LongIndexRange range in ranges)
                    {
                        if (range.first < range.last || range.first > lastLast)
                        {
                            return false;
                        }
                        else
                        {
                            lastLast = range.last;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// All indices for this list are entirely in one range, i.e.
        /// 
        /// ranges.Count == 1 <==> this.IsContiguous == True
        /// 
        /// This function is largely utilized in optimization code (usually to allow legacy behavior for contiguous ranges)
        /// </summary>
        public override bool IsContiguous
        {
            get { return (ranges.Count == 1); }
        }

        /// <summary>
        /// This just checks to see if the index list is actually useful:  that is, if we can delete stuff with it
        /// or add stuff to it.
        /// </summary>
        public override bool IsModifiable
        {
            get { return true; }
        }

        /// <summary>
        /// This just checks to see if the first index of the list is "0" -- efficiently.
        /// </summary>
        public override bool StartsWithZero
        {
            get
            {
                // an empty list does not start with a zero
                if (this.IsEmpty)
                {
                    return false;
                }

                return (this.LongFirst == 0);
            }
        }

        #endregion virtual properties

        #region collection/enumerator methods (templated versions of virtual methods

        #region collection populating methods

        /// <summary>
        /// Remove indexPosition...(indexPosition + removeCount - 1)'s indices
        /// 
        /// Note this function will behave poorly if you do any crazy sorts of overlaps between ranges -- this
        /// is recommended only for simple ranges, i.e. [1,3,4,5...14] or [14,13,12,11...10,9]
        /// </summary>
        /// <param name="indexPosition">The starting position of the index to remove (the index itself doesn't matter)</param>
        /// <param name="removeCount">the number of indices to remove, from indexPosition to the end</param>
        /// <returns>If the index is found, returns true, otherwise, returns false</returns>
        public override bool RemoveAt(int indexPosition, int removeCount)
        {
            return RemoveAt((long)indexPosition, removeCount);
        }

        /// <summary>
        /// Remove indexPosition...(indexPosition + removeCount - 1)'s indices
        /// 
        /// Note this function will behave poorly if you do any crazy sorts of overlaps between ranges -- this
        /// is recommended only for simple ranges, i.e. [1,3,4,5...14] or [14,13,12,11...10,9]
        /// </summary>
        /// <param name="indexPosition">The starting position of the index to remove (the index itself doesn't matter)</param>
        /// <param name="removeCount">the number of indices to remove, from indexPosition to the end</param>
        /// <returns>If the index is found, returns true, otherwise, returns false</returns>
        public override bool RemoveAt(long indexPosition, int removeCount)
        {
            // Out-of-range or empty requests return false and leave the list unchanged. The end of
            // the request is exclusive, so a position and count may reach exactly LongCount.
            if (indexPosition < 0 || removeCount <= 0 || indexPosition + removeCount > this.LongCount)
            {
                return false;
            }

            long removed = 0;
            long rangeIndexCounter = 0;
            int rangeNumber = 0;

            //Search for the proper range to begin removal in
            long rangeSize = Math.Abs(ranges[rangeNumber].first - ranges[rangeNumber].last) + 1;
            // Walks forward by whole range sizes until the range holding indexPosition is found.
            // rangeIndexCounter ends as the position of that range's first index.
            while (rangeSize + rangeIndexCounter <= indexPosition)
            {
                rangeIndexCounter += rangeSize;
                rangeNumber++;
                rangeSize = Math.Abs(ranges[rangeNumber].first - ranges[rangeNumber].last) + 1;
            }
            bool descendingRange = ((ranges[rangeNumber].first - ranges[rangeNumber].last) < 0);

            // Removal from the beginning of a range, special cases
            if (indexPosition == rangeIndexCounter)
            {
                // Remove the complete beginning of a range and the complete next range
                if (removeCount >= rangeSize)
                {
                    removed += rangeSize;
                    ranges.RemoveAt(rangeNumber);

                    // make sure we aren't past the last range before calling size()
                    if (rangeNumber < ranges.Count)
                    {
                        rangeSize = Math.Abs(ranges[rangeNumber].first - ranges[rangeNumber].last) + 1;
                    }
                }
                // Removes just the beginning of a range
                else
                {
                    if (descendingRange)
                    {
                        // Trims the front of the range by removeCount, keeping the stored
                        // direction. Example: 10..19 with RemoveAt(0, 4) becomes 14..19.
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first + removeCount, ranges[rangeNumber].last);
                    }
                    else
                    {
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first - removeCount, ranges[rangeNumber].last);
                    }
                    removed = removeCount;
                }
            }
            // Removal from the middle or end of a range - all ranges involved in removal end with ranges[rangeNumber].last
            else
            {
                // Offset of the first removed index inside the located range. Example: one range
                // 10..19, RemoveAt(3, 2) gives offset 3, and because 3 + 2 < 10 the range splits
                // into 10..12 and 15..19.
                long currentReadPosition = indexPosition - rangeIndexCounter;
                // Complete removal of a range
                if ((removeCount + currentReadPosition) >= rangeSize)
                {
                    if (descendingRange)
                    {
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first, ranges[rangeNumber].first + currentReadPosition - 1);
                    }
                    else
                    {
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first, ranges[rangeNumber].first - currentReadPosition + 1);
                    }
                    removed = rangeSize - currentReadPosition;
                }
                // Middle removal of a range
                else //  I.e. 100..99   I/P   2   R/C  0,1....
                {
                    if (descendingRange)
                    {
                        ranges.Insert(rangeNumber + 1, new LongIndexRange(ranges[rangeNumber].first + currentReadPosition + removeCount, ranges[rangeNumber].last));
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first, ranges[rangeNumber].first + currentReadPosition - 1);
                    }
                    else
                    {
                        ranges.Insert(rangeNumber + 1, new LongIndexRange(ranges[rangeNumber].first - currentReadPosition - removeCount, ranges[rangeNumber].last));
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first, ranges[rangeNumber].first - currentReadPosition + 1);
                    }
                    removed = removeCount;
                }

                // make sure we aren't past the last range before calling size()
                if (rangeNumber < (ranges.Count - 1))
                {
                    rangeNumber += 1;
                    rangeSize = Math.Abs(ranges[rangeNumber].first - ranges[rangeNumber].last) + 1;
                }
            }

            // Complete next range or partial removal of this range 
            if (removed != removeCount)
            {
                // Drops every following range that the remaining count covers completely.
                // rangeSize is refreshed after each drop so that the loop compares against the
                // next range.
                while (rangeSize <= (removeCount - removed))
                {
                    removed += rangeSize;
                    ranges.RemoveAt(rangeNumber);
                    // make sure we aren't past the last range before calling size()
                    if (rangeNumber < ranges.Count)
                    {
                        rangeSize = Math.Abs(ranges[rangeNumber].first - ranges[rangeNumber].last) + 1;
                    }
                }
            }

            // Partial removal of this range
            if (removed != removeCount)
            {
                if (rangeSize == (removeCount - removed))
                {
                    ranges.RemoveAt(rangeNumber);
                }
                else
                {
                    if ((ranges[rangeNumber].first - ranges[rangeNumber].last) < 0)
                    {
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first + (removeCount - removed), ranges[rangeNumber].last);
                    }
                    else
                    {
                        ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first - (removeCount - removed), ranges[rangeNumber].last);
                    }
                }
            }

            // The rejoin pass starts one range before the last one touched. A removal can leave
            // two neighbouring ranges that continue each other, and this pass joins them again.
            rangeNumber--;

            // This section ties together any ranges that have been split apart
            int consecutiveCount = 0;
            // Only three neighbouring positions are checked. A removal changes ranges at only one
            // place, so only the ranges around that place can need rejoining.
            while (consecutiveCount < 3 && rangeNumber < ranges.Count)  // here due to my constant incrementing loop
            {
                if (rangeNumber > 0)
                {
                    // The previous range is ascending and this one starts one above its end. If
                    // this range is ascending the two merge into one. If it is descending, one
                    // value moves across the boundary so that the order of indices stays the same.
                    if ((ranges[rangeNumber].first - 1) == ranges[rangeNumber - 1].last && (ranges[rangeNumber - 1].first - ranges[rangeNumber - 1].last) <= 0)
                    {
                        if (ranges[rangeNumber].first - ranges[rangeNumber].last > 0)
                        {
                            ranges[rangeNumber - 1] = new LongIndexRange(ranges[rangeNumber - 1].first, ranges[rangeNumber - 1].last + 1);
                            ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first - 1, ranges[rangeNumber].last);
                        }
                        else
                        {
                            ranges[rangeNumber - 1] = new LongIndexRange(ranges[rangeNumber - 1].first, ranges[rangeNumber].last);
                            ranges.RemoveAt(rangeNumber);
                        }
                    }
                    else if ((ranges[rangeNumber].first + 1) == ranges[rangeNumber - 1].last && (ranges[rangeNumber - 1].first - ranges[rangeNumber - 1].last) >= 0)
                    {
                        if ((ranges[rangeNumber].first - ranges[rangeNumber].last) < 0)
                        {
                            ranges[rangeNumber - 1] = new LongIndexRange(ranges[rangeNumber - 1].first, ranges[rangeNumber - 1].last - 1);
                            ranges[rangeNumber] = new LongIndexRange(ranges[rangeNumber].first + 1, ranges[rangeNumber].last);
                        }
                        else
                        {
                            ranges[rangeNumber - 1] = new LongIndexRange(ranges[rangeNumber - 1].first, ranges[rangeNumber].last);
                            ranges.RemoveAt(rangeNumber);
                        }
                    }
                }
                rangeNumber++;
                consecutiveCount++;
            }
            // count drops by the requested amount. The checks at entry guarantee that the whole
            // amount lies inside the list.
            count -= removeCount;
            return true;
        }

        /// <summary>
        /// Remove a single index from the list
        /// </summary>
        /// <param name="n">The actual index to remove</param>
        /// <returns>True if the index was found and removed, false otherwise</returns>
        public override bool Remove(int index)
        {
            return Remove((long)index);
        }

        /// <summary>
        /// Remove a single index from the list
        /// </summary>
        /// <param name="n">The actual index to remove</param>
        /// <returns>True if the index was found and removed, false otherwise</returns>
        public override bool Remove(long index)
        {
            for (int r = 0; r < ranges.Count; r++)
            {
                long first = ranges[r].first;
                long last = ranges[r].last;

                // A single-value range is handled on its own, because first == last satisfies both
                // direction tests below.
                if (first == last)
                {
                    if (index == first)
                    {
                        ranges.RemoveAt(r);
                        count--;
                        return true;
                    }
                }
                else if (index >= first && index <= last)
                {
                    if (index == first) // range is first -> x.x.x.x.x.n
                    {
                        // The previous range ends on the same value as this one starts, as in 1..5
                        // then 5..9. Merging them removes one copy of the shared value and gives
                        // 1..9.
                        if ((r > 0) && (ranges[r - 1].last == first))
                        {
                            ranges[r - 1] = new LongIndexRange(ranges[r - 1].first, last);
                            ranges.RemoveAt(r);
                        }
                        else
                        {
                            ranges[r] = new LongIndexRange(index + 1, last);
                        }
                    }
                    else if (index == last) // range is last -> n.x.x.x.x.x
                    {
                        // The next range starts on this range's last value and continues upward,
                        // as in 3..5 then 5..8. Removing 5 merges them into 3..8.
                        if (r < (ranges.Count - 1)
                            && ranges[r + 1].first == last
                            && ranges[r + 1].first < ranges[r + 1].last)
                        {
                            ranges[r] = new LongIndexRange(first, ranges[r + 1].last);
                            ranges.RemoveAt(r + 1);
                        }
                        else if (r < (ranges.Count - 1) && ranges[r + 1].first == last)
                        {
                            // The next range starts on the shared value but runs downward, as in
                            // 3..5 then 5..2. That range drops its copy and becomes 4..2.
                            ranges[r + 1] = new LongIndexRange(ranges[r + 1].first - 1, ranges[r + 1].last);
                        }
                        else
                        {
                            ranges[r] = new LongIndexRange(first, last - 1);
                        }
                    }
                    else // middle -> x.x.n.x.x
                    {
                        // Example: 3..9 with 5 removed becomes 3..4 and 6..9. Only the first range
                        // containing the index is changed.
                        ranges[r] = new LongIndexRange(first, index - 1);
                        ranges.Insert(r + 1, new LongIndexRange(index + 1, last));
                    }
                    count--;
                    return true;
                }
                else if (index <= first && index >= last)
                {
                    if (index == first) // range is first -> x.x.x.x.x.n
                    {
                        if ((r > 0) && (ranges[r - 1].last == first))
                        {
                            ranges[r - 1] = new LongIndexRange(ranges[r - 1].first, last);
                            ranges.RemoveAt(r);
                        }
                        else
                        {
                            ranges[r] = new LongIndexRange(first - 1, last);
                        }
                    }
                    else if (index == last) // range is last -> n.x.x.x.x.x
                    {
                        if (r < (ranges.Count - 1)
                            && ranges[r + 1].first == last
                            && ranges[r + 1].first > ranges[r + 1].last)
                        {
                            ranges[r] = new LongIndexRange(first, ranges[r + 1].last);
                            ranges.RemoveAt(r + 1);
                        }
                        else if (r < (ranges.Count - 1)
                               && ranges[r + 1].first == last)
                        {
                            ranges[r + 1] = new LongIndexRange(ranges[r + 1].first + 1, ranges[r + 1].last);
                        }
                        else
                        {
                            ranges[r] = new LongIndexRange(first, last + 1);
                        }
                    }
                    else // middle -> x.x.n.x.x
                    {
                        ranges[r] = new LongIndexRange(first, index + 1);
                        ranges.Insert(r + 1, new LongIndexRange(index - 1, last));
                    }

                    count--;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remove the indices in the index list from this one -- modifying it appropriately
        /// </summary>
        /// <param name="indices">An indices list to remove indices from this index list.</param>
        public override bool Remove(IndexList indices)
        {
            // this enables a shortcut for ascending ils, because we are trying to get away from actually enumerating
            // an index list as much as we can.
            if (!this.IsSubset(indices))
            {
                return false;
            }
            foreach (long i in indices.AsLongEnumerable())
            {
                long l = i;
                if (!this.Remove(l))
                {
                    // if this happens, the IsSubset method did not detect the case where it can't be a subset -- code in 
                    // IndexListStandard does not error out when it cannot delete an index in a list.
                    throw new Exception("This code should never be reached. Bug in IsSubset method or Remove(long) method.");
                }
            }

            return true;
        }
        #endregion IndexList collection methods

        #region standard collection population operators

        /// Slice out a number of indices, where fromN and toN are the first and last index positions
        ///
        /// If the range specified is fully ascending or fully descending in nature, then this IndexList will
        /// output the correct indices.
        ///
        /// However, if the range specified is arbitrary in nature, for instance [2, 4, 100, 95, 96, 0],
        /// then the behavior of this object may be wacky.
        /// 
        /// Callers should generally be careful to not specify arbitrary ranges in general or to slice indices, 
        /// as it can lead to serious performance degradation.
        /// </summary>
        /// <param name="fromN">index position of first index, must be >= 0 and < this.Count()</param>
        /// <param name="toN">index position of last index, must be >= 0 and < this.Count()</param>
        /// <returns>New IndexList of the desired index order</returns>
        public override IndexList Slice(int fromN, int toN)
        {
            return this.Slice((long)fromN, (long)toN);
        }

        /// <summary>
        /// Slice out a number of indices, where fromN and toN are the first and last index positions
        /// 
        /// Note this function is optimized so that any slices which are successive (either ascending or descending)
        /// will execute in O(i) where i is the number of RANGES, not the number of elements.
        /// 
        /// If fromN > toN, then the reverse operator off "Slice(tN, fN)" is appended.
        /// </summary>
        /// <param name="fromN">index position of first index, must be >= 0 and < this.Count()</param>
        /// <param name="toN">index position of last index, must be >= 0 and < this.Count()</param>
        /// <returns>New IndexList of the desired index order</returns>
        public override IndexList Slice(long fromN, long toN)
        {
            if (fromN < 0 || toN < 0)
            {
                throw new ArgumentException("Parameters fromN:" + fromN + " and toN:" + toN + " must both be positive.");
            }

            IndexList ilist = new IndexListStandard63();
            bool reverse = false;

            // A reversed request is sliced in forward order, and the finished result is reversed
            // before it is returned.
            if ((toN - fromN) < 0)
            {
                reverse = true;
                long temp = fromN;
                fromN = toN;
                toN = temp;
            }

            long rangeIndexCounter = 0;
            for (int rangeNumber = 0; rangeNumber < ranges.Count; rangeNumber++)
            {
                bool descendingRange = false;
                long definingFirst = ranges[rangeNumber].first;
                long definingLast = ranges[rangeNumber].last;
                long rangeSize = definingLast - definingFirst;

                if (rangeSize < 0)
                {
                    rangeSize = -rangeSize + 1;
                    descendingRange = true;
                }
                else
                {
                    rangeSize += 1;
                }

                rangeIndexCounter += rangeSize;

                if (fromN < rangeIndexCounter)
                {
                    // Maps position fromN to its index by counting back from this range's last
                    // index. rangeIndexCounter - 1 is the position of definingLast.
                    long appendFirst = descendingRange ? definingLast + (rangeIndexCounter - 1 - fromN) : definingLast - (rangeIndexCounter - 1 - fromN); // descending || ascending

                    // Example: ranges 10..12 and 20..18 with Slice(2, 4). The first range gives
                    // 12..12 and moves fromN to 3. The second range then gives 20..19, so the
                    // result is 12,20,19.
                    if (toN < rangeIndexCounter)
                    {
                        long appendLast = descendingRange ? definingLast + (rangeIndexCounter - 1 - toN) : definingLast - (rangeIndexCounter - 1 - toN); // descending || ascending
                        ilist.AppendRange(appendFirst, appendLast);

                        if (reverse)
                        {
                            ilist = ilist.Reverse();
                        }
                        return ilist;
                    }
                    else
                    {
                        ilist.AppendRange(appendFirst, definingLast);
                        long appendRangeSize = (Math.Abs(appendFirst - definingLast) + 1);
                        fromN += appendRangeSize;
                    }
                }
            }

            // Reached only when toN is at or beyond LongCount, because every in-bounds request
            // returns from inside the loop.
            throw new Exception("slice barf --fromN=" + fromN + ", toN=" + toN + " issued on IndexListStandard '" + this.ToString() + "'");
        }

        /// Slice out a number of indices according to a sequence of ranges
        ///
        /// This is useful, for instance, for isolating particular channels from a stride list:
        /// stride = [1,3,5,7,9...127], where we only want ranges (as individual indices) [0..6..126],
        /// i.e. channels 0 thru 21.
        /// 
        /// Application of slice would return an index that maps to the position using the ranges slice as
        /// index positions.  1st index is 0 if the range's 1st index is 0, else there can be offsets for EI.
        ///  
        /// for instance:
        /// slice = 3,5,6
        /// result = {3,5,7}.
        /// </summary>
        /// <param name="slice">An IndexList to slice on (the ranges inside it immitate a list of positions to return)</param>
        /// <returns>An appended new IndexList based on the ranges inside slice</returns>
        public override IndexList Slice(IndexList slice)
        {
            IndexListStandard63 ilist = new IndexListStandard63();

            foreach (var range in slice.AsLongRangeEnumerable())
            {
                // Each range of the slice list is read as inclusive positions in this list, not as
                // index values. Example: this is 10..19 and the slice is 0..2,5, giving 10..12,15.
                foreach (var newRange in this.Slice(range.first, range.last).AsLongRangeEnumerable())
                {
                    ilist.AppendRange(newRange.first, newRange.last);
                }
            }

            return ilist;
        }
        #endregion standard collection population operators

        #region methods required for IEnumerable implementations

        /// <summary>
        /// Get the linear count of all  the indices in this IndexList
        /// </summary>
        public override long LongCount
        {
            get { return this.count; }
        }

        /// <summary>
        /// Get an IEnumerator.  This is generally useful for iterating over a number of discrete indices in a range, or for working
        /// with indexList aware algorithms.
        /// 
        /// This is called by default by IEnumerable.GetEnumerator, and if so, yields the same effect.
        /// 
        /// For faster versions, see GetLongEnumerator and GetIntEnumerator.
        /// </summary>
        /// <returns>an enumerator</returns>
        public IEnumerator<long> GetEnumerator()
        {
            return this.GetLongEnumerator();
        }

        /// <summary>
        /// Get an IEnumerator.  This is generally useful for iterating over a number of discrete indices in a range, or for working
        /// with indexList aware algorithms.
        /// 
        /// For faster versions, see GetLongEnumerator.
        /// </summary>
        /// <returns>an enumerator</returns>
        public override IEnumerator<int> GetIntEnumerator()
        {
            // The checked narrowing throws OverflowException partway through enumeration when it
            // reaches an index above int.MaxValue.
            return this.AsEnumerable<long>().Select(x => checked((int)x)).GetEnumerator();
        }

        /// <summary>
        /// Get an IEnumerator.  This is generally useful for iterating over a number of discrete indices in a range, or for working
        /// with indexList aware algorithms.
        /// </summary>
        /// <returns>an enumerator</returns>
        public override IEnumerator<long> GetLongEnumerator()
        {
            return new IndexListLongEnumerator(this);
        }

        /// <summary>
        /// Set this index list from a string of values, using the default factory side.
        /// </summary>
        /// <param name="strIndices">the string of index values that will be used to set the indices used in this list</param>
        public override void SetFromString(string strIndices)
        {
            this.SetFromString(strIndices, EIndexListFactorySide.Default);
        }

        /// <summary>
        /// Copy indices as longs into an array
        /// </summary>
        /// <param name="array">The array to copy the indices into</param>
        /// <param name="index">What it sounds like</param>
        public override void CopyTo(Array array, int index)
        {
            // Each value is fetched by position, so copying costs about count times the range
            // count. The values fill array[index] through array[index + count - 1].
            for (int i = 0; i < count; i++)
            {
                array.SetValue(this[(long)i], i + index);
            }
        }

        #endregion methods required for IEnumerable implementations
        #endregion collection/enumerator methods (templated versions of virtual methods

        #endregion IndexList implementation/wrappers

        #region private types

        /// <summary>
        /// This type implments an IEnumerator bound to the iteration of the indices (in this IndexList) as Int64s.
        ///
        /// In typical C# fashion, this allows us to enumerate over the indices in a foreach block.
        /// The Enumerator is initially positioned before the (imputed) first index in the collection, so one MUST call 
        /// MoveNext before trying to access an Index.
        /// </summary>
        internal class IndexListLongEnumerator : IEnumerator<Int64>
        {
            private IndexListStandard63 list;

            // allow this class to be constructed by the IndexListStandard class
            internal IndexListLongEnumerator(IndexListStandard63 indexList)
            {
                list = indexList;
            }

            #region actual logic

            private int currentR = -1;
            private long currentIndex = -1;
            private bool currentAscending;
            private LongIndexRange currentRange;

            public long Current
            {
                get { return currentIndex; }
            }

            public void Dispose()
            {
                // After Dispose the list reference is gone, so a further MoveNext that has to read
                // the list throws.
                this.list = null;
            }

            object System.Collections.IEnumerator.Current
            {
                get { return currentIndex; }
            }

            /// <summary>
            /// Move the IndexEnumerator to the next position in the range
            /// </summary>
            /// <returns>true if there is another position, false if not.</returns>
            public bool MoveNext()
            {
                // Inside the current range, MoveNext steps one toward that range's last value.
                // Once it reaches the last value it falls through and moves on to the next range.
                if (currentR >= 0)
                {
                    if (this.currentAscending && currentIndex < currentRange.last)
                    {
                        currentIndex++;
                        return true;
                    }
                    else if (!this.currentAscending && currentIndex > currentRange.last)
                    {
                        currentIndex--;
                        return true;
                    }
                }

                // An empty list, or a list whose final range is used up, ends enumeration. Current
                // keeps its last value.
                if (list.count == 0 || currentR >= (list.ranges.Count - 1))
                {
                    // failure
                    return false;
                }
                else
                {
                    currentR++;
                    currentRange = list.ranges[currentR];
                    // A new range starts at its stored first value, and its direction decides
                    // whether the steps that follow go up or down.
                    currentIndex = currentRange.first;
                    this.currentAscending = currentRange.first <= currentRange.last;
                }

                // success
                return true;
            }

            /// <summary>
            /// Reset the PosEnumerator's position to before the first index in the range.
            /// </summary>
            public void Reset()
            {
                currentR = -1;
                // Current reads -1 until the first MoveNext.
                currentIndex = -1;
            }

            #endregion actual logic
        }

        #endregion
    }
};
