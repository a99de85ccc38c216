/*
 * Represents an IndexList64 that holds exactly one non-negative long index, fixed at construction.
 * Unlike the two IndexList single classes, every mutator here throws
 * IndexListNotModifiableException, AdjustOffset included; Copy with an offset is the only way to
 * get a shifted value. Queries answer from the stored value. Out-of-range slices return an
 * IndexListSizeBased64 built with 0L instead of throwing, and Reverse and the rotations return
 * IndexListStandard64 objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities
{
	[Serializable]
	public class IndexListSingle64 : IndexList64
	{
		/// <summary>
		/// Set once in the constructor and never changed afterwards, because AdjustOffset throws.
		/// </summary>
		private	long single;

		public IndexListSingle64(long singleIndex)
		{
			// A negative index throws a plain Exception, so every instance holds zero or above.
			if (singleIndex < 0L)
			{
				throw new Exception("This IndexListSingle requires one non-negative index");
			}
			else
			{
				this.single = singleIndex;
			}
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
			return new IndexRange64[]{new IndexRange64(this.single, this.single)};
		}

		public override void Clear()
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList64 Copy()
		{
			return new IndexListSingle64(this.single);
		}

		public override IndexList64 Copy(long adjustOffset)
		{
			// Returns a new instance at single + adjustOffset. The constructor throws when the sum
			// is negative, for example single 4 with -5.
			return new IndexListSingle64(this.single + adjustOffset);
		}

		public override IndexList64 Concatenate(IndexList64 list)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool ContainsIndex(long index)
		{
			return index == this.single;
		}

		public override long Count
		{
			get
			{
				return 1L;
			}
		}

		public override bool Equals(object o)
		{
			IndexList64 listp = o as IndexList64;
			if (listp == null)
			{
				return false;
			}
			else
			{
				// Equal to any IndexList64 whose one range starts and ends at this index, so a
				// list over [7, 7] equals IndexListSingle64(7).
				return listp.First == this.single && listp.Last == this.single && listp.RangeCount == 1;
			}
		}

		public override long FindIndexPosition(long index)
		{
			if (index == this.single)
			{
				return 0L;
			}
			return -1L;
		}

		public override long First
		{
			get
			{
				return this.single;
			}
		}

		public override System.Collections.Generic.IEnumerator<long> GetEnumerator()
		{
			return new IndexListSingle64.IndexList64Enumerator(this.single);
		}

		public override int GetHashCode()
		{
			// Adds one to the cast value, so index 0 hashes to 1 and index 7 to 8.
			return (int)this.single + 1;
		}

		public override long GetMaxIndex()
		{
			return this.single;
		}

		public override long GetMinIndex()
		{
			return this.single;
		}

		public override long GetNextIndex(long index)
		{
			return -1L;
		}

		public override long GetNthIndex(long n)
		{
			// Only n = 0 maps to the stored index; every other n gives -1L, which the indexer
			// passes on.
			if (n != 0L)
			{
				return -1L;
			}
			return this.single;
		}

		public override void GetNthRange(int rangeN, out long first, out long last)
		{
			// Range 0 is [single, single]; any other range number sets both outputs to -1L.
			if (rangeN == 0)
			{
				first = this.single;
				last = this.single;
				return;
			}
			first = -1L;
			last = -1L;
		}

		public override long GetPrevIndex(long index)
		{
			return -1L;
		}

		public override void InsertRangeAtZero(long firstIndex, long lastIndex)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool IntersectsWith(IndexList64 list)
		{
			return list.ContainsIndex(this.single);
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
			// True only when each index enumerated from subIndexList equals this one; an empty
			// argument gives true.
			foreach (long index in subIndexList)
			{
				if (index != this.single)
				{
					return false;
				}
			}
			return true;
		}

		public override long Last
		{
			get
			{
				return this.single;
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
			return new IndexListStandard64(new IndexRange64(this.single, this.single));
		}

		public override IndexList64 RotateTowardFirst(long shiftCount)
		{
			return new IndexListStandard64(this.single, 1L).RotateTowardFirst(shiftCount);
		}

		public override IndexList64 RotateTowardLast(long shiftCount)
		{
			return new IndexListStandard64(this.single, 1L).RotateTowardLast(shiftCount);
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
			// Only positions 0 to 0 produce a list, an IndexListStandard64 over [single, single].
			// Any other pair returns an IndexListSizeBased64 built with 0L rather than throwing.
			if (fromN == 0L && toN == 0L)
			{
				return new IndexListStandard64(new IndexRange64(this.single, this.single));
			}
			return new IndexListSizeBased64(0L);
		}

		public override IndexList64 Slice(IndexList64 slice)
		{
			// Accepts only a one-entry position list holding 0 and then returns a new
			// IndexListSingle64. Any other list gets the same IndexListSizeBased64 result as the
			// position overload.
			if (slice.Count == 1L && slice.First == 0L)
			{
				return this.Copy();
			}
			return new IndexListSizeBased64(0L);
		}

		public override bool StartsWithZero
		{
			get
			{
				return this.single == 0;
			}
		}

		public override IndexList64 Subdivide(long startIndex, long length)
		{
			// Length becomes an inclusive end. Start 0 with length 1 calls Slice(0, 0); length 2
			// calls Slice(0, 1) and gets the IndexListSizeBased64 result.
			return this.Slice(startIndex, startIndex + length - 1L);
		}

		public override long this[long i]
		{
			get
			{
				return this.GetNthIndex(i);
			}
		}

		public override string ToString()
		{
			return this.single.ToString();
		}

		public override string ToString(EIndexListFactorySide startSide, bool hex)
		{
			// startSide is ignored. Unlike the other single classes, hex output uses lowercase
			// digits, so 255 gives 0xff.
			if (hex)
			{
				return "0x" + this.single.ToString("x");
			}
			return this.single.ToString();
		}

		public override string ToString(EIndexListFactorySide startSide)
		{
			return this.single.ToString();
		}

		/// <summary>
		/// Yields the captured index once. currentIndex starts at -1L as the before-start marker,
		/// which works because the stored index is never negative, so the second MoveNext returns
		/// false.
		/// </summary>
		private class IndexList64Enumerator : IEnumerator<long>, System.IDisposable, IEnumerator
		{
			private long single;
			private long currentIndex = -1L;

			internal IndexList64Enumerator(long single)
			{
				this.single = single;
			}

			public long Current
			{
				get
				{
					return this.currentIndex;
				}
			}

			public void Dispose()
			{
			}

			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			public bool MoveNext()
			{
				if (this.currentIndex < 0L)
				{
					this.currentIndex = this.single;
					return true;
				}
				return false;
			}

			public void Reset()
			{
				this.currentIndex = -1L;
			}
		}
	}
}
