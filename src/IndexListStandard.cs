using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Intel.DAL.Common.BinaryUtilities {
	/*
	 * An IndexListStandard stores a logical list of indices used to articulate information in new target
	 * structures or provide the order of indices in populating new target structures. IndexListStandard
	 * considers an index list to consist of contiguous blocks ascending or descending from lesser to greater,
	 * or vice versa.  For the purposes of understanding IndexListStandard, "lesser" and "greater" are defined
	 * only within context of the list itself.  For example,  an IndexListStandard containing all indices in
	 * order from 0 to 4 and 19 to 15 is stored internally as objects consisting of {first, last} values { 0,4 }
	 * and { 19, 15 }.  The index-contents of an IndexListStandard object can be iterated using object
	 * IndexListEnumerator (defined and instantiated below /}.
	 * The IndexListStandard class is the basic implementation of the abstract class IndexList, providing
	 * storage and standard operations on an IndexListStandard object.
	 */

	/// <summary>
	/// Stores a logical list of indices used to articulate information in new target structures or provide the order of 
	///    indices in populating new target structures. 
	/// <para>
	/// IndexListStandard considers an index list to consist of contiguous blocks ascending or descending from lesser to greater,
	/// or vice versa.  For the purposes of understanding IndexListStandard, "lesser" and "greater" are defined
	/// only within context of the list itself.  For example,  an IndexListStandard containing all indices in
	/// order from 0 to 4 and 19 to 15 is stored internally as objects consisting of {first, last} values { 0,4 }
	/// and { 19, 15 }.  The index-contents of an IndexListStandard object can be iterated using object
	/// IndexListEnumerator (defined and instantiated below /}.
	///	</para>
	/// <para>
	/// The IndexListStandard class is the basic implementation of the abstract class IndexList, providing
	/// storage and standard operations on an IndexListStandard object.
	/// </para>
	/// </summary>
	[Serializable]
	public class IndexListStandard : IndexList, IEnumerable<int> {

		/// <summary>
		/// A character indicating that a specified index is common to all relative indices.
		/// </summary>
		internal const char NO_RELATIVE = '\0';

		/// <summary>
		/// Each entry is a {first, last} pair walked from first to last, ascending when first &lt;=
		/// last and descending otherwise; a one-index range has first == last. Neighbouring ranges
		/// may share a boundary value, e.g. {0, 4},{4, 1}, which lists 4 twice.
		/// </summary>
		private List<IndexRange> ranges;
		/// <summary>
		/// Cached total of indices over all ranges. Every method that changes ranges adjusts it,
		/// and Count, MoveNext, the rotations and CopyTo read it instead of recounting.
		/// </summary>
		private int count;

		// INDEX: Create Constructors //

		#region Public Constructors
		
		/// <summary>
		/// Creates a blank <c>IndexListStandard</c>
		/// </summary>
		public IndexListStandard() { 
			ranges = new List<IndexRange>();
		}

		/// <summary>
		/// Creates a new <c>IndexListStandard</c> from the contents of strIndices.
		/// </summary>
		/// <param name="strIndices"> 
		/// The index set stored in IndexListStandard.  This string contains indices, ranges and hex indices both separated
		/// and combined by comma and/or colon.
		/// 
		/// Examples:
		///	"0x57, 0x60:0x64, 4, 0:2",  "100,200:200,110:140",
		///	"0,1,2,3,4:20,30,40,50",  "0xff9:0xff0, 0xa, 0xb:0xc"
		/// </param>
		public IndexListStandard(string strIndices) {
			// ranges is still null at this point; InitFromString creates it.
			InitFromString(strIndices, EIndexListFactorySide.Default);
		}

		/// <summary>
		/// Create an <c>IndexListStandard</c> from a string. The factory side indicates which direction to 
		/// index missing indices starting from a partially complete IndexList.
		/// </summary>
		/// <param name="strIndices"> 
		/// The index set stored in IndexListStandard.  This string contains indices, ranges and hex indices both separated
		/// and combined by comma and/or colon.
		/// 
		/// Examples:
		///	"0x57, 0x60:0x64, 4, 0:2",  "100,200:200,110:140",
		///	"0,1,2,3,4:20,30,40,50",  "0xff9:0xff0, 0xa, 0xb:0xc"
		/// </param>
		/// <param name="startSide">
		/// Side for indexing.
		/// </param>
		public IndexListStandard(string strIndices, EIndexListFactorySide startSide) {
			InitFromString(strIndices, startSide);
		}

		/// <summary>
		/// Create an <c>IndexListStandard</c> containing indices in <c>range</c>
		/// </summary>
		/// <param name="range"> 
		/// Indices to populate the new <c>IndexList</c>.
		/// </param>
		public IndexListStandard(IndexRange range) {
			this.ranges = new List<IndexRange>(1);
			this.ranges.Add(range);
			// Size regardless of direction: {19, 15} gives 5, {4, 4} gives 1.
			this.count = Math.Abs(range.last - range.first) + 1;
		}

		/// <summary>
		/// Create an <c>IndexListStandard</c> containing indices in ranges
		/// </summary>
		/// <param name="ranges"> 
		/// Indices to populate the new <c>IndexList</c>.
		/// </param>
		public IndexListStandard(IEnumerable<IndexRange> ranges) {
			this.ranges = new List<IndexRange>();
			foreach (IndexRange r in ranges) {
				// Going through AppendRange merges ranges that continue each other and keeps count
				// in step.
				AppendRange(r.first, r.last);
			}
		}

		/// <summary>
		/// Creates an <c>IndexListStandard</c> containing indices in <c>indices</c>.
		/// </summary>
		/// <param name="indices"> 
		/// Indices to populate the new <c>IndexList</c>.
		/// </param>
		public IndexListStandard(IEnumerable<int> indices) {
			ranges = new List<IndexRange>();
			foreach (int i in indices) {
				AppendIndex(i);
			}
		}

		/// <summary>
		/// Creates an <c>IndexListStandard</c> containing indices from <c>startIndex</c> to (<c>startIndex</c>+
		/// <c>length</c> - 1)
		/// </summary>
		/// <example> 
		/// Example:	new IndexListStandard(4, 3);  produces IndexListStandard "4, 5, 6".
		/// </example>
		/// <param name="startIndex"> 
		/// First index in the new IndexList. 
		/// </param>
		/// <param name="length"> 
		/// Length of the new IndexList.
		/// </param>
		public IndexListStandard(int startIndex, int length) {
			this.ranges = new List<IndexRange>(1);
			if (length != 0) {
				// Covers startIndex..startIndex + length - 1, e.g. (4, 3) gives {4, 6}. Zero
				// length adds no range and leaves count at 0.
				this.ranges.Add(new IndexRange(startIndex, length + startIndex - 1));
			}
			this.count = length;
		}

		/// <summary>
		/// Creates an <c>IndexListStandard</c> containing the single index specified.
		/// </summary>
		/// <param name="singleIndex"> 
		/// The new IndexList will contain this index.
		/// </param>
		public IndexListStandard(int singleIndex) {
			this.ranges = new List<IndexRange>(1);
			this.ranges.Add(new IndexRange(singleIndex));
			this.count = 1;
		}

		/// <summary>
		/// Creates an <c>IndexListStandard</c> containing all indices in the lists in params "list" in order
		/// of appearance.
		/// </summary>
		/// <param name="lists"> The lists containing the indices from which to populate the new <c>IndexListStandard</c>.</param>
		public IndexListStandard(params IndexList[] lists) {
			ranges = new List<IndexRange>();
			foreach (IndexList l in lists) {
				// Ranges of all lists pass through AppendRange in order, so the end of one list
				// can merge with the start of the next.
				foreach (IndexRange r in l.AsRangeEnumerable()) {
					AppendRange(r.first, r.last);
				}
			}
		}

		#endregion

		// INDEX: Base IndexList derived methods //

		#region Public Methods

		/// <summary>
		/// Appends a new index to the IndexList.
		/// </summary>
		/// <param name="index">
		/// The index to be added.
		/// </param>
		public override void AppendIndex(int index) {

			// Empty list
			if (ranges.Count == 0) {
				ranges.Add(new IndexRange(index));

			// Add to last range
			} else {
				int firstExisting = ranges[ranges.Count-1].first;
				int lastExisting = ranges[ranges.Count-1].last;

				// Extends the last range only if index continues it in its own direction: {2, 5}
				// plus 6 gives {2, 6}, {9, 7} plus 6 gives {9, 6}. A one-index range passes both
				// tests, so {5, 5} plus 4 gives {5, 4}.
				if ( ( (firstExisting <= lastExisting) && (lastExisting == index-1) )
					|| ( (firstExisting >= lastExisting) && (lastExisting == index+1) ) ) {

					// Last Range => Stretched Last Range
					ranges[ranges.Count-1] = new IndexRange(firstExisting, index);

				} else {

					// Last Range => New Range
					ranges.Add(new IndexRange(index));
				}
			}

			// Counted in every branch; an index already present is stored again as a new range.
			count++;
		}

		/// <summary>
		/// Inserts a new index to the IndexList in strictly ascending order.
		/// NOTE: Throws exception if used on a decending list.
		/// </summary>
		/// <remarks>
		/// CHANGE: added for O(n) insertion of indices into an ascending list.  For example, partitition-related
		///         operations required the function to place bad partition blocks directly into a list which had
		///         grown to 100,000 ranges (many created by merging single indices).  The O(n) impletementation
		///         removed the application's appearance of inatter after hours of brute-force searching for
		///         defective partition blocks.  Although the IDataSlice structure used simple strings to create
		///         a single index range per defective block, it also exhibited this complexity problem.  Overhead
		///         became insupportable after several million defective blocks were discovered.
		/// </remarks>
		/// <param name="index">
		/// The index to be added.
		/// </param>
		public override void InsertIndexAscending ( int index )
			{
			// IsAscending is false for an empty list, so emptiness is tested separately to let the
			// first index in.
			if ( IsAscending == false  &&  IsEmpty == false )
				{
				throw new Exception ( "InsertIndexAscending called when IndexList is not ascending." );
				}

			// Empty list
			if ( ranges.Count == 0 ) 
				{
				ranges.Add ( new IndexRange ( index ) );
				count++;
				return;
				}
			
			int rangeCount = ranges.Count;
			int firstExisting;
			int lastExisting;
			// One forward pass over the ranges, linear in their number, which relies on the ranges
			// ascending and following each other in ascending order.
			for ( int i=0; i<rangeCount; i++ )
				{
				lastExisting = ranges[i].last;
				// The first range whose last lies above index decides where index goes.
				if ( index < lastExisting )
					{

					// Discover gap and fill it
					firstExisting = ranges[i].first;
					// Index lies in the gap below this range with room to spare: {5, 8} with 2
					// becomes {2, 2},{5, 8}.
					if ( index < firstExisting - 1 )
						{

						// Insert middle of gap
						ranges.Insert ( i, new IndexRange ( index ) );
						count++;
						return;
						}

					// If index will encompass lower end of gap, then expand area, replacing existing entry.
					// ( Note: group membership check above will always be true. )
					if ( index == firstExisting - 1 )
						{
						
						// Expand singular gap lower to include index 
						ranges[i] = new IndexRange ( index, lastExisting );
						// Index touches the range's lower end: {5, 8} with 4 becomes {4, 8}.
						count++;
						return;
						}

					// Insert higher end of gap (part of previous range)
					ranges.Insert ( i, new IndexRange ( firstExisting, index ) );
			
					// Insert lower end of gap
					ranges[i+1] = new IndexRange ( index, lastExisting );
					// An index already inside the range is stored twice by splitting at it: {5, 8}
					// with 6 becomes {5, 6},{6, 8} and count rises by one.
					count++;
					return;
					}

				// Expand existing range
				if ( index == lastExisting )
					{
						
					// Insert to lower range
					ranges.Insert ( i+1, new IndexRange ( index, index ) );
					// An index equal to the range's last gets its own range after it: {5, 8} with
					// 8 becomes {5, 8},{8, 8}.
					count++;
					return;
					}

				// Expand existing range
				if ( index == lastExisting + 1 )
					{
					
					// At end; Just extend range
					if ( i >= ranges.Count - 1 )
						{
						// One past the end of the final range, the range just grows: {5, 8} with 9
						// becomes {5, 9}.
						ranges[i] = new IndexRange ( ranges[i].first, index );
						count++;
						return;
						}

					// Next range starts where this one ends; keep scanning
					int nextFirst = ranges[i+1].first;
					if ( nextFirst == lastExisting )
						{
						// A following range that begins on this range's last (shared boundary) is
						// examined next instead, so index is placed against that one.
						continue;
						}

					// Merge with next range in list
					if ( nextFirst == index + 1 )
						{
						// Index fills a one-wide gap and joins both neighbours: {2, 4},{6, 9} with
						// 5 becomes {2, 9}.
						ranges[i] = new IndexRange ( ranges[i].first, ranges[i+1].last );
						ranges.RemoveAt ( i+1 );
						count++;
						return;
						}

					// Nothing to merge; Just expand
					ranges[i] = new IndexRange ( ranges[i].first, index );
					// No neighbour to join: {2, 4},{8, 9} with 5 becomes {2, 5},{8, 9}.
					count++;
					return;
					}
				}

			// Append to end of IndexList
			ranges.Add ( new IndexRange ( index ) );
			// Index lies more than one past every range, so it starts a new range at the end.
			count++;
			}

		/// <summary>
		/// Appends a new index range to the IndexList.
		/// </summary>
		/// <param name="firstIndex">
		/// The first index to be added.
		/// </param>
		/// <param name="lastIndex">
		/// The last index to be added.
		/// </param>
		public override void AppendRange(int firstIndex, int lastIndex) {

			// Empty list
			if (ranges.Count == 0) {
				ranges.Add(new IndexRange(firstIndex, lastIndex));

			// Append to last existing range
			} else {
				int lastRangeFirst = ranges[ranges.Count-1].first;
				int lastRangeLast = ranges[ranges.Count-1].last;
				// Strictly greater, so a one-index last range counts as not ascending here.
				bool directionUp =  lastRangeLast > lastRangeFirst;

				// Merges when both ranges run the same way and the new one continues the old by
				// one: {0, 4} plus (5, 9) gives {0, 9}; {9, 5} plus (4, 0) gives {9, 0}.
				if ( ( ( (lastRangeFirst <= lastRangeLast) && (firstIndex <= lastIndex) && (firstIndex-lastRangeLast==1) )
					|| ( (lastRangeFirst >= lastRangeLast) && (firstIndex >= lastIndex) && (lastRangeLast-firstIndex==1) ) ) ) {
					
					// Last Added Range => Stretched Last Added Range
					ranges[ranges.Count-1] = new IndexRange(lastRangeFirst, lastIndex);

				// Split last added range when (i) Direction Up(lastFromNativeByte>firstFromNativeByte); (ii) end of last range equals start of appended range.
				} else if ( ( directionUp == true ) && ( lastRangeLast + 1 == firstIndex ) )
					{
					// A descending range starting just above an ascending last range: the turning
					// value moves into the old range and the new one starts one lower, keeping the
					// same sequence. {0, 4} plus (5, 2) gives {0, 5},{4, 2}, still 0..5 then 4, 3,
					// 2.
					ranges[ranges.Count-1] = new IndexRange ( lastRangeFirst, firstIndex );
					ranges.Add ( new IndexRange ( firstIndex - 1, lastIndex ) );

				// Split last added range when (i) Direction Down(lastFromNativeByte<firstFromNativeByte); (ii) end of last range equals start of appended range.
					}
				else if ( ( directionUp == false ) && ( lastRangeLast - 1 == firstIndex ) )
					{
					// Mirror case for a descending last range followed by an ascending one: {9, 5}
					// plus (4, 7) gives {9, 4},{5, 7}.
					ranges[ranges.Count-1] = new IndexRange ( lastRangeFirst, firstIndex );
					ranges.Add ( new IndexRange ( firstIndex + 1, lastIndex ) );

					// Last Added Range => New Range
					}
				else {
					ranges.Add(new IndexRange(firstIndex, lastIndex));
				}
			}

			// count grows by the size of the appended range whichever branch stored it.
			count += Math.Abs(lastIndex - firstIndex) + 1;
		}

		/// <summary>
		/// Inserts a new index range to the IndexList.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The index range is added to the "front" of the index list.  Order based on underlying <c>IndexList</c>
		/// rules.
		/// </para>
		/// </remarks>
		/// <param name="firstIndex">
		/// The first index to be added.
		/// </param>
		/// <param name="lastIndex">
		/// The last index to be added.
		/// </param>
		public override void InsertRangeAtZero(int firstIndex, int lastIndex) {

			// Empty list
			if (ranges.Count == 0) {
				ranges.Add(new IndexRange(firstIndex, lastIndex));

			// Append to last existing range
			} else {

				// Extend the range
				int firstRangeFirst = ranges[0].first;
				int firstRangeLast = ranges[0].last;
				// Strictly greater, so a one-index first range counts as not ascending. A new
				// range running the same way and ending one before the first range merges into it:
				// (0, 3) before {4, 9} gives {0, 9}; (9, 5) before {4, 0} gives {9, 0}.
				bool directionUp =  firstRangeLast > firstRangeFirst;

				// Append tested as: lastIndex,newAppend=2; firstRangeFirstfromNativeByte,firstRangeLast=4,5
				if ( ( ( (firstIndex <= lastIndex) && (firstRangeFirst <= firstRangeLast) && (firstRangeFirst - lastIndex == 1) )
					|| ( (firstIndex >= lastIndex) && (firstRangeFirst >= firstRangeLast) && (lastIndex-firstRangeFirst==1) ) ) ) {
					
					// Last Added Range => Stretched Last Added Range
					ranges[0] = new IndexRange(firstIndex, firstRangeLast);								

				// Split last added range when (i) Direction Up(lastFromNativeByte>firstFromNativeByte);
				// (ii) end of last range == startof appended range.				
				} else if ( ( directionUp == true ) &&  ( firstRangeFirst + 1 == lastIndex) && 
					( lastIndex <= firstIndex ) ) {					

					// A descending range ending just above an ascending first range: the turning
					// value moves into the new range. {4, 9} with (7, 5) in front gives {7, 4},{5,
					// 9}, the same sequence 7, 6, 5, 4, 5..9.
					ranges[0] = new IndexRange(firstRangeFirst + 1, firstRangeLast);
					ranges.Insert(0, new IndexRange(firstIndex, lastIndex - 1));

					// Split last added range when (i) Direction Down(lastFromNativeByte<firstFromNativeByte); 
					// encounters. (ii) end of last range == startof appended range.
				} else if ( ( directionUp == false ) &&  ( firstRangeFirst - 1 == lastIndex ) && 
					( lastIndex >= firstIndex ) ) {					

					// Mirror case: {9, 4} with (6, 8) in front gives {6, 9},{8, 4}.
					ranges[0] = new IndexRange(firstRangeFirst - 1, firstRangeLast);
					ranges.Insert(0, new IndexRange(firstIndex, lastIndex + 1));

				// Last Added Range => New Range
				} else {
					ranges.Insert(0, new IndexRange(firstIndex, lastIndex));
				}
			}

			// count grows by the inserted range's size in every branch.
			count += Math.Abs(lastIndex - firstIndex) + 1;
		}

		/// <summary>
		/// Get the N-th index of an IndexList.  For example, if n=2 of IndexList{1, 3, 5, 7}, the third
		/// index in underlying ranges is returned: 5.
		/// </summary>
		/// <param name="n">
		/// The position of the index to look up.  Zero is the first index in the IndexList.
		/// </param>
		/// <returns>
		/// The N-th index.
		/// </returns>
		public override int GetNthIndex(int n) {

			for ( int i = 0; i < ranges.Count; i++ ) {
				int rangeCount;
				int rangeFirst = ranges[i].first;
				int rangeLast = ranges[i].last;
				// A one-index range is treated as ascending; either way rangeCount includes both
				// ends.
				bool direction = !( rangeFirst > rangeLast );
				if ( direction ) {
					rangeCount = rangeLast - rangeFirst + 1;

					if ( n < rangeCount ) {
						return rangeFirst + n;
					}
				}

				else {
					rangeCount = rangeFirst - rangeLast + 1;

					if ( n < rangeCount ) {
						return rangeFirst - n;
					}
				}

				// n becomes a position relative to the next range. For {0, 4},{19, 15}, n = 6
				// leaves 1 after the first range and returns 19 - 1 = 18. n at or past Count falls
				// through to -1.
				n -= rangeCount;
			}
			
			// n not found in the list
			return -1;
		}
		
		/// <summary>
		/// Finds the position of an index in the IndexList.  For example, in an IndexList{1, 3, 5, 7}, the
		/// third index in the list is 5.  Thus, FindIndexPosition(5) returns 2 because 5 is at the third
		/// position.
		/// </summary>
		/// <param name="index">
		/// Index to look up.
		/// </param>
		/// <returns>
		/// The position (described by three examples above).
		/// </returns>
		public override int FindIndexPosition(int index) {

			// Gives the position of the first occurrence, counting each earlier range in full: in
			// {0, 4},{19, 15}, index 17 is at 5 + 2 = 7.
			int position = 0;
			int r = 0;
			for ( ; r < ranges.Count; r++ ) {
				int firstInRange = ranges[r].first;
				int lastInRange = ranges[r].last;
				int rangeCount = firstInRange>lastInRange ? firstInRange - lastInRange + 1 : lastInRange - firstInRange + 1;
				if ( ( lastInRange >= firstInRange) && ( (index >= firstInRange) && (index <= lastInRange) ) ) {
					position += index - firstInRange;
					break;
				}
				if ( ( firstInRange >= lastInRange ) && ( (index >= lastInRange) && (index <= firstInRange)) ) {
					position += firstInRange - index;
					break;
				}
				position += rangeCount;
			}
			
			// The loop only runs to the end without breaking when index is in no range.
			if ( r == ranges.Count) {				
				// index not found in the list
				position = -1;
			}

			return position;
		}

		/// <summary>
		/// Returns the next index next to <c>index</c> in the <c>IndexList</c>
		/// </summary>
		/// <param name="index">
		/// An index within the <c>IndexList</c>
		/// </param>
		/// <returns>
		/// The next index or -1 if none exist.
		/// </returns>
		public override int GetNextIndex(int index) {
			// The first range containing index decides; a later repeat of the same value is never
			// reached.
			for (int i = 0; i < ranges.Count; i++) {
				int first = ranges[i].first;
				int last = ranges[i].last;
				if ( ((index <= last) && (index >= first)) || ((index >= last) && (index <= first)) ) {
					if (index != last) {
						// Inside a range the next index is one step in that range's direction, so
						// descending ranges step down.
						return index > last ? index - 1 : index + 1;
					} else if (++i < ranges.Count) {
						// At a range's last index the next one is the following range's first; at
						// the final range's last the result is -1.
						return ranges[i].first;
					} else {
						break;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the previous index previous to <c>index</c> in the <c>IndexList</c>
		/// </summary>
		/// <param name="index">
		/// An index within the <c>IndexList</c>
		/// </param>
		/// <returns>
		/// The previous index or -1 if none exist.
		/// </returns>
		public override int GetPrevIndex(int index) {
			for (int i = 0; i < ranges.Count; i++) {
				int first = ranges[i].first;
				int last = ranges[i].last;
				if ( ((index <= last) && (index >= first)) || ((index >= last) && (index <= first)) ) {
					if (index != first) {
						// The previous index is one step against the range's direction, so a
						// descending range steps up.
						return last <= first ? index + 1 : index - 1;
					} else if (--i >= 0) {
						// At a range's first index the previous one is the preceding range's last;
						// at the very first index the result is -1.
						return ranges[i].last;
					} else {
						break;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns the first, last tuple of the specified range in the <c>IndexList</c>
		/// </summary>
		/// <param name="rangeN">
		/// Specifies the range in <c>IndexList</c> whose first and last values should be returned.
		/// </param>
		/// <param name="first">
		/// Returns the first index value in the specified range.
		/// </param>
		/// <param name="last">
		/// Returns the last index value in the specified range.
		/// </param>
		public override void GetNthRange(int rangeN, out int first, out int last) {
			// An out-of-range rangeN, negative included, gives -1 for both outputs.
			if ((rangeN < ranges.Count) && (rangeN >=0)) {
				first = ranges[rangeN].first;
				last = ranges[rangeN].last;
			} else {
				first = -1;
				last = -1;
			}
		}

		/// <summary>Sets the contents of the IndexList from a string of indices.
		/// </summary>
		///  <param name="strIndices">
		/// The index set stored in IndexList.  This string contains indices, ranges and hex indices both separated
		/// and combined by comma and/or colon.
		/// 
		/// Examples:
		///	"0x57, 0x60:0x64, 4, 0:2",  "100,200:200,110:140",
		///	"0,1,2,3,4:20,30,40,50",  "0xff9:0xff0, 0xa, 0xb:0xc"
		/// </param>
		/// <param name="startSide">
		/// Side for indexing.
		/// </param>
		public override void SetFromString ( string strIndices, EIndexListFactorySide startSide )
			{
			// Existing content is dropped first, so the string replaces rather than extends the
			// list.
			if ( ranges.Count != 0 )
				Clear ( );

			IndexListFactorySettings settings = new IndexListFactorySettings();
			settings.Side = startSide;
			IndexList resultList = IndexListFactory.CreateIndexList(strIndices, settings);

			// Copying through AppendRange rebuilds count from zero.
			foreach (IndexRange range in resultList.AsRangeEnumerable()) {
				AppendRange(range.first, range.last);
			}
		}

		/// <summary>
		/// Determines if an IndexList is a subset of this IndexList.
		/// </summary>
		/// <param name="subIndexList">
		/// Index list to examine.
		/// </param>
		/// <returns>
		/// True if <c>subIndexList</c> is a subset of <c>this</c>; otherwise, False.
		/// </returns>
		public override bool IsSubset(IndexList subIndexList) {

			// No intersection test possible without examining list contents
			bool subsetDiscovered = true;

			// Attempt a shortcut when IndexLists are both contiguous (ranges = 1)
			if ( (subIndexList.RangeCount != 1) || (ranges.Count != 1) || 
				(FindIndexPosition ( subIndexList.Last ) == -1)			||
				(FindIndexPosition ( subIndexList.First ) == -1) 
				) {

				// Shortcut failed; Brute force examine list contents
				foreach ( int i in subIndexList )
					{
					// Reached unless both lists are single ranges with both ends of subIndexList
					// inside this one; a single range contains everything between its ends, so
					// that case is true without a scan. An empty subIndexList also ends up true.
					if ( FindIndexPosition ( i ) < 0 )
						{
				subsetDiscovered = false;
				break;
			}
		}
			}

			return subsetDiscovered;
		}

		/// <summary>
		/// Adjust the offset of the IndexList by adding a specified offset.
		/// </summary>
		/// <param name="offset">
		/// An integer specifying the amount of adjustment.
		/// </param>
		public override void AdjustOffset(int offset) {
			// Shifts both ends of every range in place; count and directions are unchanged. If a
			// shifted end goes negative it throws after the earlier ranges have already been
			// shifted.
			for (int r = 0; r < ranges.Count; r++) {				
				IndexRange range = ranges[r];
				range.last += offset;
				range.first += offset;

				if ((range.last < 0) || (range.first < 0)) {
					throw new ArgumentException();
				}

				// Stores the shifted range back into its slot.
				ranges[r] = range;
			}			
		}

		/// <summary>
		/// Adjust the offset of the IndexList by adding a specified offset.
		/// </summary>
		/// <param name="offset">
		/// An integer specifying the amount of adjustment.
		/// </param>
		public override void AdjustOffset(long offset) {
			if (offset > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			// Offsets above int.MaxValue are rejected; the rest are narrowed to int and applied.
			AdjustOffset((int)offset);
		}

		/// <summary>
		/// Concatenates an <c>IndexList</c> to the end of this <c>IndexList</c>
		/// </summary>
		/// <param name="list">
		/// Specifies a list of indices to concatenate.
		/// </param>
		/// <returns>
		/// The <c>IndexList</c> concatenated
		/// </returns>
		public override IndexList Concatenate(IndexList list) {
			// AsRangeEnumerable hands out the live list, so the ranges are copied first; otherwise
			// concatenating a list with itself would append to the list being enumerated. The
			// result is this list, changed in place.
			foreach ( IndexRange range in new List<IndexRange>(list.AsRangeEnumerable()) ) {
				AppendRange(range.first, range.last);
			}

			return this;
		}

		/// <summary>
		/// Subdivides this <c>IndexList</c> starting at <c>startPosition</c>, and of <c>length</c>.
		/// </summary>
		/// <example>
		/// Example:  Starting with an IndexList: { A B C D E F }
		///			Subdivide(1,1) yields: { B }
		///			Subdivide(2,3) yields: { C D E }
		///			Subdivide(1,5) yields: { B C D E F }
		/// 
		/// Remarks:
		/// startPosition is zero-based, meaning that the third character
		/// in the list ABC has a zero-based position of 2.  To extract
		/// C, a subdivide of (2,1) is called.
		/// </example>
		/// <param name="startPosition">
		/// The zero-based start position from which to start the subdivide
		/// </param>
		/// <param name="length">
		/// The length of the subdivided <c>IndexList</c>
		/// </param>		
		/// <returns>
		/// An <c>IndexList</c> containing the subdivided indices.
		/// </returns>
		public override IndexList Subdivide(int startPosition, int length) {
			if (length == 0) {
				// Zero length returns an empty list before the position check.
				return new IndexListStandard();
			}

			if (startPosition < 0) {
				throw new Exception("startPosition < 0");
			}

			// Positions startPosition..startPosition + length - 1; Slice throws when the end lies
			// at or past Count.
			return Slice(startPosition, startPosition + length - 1);
		}

		/// <summary>
		/// Shift the contents of an IndexList toward a (possibly empty) IndexList preceeding the first element.
		/// </summary>
		/// <example>
		/// { 1, 2, 3 }.RotateTowardFirst(1) will produce { 2, 3, 1 }
		/// </example>
		/// <param name="shiftCount">
		/// The number of spaces by which the IndexList contents are shifted.
		/// </param>
		/// <returns>
		/// The rotated IndexList.
		/// </returns>
		public override IndexList RotateTowardFirst(int shiftCount) {
			if ( shiftCount < 0 ) {
				throw new ArgumentException("ShiftCount must be positive, but was negative.");	
			}

			// With fewer than two indices rotation changes nothing, but a copy is still returned
			// so callers always get a separate list.
			if ( count < 2 ) {
				return this.Copy() ;
			}

			// Whole turns are dropped: count 5 and shift 7 rotate by 2.
			shiftCount %= count;

			if ( shiftCount == 0 ) {
				return this.Copy();
			}

			// Positions shiftCount..count - 1 followed by 0..shiftCount - 1; {1, 2, 3} with 1
			// gives positions 1..2 then 0, i.e. {2, 3, 1}. Both slices are new lists, so this list
			// is not changed.
			return this.Slice(shiftCount, count-1).Concatenate(this.Slice(0, shiftCount-1));
		}

		/// <summary>
		/// Shift the contents of an IndexList toward a (possibly empty) IndexList succeeding the last element.
		/// </summary>
		/// <example>
		/// { 1, 2, 3 }.RotateTowardLast(1) will produce { 3, 1, 2 }
		/// </example>
		/// <param name="shiftCount">
		/// The number of spaces by which the IndexList contents are shifted.
		/// </param>
		/// <returns>
		/// The rotated IndexList.
		/// </returns>
		public override IndexList RotateTowardLast(int shiftCount) {
			if (shiftCount < 0) {
				throw new ArgumentException("ShiftCount must be positive, but was negative.");
			}

			if ( count < 2 ) {
				return this.Copy() ;
			}

			shiftCount %= count;

			if ( shiftCount == 0 ) {
				return this.Copy();
			}

			// Rotating toward last by s equals rotating toward first by count - s: {1, 2, 3} with
			// 1 gives pivot 2, positions 2 then 0..1, i.e. {3, 1, 2}.
			int pivotPosition = count - shiftCount;

			return this.Slice(pivotPosition, count-1).Concatenate(this.Slice(0, pivotPosition-1));
		}

		/// <summary>
		/// Creates and returns a sequence reversed from this IndexList.
		/// </summary>
		/// <returns>
		/// The new, reversed IndexList.
		/// </returns>
		public override IndexList Reverse() {
			IndexList newList = new IndexListStandard();

			// Ranges are taken from the back and each is flipped: {0, 4},{19, 15} becomes {15,
			// 19},{4, 0}.
			for (int i=ranges.Count-1; i>=0; i--) {
				newList.AppendRange(ranges[i].last, ranges[i].first);
			}

			return newList;
		}

		/// <summary>
		/// Determines if any index member of IndexList <c>list</c> exists in this IndexList.
		/// </summary>
		/// <param name="list">
		/// The <c>IndexList</c> containing the instances.
		/// </param>
		/// <returns>
		/// Returns true is one or more indices are found in common, otherwise false.
		/// </returns>
		public override bool IntersectsWith(IndexList list) {

			// Stops at the first shared index; an empty list gives false.
			foreach (int i in list) {
				if (this.ContainsIndex(i)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines if an index is found in the IndexList.
		/// </summary>
		/// <param name="index">
		/// Index to find.
		/// </param>
		/// <returns>
		/// True if found; otherwise, False.
		/// </returns>
		public override bool ContainsIndex(int index)
			{
			foreach ( IndexRange range in ranges )
				{
				int firstIndex = range.first;
				int lastIndex = range.last;
				// Both orientations are tested because a range may run either way.
				if ( ((index <= lastIndex) && (index >= firstIndex) ) ||
					( (index >= lastIndex) && (index <= firstIndex) ) )
					{
					return true;
					}
				}

			return false;
			}

		/// <summary>
		/// Calculates the intersection of <c>IndexList</c> <c>list</c>, and <c>this</c>.
		/// </summary>
		/// <param name="list">
		/// The <c>IndexList</c> to intersect.
		/// </param>
		/// <returns>
		/// IndexList (new) of indices in both <c>IndexList</c>'s
		/// </returns>
		public override IndexList GetIntersectionWith(IndexList list) {
			// SCR#14858
			// NOTE: Intersect the other IndexList with this.
			//       Further, the Indexes will be in the order 
			//       as in 'this'.
			IndexList newList = new IndexListStandard();
		
			// Removing from the set adds each shared value once even when this list repeats it,
			// and the order follows this list: {5, 3, 5} with {5} gives {5}.
			HashSet<Int32> set = new HashSet<int>(list.AsEnumerable<int>());

			foreach (int index in this) {
				if (set.Remove(index)) {
					newList.AppendIndex(index);
				}
			}

			return newList; 
		}

		/// <summary>
		/// Clears the contents of IndexList.  Clears based on total range index count.
		/// </summary>
		public override void Clear() {
			count = 0;
			if (ranges != null) {
				ranges.Clear();
			}
		}

		/// <summary>Gets the content of IndexList as a string suitable for recreation in IndexListStandard.
		/// </summary>
		/// <returns>A comma-delimited string of index ranges.
		/// </returns>
		public override string ToString() {
			return ToString(EIndexListFactorySide.Default, false);
		}

		/// <summary>
		/// Gets the content of IndexList as a string suitable for recreation in IndexListStandard.
		/// </summary>
		/// <param name="startSide">
		/// Specifies hash (#) string format for readability (side-agnostic output).
		/// </param>
		/// <param name="hex">
		/// if true, return hex index notation otherwise decimal index notation
		/// </param>
		///<returns>A comma-delimited string of index ranges. 
		///</returns>
		public override string ToString(EIndexListFactorySide startSide, bool hex) {

			// Format for ranges of two or more indices; a one-index range is written as a bare
			// number.
			string rangeFormat = hex ? "0x{0:x}:0x{1:x}" : "{0}:{1}";

			// An empty list gives an empty string.
			if ( ranges.Count == 0 ) {
				return "";
			}

			StringBuilder strResult = new StringBuilder();
			// Every side except OverrideLeft writes the ranges from last to first and each as
			// "last:first", so {0, 4},{19, 15} gives "15:19,4:0"; OverrideLeft keeps stored order
			// and gives "0:4,19:15".
			if ( startSide != EIndexListFactorySide.OverrideLeft ) {
				int i;
				for ( i=ranges.Count-1; i>=0; i-- )
					{
					int rangeFirst = ranges[i].first;
					int rangeLast = ranges[i].last;
				if ( rangeFirst != rangeLast )
					{
						strResult.Append(string.Format(rangeFormat, rangeLast, rangeFirst));
					}
					else if ( hex )
					{
						strResult.Append("0x" + rangeFirst.ToString("X") );
					}
					else {
						strResult.Append(rangeFirst);
					}

					// Not last appended range; Append comma
					if (i > 0) {
					strResult.Append(',');
				}
			}
			} else { // ToString(EIndexListFactorySide.OverrideLeft)
				int i;
				for ( i=0; i<=ranges.Count-1; i++ )
					{
					int rangeFirst = ranges[i].first;
					int rangeLast = ranges[i].last;
					if ( rangeFirst != rangeLast )
						{
						strResult.Append(string.Format(rangeFormat, rangeFirst, rangeLast));
						}
					else if ( hex )
						{
						strResult.Append("0x" + rangeFirst.ToString("X") );
						}
					else {
						strResult.Append(rangeFirst);
					}

					// Not last appended range; Append comma
					if (i < ranges.Count-1) {
						strResult.Append(',');
					}
				}
			}
			return strResult.ToString();
		}

		/// <summary>
		/// Overrides default <c>Object.Equals</c> method.
		/// </summary>
		/// <param name="o">
		/// The object to test for equality.
		/// </param>
		/// <returns>
		/// True if both objects are the underlying IndexLists are equal; otherwise, false.
		/// </returns>
		public override bool Equals(object o) {
			IndexList list = o as IndexList;

			// The object must not be null and must be an IndexList.
			if (list == null) {
				return false;
			}

			// Differing object lengths cannot be equal
			if ((Count != list.Count) || (RangeCount != list.RangeCount)) {
				// Different counts or range counts are never equal, so the same indices split into
				// different ranges compare unequal.
				return false;
			}

			// Single range lists only need first and last compared
			if (list.RangeCount == 1) {
				// With one range on both sides, matching ends mean matching content, whatever the
				// other list's type.
				if ((this.ranges[0].First != list.First) ||
					(this.ranges[0].Last != list.Last)) {
					return false;
				}

			// Multi-range lists need an IndexListStandard object downcast for comparison
			} else {
				// A multi-range comparison needs the other list's ranges, so only another
				// IndexListStandard can be equal here, and only with identical range boundaries.
				IndexListStandard indexList = o as IndexListStandard;

				// Not an IndexListStandard object; Cannot downcast to IndexListStandard
				if (indexList == null) {
					return false;
				}

				for (int i=0; i<RangeCount; i++) {
					if (this.ranges[i].First != indexList.ranges[i].First) {
						return false;
					}

					if (this.ranges[i].Last != indexList.ranges[i].Last) {
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the hash code for this <c>IndexListStandard</c>
		/// </summary>
		/// <returns>The hash code for this IndexListStandard.</returns>
		public override int GetHashCode() {
			// Depends only on Last, so lists equal under Equals share a hash; an empty list gives
			// 0.
			return Last + 1;
		}

		/// <summary>
		/// Resizes an IndexList by appending or truncating (negatively specified) the
		/// end of the IndexList.
		/// </summary>
		/// <param name="numIndices">
		/// The number of indices with which the IndexList will be resized.
		/// numIndices can also be negative, but cannot specify a negative count
		/// exceeding the absolute number of indices contained in the IndexList.
		/// </param>
		public override void SimpleResize(int numIndices) {

			// Check for underflow
			if (numIndices < -count) {
				// Shrinking by more than count is rejected; shrinking by exactly count empties the
				// list.
				throw new ArgumentException("Cannot have a negative number of indices");
			}

			if (numIndices > 0) {
				// Select the next "N" indices continuing in the direction
				// of "last" index to the previous "last" index.  For example,
				// if last == 3 and numIndices == 4....
				// ranges[Last] = { 1, 3 } => ranges[Last] = { 1, 7 }
				int lastSelected = Last;
				// Growth always continues upward from the current Last, whatever the last range's
				// direction: Last 3 and numIndices 4 append 4..7. Zero changes nothing.
				AppendRange(lastSelected + 1, lastSelected + numIndices);

			// numIndices < 0 
			} else if ( numIndices < 0 ) {
				// Removes the final -numIndices positions: count 10 and -3 removes positions 7..9.
				RemoveAt(count + numIndices, -numIndices);
			}
		}

		/// <summary>
		/// Determines the maximum index in the list.
		/// </summary>
		/// <returns>
		/// The index, or 0xffffffff (-1) if the least cannot be determined.
		/// </returns>
		public override int GetMaxIndex() {
			// Starting at -1 makes an empty list return -1; both ends are checked because either
			// may be the larger.
			int maxIndex = -1;

			for (int r = 0; r < ranges.Count; r++) {
				int newBound = ranges[r].first;
				if (newBound > maxIndex) {
					maxIndex = newBound;
				}

				newBound = ranges[r].last;
				if (newBound > maxIndex) {
					maxIndex = newBound;
				}
			}

			return maxIndex;
		}

		/// <summary>
		/// Gets the minimum index in the list.
		/// </summary>
		/// <returns>
		/// The index, or -1 if the least cannot be determined.
		/// </returns>
		public override int GetMinIndex() {
			int minIndex = int.MaxValue;

			// Needed because the scan starts at int.MaxValue, which an empty list would otherwise
			// return.
			if (ranges.Count == 0) {
				return -1;
			}

			for (int r = 0; r < ranges.Count; r++) {
				int newBound = ranges[r].first;
				if (newBound < minIndex) {
					minIndex = newBound;
				}

				newBound = ranges[r].last;
				if (newBound < minIndex) {
					minIndex = newBound;
				}
			}

			return minIndex;
		}

		#endregion

		#region Private Methods

		private void InitFromString(string strIndices, EIndexListFactorySide startSide) {
			// The string constructors reach here before anything has created ranges, so it can
			// still be null.
			if ( ranges == null ) {
				ranges = new List<IndexRange>();
			} else {
				Clear();
			}

			IndexListFactorySettings settings = new IndexListFactorySettings();
			settings.Side = startSide;
			// IndexListFactory does the parsing; its ranges are appended so this list rebuilds
			// count itself.
			IndexList resultList = IndexListFactory.CreateIndexList(strIndices, settings);

			foreach (IndexRange range in resultList.AsRangeEnumerable()) {
				AppendRange(range.first, range.last);
			}
		}

		private bool _isNonRepeating()
		{
			Hashtable hashTable = new Hashtable();
			object nil = new object();
			// One range never visits a value twice, so fewer than two ranges cannot repeat.
			if ( ranges.Count <= 1 )
			{
				return true;
			}

			for (int r = 0; r < ranges.Count; r++)
			{
				int first = ranges[r].first;
				int last = ranges[r].last;
				int rangeCount = first > last ? first - last + 1 : last - first + 1;
				int rangeStart = first > last ? last : first;
				// Walks each range from its low end regardless of direction; {4, 2} covers 2, 3,
				// 4.
				for (int i = rangeStart; i < rangeStart + rangeCount; i++)
				{
					try
					{
						// Hashtable.Add throws ArgumentException on a duplicate key, which signals
						// the repeat: {0, 4},{4, 2} stops at 4.
						hashTable.Add(i, nil);
					}
					catch (ArgumentException)
					{
						return false;
					}
				}
			}

			return true;
		}
		
		#endregion

		#region IndexListStandard element access

		#region Copy

		/// <summary>
		/// Creates an identical copy of this IndexListStandard
		/// </summary>
		/// <returns>The copy of this IndexListStandard</returns>
		public override IndexList Copy() {
			IndexListStandard copy = new IndexListStandard();

			// Ranges go straight into the copy, bypassing AppendRange, so the copy keeps the exact
			// range split and count is copied rather than rebuilt.
			foreach (IndexRange r in this.ranges) {
				copy.ranges.Add(r);
			}

			copy.count = count;

			return copy;
		}

		/// <summary>
		/// Creates a copy of this IndexListStandard.
		/// </summary>
		/// <param name="adjustOffset">
		/// The offset to be added to all indices to be added to the next IndexListStandard.
		/// </param>
		/// <returns>
		/// A copy of this IndexListStandard.
		/// </returns>
		public override IndexList Copy(int adjustOffset) {
			IndexListStandard copy = new IndexListStandard();

			foreach (IndexRange r in this.ranges) {
				// A range shifted below zero throws; this list is untouched and the partly filled
				// copy is dropped.
				if ((r.last + adjustOffset < 0) || (r.first + adjustOffset < 0)) {
					throw new ArgumentException();
				}
				copy.ranges.Add(new IndexRange(r.first + adjustOffset, r.last + adjustOffset));
			}

			copy.count = count;

			return copy;
		}

		#endregion

		#region AsRangeEnumerable

		/// <summary>
		/// Gets an enumerable to use in enumerating index ranges in the IndexList.
		/// For second and later indices, use as a <c>foreach</c> argument.
		/// </summary>
		/// <returns>
		/// Returns IEnumerable structure containing index ranges.
		/// </returns>
		public override IEnumerable<IndexRange> AsRangeEnumerable() {
			// The internal list itself, not a copy; later changes to this IndexListStandard show
			// through to whoever holds it.
			return ranges;
		}

		/// <summary>
		/// Gets an enumerable to use in enumerating long index ranges in the IndexList.
		/// For second and later indices, use as a <c>foreach</c> argument.
		/// </summary>
		/// <returns>
		/// Returns IEnumerable structure containing long index ranges.
		/// </returns>
		public override IEnumerable<LongIndexRange> AsLongRangeEnumerable() {
			// ConvertAll builds a new list, so the result does not follow later changes.
			return ranges.ConvertAll(delegate (IndexRange x) { return (LongIndexRange)x; });
		}

		#endregion

		#region IsAscending

		/// <summary>
		/// Determines if all index ranges are ascending.
		/// </summary>
		/// <returns>
		/// True if all index ranges in the IndexList are ascending;
		/// Otherwise, false.  Returns false also for empty IndexLists.
		/// </returns>
		public override bool IsAscending {
			// IsSuccessive is false for an empty list, so this is false too.
			get { return IsSuccessive && First <= Last; }
		}

		#endregion

		#region IsSuccessive

		/// <summary>
		/// Determines if all index ranges are successive, meaning that the index ranges
		/// ascend if the swing of contained index ranges is negative, or descend
		/// if the swing of contained index ranges is positive.  If an IndexList is
		/// ascending, than a descending index range is not successive.
		/// </summary>
		/// <returns>
		/// True if all index ranges in the IndexList are successive;
		/// Otherwise, false.  Returns false also for empty IndexLists.
		/// </returns>
		public override bool IsSuccessive {
			get {
				if (IsEmpty) {
					return false;
				}

				// The direction of the whole list is judged from First and Last alone.
				if (First <= Last) {
					int lastExisting = -1;
					foreach (IndexRange range in ranges) {
						// In ascending mode every range must be ascending or one index and must
						// not start below the previous range's last; a shared boundary passes: {0,
						// 4},{4, 9} passes, {0, 4},{3, 9} fails.
						if ((range.first > range.last) || (range.first < lastExisting)) {
							return false;
						}
						lastExisting = range.last;
					}
				} else {
					int lastExisting = int.MaxValue;
					foreach (IndexRange range in ranges) {
						// Mirror rule for descending lists: {9, 5},{5, 0} passes; starting from
						// int.MaxValue lets the first range through.
						if ((range.first < range.last) || (range.first > lastExisting)) {
							return false;
						}
						lastExisting = range.last;
					}
				}

				return true;
			}
		}

		#endregion

		#region IsContiguous

		/// <summary>
		/// Determines if all index ranges are contiguous, meaning that indices
		/// span a contiguous range.  An IndexList of one index, likewise an IndexList
		/// with one index range such as 5:7 are contiguous.  Descending ranges
		/// are considered non-contiguous (such as a range of 10:0).
		/// </summary>
		/// <returns>
		/// True if all index ranges in the IndexList are contiguous;
		/// Otherwise, false.  Returns false also for empty IndexLists.
		/// </returns>
		public override bool IsContiguous {
			// Exactly one range; empty gives false, and a single descending range counts as
			// contiguous here.
			get { return ranges.Count == 1; }
		}

		#endregion

		#region IsModifiable

		/// <summary>
		/// Determines whether the IndexList is modifiable.  Used in IndexList and IndexListSlam.
		/// </summary>
		/// <returns>
		/// True if can be modified; otherwise false;
		/// </returns>
		public override bool IsModifiable {
			get { return true; }
		}

		#endregion

		#region StartsWithZero

		/// <summary>
		/// Determines whether the first index is zero.
		/// </summary>
		/// <returns>
		/// True if the first index is zero; Otherwise false.
		/// </returns>
		public override bool StartsWithZero {
			get {
				if (IsEmpty) {
					return false;
				}

				return (First == 0);
			}
		}

		#endregion

		#region RemoveAt

		/// <summary>
		/// Removes the next <c>removeCount</c> indices beginning at index position <c>indexPosition</c> (zero-based; Not index value).
		/// </summary>
		/// <example>
		/// For example, for an IndexList of :
		///      IndexList {1 5},{7 3};
		///      RemoveAt(5,2); yields IndexList {1 5},{6 3}
		///  RemoveAt(3,1); yields IndexList {1 3},{5 5},{6 3}
		///  RemoveAt(0,3); yields IndexList {4 5},{6 3}
		///  etc....
		///  
		///  This method for IndexListStandard removes indices such that, say, to remove five indices beginning at position zero
		///  produces an array '{3..6}'.  The following IndexLists illustrate this case:
		///  Example:
		///  i.RemoveAt from(01234567)(12345678)
		///  (0)   { 1 5 }{ 7 3} 
		///  (1)     { 1 3 }{ 5 5}{ 7 3}
		///  (1)   {1 2}{4 5}{7 3}
		///  (2)   { 1 5 }{ 6 3}
		///  (2)   { 1 3 }{ 5 3}
		///  (2)   {1 2}{4 4}{6 3}
		///  (3)   { 1 5 }{ 6 3}
		///  (3)   { 1 4 }
		///  (4)   { 1 5 }{ 6 3}
		///  (4)     { 1 5 }
		///  (4)       { 1 2 }{ 5 5}{ 6 3}
		///  (5)       { 4 5 }{ 6 3}
		///  (5)       { 1 5 }
		///  (6)       { 1 5}{ 7 3}
		///  (6)       { 1 6}
		///  (7)       { 2 1 }{ 7 3}
		///  (7)       { 1 7 }
		///</example>
		/// <param name="indexPosition">
		/// The zero-based starting position within the IndexList at which indices will be removed.
		/// The zero-based position indices in the IndexList { 1 5 } are stored in two ranges of
		/// length 3 and 2.  Position #0 = 1, #1 = 5, #2 = 4, etc...
		/// 
		/// Example:	RemoveAt( 2 , 2 ) contains remove of two indices starting with 3
		/// (see example).
		/// </param>
		/// <param name="removeCount">
		/// The number of indices to be removed.
		/// </param>
		/// <returns>
		/// True if successful; False if failed.
		/// </returns>
		public override bool RemoveAt(int indexPosition, int removeCount) {
			//++ There are 7 main cases to step through.
			//  Case 1: An index in which a range must be completely
			//			removed in two parts.  That is, removing <removeCount>
			//			indices spans two or three halves of ranges.
			//  Case 2: An index in which a range must be completely
			//			removed in two parts.  That is, removing <removeCount>
			//			indices spans the front of a range and back of another.		
			//  Case 3: An index in which a range must be partially removed
			//			at the front of the range, and partially removed at the
			//			back of the range.
			//  Case 4: An index in which a range or ranges must be removed
			//			completely, and then afterwards the remainder of the range
			//			must be removed either at the head or tail.
			//  Case 5: An index in which a range must be partially removed
			//			at the front of the range.
			//	Case 6: An index in which a range must be partially removed
			//			at the back of the range.
			//	Case 7: An index in which a range or ranges must be removed
			//			completely.

			// Perform trival checks
			if ( (indexPosition < 0)								||
				 (removeCount <= 0)									||
				 (indexPosition + removeCount > Count) ) {
				
				// Invalid arguments give false and leave the list untouched; a removal reaching
				// past Count is refused as a whole. An empty list always lands here because Count
				// is 0.
				return false;
			}

			// Go to the beginning of the range ( Case 4 )
			int rangeIndex = 0;
			int removedCount = 0;
			int rangeTotalCount = 0;

			// Walks to the range holding indexPosition; rangeTotalCount ends as the number of
			// positions before that range. For {1, 5},{7, 3} and position 6 that is the second
			// range with 5 positions before it.
			int rangeCount = Math.Abs(ranges[rangeIndex].first-ranges[rangeIndex].last)+1;
			while ( (rangeCount + rangeTotalCount) <= indexPosition ) {
				rangeTotalCount += rangeCount;
				rangeIndex++;
				rangeCount = Math.Abs(ranges[rangeIndex].first-ranges[rangeIndex].last)+1;
			}

			// Indicate direction
			bool direction = (ranges[rangeIndex].first-ranges[rangeIndex].last)<0;

			//+ CASE 7: An index in which a range or ranges must be removed
			//			completely.
			//	If an index to be removed is the beginning of the range, and the
			//	remove is greater than or equal to the count of the range (ranges),
			//	then this a complete range removal.
			if ( indexPosition == rangeTotalCount ) {
				// Removal starts exactly at the range's first position.
				if ( removeCount >= rangeCount ) {

					// Keep track of the removed amount
					removedCount += rangeCount;

					// Remove the range
					ranges.RemoveAt(rangeIndex);

					// Move to the next range
					if ( rangeIndex < ranges.Count ) {
					// After RemoveAt the same rangeIndex already names the next range.
					rangeCount = Math.Abs(ranges[rangeIndex].first-ranges[rangeIndex].last)+1;
					}
		
				// If an index removal amount is less than the count of the range,
				// then this is just a partial range removal.
				} else {

					// Increment the front of the range by setting the partial range
					if ( direction == true ) {
						// The front is trimmed in the range's direction: {1, 5} losing 2 becomes
						// {3, 5}.
						ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first+removeCount, ranges[rangeIndex].last);
			
					} else {
						// {7, 3} losing 2 becomes {5, 3}.
						ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first-removeCount, ranges[rangeIndex].last);
					}

					// Account for the amount removed
					removedCount = removeCount;
				}

			} else {
				// Offset of indexPosition inside the found range. A removal ending inside this
				// same range splits it: {1, 8} losing 3 from offset 2 becomes {1, 2},{6, 8};
				// descending {8, 1} becomes {8, 7},{3, 1}.
				int relativeIndexPosition = indexPosition - rangeTotalCount;

				//+ CASE 4: An index ranges in which a range or ranges must be removed
				//			completely, and then afterwards the remainder of the range
				//			must be removed either at the head or tail of a range.
				if (((removeCount + relativeIndexPosition) >= rangeCount)) {
					
					// Increment to the end of the range
					if ( direction == true ) {
						// Removal reaches the range's end, so only the first relativeIndexPosition
						// values stay: {1, 5} from offset 2 becomes {1, 2}, 3 values removed.
						ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first, ranges[rangeIndex].first + relativeIndexPosition - 1);

					} else {
						// Descending form: {7, 3} from offset 2 becomes {7, 6}.
						ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first, ranges[rangeIndex].first - relativeIndexPosition + 1);
					}

					// Account for the amount removed
					removedCount = rangeCount - relativeIndexPosition;

				//+ CASE 1: Split in to two ranges; The last range to be split up is one etc...
				} else {

					// Split in to two parts, the front then the back.
					if ( direction == true ) {

						// Insert back part
						ranges.Insert(rangeIndex+1, 
							new IndexRange(ranges[rangeIndex].first + relativeIndexPosition + removeCount, ranges[rangeIndex].last));

						// Set front part
						ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first, ranges[rangeIndex].first + relativeIndexPosition-1);

					} else {

						// Insert back part
						ranges.Insert(rangeIndex+1, 
							new IndexRange(ranges[rangeIndex].first - relativeIndexPosition - removeCount, ranges[rangeIndex].last));

						// Set front part
						ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first, ranges[rangeIndex].first - relativeIndexPosition + 1);
					}

					// Account for the amount removed
					removedCount = removeCount;
				}

				// Advance to next range (if available) only if the range hasn't just been removed above in
				// Case 4
				if ( rangeIndex < (ranges.Count-1) ) {
					// Moves to the next range if there is one; after a split that is the back part
					// and the removal is already complete, after a tail trim the rest is taken
					// from there.
					rangeIndex++;
					rangeCount = Math.Abs(ranges[rangeIndex].first-ranges[rangeIndex].last)+1;
				}
			}
			
			//+ CASE 7 cont.  If a removed amount has not yet reached the amount specified to be removed,
			//                and one or more complete ranges remain(s), remove them and then move to
			//                the next range (if available.).
			if ( removedCount != removeCount ) {

				// Whole ranges are dropped while the remaining amount still covers them.
				while ( rangeCount <= (removeCount-removedCount) ) {

					// Increment the removed count
					removedCount += rangeCount;

					// Remove the range
					ranges.RemoveAt(rangeIndex);

					// Move to the next range
					if ( rangeIndex < ranges.Count ) {
						rangeCount = Math.Abs(ranges[rangeIndex].first-ranges[rangeIndex].last)+1;
					}
				}
			}

			//+ CASE 2:  If <rangeIndex> now refers to a position within a range (ranges) and the amount removed has not reached
			//			 the amount specified to be removed, remove from the front of the range.
			//	If the amount removed has not yet reached the amount specified to be removed,
			//	and a partial range remains (that is, the remaining amount to be removed is
			//	less than the range length), remove the partial.
			if ( removedCount != removeCount ) {

				// What remains either matches the current range exactly, which is dropped, or
				// trims its front in its direction.
				if ( rangeCount == (removeCount-removedCount) ) {

					// Remove the range
					ranges.RemoveAt(rangeIndex);

				} else if ( (ranges[rangeIndex].first-ranges[rangeIndex].last)<0 ) {

					// Ascending: {6, 9} losing 2 becomes {8, 9}.
					ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first + (removeCount-removedCount), ranges[rangeIndex].last);

				} else {
					
					ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first - (removeCount-removedCount), ranges[rangeIndex].last);
				}
			}

			//+ Coalesce two ranges when a gap is eliminated.  Gets rid of the new "bridge" created during RemoveAt. CASE 3;
			// Case 3:  A removal placed at the end of one range that falls to the beginning of the next range...
			//			Remove contiguous for three iterations.
			//		   {0, 4}		 {6, 10}			RemoveAt(-1, 2)
			//		   {0, 2}(3, 4)  {6, 10}
			//		   {0, 2}(4, 4)  {6, 8}
			//		   {0, 4}        {6, 9}
			//		   {0, 5}        {6, 7}
			//		   {0, 5}        {7, 7}
			//		   {0, 5}        {7}
			//		   {0, 7}
			rangeIndex--;
			// Starting one range back, up to three neighbouring boundaries are checked so ranges
			// that now continue each other are rejoined; a negative rangeIndex is passed over by
			// the rangeIndex > 0 test.
			for ( int tries=0; tries<3; tries++ ) {
				if ( rangeIndex >= ranges.Count ) {
					break;
				}
				if ( rangeIndex > 0 ) {
					// Normal Removal
					if ( ( (ranges[rangeIndex].first - 1) == (ranges[rangeIndex-1].last) ) &&
						( (ranges[rangeIndex-1].first - ranges[rangeIndex-1].last) <= 0 ) ) {

						// Increment to the end of the range
						if ( (ranges[rangeIndex].first - ranges[rangeIndex].last) > 0 ) {

							// An ascending range followed by a descending one starting one higher:
							// the turning value moves into the earlier range, same sequence. {0,
							// 3},{4, 1} becomes {0, 4},{3, 1}.
							ranges[rangeIndex-1] = new IndexRange(ranges[rangeIndex-1].first, ranges[rangeIndex-1].last+1);

							ranges[rangeIndex] = new IndexRange(ranges[rangeIndex].first-1, ranges[rangeIndex].last);

							// Decremented
						} else {
							// Both run upward and touch: {0, 3},{4, 9} becomes {0, 9}.
							ranges[rangeIndex-1] = new IndexRange(ranges[rangeIndex-1].first, ranges[rangeIndex].last);

							ranges.RemoveAt(rangeIndex);
						}

						// Remove in the decremental direction
					} else if ( ( (ranges[rangeIndex].first + 1) == (ranges[rangeIndex-1].last) ) &&
						( (ranges[rangeIndex-1].first - ranges[rangeIndex-1].last) >= 0 ) ) {

						// Increment to the end of the range
						if ( (ranges[rangeIndex].first - ranges[rangeIndex].last) < 0 ) {

							// Mirror: {9, 5},{4, 8} becomes {9, 4},{5, 8}.
							ranges[rangeIndex-1] = new IndexRange(ranges[rangeIndex-1].first, ranges[rangeIndex-1].last-1);

							ranges[rangeIndex] =  new IndexRange(ranges[rangeIndex].first+1, ranges[rangeIndex].last);

							// Decremented
						} else {
							// Both run downward and touch: {9, 5},{4, 0} becomes {9, 0}.
							ranges[rangeIndex-1] = new IndexRange(ranges[rangeIndex-1].first, ranges[rangeIndex].last);

							ranges.RemoveAt(rangeIndex);
						}
					}
				}

				// Consider next range
				rangeIndex++;
			}

			// count falls by exactly removeCount, the amount the bounds check allowed.
			count -= removeCount;
			return true;
		}

		#endregion

		#region Remove

		/// <summary>
		/// Removes index number n from the IndexList.
		/// </summary>
		/// <remarks>
		/// Overloaded for uint64.
		/// </remarks>
		/// <example>
		/// <para>
		/// FindIndexPosition( 30 ) applies to the IndexList( '{10:20, 2:30}' ).
		/// For example, 29 is found after 28.
		/// </para>
		/// </example>
		/// <param name="index">
		/// An index found in the IndexList, such as FindIndexPosition( 29 ).
		/// </param>
		/// <returns>True if successful; otherwise, false if not found.
		/// </returns>
		public override bool Remove(int index) {
			// Removes only the first occurrence met while scanning ranges in order; an absent
			// index gives false and changes nothing.
			for (int i = 0; i < ranges.Count; i++) {

				// Save time...
				int first = ranges[i].first;
				int last = ranges[i].last;		

				// Range of 1
				if ( first == last ) {

					// Index found
					if ( index == first ) {
						// A one-index range disappears entirely.
						ranges.RemoveAt(i);
						count--;
						return true;
					}

				// Range of 2 or greater
				} else { 

					// Stepping up
					if ((index >= first) && (index <= last)) {

						// Index is the first
						if ( index == first ) {

							// Create a new range out of the last range if the last index ends the last range
							// and the upper index greater than advances by one.
							if ( (i > 0) && ( ranges[i-1].last == first )) {
								ranges[i-1] = new IndexRange(ranges[i-1].first, last);
								ranges.RemoveAt(i);
							} else {
								// Lower end is now one step higher
								ranges[i] = new IndexRange(first+1, last);
							}

						} else if ( index == last ) {
							
							// Index is the last, create a new range out of the current range if the last index starts a
							// new range and the upper index greater than advances by one.
							if ( (i < (ranges.Count-1)) && ( ranges[i+1].first == last )  && (ranges[i+1].first < ranges[i+1].last ) ){
								// The next range starts on the removed value and also ascends, so
								// the two join: {0, 4},{4, 8} minus 4 gives {0, 8}.
								ranges[i] = new IndexRange(first, ranges[i+1].last);
								ranges.RemoveAt(i+1);
								
								// Ranges are compressed, but in decremental order
							} else if ( (i < (ranges.Count-1)) && ( ranges[i+1].first == last ) ){
								// The next range starts on the value but descends, so it gives up
								// its first value instead: {0, 4},{4, 1} becomes {0, 4},{3, 1}.
								ranges[i+1] = new IndexRange(ranges[i+1].first - 1, ranges[i+1].last);

								// Increment range by one
							} else {
								// Otherwise the range just loses its top: {0, 4} becomes {0, 3}.
								ranges[i] = new IndexRange(first, last-1);
							}

						// Create two parts out of one, splitting in the middle
						} else {

							// A middle value splits the range: {0, 8} minus 5 gives {0, 4},{6, 8}.
							ranges[i] = new IndexRange(first, index-1);
							ranges.Insert(i+1, new IndexRange(index+1, last));
						}

						count--;
						return true;
					}

					// Stepping down
					else if ((index <= first) && (index >= last)) {

						// Index is the last, increment to the end of the range
						if ( index == first ) {


							// Create a new range out of the last range if the last index ends the last range.
							if ( (i > 0) && ( ranges[i-1].last == first )) {
								ranges[i-1] = new IndexRange(ranges[i-1].first, last);
								ranges.RemoveAt(i);
							} else {
								// Lower end is now one step higher
								ranges[i] = new IndexRange(first-1, last);
							}

						} else if ( index == last ) {

							// Create a new range out of the current range if the last index reached indirects a
							// new range. (index+1)
							if ( (i < (ranges.Count-1)) && ( ranges[i+1].first == last ) && ( ranges[i+1].first > ranges[i+1].last ))  {
								// Descending mirror: {9, 4},{4, 0} minus 4 gives {9, 0}.
								ranges[i] = new IndexRange(first, ranges[i+1].last);
								ranges.RemoveAt(i+1);
								
								// Increment range by one to be added to the next (compressed list)
							} else if ( (i < (ranges.Count-1)) && ( ranges[i+1].first == last ) ) {
								// {9, 4},{4, 7} minus 4 gives {9, 4},{5, 7}.
								ranges[i+1] = new IndexRange(ranges[i+1].first + 1, ranges[i+1].last);

							// Increment range by one
							} else {
								// {9, 4} becomes {9, 5}.
								ranges[i] = new IndexRange(first, last+1);
							}
						} else {

							// Create two parts out of one, splitting in the middle of the descending range
							ranges[i] = new IndexRange(first, index+1);
							// {9, 0} minus 5 gives {9, 6},{4, 0}.
							ranges.Insert(i+1, new IndexRange(index-1, last));
						}

						count--;
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Removes a negotiable set of index numbers from the IndexList.
		/// Operation fails if a single index number in the negotiable set cannot be
		/// found in the IndexList receiving the Remove ( IndexList indices ) command.
		/// </summary>
		/// <example>
		/// <para>
		/// if IndexList { 1, 5 , 7, 3 } Remove( IndexListStandard { 1 , 5 , 7 } ) yields
		///	resulting IndexList { 3 }
		/// </para>
		/// </example>
		/// <param name="indices">
		/// A negotiable set of index numbers.
		/// </param>
		/// <returns>True if successful; otherwise, false if not found;
		/// </returns>
		public override bool Remove(IndexList indices) {

			// IndexList in arg must be subset of callee
			if ( !IsSubset ( indices ) ) {
				// Subset is checked before anything is removed, so a refused call leaves the list
				// unchanged.
				return false;
			}

			// Each index of the argument removes one occurrence.
			foreach (int idx in indices) {
				if (!Remove(idx)) {
				// Should never happen; Logic Error occurred on IsSubset method determination.
				throw new Exception("This code should never be reached. Bug in IsSubset method or Remove(int) method.");
				}
			}

			return true;
		}

		#endregion

		#region IEnumerable interface functions

		/// <summary>
		/// Programmer reference only.
		/// </summary>
		/// <returns>
		/// Requirement of IEnumerator interface; Returns an IEnumerator interface.
		/// </returns>
		public override IEnumerator<int> GetEnumerator() {
			return GetIntEnumerator();
		}

		/// <summary>
		/// Programmer reference only.
		/// </summary>
		/// <returns>
		/// Requirement of IEnumerator interface; Returns an IEnumerator interface.
		/// </returns>
		public override IEnumerator<int> GetIntEnumerator()
		{
			return new IndexListEnumerator ( this );
		}

		#endregion

		#region Slice

		/// <summary>
		/// Gets another IndexListStandard containing the specified subset of the Index values.
		/// </summary>
		/// <param name="fromN">An offset of the first desired index.</param>
		/// <param name="toN">An offset of the last desired index.  If less than fromN, then enumeration
		/// proceeds backwards.  If toN > N, then exception.</param>
		/// <returns>IndexListStandard containing the subset of indices as defined.</returns>
		/// <exception cref="Exception">
		/// When toN is greater than the number of indices in IndexList.
		/// </exception>
		public override IndexList Slice(int fromN, int toN) {

			// Negative positions are rejected before any work.
			if ( fromN < 0 || toN < 0 ) {
				throw new ArgumentException("Parameters fromN:" + fromN + " and toN:" + toN + " must both be positive.");
			}

			// Create result
			IndexList result = new IndexListStandard();

			// Where toN < fromN, reverse the slice at the end.
			bool reverseResult = false;
			// A backward slice is built forward over the swapped positions and reversed at the
			// end: Slice(6, 3) returns Slice(3, 6) reversed.
			if ( toN-fromN < 0 ) {
				reverseResult = true;
				int i = fromN;
				fromN = toN;
				toN = i;
			}

			// Slice
			int totalLength = 0;
			// Ranges are walked in order; running out of ranges before reaching toN throws, so toN
			// must be below Count.
			for ( int r=0 ; r<ranges.Count; r++ ) {

				bool rangeDescending = false;

				// Save time and space...
				int rangeFirst = ranges[r].first;
				int rangeLast = ranges[r].last;

				// Determine range length
				int rangeLength = rangeLast-rangeFirst;
				// Descending range: size is -rangeLength + 1, e.g. {19, 15} gives 5.
				if ( rangeLength < 0 ) {
					rangeLength = -rangeLength+1;
					rangeDescending = true;
				} else {
					rangeLength += 1;
				}

				// Increment length
				totalLength += rangeLength;

				// Upper bound range minus lower bound
				if ( fromN < totalLength ) {

					// Decrement... Skip over unexamined indices per fromN
					int calcFrom;
					// totalLength is one past this range's last position, so position p inside it
					// maps to rangeLast minus (totalLength - 1 - p) when ascending, plus when
					// descending. For {0, 4},{19, 15}, Slice(3, 6) takes 3..4 from the first range
					// and 19..18 from the second.
					if ( rangeDescending ) {
						calcFrom = rangeLast + (totalLength-1-fromN);
					} else {
						calcFrom = rangeLast - (totalLength-1-fromN);
					}

					// Upper bound range entirely in range
					int calcTo;
					if ( toN < totalLength ) {

						// Skip over indices after toN
						if ( rangeDescending ) {
							calcTo = rangeLast + (totalLength-1-toN);
						} else {
							calcTo = rangeLast - (totalLength-1-toN);
						}

						// The slice ends in this range, so the result is complete.
						result.AppendRange(calcFrom, calcTo);

						// Quit
						if ( reverseResult ) {
							result = result.Reverse();
						}

						return result;
					}

					// Append to result
			result.AppendRange(calcFrom, rangeLast);

					// Reset fromN to account for what has been examined
					int examined = Math.Abs(calcFrom-rangeLast) + 1;
					// What was taken is skipped: fromN moves to the first position of the next
					// range.
					fromN += examined;
				}
			}

			// Exception
			throw new Exception("slice barf --fromN=" + fromN + ", toN=" + toN + " issued on IndexListStandard '" + ToString() + "'");
		}

		/// <summary>
		/// Gets another IndexListStandard containing the specified subset of the Index values.		
		/// </summary>
		/// <param name="fromN">An offset of the first desired index.</param>
		/// <param name="toN">An offset of the last desired index.  If less than fromN, then enumeration
		/// proceeds backwards.  If toN > N, then exception.</param>
		/// <returns>IndexListStandard containing the subset of indices as defined.</returns>
		public override IndexList Slice(long fromN, long toN) {
			// Positions above int.MaxValue are rejected before narrowing to int.
			if (fromN > int.MaxValue || toN > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return Slice((int)fromN, (int)toN);
		}

		/// <summary>
		/// Get IndexList consist of slices of subject IndexList.
		/// </summary>
		/// <param name="slice"></param>
		/// <returns></returns>
		public override IndexList Slice(IndexList slice){
			IndexList result = new IndexListStandard();
			foreach (IndexRange range in slice.AsRangeEnumerable()){
				// Each range of slice is read as a range of positions, so a descending one such as
				// {6, 3} selects positions 6 down to 3.
				foreach (IndexRange resultRange in Slice(range.first, range.last).AsRangeEnumerable()){
					result.AppendRange(resultRange.first, resultRange.last);
				}
			}            
			return result;
		}

		#endregion

		#region LongIndex versions of various methods

		/// <summary>
		/// Appends an index to an existing IndexList
		/// </summary>
		/// <param name="index">The index to append</param>
		public override void AppendIndex(long index) {
			// As in the other long overloads here, values above int.MaxValue are rejected and the
			// rest are narrowed to int.
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			AppendIndex((int) index);
		}

		/// <summary>
		/// Appends an index to an existing IndexList
		/// </summary>
		/// <param name="firstIndex">The first index to append</param>
		/// <param name="lastIndex">The last index to append</param>
		override public void AppendRange(long firstIndex, long lastIndex) {
			if (firstIndex > int.MaxValue || lastIndex > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			AppendRange((int)firstIndex, (int)lastIndex);
		}

		/// <summary>
		/// Copies the contents of an IndexList to another IndexList, and adjusts the copied offsets.
		/// </summary>
		/// <param name="adjustOffset">An offset to be added to all indices copied to another IndexList</param>
		/// <returns>An new IndexList copy of "this."</returns>
		public override IndexList Copy(long adjustOffset) {
			if (adjustOffset > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return Copy((int) adjustOffset);
		}

		/// <summary>
		/// Returns whether the specified index can be found in the index.
		/// </summary>
		/// <example>Example: index list <c>{10:20, 2:30}</c>.  Index 20 is found at
		/// FindIndexPosition( 20 ).  Index 30 is found at FindIndexPosition( 30 ).
		/// </example>
		/// <param name="index">The index to be found.</param>
		/// <returns>True if found, otherwise, false if not found in the IndexList.
		/// </returns>
		public override bool ContainsIndex(long index) {
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return ContainsIndex((int) index);
		}

		/// <summary>
		/// Gets the number of indices described in the IndexList
		/// </summary>
		public override long LongCount {
			get {
				return this.Count;
			}
		}

		/// <summary>
		/// Finds the position of an index in the IndexList
		/// </summary>
		/// <example>
		/// <para>
		/// FindIndexPosition( 30 ) applies to the IndexList( '{10:20, 2:30}' ).  For example, 29 is found
		/// after 28.
		/// </para>
		/// </example>
		/// <param name="index">An index found in the IndexList, such as FindIndexPosition( 29 ).</param>
		/// <returns>
		/// The position (described by three examples above), or IndexList.NotFound (0xffffffffffffffff).
		/// </returns>
		public override long FindIndexPosition(long index) {
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return FindIndexPosition((int)index);
		}

		/// <summary>
		/// The first index in the IndexList described in the IndexList in a long
		/// </summary>
		/// <example>For example, with IndexList '{2, 4, 5, 6, 8, 22, 15, 16, 12}', 2 is the
		/// first long
		/// </example>
		public override long LongFirst {
			get {
				return this.First;
			}
		}

		/// <summary>
		/// Gets a long IEnumerator for enumerating the indices
		/// </summary>
		public override IEnumerator<long> GetLongEnumerator() {
			#pragma warning disable 618
			// Warning 618 flags use of a member marked obsolete; it is silenced only around this
			// call to AsLongEnumerable.
			return this.AsLongEnumerable().GetEnumerator();
			#pragma warning restore 618
		}

		/// <summary>
		/// Determines the maximum index in the list.
		/// </summary>
		/// <returns>
		/// The index, or -1 if the max cannot be determined.
		/// </returns>
		public override long GetMaxLongIndex() {
			return this.GetMaxIndex();
		}

		/// <summary>
		/// Gets the minimum index in the list.
		/// </summary>
		/// <returns>
		/// The index, or -1 if the min cannot be determined.
		/// </returns>
		public override long GetMinLongIndex() {
			return this.GetMinIndex();
		}

		/// <summary>
		/// Returns the next index after index
		/// </summary>
		/// <param name="index">The index to be found</param>
		/// <returns>Next index if found, otherwise NotFound</returns>      
		public override long GetNextLongIndex(long index) {
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return this.GetNextIndex((int)index);
		}

		/// <summary>
		/// Get the N-th index of an IndexList.  For example, if n=2 of IndexList{1, 3, 5, 7}, the third
		/// index is 5.
		/// </summary>
		/// <param name="n">position of the index</param>
		/// <returns>The N-th index</returns>
		public override long GetNthLongIndex(long n) {
			if (n > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return this.GetNthIndex((int)n);
		}


		/// <summary>
		/// Returns the first and last index of the specified range in the long
		/// </summary>
		/// <param name="rangeN">The range in IndexList whose first and last index should be returned</param>
		/// <param name="first">returns the first index value in the specified range</param>
		/// <param name="last">returns the last index value in the specified range</param>
		override public void GetNthLongRange(int rangeN, out long first, out long last) {
			int shortFirst, shortLast;

			this.GetNthRange(rangeN, out shortFirst, out shortLast);
			first = shortFirst;
			last = shortLast;
		}

		/// <summary>
		/// Returns the previous index previous to index
		/// </summary>
		/// <param name="index">The index to be found</param>
		/// <returns>Previous index if found, otherwise NotFound</returns>		
		public override long GetPrevLongIndex(long index) {
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return this.GetPrevIndex((int)index);
		}


		/// <summary>
		/// Insert a new index range to the IndexList
		/// </summary>
		/// <remarks>
		/// The index range is added to the front of the index list.  Order based on underlying rules.
		/// </remarks>
		/// <param name="firstIndex">The first index to be added</param>
		/// <param name="lastIndex">The last index to be added</param>
		public override void InsertRangeAtZero(long firstIndex, long lastIndex) {
			if (firstIndex > int.MaxValue || lastIndex > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			InsertRangeAtZero((int)firstIndex, (int)lastIndex);
		}

		/// <summary>
		/// Inserts a new index to the IndexList in strictly ascending order.
		/// NOTE: Throws exception if used on a decending list.
		/// </summary>
		/// <remarks>
		/// CHANGE: added for O(n) insertion on partition bad block partition list.  search O(n) per added
		///		bad partition.  defect#1236.
		/// </remarks>
		/// <param name="index">
		/// The index to be added.
		/// </param>
		public override void InsertIndexAscending(long index) {
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			InsertIndexAscending((int)index);
		}

		/// <summary>
		/// Determines if the <c>IndexList</c> is adjustable.  Used in IndexList and IndexListSlam.
		/// </summary>
		/// <returns>True if can be adjusted; otherwise false;</returns>		
		public override bool IsAdjustable {
			get {
				return true;
			}
		}

		/// <summary>
		/// Returns the last index in the IndexList
		/// </summary>
		/// <example>For example, with IndexList '{2, 4, 5, 6, 8, 22, 15, 16, 12}', 12 is the last index</example>
		public override long LongLast {
			get {
				return this.Last;
			}
		}

		/// <summary>
		/// Removes index number n from the IndexList
		/// </summary>
		/// <param name="index">An index found in the IndexList.</param>
		/// <returns>True if successful; otherwise, false if not found.</returns>
		public override bool Remove(long index) {
			if (index > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return Remove((int)index);
		}

		/// <summary>
		/// Removes the next <c>removeCount</c> indices beginning at index position <c>n</c> (zero-based; Not index value).
		/// </summary>
		/// <example>
		/// For example, for an IndexList of :
		///  IndexList {1 5},{7 3};
		///  RemoveAt(5,2); yields IndexList {1 5},{6 3}
		///  RemoveAt(3,1); yields IndexList {1 3},{5 5},{6 3}
		///  RemoveAt(0,3); yields IndexList {4 5},{6 3}
		///  etc....
		/// </example>
		/// <param name="n">The zero-based position within the IndexList at which indices will be removed</param>
		/// <param name="removeCount">The number of indices to be removed</param>
		public override bool RemoveAt(long n, int removeCount) {
			if (n > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return RemoveAt((int)n, removeCount);
		}

		/// <summary>
		/// Sets the contents of the IndexList from a string of indices.
		/// </summary>
		/// <param name="strIndices">
		/// The index set stored in IndexList.  This string contains indices, ranges and hex indices both separated
		/// and combined by comma and/or colon.
		/// 
		/// Examples:
		///	"0x57, 0x60:0x64, 4, 0:2",  "100,200:200,110:140",
		/// "0,1,2,3,4:20,30,40,50",  "0xff9:0xff0, 0xa, 0xb:0xc"
		/// </param>
		public override void SetFromString(string strIndices) {
			if (ranges.Count != 0) {
				Clear();
			}

			IndexList resultList = IndexListFactory.CreateIndexList(strIndices);

			foreach (IndexRange range in resultList.AsRangeEnumerable()) {
				AppendRange(range.first, range.last);
			}
		}

		/// <summary>
		/// Subdivides this <c>IndexList</c> starting at <c>startPosition</c>, and of <c>length</c>.
		/// </summary>
		/// <example>
		/// Example:  Starting with an IndexList: { A B C D E F }
		///			Subdivide(1,1) yields: { B }
		///			Subdivide(2,3) yields: { C D E }
		///			Subdivide(1,5) yields: { B C D E F }
		/// 
		/// Remarks:
		/// startPosition is zero-based, meaning that the third character
		/// in the list ABC has a zero-based position of 2.  To extract
		/// C, a subdivide of (2,1) is called.
		/// </example>
		/// <param name="startPosition">
		/// The zero-based start position from which to start the subdivide
		/// </param>
		/// <param name="length">
		/// The length of the subdivided <c>IndexList</c>
		/// </param>
		/// <returns>
		/// An <c>IndexList</c> containing the subdivided indices.
		/// </returns>
		public override IndexList Subdivide(long startPosition, long length) {
			if (startPosition > int.MaxValue || length > int.MaxValue) {
				throw new ArgumentOutOfRangeException();
			}

			return Subdivide((int) startPosition, (int) length);
		}

		/// <summary>
		/// Indexing of IndexListStandard object, read only at this time.
		/// </summary>
		public override long this[long n] {
			get {
				if (n > int.MaxValue) {
					throw new ArgumentOutOfRangeException();
				}

				// Delegates to the int indexer, which gives -1 for positions it cannot resolve.
				return this[(int)n];
			}
		}

		#endregion

		#region Count

		/// <summary>
		/// Indexing of IndexListStandard object, read only.  Returns -1 if the position cannot be resolved.
		/// </summary>
		public override int this[int i] {
			get {
				// Any exception from GetNthIndex becomes -1, the same value GetNthIndex gives past
				// the end.
				try {
					return GetNthIndex(i);
				} catch (Exception) {
					return -1;
				}
			}
		}

		/// <summary>
		/// Gets the number of indices described in the IndexList
		/// </summary>
		public override int Count {
			get {
				return count;
			}
		}

		/// <summary>
		/// Gets the number of index ranges in the IndexList
		/// </summary>
		public override int RangeCount {
			get {
				return ranges.Count;
			}
		}

		/// <summary>
		/// Gets the first index in the IndexList, or -1 if the IndexList is empty.
		/// </summary>
		public override int First {
			get {
				if (ranges.Count != 0) {
					return ranges[0].first;
				}
				return -1;
			}
		}

		/// <summary>
		/// Gets the last index in the IndexList, or -1 if the IndexList is empty.
		/// </summary>
		public override int Last {
			get {
				if (ranges.Count != 0) {
					// The final range's last value, which for a descending range is its lowest.
					return ranges[ranges.Count - 1].last;
				}
				return -1;
			}
		}

		/// <summary>
		/// Determines whether the IndexList contains no indices.
		/// </summary>
		public override bool IsEmpty {
			get {
				return ranges.Count == 0;
			}
		}

		/// <summary>
		/// Determines whether no index appears more than once in the IndexList.
		/// </summary>
		public override bool IsNonRepeating {
			get {
				return _isNonRepeating();
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Copies the indices of the IndexList into <c>array</c>, starting at position <c>index</c>.
		/// </summary>
		public override void CopyTo(Array array, Int32 index){
			// Writes count values from array[index] onward; each this[i] walks the ranges from the
			// start.
			for (int i=0; i<count; i++){
				array.SetValue(this[i], i+index);
			}
		}

		#region INDEX: Create IndexListEnumerator Structure for IEnumerable methods

		/// <summary>
		/// Client program interface to IndexListEnumerator.
		/// </summary>
		internal class IndexListEnumerator : IEnumerator<int> {

			#region IndexListEnumerator fields
			
			private IndexListStandard list;
			private int currentR = -1;			// An integer index into ranges.
			/// <summary>
			/// -1 before the first MoveNext, so Current reads -1 there.
			/// </summary>
			private int currentIndex = -1;		// An integer index into indices.
			private bool currentAscending;
			private IndexRange currentRange;

			#endregion

			internal IndexListEnumerator(IndexListStandard indexList) {
				list = indexList;
            }


            /// <summary>
			/// Gets current index from a new object in the custody of the parent IndexListEnumerator object.
			/// </summary>
			public int Current	{
				get	{
					return currentIndex;
				}
			}

			/// <summary>
			/// Wrapper method to dispose of an IndexListEnumerator instance.	
			/// </summary>
			public void Dispose() { }

			#region System.Collections.IEnumerator interface functions

			/// <summary>
			/// Programmer reference only.
			/// </summary>
			object IEnumerator.Current {
				get { return currentIndex; }
			}

			/// <summary>
			/// Move to next index.
			/// </summary>
			/// <returns>
			/// True if another index at the current position, otherwise
			/// will return false when exhausted to indicate End of Input.
			/// </returns>
			public bool MoveNext() {

				// Inside a started range, step one index in its direction until its last value.
				if ( currentR >= 0 ) {

					// Ascending range
					if ( currentAscending  &&  currentIndex < currentRange.last ) {
						currentIndex++;
						return true;
					} 

					// Descending range
					else if ( !currentAscending  &&  currentIndex > currentRange.last ) {
						currentIndex--;
						return true;
					}
				}				

				// Empty list, ranges exhausted
				if ( list.count == 0  ||  currentR >= list.ranges.Count-1 ) {
					return false;
				}

				// Start, or a new next range
				currentR = currentR + 1;
				currentRange = list.ranges[currentR];
				// A new range starts at its first value; direction is fixed per range, and a
				// one-index range counts as ascending.
				currentIndex = currentRange.first;
				currentAscending = ( currentRange.first <= currentRange.last );

				return true;
			}

			/// <summary>
			/// Reset the enumerator so that it can be reused.
			/// </summary>
			public void Reset() {
				// Back to the state before the first MoveNext.
				currentR = -1;
				currentIndex = -1;
            }

			#endregion
		}

		#endregion
	}
}
