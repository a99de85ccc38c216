using System.Collections.Generic;
using System;
using System.Text;
using System.Collections;

namespace Intel.DAL.Common.BinaryUtilities
{
	/// <summary>
	/// This class provides an efficient implementation of the index list design pattern.
	/// It is backed by a List -- so index lists are reasonably dynamic.  The primitives underlying the
	/// indexes are Int64 types.  IndexListStandard64 and its child classes are considered the default
	/// index list Factory as they provide flexible functional support for the building, slicing,
	/// reversing etc of lists of indexes -- an ordered list of variously spaced instances each of
	/// which identifies an underlying object within a second list of objects.
	/// </summary>
	[Serializable]
	public class IndexListStandard64: IndexList64
	{
		#region Public Class member variables
		/// <summary>
		/// Marks the absence of a relative operator in the parser; it must differ from '+' and '-'.
		/// </summary>
		internal const char NO_RELATIVE = '\0';
		#endregion // Public Class member variables

		#region Private Member Variables
		/// <summary>
		/// Each range runs either way, ascending when first &lt;= last, and list order is element
		/// order. count must always equal the sum of |last - first| + 1 over all ranges, so every
		/// method that edits ranges directly updates it.
		/// </summary>
		List<IndexRange64> ranges;  // The heart of the class -- a List
		// over which we iterate.
		long count = 0;      // keeps track of how many indices are in
		// the ranges -- this more efficient that
		// iterating through the list every time
		// the count needs to be accessed.
		#endregion // Private Member Variables

		#region Public Properties

		/// <summary>
		/// An indexer that acts as a traditional Item method providing access to indices in the
		/// list by index, rather than by range.
		/// </summary>
		public override long this[long i]
		{
			get
			{
				// Any exception from GetNthIndex becomes -1, the same value it gives for a
				// position past the end.
				try {
					return GetNthIndex(i);
				}
				catch (Exception) {
					return -1;
				}
			}
		}

		/// <summary>
		/// Returns the total number of indices in this indexlist.
		/// </summary>
		public override long Count => count;

		/// <summary>
		/// Returns the total number of ranges representing the totality of indices in this indexlist.
		/// </summary>
		public override int RangeCount => ranges.Count;

		/// <summary>
		/// Returns the first index in the index list (== Item[0])
		/// </summary>
		public override long First => ranges.Count == 0 ? -1 : ranges[0].first;

        /// <summary>
		/// Returns the last index in the index list (== Item[Count - 1])
		/// </summary>
		public override long Last => ranges.Count == 0 ? -1 : ranges[ranges.Count - 1].last;

        /// <summary>
        /// Returns true or false, depending on whether the list of indices is empty.
        /// </summary>
        public override bool IsEmpty => (ranges.Count == 0);

		/// <summary>
		/// Returns true or false depending on whether every index element represents a physical address
		/// that is contained by one and only one element in the list.  The opposite condition would occur
		/// if values in the list were duplicated at different index positions such that numerous positions
		/// refer to the same underlying object.
		///
		/// This property is used to determine whether an IndexList object is legal as the target destination
		/// of a progenic view.
		/// </summary>
		public override bool IsNonRepeating => _isNonRepeating();
		#endregion // Public Properties

		#region Constructors
		/// <summary>
		/// Creates an empty IndexListStandard64 object
		/// </summary>
		public IndexListStandard64() => ranges = new List<IndexRange64>();

        /// <summary>
        /// Creates a populated IndexListStandard64 object from a string
        /// -- syntax is comma separated decimal or hexidecimal numbers (or number pairs
        /// using the ':' separator).
        /// </summary>
		/// <param name="strIndices"></param>
		public IndexListStandard64(string strIndices, EIndexListFactorySide startSide)
		{
			// ranges is created by InitFromString.
			InitFromString(strIndices, startSide);
		}

		/// <summary>
		/// Creates a populated IndexListStandard64 object from a single IndexRange64
		/// </summary>
		/// <param name="range"></param>
		public IndexListStandard64(IndexRange64 range)
		{
			ranges = new List<IndexRange64>(1) { range };
			// A descending range counts the same as an ascending one: (5,2) holds 4 indices.
			count = Math.Abs(range.last - range.first) + 1;
		}

		/// <summary>
		/// Creates a populated IndexListStandard64 object from an IEnumerable
		/// of IndexRanges64.
		/// </summary>
		/// <param name="ranges"></param>
		public IndexListStandard64(IEnumerable<IndexRange64> ranges)
		{
			this.ranges = new List<IndexRange64>();
			foreach (IndexRange64 range in ranges)
			{
				// Ranges are kept as given, without merging, so touching ranges stay separate and
				// count separately in RangeCount and Equals.
				this.ranges.Add(range);
				count += Math.Abs(range.last - range.first) + 1;
			}
		}

        /// <summary>
        /// Creates a populated IndexListStandard64 object from a IEnumerable collection of Int64.
        /// 'entered in order
        /// </summary>
        /// <param name="indices"></param>
        public IndexListStandard64(IEnumerable<long> indices)
        {
            ranges = new List<IndexRange64>();
            foreach (long index in indices)
            {
                // AppendIndex joins runs as they come: 3,4,5,9 gives [3:5],[9].
                AppendIndex(index);
            }
        }

        /// <summary>
        /// Creates a populated IndexList64 from consecutive or shadowing list of indices.
        /// Calculates the last index (endIndex) as startIndex + length - 1.  EndIndex must
        /// be greater than startIndex.
        /// </summary>
        /// <param name="startIndex">index of the first index element in this list</param>
        /// <param name="length">number of indices to include in the list -- list</param>
        public IndexListStandard64(long startIndex, long length)
		{
			ranges = new List<IndexRange64>(1);
			// A zero length leaves the list empty; otherwise 10 with length 3 gives [10:12].
			if (length != 0)
			{
				ranges.Add(new IndexRange64(startIndex, startIndex + length - 1));
			}
			count = length;
		}

        /// <summary>
        /// Creates a populated IndexListStandard64 object from an single index.
        /// </summary>
        /// <param name="singleIndex">the Int32 that should comprise the sole element of this index list</param>
        public IndexListStandard64(long singleIndex)
		{
			ranges = new List<IndexRange64>(1) { new IndexRange64(singleIndex) };
			count = 1;
		}
        //----------------------------------------------------------------------

        #endregion // Constructors

