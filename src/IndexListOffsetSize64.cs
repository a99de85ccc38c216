/*
 * Represents an unmodifiable, never-empty, contiguous run of 64-bit indices stored only as its
 * inclusive bounds first and last. It is built from an offset and size or parsed from "a" or "a:b"
 * text. Queries such as positions, neighbours, counts and equality are worked out arithmetically
 * from the two bounds. Overrides that would change the list throw IndexListNotModifiableException.
 * Operations that yield reordered or partial lists (Reverse, rotations, slices) return new
 * IndexListStandard64 instances, and a nested enumerator walks the indices from first to last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Intel.DAL.Common.BinaryUtilities
{
	[Serializable]
	public class IndexListOffsetSize64 : IndexList64
	{
		/// <summary>
		/// Inclusive lower bound; never changed after construction.
		/// </summary>
		protected long first;
		protected long last;
		public IndexListOffsetSize64(long offset, long size)
		{
			// A size of zero or less is rejected with a plain Exception, so an instance always
			// holds at least one index and IsEmpty can always return false.
			if (size <= 0)
			{
				throw new Exception("This IndexListSizeBased must have non-zero size");
			}
			this.first = offset;
			// Inclusive upper bound: offset 5 with size 3 gives first 5 and last 7, so Count,
			// which is last - first + 1, gets back the size.
			this.last = first + size - 1;
		}

		/// <summary>
		/// Parses a string representation of an IndexListOffsetSize to create a new instance.<br/>
		/// If the specified string representation is empty or is invalid a <see cref="BadIndexListStringException"/> is thrown.
		/// </summary>
		/// <param name="strRangeList">A string representing the IndexListOffsetSize, which can contain 1 or 2 "range" values separated by ':'.<br/>  
		/// With a single value, the resultant IndexListOffsetSize will start at that value and have a size of 1.<br/>
		/// With two values, the resultant IndexListOffsetSize will have a first/last value specified by the minimum/maximum values of the "range"
		/// and a size equal to the difference between the last and first values plus one.
		/// </param>
		/// <param name="eSide">Determines which ordering of the two range values is accepted.</param>
		public static IndexListOffsetSize64 Parse(string strRangeList, EIndexListFactorySide eSide)
		{
			IndexListOffsetSize64 newIndexList = null;

			bool bTryParseOk = false;
			newIndexList = null;

			string[] arrRangeParts = null;


			long firstValue = 0, lastValue = 0;
			long size = 0;

			// A null or empty string leaves arrRangeParts null, so bTryParseOk stays false and the
			// final BadIndexListStringException is thrown.
			if (!String.IsNullOrEmpty(strRangeList))
			{
				arrRangeParts = strRangeList.Split(':');
			}
			if (arrRangeParts != null)
			{
				// Input such as ":5" or "5:" fails here and reaches the final throw. Parts after
				// the second are ignored, so "7:5:9" parses like "7:5".
				if (arrRangeParts.Length == 1 && !String.IsNullOrEmpty(arrRangeParts[0]) || arrRangeParts.Length > 1 && !String.IsNullOrEmpty(arrRangeParts[0]) && !String.IsNullOrEmpty(arrRangeParts[1]))
				{
					if (arrRangeParts.Length == 1)
					{
						firstValue = (long)DalConvert.ToU64(arrRangeParts[0]);
						size = 1;
					}
					else
					{
						// The left part is the high end: "7:5" gives lastValue 7 and firstValue 5.
						lastValue = (long)DalConvert.ToU64(arrRangeParts[0]);
						firstValue = (long)DalConvert.ToU64(arrRangeParts[1]);
						// OverrideRight accepts only left >= right and OverrideLeft only left <=
						// right; any other side accepts both orders, swapping "5:7" into first 5
						// and last 7.
						if (firstValue > lastValue)
						{
							if (eSide == EIndexListFactorySide.OverrideRight)
								throw new BadIndexListStringException("Right most value is less than Left Most value in a Eside.Right operation!", strRangeList, 0);
							else
							{
								long tmp = firstValue;
								firstValue = lastValue;
								lastValue = tmp;
							}
						}
						else if (lastValue > firstValue && eSide == EIndexListFactorySide.OverrideLeft)
							throw new BadIndexListStringException("Left most value is less than Right Most value in a Eside.Left operation!", strRangeList, 0);
						size = 1;
						if (firstValue != lastValue)
						{
							// For "7:5" the size is 7 - 5 + 1 = 3, which the constructor turns
							// back into last 7.
							size = lastValue - firstValue + 1;
						}
					}
					newIndexList = new IndexListOffsetSize64(firstValue, size);
					bTryParseOk = true;
				}
			}
			if (!bTryParseOk)
				throw new BadIndexListStringException(String.Format("Invalid Index List Offset Size Specified!"), strRangeList, 0);

			return newIndexList;

		}
		/// <summary>
		/// Attempt to parse a representation of IndexListSizeBased offset and size.
		/// </summary>
		/// <param name="strRangeList">Index list string representation.  See <see cref="IndexListOffsetSize64.Parse"/>.</param>
		/// <param name="eSide">Determines which ordering of the two range values is accepted.</param>
		/// <param name="RangeIndexList">Resulting IndexListSizeBased on sucess, <b>null</b> on failure.</param>
		/// <returns><b>true</b> on success, <b>false</b> on failure.</returns>
		/// <seealso cref="IndexListOffsetSize64.Parse(String,EIndexListFactorySide)"/>.
		public static bool TryParse(string strRangeList, EIndexListFactorySide eSide, out IndexListOffsetSize64 RangeIndexList)
		{
			bool bTryParseOk = false;
			RangeIndexList = null;
			// Any exception from Parse, including whatever DalConvert raises on bad digits, is
			// swallowed, leaving the out value null and returning false.
			try
			{
				RangeIndexList = IndexListOffsetSize64.Parse(strRangeList, eSide);
				bTryParseOk = true;
			}
			catch (Exception) 
			{
			}

			return bTryParseOk;
		}

		#region IndexList64 overrides
		/// <summary>
		/// Like the other mutators in this region, this throws because IsModifiable reports false.
		/// </summary>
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
			return new IndexRange64[] { new IndexRange64(first, last) };
		}

		public override void Clear()
		{
			throw new IndexListNotModifiableException();

		}

		public override IndexList64 Copy()
		{
			return new IndexListOffsetSize64(this.first, this.last - this.first + 1);
		}

		public override IndexList64 Copy(long adjustOffset)
		{

			// Shifts the whole run but keeps its size: bounds 5..7 with adjustOffset 10 give
			// 15..17.
			return new IndexListOffsetSize64(first + adjustOffset, last - first + 1);

		}

		public override IndexList64 Concatenate(IndexList64 list)
		{
			throw new IndexListNotModifiableException();
		}


		public override bool ContainsIndex(long index)
		{
			return (index <= last && index >= first);
		}
		public override long Count
		{
			get
			{
				return last - first + 1;
			}
		}

		public override bool Equals(object o)
		{
			IndexList64 il = o as IndexList64;
			if (il == null)
				return false;

			// Any IndexList64 type counts as equal if it is a single range with the same bounds.
			return (il.First == this.first && il.Last == this.last && il.RangeCount == 1);
		}

		public override long FindIndexPosition(long index)
		{
			// Zero-based position within the run: for 5..7, index 7 is at position 2, and anything
			// outside gives -1.
			if (index <= last && index >= first)
				return index - first;
			return -1;
		}
		public override long First
		{
			get
			{
				return first;
			}
		}

		public override IEnumerator<long> GetEnumerator()
		{
			return new IndexList64Enumerator(this.first, this.last);
		}

		public override int GetHashCode()
		{
			// Depends on last alone, so lists that Equals treats as equal, which share last,
			// always hash alike.
			long hash = this.last + 1;
			return (int)hash;

		}

		public override long GetMaxIndex()
		{
			return last;
		}

		public override long GetMinIndex()
		{
			return first;
		}

		public override long GetNextIndex(long index)
		{
			// The last index has no successor: for 5..7, 6 gives 7 and 7 gives -1.
			if (index < first || index >= last)
				return -1;
			return (index + 1);
		}

		public override long GetNthIndex(long n)
		{
			// n is a position. For 5..7, n = 2 gives 7, while n = 3 gives 8 and n = -1 gives 4,
			// and both of those give -1.
			n += first;
			if (n < first || n > last)
				return -1;
			return n;
		}

		public override void GetNthRange(int rangeN, out long first, out long last)
		{
			// Only range 0 exists; any other rangeN reports -1 for both bounds.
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

		public override long GetPrevIndex(long index)
		{
			if (index <= first || index > last)
				return -1;
			return (index - 1);
		}

		public override void InsertRangeAtZero(long firstIndex, long lastIndex)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool IntersectsWith(IndexList64 list)
		{
			// Walks every index of the other list, so cost grows with that list's Count rather
			// than its range count.
			foreach (long index in list)
			{
				if (ContainsIndex(index))
					return true;
			}
			return false;
		}

		public override bool IsAscending
		{
			get
			{
				return true;
			}
		}

		public override bool IsContiguous
		{
			get
			{
				return true;
			}
		}

		public override bool IsEmpty
		{
			get
			{
				return false;
			}
		}

		public override bool IsModifiable
		{
			get
			{
				return false;
			}
		}

		public override bool IsNonRepeating
		{
			get
			{
				return true;
			}
		}

		public override bool IsSuccessive
		{
			get
			{
				return true;
			}
		}

		public override bool IsSubset(IndexList64 subIndexList)
		{
			// Fast path: a single-range sub list is contained when both of its ends are. Otherwise
			// each of its indices is looked up in turn.
			if (subIndexList.RangeCount == 1 && this.FindIndexPosition(subIndexList.Last) != -1 && this.FindIndexPosition(subIndexList.First) != -1)
				return true;
			else
			{
				bool bRes = true;
				// The test runs in the increment clause, and the loop stops as soon as one index
				// falls outside. A Count of zero leaves bRes true.
				for (long i = subIndexList.Count, j = 0; j < i && bRes; bRes = bRes && FindIndexPosition(subIndexList.GetNthIndex(j)) != -1, j++)
					;// Just checking bRes each iteration

				return bRes;
			}


		}

		public override long Last
		{
			get
			{
				return this.last;
			}
		}

		public override int RangeCount
		{
			get
			{
				return 1;
			}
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

			// Builds the range with last as its start and first as its end, in a modifiable list
			// type.
			return new IndexListStandard64(new IndexRange64(last, first));
		}

		public override IndexList64 RotateTowardFirst(long shiftCount)
		{
			// Rotation is delegated to a modifiable IndexListStandard64 copy of the same run.
			return new IndexListStandard64(this.first, this.last - this.first + 1).RotateTowardFirst(shiftCount);
		}

		public override IndexList64 RotateTowardLast(long shiftCount)
		{
			return new IndexListStandard64(this.first, this.last - this.first + 1).RotateTowardLast(shiftCount);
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
			// Positions are turned into indices: for 5..9, Slice(1, 3) gives 6..8. If either end
			// falls outside, an empty list is returned.
			fromN += first;
			toN += first;
			if (fromN >= first && fromN <= last && toN >= first && toN <= last)
			{
				return new IndexListStandard64(new IndexRange64(fromN, toN));
			}
			return new IndexListStandard64();
		}

		public override IndexList64 Slice(IndexList64 slice)
		{
			IndexListStandard64 append = new IndexListStandard64();
			// Every position in slice must lie in 0..Count-1, or the result is empty. For 5..9,
			// positions 1..2 map to 6..7.
			if (slice.GetMaxIndex() <= (last - first) && slice.GetMinIndex() >= 0)
			{
				
				foreach (IndexRange64 range in slice.AsRangeEnumerable())
				{
					append.AppendRange(range.first + first, range.last + first);
				}
			}
			return append;
		}

		public override bool StartsWithZero
		{
			get
			{
				return this.first == 0;
			}

		}

		public override IndexList64 Subdivide(long startIndex, long length)
		{
			// Zero length gives an empty list. Otherwise start 1 and length 2 become Slice(1, 2).
			if (length == 0)
			{
				return new IndexListStandard64();
			}
			return this.Slice(startIndex, startIndex + length - 1);
		}


		public override long this[long i]
		{
			get
			{
				// Returns -1 for positions outside the run instead of throwing.
				return GetNthIndex(i);
			}

		}

		public override string ToString()
		{
			// Prints high:low such as "7:5", the order Parse reads without swapping.
			if (last != first)
				return String.Format("{0}:{1}", last, first);
			return last.ToString();
		}


		public override string ToString(EIndexListFactorySide startSide, bool hex)
		{
			if (this.first == this.last)
			{
				if (hex)
					return "0x" + this.first.ToString("X");
				return this.first.ToString();
			}
			long left, right;
			// OverrideLeft prints low:high; any other side prints high:low. With hex, 5..7 prints
			// "0x7:0x5".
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
			return String.Format(hex == true ? "0x{0:X}:0x{1:X}" : "{0}:{1}", left, right);
		}

		public override string ToString(EIndexListFactorySide startSide)
		{
			return this.ToString(startSide, false);
		}
		#endregion

		private class IndexList64Enumerator : IEnumerator<long>
		{
			/// <summary>
			/// currentIndex -1 marks "not started", so Current reads -1 before the first MoveNext
			/// and after Reset.
			/// </summary>
			private long first, last, currentIndex = -1;

			internal IndexList64Enumerator(long first, long last)
			{
				this.first = first;
				this.last = last;

			}

			public long Current
			{
				get { return this.currentIndex; }
			}

			public void Dispose()
			{

			}

			object IEnumerator.Current
			{
				get { return this.currentIndex; }
			}

			public bool MoveNext()
			{
				// The first call yields first, and later calls step by one up to last: 5..7 yields
				// 5, 6, 7, then false.
				if (this.currentIndex == -1)
				{
					currentIndex = this.first;
					return true;
				}
				if (this.currentIndex < this.last)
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
