/*
 * Represents an index list that holds exactly one non-negative int index in the single field.
 * AdjustOffset is the only member that can change that value; every other mutating member throws
 * IndexListNotModifiableException. Each query answers directly from the one value, so Count and
 * RangeCount are 1 and the list reports itself as ascending, contiguous and non-empty. Reverse,
 * the rotations and Slice by positions return an IndexListStandard, while Copy and Slice by list
 * return a new IndexListSingle. The long overloads throw ArgumentOutOfRangeException for values
 * above int.MaxValue, then cast and call the int members.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities
{
	[Serializable]
	public class IndexListSingle : IndexList
	{
		/// <summary>
		/// The only element. The constructor and AdjustOffset keep it at zero or above, and the
		/// nested enumerator relies on that.
		/// </summary>
		private int single;

		public IndexListSingle(int singleIndex)
		{
			// A negative index is refused with a plain Exception, so every instance starts with
			// single >= 0.
			if (singleIndex < 0)
			{
				throw new Exception("This IndexListSingle requires one non-negative index");
			}
			else
			{
				this.single = singleIndex;
			}
		}

		/// <summary>
		/// Shifts the one index in place, the only change this class allows. The sum is checked
		/// first so single never goes negative. For example, single 3 with offset -5 throws
		/// ArgumentException and leaves 3, while offset -3 gives 0.
		/// </summary>
		public override void AdjustOffset(int offset)
		{
			if (this.single + offset < 0)
			{
				throw new ArgumentException();
			}
			else
			{
				this.single += offset;
			}
		}

		public override void AppendIndex(int index)
		{
			throw new IndexListNotModifiableException();
		}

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
			return new IndexRange[]{new IndexRange(this.single, this.single)};
		}

		public override IEnumerable<LongIndexRange> AsLongRangeEnumerable()
		{
			return new LongIndexRange[]{new LongIndexRange(this.single, this.single)};
		}

		public override void Clear()
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList Copy()
		{
			return new IndexListSingle(this.single);
		}

		public override IndexList Copy(int adjustOffset)
		{
			// The shifted value goes through the constructor, so a negative result throws there.
			// For example, single 2 with adjustOffset -3 gives -1 and an Exception; this instance
			// is not changed.
			return new IndexListSingle(this.single + adjustOffset);
		}

		public override IndexList Concatenate(IndexList list)
		{
			throw new IndexListNotModifiableException();
		}

		public override bool ContainsIndex(int index)
		{
			return index == this.single;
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
				// Equal to any IndexList, whatever its class, whose first and last entries both
				// match this index and which has exactly one range. For example, another list
				// whose one range is [5, 5] equals IndexListSingle(5).
				return indexList.First == this.single && indexList.Last == this.single && indexList.RangeCount == 1;
			}
		}

		/// <summary>
		/// The value's position in this list: 0 when it matches the one index, -1 otherwise.
		/// </summary>
		public override int FindIndexPosition(int index)
		{
			if (index == this.single)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}

		public override int First
		{
			get
			{
				return this.single;
			}
		}

		public override System.Collections.Generic.IEnumerator<int> GetIntEnumerator()
		{
			return new IndexListSingle.IndexListEnumerator(this.single);
		}

		public override int GetHashCode()
		{
			// Offset by one, so index 0 hashes to 1 and index 5 hashes to 6.
			return this.single + 1;
		}

		public override IndexList GetIntersectionWith(IndexList list)
		{
			// The other list's ContainsIndex decides the result: a new IndexListSingle when it
			// holds this index, otherwise an IndexListStandard made with no arguments.
			if (list.ContainsIndex(this.single))
			{
				return this.Copy();
			}
			return new IndexListStandard();
		}

		public override int GetMaxIndex()
		{
			return this.single;
		}

		public override int GetMinIndex()
		{
			return this.single;
		}

		/// <summary>
		/// No index comes after or before the only one, so this method and GetPrevIndex return -1
		/// for any argument, even one not in the list.
		/// </summary>
		public override int GetNextIndex(int index)
		{
			return -1;
		}

		public override int GetNthIndex(int n)
		{
			// Only position 0 exists. Any other n, negative or too large, yields -1 rather than an
			// exception, and both indexers pass that result on.
			if (n != 0)
			{
				return -1;
			}
			return this.single;
		}

		public override void GetNthRange(int rangeN, out int first, out int last)
		{
			// Range 0 is the one-element range [single, single]; any other range number sets both
			// outputs to -1.
			if (rangeN == 0)
			{
				first = this.single;
				last = this.single;
				return;
			}
			first = -1;
			last = -1;
		}

		public override void GetNthLongRange(int rangeN, out long first, out long last)
		{
			int f;
			int l;
			// Reuses the int form and widens both outputs, so the -1 markers arrive as -1L.
			this.GetNthRange(rangeN, out f, out l);
			first = f;
			last = l;
		}

		public override int GetPrevIndex(int index)
		{
			return -1;
		}

		public override void InsertRangeAtZero(int firstIndex, int lastIndex)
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

		/// <summary>
		/// True only when every index enumerated from subIndexList equals the one index. An empty
		/// argument gives true; an argument holding 5 and 6 against single 5 returns false at the
		/// 6.
		/// </summary>
		public override bool IsSubset(IndexList subIndexList)
		{
			foreach (int index in subIndexList)
			{
				if (index != this.single)
				{
					return false;
				}
			}
			return true;
		}

		public override int Last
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

		public override bool Remove(IndexList indices)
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

		public override IndexList Reverse()
		{
			// One element reads the same reversed, so the result is an IndexListStandard over
			// [single, single] rather than this class.
			return new IndexListStandard(new IndexRange(this.single, this.single));
		}

		public override IndexList RotateTowardFirst(int shiftCount)
		{
			// Rotation is handed to an IndexListStandard built from single and 1, so this instance
			// is never changed.
			return new IndexListStandard(this.single, 1).RotateTowardFirst(shiftCount);
		}

		public override IndexList RotateTowardLast(int shiftCount)
		{
			return new IndexListStandard(this.single, 1).RotateTowardLast(shiftCount);
		}

		public override void SetFromString(string strIndices, EIndexListFactorySide startSide)
		{
			throw new IndexListNotModifiableException();
		}

		public override void SimpleResize(int numIndices)
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList Slice(int fromN, int toN)
		{
			// Only the slice from position 0 to 0 is in range, and it comes back as an
			// IndexListStandard; any other pair throws.
			if (fromN == 0 && toN == 0)
			{
				return new IndexListStandard(new IndexRange(this.single, this.single));
			}
			throw new Exception("Slice indices are out of range of this indexList");
		}

		public override IndexList Slice(IndexList slice)
		{
			// Accepts only a position list holding the single position 0, and then returns a new
			// IndexListSingle.
			if (slice.Count == 1 && slice.First == 0)
			{
				return this.Copy();
			}
			throw new Exception("Slice is out of range from the source indexList");
		}

		public override bool StartsWithZero
		{
			get
			{
				return this.single == 0;
			}
		}

		public override IndexList Subdivide(int startIndex, int length)
		{
			// Turns the length into an inclusive end position. For example, start 0 with length 1
			// calls Slice(0, 0) and returns a list, while length 2 calls Slice(0, 1) and throws.
			return this.Slice(startIndex, startIndex + length - 1);
		}

		public override int this[int i]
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
			// startSide plays no part. Hex output uses uppercase digits after 0x, so 255 gives
			// 0xFF.
			if (hex)
			{
				return "0x" + this.single.ToString("X");
			}
			return this.single.ToString();
		}

		public override void AdjustOffset(long offset)
		{
			if (offset > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			this.AdjustOffset((int)offset);
		}

		public override void AppendIndex(long index)
		{
			throw new IndexListNotModifiableException();
		}

		public override void AppendRange(long firstIndex, long lastIndex)
		{
			throw new IndexListNotModifiableException();
		}

		public override IndexList Copy(long adjustOffset)
		{
			if (adjustOffset > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.Copy((int)adjustOffset);
		}

		public override bool ContainsIndex(long index)
		{
			if (index > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.ContainsIndex((int)index);
		}

		public override long LongCount
		{
			get
			{
				return this.Count;
			}
		}

		public override long FindIndexPosition(long index)
		{
			if (index > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.FindIndexPosition((int)index);
		}

		public override long LongFirst
		{
			get
			{
				return this.First;
			}
		}

		/// <summary>
		/// Unlike the int enumerator, this one comes from AsLongEnumerable, which this class does
		/// not override.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<long> GetLongEnumerator()
		{
			return this.AsLongEnumerable().GetEnumerator();
		}

		public override long GetMaxLongIndex()
		{
			return this.GetMaxIndex();
		}

		public override long GetMinLongIndex()
		{
			return this.GetMinIndex();
		}

		public override long GetNextLongIndex(long index)
		{
			if (index > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.GetNextIndex((int)index);
		}

		/// <summary>
		/// Goes through GetNthIndex, so any n within int range other than 0 gives -1.
		/// </summary>
		public override long GetNthLongIndex(long n)
		{
			if (n > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.GetNthIndex((int)n);
		}

		public override long GetPrevLongIndex(long index)
		{
			if (index > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.GetPrevIndex((int)index);
		}

		public override void InsertRangeAtZero(long firstIndex, long lastIndex)
		{
			throw new IndexListNotModifiableException();
		}

		public override void InsertIndexAscending(long index)
		{
			throw new IndexListNotModifiableException();
		}

		/// <summary>
		/// True even though IsModifiable is false, because AdjustOffset still shifts the index.
		/// </summary>
		public override bool IsAdjustable
		{
			get
			{
				return true;
			}
		}

		public override long LongLast
		{
			get
			{
				return this.Last;
			}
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
			return this.Slice((int)fromN, (int)toN);
		}

		public override IndexList Subdivide(long startPosition, long length)
		{
			if (startPosition > int.MaxValue || length > int.MaxValue)
			{
				throw new ArgumentOutOfRangeException();
			}
			return this.Subdivide((int)startPosition, (int)length);
		}

		public override long this[long n]
		{
			get
			{
				if (n > int.MaxValue)
				{
					throw new ArgumentOutOfRangeException();
				}
				return this[(int)n];
			}
		}

		public override void CopyTo(System.Array array, int index)
		{
			// Writes the one index at position index of array; array.SetValue applies its own
			// bounds and type checks.
			array.SetValue(this[0], index);
		}

		/// <summary>
		/// Yields the index it was given exactly once. It holds its own int copy, so an
		/// AdjustOffset on the list after creation does not change what it yields.
		/// </summary>
		private class IndexListEnumerator : IEnumerator<int>, System.IDisposable, IEnumerator
		{
			private int single;
			/// <summary>
			/// -1 marks the point before the first element. This works because the stored index is
			/// never negative: after the first MoveNext, currentIndex is zero or above, so the next
			/// call returns false.
			/// </summary>
			private int currentIndex = -1;

			internal IndexListEnumerator(int single)
			{
				this.single = single;
			}

			/// <summary>
			/// Returns -1 before the first MoveNext and after Reset.
			/// </summary>
			public int Current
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
				if (this.currentIndex < 0)
				{
					this.currentIndex = this.single;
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