        #region Implementations
        /// <summary>
        /// Appends an index to the end of the index list.  
        /// </summary>
        /// <param name="index"></param>
        public override void AppendIndex(long index)
		{
			// Extends the last range when index is its next value in its own direction; otherwise
			// starts a new range. A single-index range counts as both directions, so [5] followed
			// by 4 becomes the descending [5:4]. A repeat of the last value starts a new range:
			// [3:5] then 5 gives [3:5],[5].
			if (ranges.Count == 0)
			{
				ranges.Add(new IndexRange64(index));
			}
			else
			{
			    long last_first = ranges[ranges.Count - 1].first;
			    long last_last = ranges[ranges.Count - 1].last;
                if(last_first <= last_last
                   && last_last == index - 1	// merge ranges if there is no 
                   ||								// gap or overlap
                   last_first >= last_last &&	// -- can work upside down
                   last_last == index + 1		// as well
				  )
				{
					ranges[ranges.Count - 1] = new IndexRange64(last_first,index);
				}
				else
				{
					ranges.Add(new IndexRange64(index));
				}
			}
			count++;
		}
		public override void InsertIndexSorted(long index)
		{
            // Assumes ascending ranges in ascending order. The first range whose last is not below
            // index decides where it goes, and repeats are kept as extra copies. Example with
            // [2:4],[8:9]: 6 inserts [6] before [8:9], 7 gives [7:9], and 5 gives [2:5].
            if (ranges.Count == 0)
            {
                ranges.Add(new IndexRange64(index));
                count++;
            }
            else
            {
                for(int i = 0; i < ranges.Count; i++)
                {
			        long rangeLast = ranges[i].last;
			        if( index < rangeLast)
			        {			
				        // The index is less than the end of this range	-- 
				        // if we are inserting the index below the beginning
				        // of the range BUT above the end of the previous		
				        // range then conditionally insert the new no-overlap
 				        // range before this one.  Return.
			            long rangeFirst = ranges[i].first;
				        if( index < ( rangeFirst - 1 )	// index is two or more decrements lower than the first index of this group
				         )
				        {	// create a new single index range and insert it at the i'th position
					        ranges.Insert(i,new IndexRange64(index));
					        count++;
				        }
				        else
				        if( index == ( rangeFirst - 1 ) )	// index would precede the first index of this range but would not precede the last
				        {			// replace the current range with just the new single index record
					        ranges[i] = new IndexRange64(index, rangeLast);
					        count++;
				        }
				        else		// otherwise split the current index and insert our new range between the split
				        {
					        // An index inside the range splits it at index, so index ends up in
					        // both halves: 3 in [2:4] gives [2:3],[3:4].
					        ranges.Insert(i,new IndexRange64(rangeFirst,index));
					        ranges[i+1] = new IndexRange64(index,rangeLast);
					        count++;
				        }
				        return;
			        }
			        else 
			        if( index == rangeLast )
			        {			// the index we are inserting equals the end of this range
				        // just insert the new range single index range after this range
				        ranges.Insert(i+1,new IndexRange64(index,index));
				        count++;
				        return;
			        }
			        else 
			        if( index == rangeLast + 1 )
			        {			// the lastindex is the next index after the last 
				        // in this range -- we need to be smart, though, because
				        // the next range may happen to start at this index -- 
				        // which would screw up the insertion.
				        // If we have another range to go to and the new index
				        // would duplicate the index preceding the next range,
				        // continue with the outer iteration loop.
				        if( i <  ranges.Count - 1 )
				        {
                            long nextRangeFirst = ranges[i + 1].first;
					        if( nextRangeFirst == rangeLast )
					        {
						        // The next range starts at this range's end value, so the index is
						        // handled against that range instead.
						        continue;
					        }
					        else
					        if( nextRangeFirst == index + 1 )	// next range starts one past the range to be inserted.
					        {	// so merge the two ranges selectively.
						        // The new index fills the one-value gap, so both ranges join:
						        // [2:4],[6:9] with 5 becomes [2:9].
						        ranges[i] = new IndexRange64(ranges[i].first,ranges[i+1].last);
                                ranges.RemoveAt(i + 1);
						        count++;
						        return;
					        }
				        }
				        // Either there is no ranges to add or they are		
				        // discontiguous from the one we are inserting -- 
				        // tweak this existing range boundary by one index. 
                        ranges[i] = new IndexRange64(ranges[i].first, index);
				        count++;
				        return;
			        }
		        }
		        // If we got here the value we were adding is higher than any
		        // existing value.  Stick it on at the end
		        ranges.Add(new IndexRange64(index));
		        count++;
	        }
        }
        /// <summary>
        /// Appends a range of contiguous or shadowing indices to the end of the list.  The operator
        /// argument is a relative operand that causes successive values to be inserted as offsets 
        /// from the first value, rather than being appended on consequtively after the last value.
        /// </summary>
        /// <param name="firstIndex">Index that begins the range (or the first element of the range)</param>
        /// <param name="lastIndex">Index that ends the range (or the last element of the range)</param>
        public override void AppendRange(long firstIndex, long lastIndex)
		{
			// Merges into the last range only when both run the same way and the new one starts
			// one step past its end. [3:5] then (6,8) gives [3:8], and [9:7] then (6,4) gives
			// [9:4]. Single-index ranges fit either direction. count grows by the new width
			// whether or not it merged.
			if (ranges.Count == 0)
			{
				ranges.Add(new IndexRange64(firstIndex,lastIndex));
			}
			else
			{
				long last_first = ranges[ranges.Count - 1].first;
                long last_last = ranges[ranges.Count - 1].last;
                if (	// do the ranges indexing go normally in the same direction?
                    last_first <= last_last
					 && firstIndex <= lastIndex
					 && firstIndex - last_last == 1	// merge ranges if there is no 
					 ||								// gap or overlap
					 last_first >= last_last
					 && firstIndex >= lastIndex							// will work upside down
					 && last_last - firstIndex == 1	// as well
					)
				{
					ranges[ranges.Count - 1] = new IndexRange64(last_first,lastIndex);
				}
				else
				{
					ranges.Add(new IndexRange64(firstIndex,lastIndex));
				}
			}
            count += Math.Abs(lastIndex - firstIndex) + 1;
		}
        /// <summary>
        /// Prepends a range of contiguous or shadowing indices to the beginning of the list.
        /// </summary>
        /// <param name="firstIndex">Index that begins the range (or the first element of the range)</param>
        /// <param name="lastIndex">Index that ends the range (or the last element of the range)</param>
        public override void InsertRangeAtZero(long firstIndex, long lastIndex)
		{
			// Mirror of AppendRange at the front: (1,2) before [3:5] gives [1:5], and (9,7) before
			// [6:4] gives [9:4].
			if (ranges.Count == 0)
			{
				ranges.Add(new IndexRange64(firstIndex,lastIndex));
			}
			else
			{
				long first_first = ranges[0].first;
				long first_last = ranges[0].last;
				if (	// do the ranges indexing go normally in the same direction?
					firstIndex <= lastIndex
					 && first_first <= first_last
					 && first_first - lastIndex == 1	// merge ranges if there is no 
					 ||								// gap or overlap
					 firstIndex >= lastIndex
					 && first_first >= first_last							// will work upside down
					 && lastIndex - first_first == 1	// as well
					)
				{
					ranges[0] = new IndexRange64(firstIndex,first_last);
				}
				else
				{
					ranges.Insert(0,new IndexRange64(firstIndex,lastIndex));
				}
			}
            count += Math.Abs(lastIndex - firstIndex) + 1;
		}
        //-------------------------------------------------------------------

