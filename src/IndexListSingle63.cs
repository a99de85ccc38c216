/*
 * Represents an IndexList that holds exactly one non-negative long index, which may exceed int
 * range. AdjustOffset is the only member that can change it; other mutators throw
 * IndexListNotModifiableException, and queries answer from the stored value. The int overloads
 * widen their arguments, call the long members, and narrow results with checked casts. As a
 * result, an index above int.MaxValue makes First, Last, GetNthIndex and similar accessors throw
 * OverflowException. The class implements IEnumerable<long> itself: AsLongEnumerable returns the
 * instance, GetEnumerator forwards to GetLongEnumerator, and the int enumerator is a LINQ
 * projection over that sequence.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities
{
	[Serializable]
	public class IndexListSingle63 : IndexList, IEnumerable<long>, IEnumerable
	{
		/// <summary>
		/// The one element, kept at zero or above by the constructor and AdjustOffset. It may
		/// exceed int.MaxValue, which is why the int accessors narrow with checked casts.
		/// </summary>
		private long single;

		public IndexListSingle63(long singleIndex)
		{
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
			// The sum is checked before the shift, so single never becomes negative. For example,
			// single 10 with offset -11 throws ArgumentException and keeps 10.
			if (this.single + offset < 0L)
			{
				throw new ArgumentException();
			}
			else
			{
				this.single += offset;
			}
		}

		public override void AdjustOffset(int offset)
		{
			// Widens the offset and reuses the long overload, so int offsets follow the same
			// non-negative rule.
			this.AdjustOffset((long)offset);
		}

		public override void AppendIndex(long index)
		{
			throw new IndexListNotModifiableException();
		}

		public override void AppendIndex(int index)
		{
			throw new IndexListNotModifiableException();
		}

		public override void InsertIndexAscending(long index)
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
			// For an index above int.MaxValue, the checked cast on the first argument throws
			// OverflowException before the second, unchecked cast is reached.
			return new IndexRange[]{new IndexRange(checked((int)this.single), (int)this.single)};
		}

		public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
		{
			return new LongIndexRange[]{new LongIndexRange(this.single, this.single)};
		}

		public override IEnumerable<long> AsLongEnumerable()
		{
			// Returns the instance itself as the long sequence. Enumerating it runs through the
			// GetEnumerator below to a new IndexListSingle63Enumerator.
			return this;
		}

		public override void Clear()
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList Copy()
		{
			return new IndexListSingle63(this.single);
		}

		public override IndexList Copy(int adjustOffset)
		{
			// The int offset is widened before the long addition; the constructor refuses a
			// negative sum.
			return new IndexListSingle63(this.single + adjustOffset);
		}

		public override IndexList Copy(long adjustOffset)
		{
			return new IndexListSingle63(this.single + adjustOffset);
		}

		public override IndexList Concatenate(IndexList list)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool ContainsIndex(long index)
		{
			return index == this.single;
		}

		public override bool ContainsIndex(int index)
		{
			return this.ContainsIndex((long)index);
		}

		public override long LongCount
		{
			get
			{
				return 1L;
			}
		}

		public override int Count
		{
			get
			{
				return 1;
			}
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
				// Compares through the long accessors, so the value can match even beyond int
				// range. Any IndexList with one range whose long first and last equal this index
				// counts as equal.
				return indexList.LongFirst == this.single && indexList.LongLast == this.single && indexList.RangeCount == 1;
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

		public override int FindIndexPosition(int index)
		{
			// The long result is only 0 or -1, so this checked cast cannot overflow.
			return checked((int)this.FindIndexPosition((long)index));
		}

		public override long LongFirst
		{
			get
			{
				return this.single;
			}
		}

		public override int First
		{
			get
			{
				return checked((int)this.single);
			}
		}

		public override System.Collections.Generic.IEnumerator<int> GetIntEnumerator()
		{
			// Checked up front, so the overflow surfaces when the enumerator is requested rather
			// than during iteration.
			if (this.single > int.MaxValue)
			{
				throw new OverflowException();
			}
			// Casts each long from this instance's own IEnumerable<long> sequence to int; the
			// guard above ensures the cast keeps the value intact.
			return (from x in ((IEnumerable<long>)this).AsEnumerable()
				select (int)x).GetEnumerator();
		}

		/// <summary>
		/// Hides the inherited GetEnumerator and serves as the IEnumerable&lt;long&gt;
		/// implementation this class declares, so foreach over an IndexListSingle63 variable yields
		/// longs.
		/// </summary>
		public new IEnumerator<long> GetEnumerator()
		{
			return this.GetLongEnumerator();
		}

		public override System.Collections.Generic.IEnumerator<long> GetLongEnumerator()
		{
			return new IndexListSingle63.IndexListSingle63Enumerator(this.single);
		}

		public override int GetHashCode()
		{
			// Keeps only the low 32 bits before adding one, so 5 and 4294967301 both hash to 6.
			// The unchecked context keeps large values from throwing.
			return unchecked((int)this.single + 1);
		}

		public override IndexList GetIntersectionWith(IndexList list)
		{
			// Asks the other list about the long value. A match returns a new IndexListSingle63;
			// otherwise the result is an IndexListStandard63 made with no arguments.
			if (list.ContainsIndex(this.single))
			{
				return this.Copy();
			}
			return new IndexListStandard63();
		}

		public override long GetMaxLongIndex()
		{
			return this.single;
		}

		public override int GetMaxIndex()
		{
			return checked((int)this.GetMaxLongIndex());
		}

		public override long GetMinLongIndex()
		{
			return this.single;
		}

		public override int GetMinIndex()
		{
			return checked((int)this.GetMinLongIndex());
		}

		public override long GetNextLongIndex(long index)
		{
			return -1L;
		}

		public override int GetNextIndex(int index)
		{
			return -1;
		}

		public override long GetNthLongIndex(long n)
		{
			// Position 0 is the only valid one, and any other n gives -1L. GetNthIndex narrows
			// this with a checked cast, which throws only when n is 0 and single is above
			// int.MaxValue.
			if (n != 0L)
			{
				return -1L;
			}
			return this.single;
		}

		public override int GetNthIndex(int n)
		{
			return checked((int)this.GetNthLongIndex(n));
		}

		public override void GetNthLongRange(int rangeN, out long first, out long last)
		{
			if (rangeN == 0)
			{
				first = this.single;
				last = this.single;
				return;
			}
			first = -1L;
			last = -1L;
		}

		public override void GetNthRange(int rangeN, out int first, out int last)
		{
			// Mirrors GetNthLongRange but narrows with checked casts. Range 0 therefore throws
			// OverflowException for an index beyond int range, while other range numbers still
			// give -1.
			if (rangeN == 0)
			{
				first = checked((int)this.single);
				last = checked((int)this.single);
				return;
			}
			first = -1;
			last = -1;
		}

		public override void InsertRangeAtZero(int firstIndex, int lastIndex)
		{
			throw new IndexListNotModifiableException();
		}

		public override void InsertIndexAscending(int index)
		{
			throw new IndexListNotModifiableException();
		}

		public override long GetPrevLongIndex(long index)
		{
			return -1L;
		}

		public override int GetPrevIndex(int index)
		{
			return -1;
		}

		public override void InsertRangeAtZero(long firstIndex, long lastIndex)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool IntersectsWith(IndexList list)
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

		public override bool IsSubset(IndexList subIndexList)
		{
			// Reads the argument through AsLongEnumerable, so entries beyond int range are
			// compared too. The result is true when every entry equals this index, including for
			// an empty argument.
			foreach (long index in subIndexList.AsLongEnumerable())
			{
				if (index != this.single)
				{
					return false;
				}
			}
			return true;
		}

		public override long LongLast
		{
			get
			{
				return this.single;
			}
		}

		public override int Last
		{
			get
			{
				return checked((int)this.single);
			}
		}

		public override int RangeCount
		{
			get
			{
				return 1;
			}
		}

		public override bool Remove(IndexList indices)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool Remove(long index)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool Remove(int index)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool RemoveAt(int n, int removeCount)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool RemoveAt(long n, int removeCount)
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList Reverse()
		{
			// One element reversed is itself; the result is a separate IndexListStandard63 over
			// [single, single].
			return new IndexListStandard63(new LongIndexRange(this.single, this.single));
		}

		public override IndexList RotateTowardFirst(int shiftCount)
		{
			// Rotation is handed to an IndexListStandard63 built from single and 1L, so this
			// instance stays unchanged.
			return new IndexListStandard63(this.single, 1L).RotateTowardFirst(shiftCount);
		}

		public override IndexList RotateTowardLast(int shiftCount)
		{
			return new IndexListStandard63(this.single, 1L).RotateTowardLast(shiftCount);
		}

		public override void SetFromString(string strIndices, EIndexListFactorySide startSide)
		{
			throw new IndexListNotModifiableException();
		}

		public override void SetFromString(string strIndices)
		{
			throw new IndexListNotModifiableException();
		}

		public override void SimpleResize(int numIndices)
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList Slice(long fromN, long toN)
		{
			// Only positions 0 to 0 are in range, and they come back as an IndexListStandard63;
			// other pairs throw a plain Exception.
			if (fromN == 0L && toN == 0L)
			{
				return new IndexListStandard63(new LongIndexRange(this.single, this.single));
			}
			throw new Exception("Slice indices are out of range of this indexList");
		}

		public override IndexList Slice(IndexList slice)
		{
			// Accepts only a position list with one entry equal to 0, and then returns a new
			// IndexListSingle63.
			if (slice.Count == 1 && slice.First == 0)
			{
				return this.Copy();
			}
			throw new Exception("Slice indices are out of range of this indexList");
		}

		public override IndexList Slice(int fromN, int toN)
		{
			return this.Slice((long)fromN, (long)toN);
		}

		public override IndexList Subdivide(int startPosition, int length)
		{
			return this.Subdivide((long)startPosition, (long)length);
		}

		public override bool StartsWithZero
		{
			get
			{
				return this.single == 0;
			}
		}

		public override IndexList Subdivide(long startIndex, long length)
		{
			// Converts length to an inclusive end, so start 0 with length 1 becomes Slice(0, 0).
			// The int Slice and Subdivide overloads widen their arguments and end up here.
			return this.Slice(startIndex, startIndex + length - 1L);
		}

		public override int this[int n]
		{
			get
			{
				return this.GetNthIndex(n);
			}
		}

		public override long this[long i]
		{
			get
			{
				// Out-of-range positions return -1L here rather than throwing, unlike Slice.
				return this.GetNthLongIndex(i);
			}
		}

		public override string ToString()
		{
			return this.single.ToString();
		}

		public override string ToString(EIndexListFactorySide startSide, bool hex)
		{
			// startSide is not used. Hex output is uppercase after 0x, so 255 gives 0xFF.
			if (hex)
			{
				return "0x" + this.single.ToString("X");
			}
			return this.single.ToString();
		}

		public string ToString(EIndexListFactorySide startSide)
		{
			return this.single.ToString();
		}

		public override bool IsAdjustable
		{
			get
			{
				return true;
			}
		}

		public override bool SupportsInt32Indices
		{
			// Reports int-based indices as unsupported, although the int overloads above still
			// answer while the index fits in an int.
			get
			{
				return false;
			}
		}

		public override bool SupportsInt64Indices
		{
			get
			{
				return true;
			}
		}

		public override void CopyTo(System.Array array, int index)
		{
			// Writes the index as a boxed long; array.SetValue decides whether the array's element
			// type can take it.
			array.SetValue(this[0L], index);
		}

		/// <summary>
		/// Yields the captured long once, with -1L as the before-start marker. Because the index is
		/// never negative, the second MoveNext returns false.
		/// </summary>
		private class IndexListSingle63Enumerator : IEnumerator<long>, System.IDisposable, IEnumerator
		{
			private long single;

			private long currentIndex = -1L;

			internal IndexListSingle63Enumerator(long single)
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