        /// <summary>
        /// Returns the index of the Nth element of the ordered element list represented by
        /// this index list.
        /// </summary>
        /// <param name="n">(zero-based) element whose corresponding value is being queried for</param>
        /// <returns></returns>
        public override long GetNthIndex(long n)
        {
            // Walks the ranges, subtracting each width from n; a position past the end gives -1.
            // Example: for [2:4],[9:7], n = 4 skips 3 positions and returns 9 - 1 = 8.
            for (int i = 0; i < ranges.Count; ++i)
            {
                long rangeW;
                // get the first and last indices in this range, and calculate the width (# indices)
                long first = ranges[i].first;
                long last = ranges[i].last;
                if (first <= last)
                {
                    rangeW = (last - first) + 1;
                    // if n is less than the width of the range, this is the range we are looking
                    // for and we need to calculate an index that is n elements greater than the
                    // start of the range
                    if (n < rangeW)
                    {
                        return first + n;
                    }
                }
                else
                {
                    rangeW = first - last + 1;
                    if (n < rangeW)
                    {
                        return first - n;
                    }
                }
                // Otherwise, since n is not in this range, decrement our n by the range width
                // and iterate over to the next range.
                n -= rangeW;
            }
            return -1;
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Returns the 0-based number of the element in this index list that corresponds to a specific
        /// index.  For example, an index = 4 in index list (-1,-2,-3,-4,4,3,2,1) would have a position
        /// of 4.  If there is more than one instance of the index in the list, the zero-based numbr
        /// of the first instance of it will be returned.  To find successive positions of successive
        /// index instances, trim the list successively and call FindIndexPosition on the trimmed lists.
        /// </summary>
        /// <param name="index">the element whose position has to be found.</param>
        /// <returns>Returns the zero-based position of the element if found; 
        /// -1 otherwise.</returns>
        public override long FindIndexPosition(long index)
        {
            // Example: in [2:4],[9:7], index 8 is at position 3 + (9 - 8) = 4. The first range
            // holding the index wins; i reaching ranges.Count means no match.
            long position = 0;
			int i;
            for (i = 0; i < ranges.Count; ++i)
            {
                // get the first and last indices in this range, and calculate the width (# indices)
                long first = ranges[i].first;
                long last = ranges[i].last;
                long rangeW = first > last ? first - last + 1 : last - first + 1;

                // Look for indices that belong to ascending ranges,
                if (last >= first && index >= first && index <= last)
                {
                    position += index - first;
                    break;
                }
                // or should it belong to descending ranges?
                if (first >= last && index >= last && index <= first)
                {
                    position += first - index;
                    break;
                }
                position += rangeW;
            }
            if (i == ranges.Count)
            {
                position = -1;
            }
            return position;
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Returns the successor index to the index paramater.
        /// </summary>
        /// <param name="index">The value of the index whose successor is wanted</param>
        /// <returns>-1 if no successor found.  Otherwise, the successor index.</returns>
        public override long GetNextIndex(long index)
        {
            // Gives the successor in list order, not in value. Inside a range it steps toward
            // last, at a range end it is the next range's first, and at the last element it is -1.
            // For [2:4],[9:7], the next of 4 is 9 and the next of 9 is 8.
            for(int i = 0; i < ranges.Count; i++)
            {
                long first = ranges[i].first;
                long last = ranges[i].last;
				if (index <= last && index >= first || index >= last && index <= first) {
					// we are in the range we were queried with
					if (index != last) {
						// if we are pointed at the end, we should move to the next range.
						// otherwise return the index after the present one.
						if (last > first) {
							return index + 1;
						}
						else {
							return index - 1;
						}
					}
					else {
						i = i + 1;
						if (i >= ranges.Count) {
							break;
						}
						return ranges[i].first;
					}
				}
            }
            return -1;            
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Returns the predecessor index to the index paramater.
        /// </summary>
        /// <param name="index">The value of the index whose predecessor is wanted</param>
        /// <returns>-1 if no predecessor found.  Otherwise, the predecessor index.</returns>
        public override long GetPrevIndex(long index)
        {
            // Mirror of GetNextIndex: at a range's first index it returns the previous range's
            // last, and at the list's first element it returns -1.
            for (int i = 0; i < ranges.Count; ++i)
            {
                long first = ranges[i].first;
                long last = ranges[i].last;
				if (index <= last && index >= first || index >= last && index <= first) {
					// we are in the range we were queried with
					if (index != first) {
						// if we are pointed at the start, we should move to the previous range.
						// otherwise return the index before the present one.
						if (last > first) {
							return index - 1;
						}
						else {
							return index + 1;
						}
					}
					else {
						if (i == 0) {
							break;
						}
						return ranges[i - 1].last;
					}
				}
            }
            return -1;  
        }

		/// <summary>
		/// Given a zero-based integer as an argument, this method returns
		/// the firstth and last indexs of the rangeN'th range in the list of ranges
		/// that makes up this index list, starting at zero.  If rangeN is out of range,
		/// both first and last are set to -1.
		/// </summary>
		/// <param name="rangeN">zero-based range whose corresponding value is being queried for</param>
		public override void GetNthRange(int rangeN, out long first, out long last) {
			if (rangeN < ranges.Count && rangeN >= 0)
			{
				first = ranges[rangeN].first;
				last = ranges[rangeN].last;
				return;
			}
			first = -1;
			last = -1;
		}
        public override void SetFromString(String strIndices, EIndexListFactorySide startSide)
        {
            // InitFromString replaces the ranges but not count, so a non-empty list is cleared
            // first to zero count.
            if (ranges.Count != 0)
            {
                Clear();
            }
            InitFromString(strIndices, startSide);
        }

		/// <summary>
		/// Returns true if the subIndexList (which may be either a subslice
		/// of this one, or an Index pairing containing some subset of the indices
		/// in this one) contains only indices present in this index list.
		/// </summary>
		/// <param name="subIndexList">Either a subslice of this index list or a completely arbitrary Index pairing
		/// containing a subset of the indices in this one</param>
		/// <returns>True if the indices in subIndexList are present in this IndexList.  False otherwise.</returns>
        public override bool IsSubset(IndexList64 subIndexList)
        {
			// With one range on each side, both ends of the sub range lying in this range puts
			// every value between them inside it too. Otherwise every index is looked up one by
			// one; an empty subIndexList gives true.
			if (subIndexList.RangeCount == 1 && ranges.Count == 1
				&& FindIndexPosition(subIndexList.Last) != -1 && FindIndexPosition(subIndexList.First) != -1) {
				return true;
			}
            // slow case
			bool ret = true;
			long inlistcount = subIndexList.Count;
			for(long i = 0; i < inlistcount && ret; i++ ) {
				ret = ret && (FindIndexPosition(subIndexList.GetNthIndex(i)) != -1);
			}
            return ret;
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Adds an offset to each index. The indices of the index list is renumbered by
        /// the offset.  One potential use of the AdjustOffset method is to account for
        /// loss of precision in birth ordered ids.  By adjusting the offset by one, it
        /// is possible to retain original birth ordering while correcting for the presentation
        /// of precision issues in the text representation of Int32 32-bit indices.
        /// </summary>
        /// <param name="offset"></param>
        public override void AdjustOffset(long offset)
        {
            for (int i = 0; i < ranges.Count; ++i)
            {
                // IndexRange64 is a value type, so the changed copy must be written back. Count
                // and range order are unchanged, and ranges are not re-merged.
                IndexRange64 newRange = ranges[i];
                newRange.last += offset;
                newRange.first += offset;
                ranges[i] = newRange;
            }
        }
        //-------------------------------------------------------------------
        public override IndexList64 Concatenate(IndexList64 list)
		{
            // The source ranges are copied first because AsRangeEnumerable on this class hands out
            // the live list; Concatenate(this) would otherwise change that list while enumerating
            // it. This list is changed and returned.
            foreach (IndexRange64 range in new List<IndexRange64>(list.AsRangeEnumerable()))
            {
                AppendRange(range.first, range.last);
            }
			return this;
		}
		
		public override IndexList64 Subdivide(long startIndex, long length)
        {
            // Slice(startIndex, startIndex - 1) would be read as a reversed two-element slice, so
            // a zero length is answered with an empty list.
            if (length == 0)
            {
                return new IndexListStandard64();
            }
            return Slice(startIndex, startIndex + length - 1);
        }
        /// <summary>
        ///  Circular shift to the right of a certain number of n places relative to where
        ///  things are now.  Same as Slice(n,Count-1).Concatenate(Slice(0,n-1));
        /// </summary>
        /// <param name="shiftCount">number of elements to shift tward the first element</param>
        public override IndexList64 RotateTowardFirst(long shiftCount)
        {
            // Returns a new list and leaves this one unchanged. Example: Count 5 with shiftCount 7
            // reduces to 2, giving positions 2..4 then 0..1.
            if (count < 2)
            {
                return Copy();
            }
            shiftCount = shiftCount % count;
            if (shiftCount == 0)
            {
                return Copy();
            }
            return Slice(shiftCount, count - 1).Concatenate(Slice(0, shiftCount - 1));
        }
        /// <summary>
        ///  Circular shift down index list of a certain number of n places relative to where things are now.  
        ///  Same as Slice(Count-n,Count-1).Concatenate(Slice(0,Count-n-1)); 
        /// </summary>
        /// <param name="shiftCount">number of elements to shift tward the last element</param>
        public override IndexList64 RotateTowardLast(long shiftCount)
        {
            if (count < 2)
            {
                return Copy();
            }
            shiftCount = shiftCount % count;
            if (shiftCount == 0)
            {
                return Copy();
            }
            // Example: Count 5 with shiftCount 2 gives rightShiftCount 3, so positions 3..4 then
            // 0..2.
            long rightShiftCount = count - shiftCount;
            return Slice(rightShiftCount, count - 1).Concatenate(Slice(0, rightShiftCount - 1));
        }
        //-------------------------------------------------------------------
        public override IndexList64 Reverse()
        {
            // Ranges are taken in reverse order with their ends swapped, so each range's width and
            // the total count stay the same.
            IndexListStandard64 newList = new IndexListStandard64();
            newList.count = count;
            for (int i = ranges.Count - 1; i >= 0; i--)
            {
                IndexRange64 newRange;
                newRange.last = ranges[i].first;
                newRange.first = ranges[i].last;
                newList.ranges.Add(newRange);
            }
            return newList;
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Returns true if any index of the given list is also contained in this list.
        /// </summary>
        /// <param name="list">index list being compared with this one</param>
        public override bool IntersectsWith(IndexList64 list)
        {
            // Each index of list is looked up across all ranges, so the cost is Count of list
            // times RangeCount.
            foreach (long index in list)
            {
                if (ContainsIndex(index))
                {
                    return true;
                }
            }
            return false;
        }
        //-------------------------------------------------------------------

        /// <summary>
        /// Returns true on Success (index was found to be a part of this list, false otherwise.
        /// </summary>
        /// <param name="index">index being considered</param>
        /// <returns>Returns true on Success (index was found to be a part of this list, false otherwise</returns>
        public override bool ContainsIndex(long index)
        {
            foreach (IndexRange64 range in ranges)
            {
				if ( index <= range.last && index >= range.first || index >= range.last && index <= range.first )  {
					return true;
				}
			}
			return false;
		}
        //-------------------------------------------------------------------
        public override void Clear()
        {
            count = 0;
            ranges.Clear();
        }
        //-------------------------------------------------------------------
        public override String ToString()
        {
            return ToString(EIndexListFactorySide.OverrideRight);
        }

        /// <summary>
        /// Returns this IndexListStandard64 object as in English list of individual numbers
        /// or in English numbers separated by hyphens or as start:end:step
        /// </summary>
        public override string ToString(EIndexListFactorySide startSide)
        {
            return ToString(startSide, false);
        }

        /// <summary>
        /// Returns this IndexListStandard64 object as in English list of individual numbers
        /// or in English numbers separated by hyphens or as start:end:step
        /// </summary>
        public override string ToString(EIndexListFactorySide startSide, bool hex)
        {
            String retStr;
            String numberformat;
            if(hex)
            {
                numberformat = "0x{0:x}:0x{1:x}";
            }
            else
            {
                numberformat = "{0}:{1}";
            }
            if (ranges.Count == 0)
            {
                return "";
            }
            StringBuilder finalStr = new StringBuilder();
            // Any side but OverrideLeft writes the ranges from last to first, each with its ends
            // swapped, which undoes the right-to-left reading of InitFromString. "1,5:7" parsed
            // that way is stored as [7:5],[1] and written back as "1,5:7".
            if (startSide != EIndexListFactorySide.OverrideLeft)
            {
                int last = ranges.Count - 1;
                for (int i = last; i >= 0; --i)
                {
                    long rangeFirst = ranges[i].first;
                    long rangeLast = ranges[i].last;

                    if (rangeFirst != rangeLast)
                    {
                        retStr = String.Format(numberformat, rangeLast, rangeFirst);
                        finalStr.Append(retStr);
                    }
                    else
                    {
                        retStr = rangeFirst.ToString();
                        finalStr.Append(retStr);
                    }
                    if (i > 0)
                    {
                        finalStr.Append(',');
                    }
                }
            }
            else
            {
                int last = ranges.Count - 1;
                for (int i = 0; i <= last; ++i)
                {
                    long rangeFirst = ranges[i].first;
                    long rangeLast = ranges[i].last;

                    if (rangeFirst == rangeLast)
                    {
                        retStr = rangeFirst.ToString();
                        finalStr.Append(retStr);
                    }
                    else
                    {
                        retStr = string.Format(numberformat, rangeFirst, rangeLast);
                        finalStr.Append(retStr);
                    }
                    if (i < last)
                    {
                        finalStr.Append(',');
                    }
                }
            }
            return finalStr.ToString();
        }

        /// <summary>
        /// Returns true or false, depending on whether another index list is a duplicate of this one, i.e.,
        /// it has the same number of indices, the same number of ranges, an all the same constituent indices.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(Object o)
        {
            IndexListStandard64 il = o as IndexListStandard64;
            if (il == null)
            {
                return false;
            }
            if (Count != il.Count ||
                RangeCount != il.RangeCount)
            {
                return false;
            }
            // Ranges are compared position by position, so the same indices split differently,
            // such as [1:3] and [1:1],[2:3], are not equal.
            for (int i = 0; i < RangeCount; i++)
            {
                if (ranges[i].First != il.ranges[i].First
                    || ranges[i].Last != il.ranges[i].Last)
                {
                    return false;
                }
            }

            return true;
        }
        //-------------------------------------------------------------------
        public override int GetHashCode()
        {
            // Equal lists have the same Last, so they hash alike; an empty list hashes to 0.
            return unchecked((int)Last + 1);
        }
        //=====================================================================
        public override void SimpleResize(long numIndices)
        {
            // Growing appends consecutive values after Last: Last 9 with numIndices 3 adds 10..12.
            // On an empty list Last is -1, so growth starts at 0. Shrinking drops that many from
            // the end; asking for more than Count changes nothing.
            if (numIndices > 0)
            {
                long start = Last;
                AppendRange(start + 1, start + numIndices);
            }
            else if (numIndices < 0)
            {
                RemoveAt(count + numIndices, -numIndices);
            }
        }
        //-------------------------------------------------------------------
        public override long GetMaxIndex()
        {
            long maxSoFar = -1;	// claimed as a global error
            // Both ends are checked because a range may run either way.
            for (int i = 0; i < ranges.Count; ++i)
            {
                long first = ranges[i].first;
                if (first > maxSoFar)
                {
                    maxSoFar = first;
                }
                long last = ranges[i].last;
                if (last > maxSoFar)
                {
                    maxSoFar = last;
                }
            }
            return maxSoFar;
        }
        //-------------------------------------------------------------------
        public override long GetMinIndex()
        {
            long minSoFar = long.MaxValue;
            if (ranges.Count == 0)
            {
                return -1;
            }
            // Both ends are checked because a range may run either way.
            for (int i = 0; i < ranges.Count; ++i)
            {
                long first = ranges[i].first;
                if (first < minSoFar)
                {
                    minSoFar = first;
                }
                long last = ranges[i].last;
                if (last < minSoFar)
                {
                    minSoFar = last;
                }
            }
            return minSoFar;
        }
        //-------------------------------------------------------------------


        private void InitFromString(String strIndices, EIndexListFactorySide startSide)
        {
            // Parses the text into ranges. ranges is replaced but count is not reset, so a caller
            // holding a non-empty list must Clear first, as SetFromString does. If a bad character
            // throws, the ranges appended before it stay in the list.
            ranges = new List<IndexRange64>();
            List<RangeRecord64> tmpRanges = new List<RangeRecord64>();
            long lastConcreteValue = -1;	// set when we run into 
            // a number in the string
            // to indicate we have
            // seen something that
            // could form part of a
            // relative sequence.

            // collect characters into tempValue until we run a
            // non numeric character -- then add tempValue to
            // the result vector and start collecting
            // characters into tempValue as a number.
            long tempValue = -1;
            // A tempValue of -1 means no digit has been read since the last separator. Literal
            // numbers are never negative, so a minus sign is always a relative operator. isHex is
            // reset after each separator, so each number needs its own 0x prefix.
            bool isHex = false;
            // pendingOp holds a + or - that came before a number. It is combined with
            // lastConcreteValue once that number ends, so in "123,3,+4" the last item becomes 3 +
            // 4 = 7.
            char pendingOp = NO_RELATIVE;
            RangeRecord64 currRange = new RangeRecord64();
            //---------------------------------------------------------------------
            for (int i = 0; i < strIndices.Length; ++i)
            {
                char c = strIndices[i];
                switch (c)
                {
                    // Whitespace ends nothing. It is skipped even inside a number, so "1 2" reads
                    // as 12.
                    case ' ':	// ignore blanks
                    case '\t':	// treat tabs as spaces
                    case '\r':	// treat \r as spaces
                    case '\n':	// treat \n as spaces
                        break;
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        if (tempValue < 0) // if this si the first number=
                        {
                            tempValue = c - '0';
                        }
                        else
                        {
                            // Each digit shifts the value so far by one place. "42" gives 4 * 10 +
                            // 2, and "0x1f" gives 1, then 1 * 16 + 15 = 31.
                            tempValue = c - '0' + (isHex ? tempValue << 4 : tempValue * 10);
                        }
                        break;
                    case 'X':
                    case 'x':
                        // x is accepted only when the digits so far evaluate to exactly 0, so "0x"
                        // and "00x" open a hex number and "1x" throws.
                        if (tempValue == 0)
                        {
                            isHex = true;
                        }
                        else
                        {
                            throw new BadIndexListStringException("'" + c + "' used without 0", strIndices, i);
                        }
                        break;
                    case 'a':
                    case 'b':
                    case 'c':
                    case 'd':
                    case 'e':
                    case 'f':
                        // Hex letters are legal only after a 0x prefix within the same number;
                        // anywhere else they throw.
                        if (isHex)
                        {
                            tempValue = c - 'a' + 10 + (tempValue << 4);
                        }
                        else
                        {
                            throw new BadIndexListStringException("'" + c + "' used outside hex number", strIndices, i);
                        }
                        break;
                    case 'A':
                    case 'B':
                    case 'C':
                    case 'D':
                    case 'E':
                    case 'F':
                        if (isHex)
                        {
                            tempValue = c - 'A' + 10 + (tempValue << 4);
                        }
                        else
                        {
                            throw new BadIndexListStringException("'" + c + "' used outside hex number", strIndices, i);
                        }
                        break;
                    case ',':
                        // A number ends here. If it had a preceding operator, that is resolved
                        // first. A lone number then becomes a one-index range, and a range opened
                        // by ':' takes it as its second end.
                        if (tempValue >= 0)
                        {
                            // Handle relative sequencess
                            if (pendingOp != NO_RELATIVE)
                            {
                                if (lastConcreteValue < 0)
                                {
                                    throw new BadIndexListStringException("preceding relative operator '" + c + "' found with no previous concrete number", strIndices, i);
                                }
                                tempValue = Resolve(lastConcreteValue, pendingOp, tempValue);
                                pendingOp = NO_RELATIVE;
                            }
                            // handle ranges whose 2nd number is not yet set -- we run into this
                            // when this has happenned: 10,22:,..(we don't know the operator).
                            if (currRange.lastValue < 0)
                            {
                                currRange.lastValue = tempValue;
                                currRange.lastSucceedingRelativeOperator = NO_RELATIVE;
                            }
                            if (currRange.firstValue < 0)
                            {
                                currRange.firstValue = currRange.lastValue;
                                currRange.firstSucceedingRelativeOperator = currRange.lastSucceedingRelativeOperator;
                            }
                            // Only a record whose last value has no trailing operator closes the
                            // queue. Its value anchors the first queued record, and each result
                            // becomes the anchor for the next.
                            if (currRange.lastSucceedingRelativeOperator == NO_RELATIVE)
                            {
                                long prevValue = currRange.lastValue;
                                if (currRange.firstSucceedingRelativeOperator != NO_RELATIVE)
                                {
                                    prevValue = currRange.firstValue = Resolve(prevValue, currRange.firstSucceedingRelativeOperator, currRange.firstValue);
                                }
                                // unwind the default range if there is a range to unwind on the queue.
                                if (tmpRanges.Count > 0)
                                {
                                    for (int j = 0; j < tmpRanges.Count; j++)
                                    {
                                        RangeRecord64 qdRange = tmpRanges[j];
                                        if (qdRange.lastSucceedingRelativeOperator != NO_RELATIVE)
                                        {
                                            prevValue = qdRange.lastValue = Resolve(prevValue, qdRange.lastSucceedingRelativeOperator, qdRange.lastValue);
                                        }
                                        if (qdRange.firstSucceedingRelativeOperator != NO_RELATIVE)
                                        {
                                            prevValue = qdRange.firstValue = Resolve(prevValue, qdRange.firstSucceedingRelativeOperator, qdRange.firstValue);
                                        }
                                    }
                                    // Queued records are inserted at position 0, so walking the
                                    // queue from its end emits them in the order they appeared,
                                    // ahead of the current record.
                                    for (int j = tmpRanges.Count - 1; j >= 0; j--)
                                    {
                                        // OverrideLeft appends in reading order. Any other side
                                        // prepends with the ends swapped, so the text is read from
                                        // right to left: "1,5:7" gives the ranges [7:5],[1].
                                        if (startSide == EIndexListFactorySide.OverrideLeft)
                                        {
                                            AppendRange(tmpRanges[j].firstValue, tmpRanges[j].lastValue);
                                        }
                                        else
                                        {
                                            InsertRangeAtZero(tmpRanges[j].lastValue, tmpRanges[j].firstValue);
                                        }
                                    }
                                    tmpRanges.Clear();
                                }
                            }
                            if (startSide == EIndexListFactorySide.OverrideLeft)
                            {
                                AppendRange(currRange.firstValue, currRange.lastValue);
                            }
                            else
                            {
                                InsertRangeAtZero(currRange.lastValue, currRange.firstValue);
                            }
                            currRange.Clear();
                            // The finished number becomes the base for a following "+n" or "-n"
                            // item.
                            lastConcreteValue = tempValue;
                            tempValue = -1;
                            isHex = false;
                        }
                        else
                        {
                            // A comma with no number in hand is legal only after a number carrying
                            // a trailing operator, as in "10+,". That record is queued until a
                            // later concrete number arrives. Anything else, such as a leading or
                            // doubled comma, throws.
                            if (currRange.lastSucceedingRelativeOperator != NO_RELATIVE)
                            {
                                // This may be created if we run into "+" or "-" seed
                                tmpRanges.Insert(0, currRange);
                                currRange = new RangeRecord64();
                            }
                            else if (currRange.firstSucceedingRelativeOperator != NO_RELATIVE)
                            {
                                // A single value with a trailing operator is moved to the last end
                                // and given a first end of 0 with '+'. Once resolved, its first
                                // end therefore comes out equal to its last end.
                                currRange.lastValue = currRange.firstValue;
                                currRange.lastSucceedingRelativeOperator = currRange.firstSucceedingRelativeOperator;
                                currRange.firstValue = 0;
                                currRange.firstSucceedingRelativeOperator = '+';
                                tmpRanges.Insert(0, currRange);
                                currRange = new RangeRecord64();
                            }
                            else
                            {
                                throw new BadIndexListStringException("unexpected comma", strIndices, i);
                            }
                        }
                        break;
                    case ':':
                        // A number before ':' starts a range. With no preceding operator, the
                        // number also anchors and flushes any queued records, which are emitted
                        // before this range.
                        if (tempValue >= 0)
                        {
                            // Handle relative sequencess
                            if (pendingOp != NO_RELATIVE)
                            {
                                if (lastConcreteValue < 0)
                                {
                                    throw new BadIndexListStringException("preceding relative operator '" + c + "' found with no previous concrete number", strIndices, i);
                                }
                                tempValue = Resolve(lastConcreteValue, pendingOp, tempValue);
                                pendingOp = NO_RELATIVE;
                            }
                            else if (tmpRanges.Count > 0)
                            {
                                long prevValue = tempValue;
                                for (int j = 0; j < tmpRanges.Count; j++)
                                {
                                    RangeRecord64 qdRange = tmpRanges[j];
                                    if (qdRange.lastSucceedingRelativeOperator != NO_RELATIVE)
                                    {
                                        prevValue = qdRange.lastValue = Resolve(prevValue, qdRange.lastSucceedingRelativeOperator, qdRange.lastValue);
                                    }
                                    if (qdRange.firstSucceedingRelativeOperator != NO_RELATIVE)
                                    {
                                        prevValue = qdRange.firstValue = Resolve(prevValue, qdRange.firstSucceedingRelativeOperator, qdRange.firstValue);
                                    }
                                }

                                for (int j = tmpRanges.Count - 1; j >= 0; j--)
                                {
                                    if (startSide == EIndexListFactorySide.OverrideLeft)
                                    {
                                        AppendRange(tmpRanges[j].firstValue, tmpRanges[j].lastValue);
                                    }
                                    else
                                    {
                                        InsertRangeAtZero(tmpRanges[j].lastValue, tmpRanges[j].firstValue);
                                    }
                                }
                                tmpRanges.Clear();
                            }

                            lastConcreteValue = tempValue;
                            currRange.firstValue = tempValue;
                            tempValue = -1;
                            isHex = false;
                        }
                        else
                        {
                            // A colon with no number in hand is allowed only when the current
                            // record's first value carries a trailing operator.
                            if (currRange.firstSucceedingRelativeOperator == NO_RELATIVE)
                            {
                                throw new BadIndexListStringException("unexpected colon", strIndices, i);
                            }
                        }
                        break;
                    case '+':
                    case '-':
                        // A + or - right after a number marks that number as relative to what
                        // follows. It fills the record's first end, or its last end when the first
                        // is already set. lastConcreteValue is cleared, so a following "+n" item
                        // has no base and throws.
                        if (tempValue >= 0)
                        {
                            if (pendingOp != NO_RELATIVE)
                            {
                                throw new BadIndexListStringException("unexpected '" + c + "' found.  Number already has a preceding relative operator", strIndices, i);
                            }

                            if (currRange.firstValue < 0)
                            {
                                currRange.firstValue = tempValue;
                                currRange.firstSucceedingRelativeOperator = c;
                            }
                            else
                            {
                                currRange.lastValue = tempValue;
                                currRange.lastSucceedingRelativeOperator = c;
                            }

                            lastConcreteValue = -1;
                            tempValue = -1;
                            isHex = false;
                        }
                        else
                        {
                            // A leading + or - needs the previous item to have ended in a plain
                            // number; at the start of the text it throws.
                            if (lastConcreteValue == -1)
                            {
                                throw new BadIndexListStringException("unexpected '" + c + "'", strIndices, i);
                            }

                            pendingOp = c;
                        }
                        break;
                    default:
                        throw new BadIndexListStringException("unexpected character '" + c + "'", strIndices, i);
                }
            }
            // The end of the text closes the last number the same way a comma does. Empty text, or
            // text ending in a separator or operator, leaves no number in hand and throws.
            if (tempValue >= 0)				// We ran out of characters (i == strIndices.Length)
            {
                // Before processing the number, see if there was a preceding relative
                // "op" (e.g, the + or - in "123,3,+4") waiting to be resolved.
                if (pendingOp != NO_RELATIVE)
                {
                    if (lastConcreteValue < 0)
                    {
                        throw new BadIndexListStringException("preceding relative operator '" + pendingOp + "' found with no previous concrete number", strIndices, strIndices.Length - 1);
                    }
                    tempValue = Resolve(lastConcreteValue, pendingOp, tempValue);
                    pendingOp = NO_RELATIVE;
                }
                // handle ranges whose 2nd number is not yet set -- we run into this when this
                // has happenned: 10,22:
                if (currRange.lastValue < 0)
                {
                    currRange.lastValue = tempValue;
                    currRange.lastSucceedingRelativeOperator = NO_RELATIVE;
                }
                if (currRange.firstValue < 0)
                {
                    currRange.firstValue = currRange.lastValue;
                    currRange.firstSucceedingRelativeOperator = currRange.lastSucceedingRelativeOperator;
                }
                if (currRange.lastSucceedingRelativeOperator == NO_RELATIVE)
                {
                    // Spit out this range
                    long prevValue = currRange.lastValue;
                    if (currRange.firstSucceedingRelativeOperator != NO_RELATIVE)
                    {
                        prevValue = currRange.firstValue = Resolve(prevValue, currRange.firstSucceedingRelativeOperator, currRange.firstValue);
                    }
                    // unwind the default range if there is a range to unwind on the queue.
                    if (tmpRanges.Count > 0)
                    {
                        for (int j = 0; j < tmpRanges.Count; j++)
                        {
                            RangeRecord64 qdRange = tmpRanges[j];
                            if (qdRange.lastSucceedingRelativeOperator != NO_RELATIVE)
                            {
                                prevValue = qdRange.lastValue = Resolve(prevValue, qdRange.lastSucceedingRelativeOperator, qdRange.lastValue);
                            }
                            if (qdRange.firstSucceedingRelativeOperator != NO_RELATIVE)
                            {
                                prevValue = qdRange.firstValue = Resolve(prevValue, qdRange.firstSucceedingRelativeOperator, qdRange.firstValue);
                            }
                        }
                        for (int j = tmpRanges.Count - 1; j >= 0; j--)
                        {
                            if (startSide == EIndexListFactorySide.OverrideLeft)
                            {
                                AppendRange(tmpRanges[j].firstValue, tmpRanges[j].lastValue);
                            }
                            else
                            {
                                InsertRangeAtZero(tmpRanges[j].lastValue, tmpRanges[j].firstValue);
                            }
                        }
                        tmpRanges.Clear();
                    }
                }
                if (startSide == EIndexListFactorySide.OverrideLeft)
                {
                    AppendRange(currRange.firstValue, currRange.lastValue);
                }
                else
                {
                    InsertRangeAtZero(currRange.lastValue, currRange.firstValue);
                }
                currRange.Clear();
                lastConcreteValue = tempValue;
                tempValue = -1;
                isHex = false;
            }
            else
            {
                throw new BadIndexListStringException("Bad IndexList Syntax: unexpected end of string", strIndices, strIndices.Length - 1);
            }
            //---------------------------------------------------------------------
        }

        /// <summary>
        /// Given a left value, an operator, and a right value, this function returns the
        /// result of the expression "left operator right", where operator is + or -.
        /// </summary>
        /// <param name="op"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        private static long Resolve(long left, char op, long right)
        {
            // Only '+' and '-' reach here from the parser; any other character throws.
            if (op == '+')
            {
                return left + right;
            }
            else if (op == '-')
            {
                return left - right;
            }
            else
            {
                throw new Exception("Internal Error: Bad relative sign '" + op + "' got through to inner functions");
            }
        }

        private bool _isNonRepeating()
        {
            // Every index is expanded into the table, so time and memory grow with Count.
            // Hashtable.Add throws ArgumentException on a key already present, which marks the
            // first repeat.
            Hashtable dups = new Hashtable();
            object none = new object();
            // A single range cannot hold the same value twice.
            if (ranges.Count <= 1)
            {
                return true;
            }
            for (int i = 0; i < ranges.Count; ++i)
            {
                long first = ranges[i].first;
                long last = ranges[i].last;
                long width = 1 + (first > last ? first - last : last - first);
                long start = first > last ? last : first;
				long rangeendplusone = start + width;

                for (long j = start; j < rangeendplusone; j++)
                {
                    try
                    {
                        dups.Add(j, none);
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        //-------------------------------------------------------------------
        public override IndexList64 Copy()
        {
            IndexListStandard64 newList = new IndexListStandard64();
            foreach (IndexRange64 range in ranges)
			{
				// IndexRange64 is a value type, so the new list holds its own copies.
				newList.ranges.Add(range);
			}
			newList.count = count;
			return newList;			
		}
		//-------------------------------------------------------------------

		/// <summary>
		/// Returns a copy of this index list, but with adjustOffset added to
		/// all first, last index pairs.
		/// </summary>
		/// <returns></returns>
        public override IndexList64 Copy(long adjustOffset)
        {
            IndexListStandard64 newList = new IndexListStandard64();
            foreach (IndexRange64 range in ranges)
            {
                newList.ranges.Add(new IndexRange64(range.first + adjustOffset, range.last + adjustOffset));
            }
            newList.count = count;
            return newList;
        }
        /// <summary>
        /// Returns an IEnumerable interface that allows a client to enumerate the list
        /// of index ranges in this IndexListStandard64 instance.
        /// </summary>
        public override IEnumerable<IndexRange64> AsRangeEnumerable()
        {
            // The live list is returned. Changing this list while a caller enumerates it makes the
            // List enumerator throw.
            return ranges;
        }

        #region INDEX LIST PROPERTIES & METHODS

        /// <summary>
        /// Sees if an IndexList is suitable to be used as a slice for another 
        /// index list that represents a sequential set of data.  The first element
        /// of the this index list must be less than or equal to the last element.
        /// Also, the this list must be successive.  
        /// </summary>
        public override bool IsAscending => IsSuccessive && First <= Last;

        /// <summary>
        /// Checks to see that no index in th list is duplicated or jumbled in order.  Tests
        /// to see that every index n+1 is either the value n+1 or the value n-1, where n is
        /// the value of the index at index n.  No test is made for whether or not the indices
        /// are repeated.
        /// </summary>
        public override bool IsSuccessive
        {
            get
            {
                // An empty list is neither successive nor ascending.
                if (IsEmpty)
                {
                    return false;
                }
                // Direction is taken from First and Last. Every range must then run that way and
                // start no earlier than the previous range ended. An equal start is allowed, so
                // [1:3],[3:5] counts as successive.
                if (First <= Last)
                {
                    long max_value = -1;
                    foreach (IndexRange64 range in ranges)
                    {
                        if (range.first > range.last	// every range is sorted ascending
                         || range.first < max_value) // every range starts higher than the max_value from the last
                        {
                            return false;
                        }
                        max_value = range.last;
                    }
                    return true;
                }
                else
                {
                    long min_value = long.MaxValue;
                    foreach (IndexRange64 range in ranges)
                    {
                        if (range.first < range.last	// every range is sorted descending
                         || range.first > min_value)	// every range starts lower than the last min_value
                        {
                            return false;
                        }
                        min_value = range.last;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// True if this index list contains only elements in a single range.
        /// </summary>
        public override bool IsContiguous => RangeCount == 1;

        /// <summary>
        /// False if this index list was constructed such that were it to be modified,
        /// it would not retain its promise to be successive and discontiguous.  For
        ///  example GetDimensionIslands usually returns an unmodifiable IndexList.
        /// </summary>
        public override bool IsModifiable => true;

        /// <summary>
        /// True if the value of the first index is 0.
        /// </summary>
        public override bool StartsWithZero => IsEmpty ? false : First == 0;

		#endregion // INDEX LIST PROPERTIES & METHODS


		#region Operators
        /// <summary>
        /// The direct converse of Insert -- removes an index from whatever range
        /// currently contains it.
        /// </summary>
        /// <param name="index">A global index value that does not correspond to any element in an
        /// associated list, but is being removed solely based on the semantics by which it is currently contained in
        /// this index list).  For example, if Foo is an indexed collection of elements where each element's index 
        /// is defined as its rank in an ordering of the absolute location of the elements in memory, and Item in
        /// Foo has an index of rank 91 (its the 91'st memory address), and we wish to remove Item from all ordering
        /// with respect to Foo, we would specify 91, becasue 91 is the global integer address that reverses insertion
        /// of 91 -- which is the globally unique identifier for Item in Foo.</param>
        /// <returns>Returns true if the index was found and removed, false otherwise.</returns>
		public override Boolean Remove(long index) {
		    // Removes the first occurrence in list order. A single-index range is checked before
		    // the span tests, so those tests never see first == last.
		    for(int i = 0; i < ranges.Count; i++)
            {
		        long first = ranges[i].first;
		        long last = ranges[i].last;
                if (first == last)
				{
					if( index == first )
					{
                        ranges.RemoveAt(i);
						count--;
						return true;
					}
				} else
				if (index >= first && index <= last) {
					if (index == first) {
						// When the previous range ends on this same value, the two copies of it
						// are merged into one joined range.
						if (i > 0 && ranges[i - 1].last == first) {
                            ranges[i - 1] = new IndexRange64(ranges[i - 1].first, last);
                            ranges.RemoveAt(i);
						}
						else {
							ranges[i] = new IndexRange64(first + 1, last);
						}
					}
					else if (index == last) {
						// The same rule applies when the next range starts on this value:
						// [1:3],[3:5] after Remove(3) becomes [1:5].
						if (i < ranges.Count - 1 && ranges[i + 1].first == last) {
                            ranges[i] = new IndexRange64(first, ranges[i + 1].last);
                            ranges.RemoveAt(i + 1);
						}
						else {
							ranges[i] = new IndexRange64(first, last - 1);
						}
					}
					else {
                        // Removing from the middle splits the range: [2:6] without 4 becomes
                        // [2:3],[5:6].
                        ranges[i] = new IndexRange64(first, index - 1);
                        ranges.Insert(i + 1, new IndexRange64(index + 1, last));
                    }
					count--;
					return true;
				} else   // descending indexes:
				if (index <= first && index >= last) 
				{
					// A descending range runs from first down to last, so trimming moves first
					// down or last up. [9:5] without 9 is [8:5], and without 7 it is [9:8],[6:5].
					if (index == first) {
						if (i > 0 && ranges[i - 1].last == first) {
                            ranges[i - 1] = new IndexRange64(ranges[i - 1].first, last);
                            ranges.RemoveAt(i);
						}
						else {
                            ranges[i] = new IndexRange64(first - 1, last);
						}
					}
					else if (index == last) {
						if (i < ranges.Count - 1 && ranges[i + 1].first == last) {
                            ranges[i] = new IndexRange64(first, ranges[i + 1].last);
                            ranges.RemoveAt(i + 1);
						}
						else {
							ranges[i] = new IndexRange64(first, last + 1);
						}
					}
					else {
                        ranges[i] = new IndexRange64(first, index + 1);
                        ranges.Insert(i + 1, new IndexRange64(index - 1, last));
                    }
					count--;
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Applies our internal Remove(index) member to indices as a plural entity, while preserving the i
        /// index list goal of maintaining a sorted order and neighborless order.
        /// </summary>
        public override Boolean Remove(IndexList64 indices)
        {
            // Returns false if any index was missing. Once one is missing, the indices after it
            // are not removed.
            bool ret = true;
            foreach (long index in indices)
            {
                if (ret)
                    ret = Remove(index);
            }
            return ret;
        }
        /// <summary>
        /// Removes removeCount indices starting at the (zero-based) position n.  A range that holds
        /// the removed run is split, and the ranges left on both sides of it are joined where they touch.
        /// </summary>
        /// <returns>Returns false, changing nothing, if the run does not lie within the list.</returns>
        public override bool RemoveAt(long n, long removeCount)
        {
            // n + removeCount may equal count, which removes through the last element.
            if (n < 0 || removeCount <= 0 || n + removeCount > count)
                return false;
            // The list is rebuilt from scratch, and count is recomputed by AppendRange.
            // AppendRange also joins parts that touch once the run is gone: [1:2],[9],[3:4] with
            // RemoveAt(2,1) gives [1:4].
            List<IndexRange64> oldRanges = ranges;
            long end = n + removeCount;     // position just past the removed run
            long position = 0;
            // Splitting a range turns one range into two, so at most one extra slot is needed.
            ranges = new List<IndexRange64>(oldRanges.Count + 1);
            count = 0;
            foreach (IndexRange64 range in oldRanges)
            {
                long step = range.first <= range.last ? 1 : -1;
                long rangeW = Math.Abs(range.last - range.first) + 1;
                // A range wholly before the run is copied whole, since Math.Min caps the part at
                // the range width. A range wholly inside the run adds nothing. For a range wholly
                // after it, Math.Max gives an offset of 0. Example: [1:5] with RemoveAt(1,2) keeps
                // [1] and [4:5].
                if (n > position)           // the part of the range before the run
                    AppendRange(range.first, range.first + step * (Math.Min(n - position, rangeW) - 1));
                if (position + rangeW > end) // the part of the range after the run
                    AppendRange(range.first + step * Math.Max(end - position, 0), range.last);
                position += rangeW;
            }
            return true;
        }

        #endregion // Operators

        #region IEnumerable Interface
		/// <summary>
		/// Provide access to the IEnumerator interface to permit foreach walking over this index.
		/// </summary>
		/// <returns></returns>
		public override IEnumerator<long> GetEnumerator()
		{
			return new IndexList64Enumerator(this);
		}

		/// <summary>
		/// Permits enumeration over the Index in a forward direction
		/// and within a single range -- can be reset.
		/// 
		/// Consumes nothing, but allows the caller to iterate over the
		/// Index range and operate on the indices in the range.
		/// Call reset after every walk-through, otherwise won't ever be able
		/// to walk again.
		/// </summary>
		private class IndexList64Enumerator: IEnumerator<long>
		{
            /// <summary>
            /// Reads the list's ranges directly rather than a copy, so changes made during a walk
            /// show up in it.
            /// </summary>
            private IndexListStandard64 list;
            private int currentR = -1;
			private Boolean currentAscending = false;
			private IndexRange64 currentRange;
			/// <summary>
			/// Current is -1 before the first MoveNext and after Reset.
			/// </summary>
			private long currentIndex = -1;

            internal IndexList64Enumerator(IndexListStandard64 indexList)
			{
				list = indexList;
			}

			public long Current => currentIndex;

            public void Dispose()
			{
			}

			Object IEnumerator.Current => currentIndex;

			/// <summary>
			/// Load currentIndex with the next value if one is available
			/// otherwise return false
			/// </summary>
			/// <returns>true on success</returns>
            public Boolean MoveNext()
			{
				// Steps within the current range toward its last index, then moves to the next
				// range's first. A single-index range counts as ascending and is left after one
				// value.
				if(currentR >= 0)
				{
					if(currentAscending && currentIndex < currentRange.last)
					{
						currentIndex++;
						return true;
					}
					else
					if(!currentAscending && currentIndex > currentRange.last)
					{
						currentIndex--;
						return true;
					}
				}
				// After the last range, every further call returns false until Reset.
				if(list.count == 0 || currentR >= list.ranges.Count - 1)
				{
					return false;
				}
					
				currentR++;
				currentRange = list.ranges[currentR];
				currentIndex = currentRange.first;
				currentAscending = currentRange.first <= currentRange.last;
				return true;
			}

            /// <summary>
            /// Sets the Enumerator back to the first value in the Index.
            /// </summary>
            public void Reset()
			{
				currentR = -1;
				currentIndex = -1;
			}
		}

		#endregion // IEnumerable Interface

		#region ISlicer

		/// <summary>
		/// Returns the elements at positions fromN through toN inclusive, as a new list. If toN is
		/// below fromN, the span is swapped and the result reversed. A span running past Count
		/// throws. Example: for [2:4],[9:7] (values 2,3,4,9,8,7), Slice(1,4) gives [3:4],[9:8].
		/// </summary>
		public override IndexList64 Slice(long fromN, long toN)
		{
			IndexList64 retList = new IndexListStandard64();
			Boolean invertReturnOrder = false;
			if (toN - fromN < 0) {
				invertReturnOrder = true;
				long tmp = fromN; fromN = toN; toN = tmp;
			}
			long totalThroughLastRange = 0;
			for (int n = 0; n < ranges.Count; n++)
            {
				long rangeW;
				Boolean descRange = false;
				long rfirst = ranges[n].first;
				long rlast = ranges[n].last;
				rangeW = rlast - rfirst;
				if (rangeW < 0)
				{
					rangeW = -rangeW + 1;
					descRange = true;
				} else {
					rangeW++;
				}
				// totalThroughLastRange counts the positions up to and including this range. begin
				// and end are found by counting back from rlast in the range's own direction.
				totalThroughLastRange += rangeW;
				if (fromN < totalThroughLastRange)
				{

					long numToWidthOfRange = totalThroughLastRange - 1 - fromN;
					long begin = (descRange ? rlast + numToWidthOfRange : rlast - numToWidthOfRange);
					// begin is the first index we are interested in
					// if the end is also within the range, then we should set well append
					// a subrange to the new index and break out of the loop
					if (toN < totalThroughLastRange)
					{
						long toNToWOfRange = totalThroughLastRange - 1 - toN;
						// end is the end of the range we are interested in
						long end = (descRange ? rlast + toNToWOfRange : rlast - toNToWOfRange);
						// the index that we are interested in is the one starting with
						// begin and ending with end.
						retList.AppendRange(begin, end);
						if (invertReturnOrder) {
							retList = retList.Reverse();
						}
						return retList;
					} else
					{
						retList.AppendRange(begin, rlast);
						long newEndingIndexW = Math.Abs(begin - rlast) + 1;
						// fromN moves to the first position of the next range, so the next
						// iteration takes that range from its first index.
						fromN += newEndingIndexW;
						// adjust the range we are taking for the next iteration
					}
				}  // continue onto next range
			}
			String errStr = "slice barf --fromN=" + fromN + ", toN=" 
				+ toN + " issued on IndexListStandard64 '" + ToString() + "'";
			throw new Exception(errStr);
		}
        /// <summary>
        /// Returns a new IndexListStandard64 instance comprising the sub-list of successive or shadowing
        /// indices in this list comprised by taking the "slice"-eth element of the ordered list in
        /// this instance and returning the length-long sequence of IndexRange64 (server-established Index values)
        /// starting at that point.
        /// </summary>
        public override IndexList64 Slice(IndexList64 slice)
		{
            // Each range in slice is a span of positions, not of values, and a descending span
            // yields that part reversed. Parts are appended, so parts that touch merge.
            IndexListStandard64 newList = new IndexListStandard64();
            foreach (IndexRange64 range in slice.AsRangeEnumerable())
            {
                foreach (IndexRange64 sliceRange in Slice(range.first, range.last).AsRangeEnumerable())
                {
                    newList.AppendRange(sliceRange.first, sliceRange.last);
                }
            }
            return newList;
		}
		#endregion // ISlicer
		#endregion
	}
    //===========================================================================
}
