/*
 * Tests the 64-bit index lists: the editable IndexListStandard64 and the fixed offset-size,
 * size-based and single-index forms. AssertQueries checks every position and lookup query against
 * an expected array, and AssertRoundTrip checks that text in each side and radix parses back to
 * the same order. Indices and counts above 2^32 (B) check that long values keep their full width.
 * Fixed forms must refuse edits with IndexListNotModifiableException, and bad text must raise
 * BadIndexListStringException.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class IndexList64Tests
    {
        /// <summary>
        /// 2^32, one past the uint range, used for indices and counts that need 64 bits.
        /// </summary>
        const long B = 0x100000000L;

        /// <summary>
        /// Needs a nonempty expected array; for each position n it reads the index both ways, finds
        /// n again from the index and checks the neighbours, with −1 past either end. One past the
        /// largest index and −2 must not be found, and every list passed must report successive and
        /// non-repeating.
        /// </summary>
        static void AssertQueries(IndexList64 list, params long[] expected)
        {
            Assert.Equal(expected, list.ToArray());
            Assert.Equal(expected.Length, list.Count);
            Assert.Equal(expected[0], list.First);
            Assert.Equal(expected[expected.Length - 1], list.Last);
            Assert.Equal(expected.Min(), list.GetMinIndex());
            Assert.Equal(expected.Max(), list.GetMaxIndex());
            for (int n = 0; n < expected.Length; n++)
            {
                Assert.Equal(expected[n], list.GetNthIndex(n));
                Assert.Equal(expected[n], list[n]);
                Assert.Equal(n, list.FindIndexPosition(expected[n]));
                Assert.True(list.ContainsIndex(expected[n]));
                Assert.Equal(n + 1 < expected.Length ? expected[n + 1] : -1, list.GetNextIndex(expected[n]));
                Assert.Equal(n > 0 ? expected[n - 1] : -1, list.GetPrevIndex(expected[n]));
            }
            Assert.False(list.ContainsIndex(expected.Max() + 1));
            Assert.Equal(-1, list.FindIndexPosition(expected.Max() + 1));
            Assert.Equal(-1, list.FindIndexPosition(-2));
            Assert.True(list.IsSuccessive);
            Assert.True(list.IsNonRepeating);
            Assert.False(list.IsEmpty);
        }

        // the text of the list in every form parses back to the same list
        static void AssertRoundTrip(IndexList64 list)
        {
            // Each side is tried with decimal and with hex text.
            foreach (bool hex in new[] { false, true })
            {
                foreach (var side in new[] { EIndexListFactorySide.Default, EIndexListFactorySide.OverrideRight, EIndexListFactorySide.OverrideLeft })
                    Assert.Equal(list.ToArray(), new IndexListStandard64(list.ToString(side, hex), side).ToArray());
            }
            // The parameterless ToString must parse back with the default side.
            Assert.Equal(list.ToArray(), new IndexListStandard64(list.ToString(), EIndexListFactorySide.Default).ToArray());
        }

        [Fact]
        public void StandardListIsParsedQueriedEditedDerivedAndFormatted()
        {
            // With the default side, items run from right to left and the range 9:12 gives 12
            // first, so the order is 12, 11, 10, 9, 5, 3, held as three ranges.
            var list = new IndexListStandard64("3,5,9:12", EIndexListFactorySide.Default);
            AssertQueries(list, 12, 11, 10, 9, 5, 3);
            Assert.Equal(3, list.RangeCount);
            Assert.False(list.IsAscending || list.IsContiguous || list.StartsWithZero);
            Assert.True(list.IsModifiable);
            // The range at position 0 runs from 12 down to 9.
            list.GetNthRange(0, out long first, out long last);
            Assert.Equal((12L, 9L), (first, last));
            AssertRoundTrip(list);
            // OverrideLeft writes the leftmost item first, so the same order prints as "12:9,5,3".
            Assert.Equal("12:9,5,3", list.ToString(EIndexListFactorySide.OverrideLeft));

            // Copy(10) adds 10 to each index; Slice(1, 3) takes positions 1 through 3 inclusive;
            // the list "2,0,5" picks positions 2, 0 and 5 in that order.
            Assert.Equal(new long[] { 22, 21, 20, 19, 15, 13 }, list.Copy(10).ToArray());
            Assert.Equal(new long[] { 11, 10, 9 }, list.Slice(1, 3).ToArray());
            Assert.Equal(new long[] { 10, 12, 3 }, list.Slice(new IndexListStandard64("2,0,5", EIndexListFactorySide.OverrideLeft)).ToArray());
            // Subdivide(2, 3) yields positions 2 through 4.
            Assert.Equal(new long[] { 10, 9, 5 }, list.Subdivide(2, 3).ToArray());
            Assert.Equal(new long[] { 3, 5, 9, 10, 11, 12 }, list.Reverse().ToArray());
            // RotateTowardFirst(2) moves the first two indices to the end; RotateTowardLast(2)
            // moves the last two to the front.
            Assert.Equal(new long[] { 10, 9, 5, 3, 12, 11 }, list.RotateTowardFirst(2).ToArray());
            Assert.Equal(new long[] { 5, 3, 12, 11, 10, 9 }, list.RotateTowardLast(2).ToArray());
            Assert.True(list.IntersectsWith(new IndexListSingle64(5)));
            // 13..17 shares no index with the list. IsSubset asks whether every index of the
            // argument is in the list, so {3, 9, 10} passes and 0..3 fails on 0, 1 and 2.
            Assert.False(list.IntersectsWith(new IndexListOffsetSize64(13, 5)));
            Assert.True(list.IsSubset(new IndexListStandard64("3,9:10", EIndexListFactorySide.Default)));
            Assert.False(list.IsSubset(new IndexListSizeBased64(4)));
            // Equality compares order as well as members, so the reversed list differs; an equal
            // copy must also hash alike.
            Assert.True(list.Equals(list.Copy()));
            Assert.Contains(list.Copy(), new HashSet<IndexList64> { list });     // equal lists hash alike
            Assert.False(list.Equals(list.Reverse()));

            list.AppendIndex(2);
            // 1, 0 follows 2 and forms the run 2:0; InsertRangeAtZero puts 13, 14 before position
            // 0.
            list.AppendRange(1, 0);                 // joins 2
            list.InsertRangeAtZero(13, 14);
            Assert.Equal(new long[] { 13, 14, 12, 11, 10, 9, 5, 3, 2, 1, 0 }, list.ToArray());
            Assert.True(list.Remove(11));
            Assert.False(list.Remove(11));
            // Trace: after 11 goes, RemoveAt(0, 2) removes 13 and 14 and SimpleResize(-3) removes
            // 2, 1, 0, leaving 12, 10, 9, 5, 3; AdjustOffset(1) then adds 1 to each, giving 13,
            // 11, 10, 6, 4.
            Assert.True(list.RemoveAt(0, 2));
            list.SimpleResize(-3);
            list.AdjustOffset(1);
            Assert.Equal(new long[] { 13, 11, 10, 6, 4 }, list.ToArray());
            // SetFromString replaces the whole content; InsertIndexSorted then puts 5 after 3 in
            // the ascending list.
            list.SetFromString("0:3", EIndexListFactorySide.OverrideLeft);
            Assert.Equal(new long[] { 0, 1, 2, 3 }, list.ToArray());
            list.InsertIndexSorted(5);
            Assert.Equal(new long[] { 0, 1, 2, 3, 5 }, list.ToArray());
            list.Clear();
            Assert.True(list.IsEmpty);
            Assert.Equal(0, list.Count);
        }

        [Fact]
        public void FixedListsAreQueriedDerivedAndFormatted()
        {
            // Both "6:4" with the default side and a 3-long size-based list come out ascending: 4,
            // 5, 6 and 0, 1, 2.
            var offsetSize = IndexListOffsetSize64.Parse("6:4", EIndexListFactorySide.Default);
            AssertQueries(offsetSize, 4, 5, 6);
            var sizeBased = new IndexListSizeBased64(3);
            AssertQueries(sizeBased, 0, 1, 2);
            var single = new IndexListSingle64(16);
            AssertQueries(single, 16);
            foreach (IndexList64 list in new IndexList64[] { offsetSize, sizeBased, single })
            {
                Assert.True(list.IsAscending && list.IsContiguous);
                Assert.False(list.IsModifiable);
                Assert.Equal(1, list.RangeCount);
                // Only the size-based list starts at 0.
                Assert.Equal(list == sizeBased, list.StartsWithZero);
                AssertRoundTrip(list);
                // Derived lists must match the same values computed with LINQ, and each fixed list
                // must equal, and hash like, a standard or offset-size list with the same first
                // index and count.
                Assert.Equal(list.Select(i => i + 10), list.Copy(10));
                Assert.Equal(list.ToArray().Reverse(), list.Reverse());
                Assert.True(list.Equals(new IndexListStandard64(list.First, list.Count)));
                Assert.Contains(new IndexListOffsetSize64(list.First, list.Count), new HashSet<IndexList64> { list });
            }
            // RotateTowardFirst(1) of 4, 5, 6 gives 5, 6, 4; RotateTowardLast(1) of 0, 1, 2 gives
            // 2, 0, 1.
            Assert.Equal(new long[] { 5, 6, 4 }, offsetSize.RotateTowardFirst(1).ToArray());
            Assert.Equal(new long[] { 2, 0, 1 }, sizeBased.RotateTowardLast(1).ToArray());
            Assert.Equal(new long[] { 1, 2 }, sizeBased.Slice(1, 2).ToArray());

            // The shared constants are 0..7, a 64-long list and the single index 0.
            Assert.Equal(Enumerable.Range(0, 8).Select(i => (long)i), IndexList64.FIXED_SIZE_8);
            Assert.Equal(64, IndexList64.FIXED_SIZE_64.Count);
            Assert.Equal(new long[] { 0 }, IndexList64.SINGLE_0.ToArray());
            Assert.True(IndexList64.SINGLE_0.StartsWithZero);
        }

        [Fact]
        public void FixedListsRefuseEdits()
        {
            foreach (IndexList64 list in new IndexList64[] { new IndexListOffsetSize64(4, 3), new IndexListSizeBased64(3), new IndexListSingle64(5) })
            {
                // Each fixed form refuses every edit, even removing an index it holds.
                Assert.Throws<IndexListNotModifiableException>(() => list.AppendIndex(9));
                Assert.Throws<IndexListNotModifiableException>(() => list.Remove(list.First));
                Assert.Throws<IndexListNotModifiableException>(() => list.Clear());
                Assert.Throws<IndexListNotModifiableException>(() => list.SetFromString("1", EIndexListFactorySide.Default));
            }
        }

        [Fact]
        public void OffsetSizeParseReadsEitherOrderAndLongValues()
        {
            // OverrideRight reads high:low and OverrideLeft reads low:high, while the default side
            // takes either order; the wrong order for an override side is refused. In every
            // accepted case the list comes out ascending.
            Assert.Equal(new long[] { 10, 11, 12, 13 }, IndexListOffsetSize64.Parse("13:10", EIndexListFactorySide.OverrideRight).ToArray());
            Assert.Equal(new long[] { 10, 11, 12, 13 }, IndexListOffsetSize64.Parse("10:13", EIndexListFactorySide.OverrideLeft).ToArray());
            Assert.Equal(new long[] { 10, 11, 12, 13 }, IndexListOffsetSize64.Parse("10:13", EIndexListFactorySide.Default).ToArray());
            Assert.Throws<BadIndexListStringException>(() => IndexListOffsetSize64.Parse("10:13", EIndexListFactorySide.OverrideRight));
            Assert.Throws<BadIndexListStringException>(() => IndexListOffsetSize64.Parse("13:10", EIndexListFactorySide.OverrideLeft));
            // Hex values above 2^32 keep their full width.
            Assert.Equal(new[] { B, B + 1 }, IndexListOffsetSize64.Parse("0x100000001:0x100000000", EIndexListFactorySide.OverrideRight).ToArray());

            IndexListOffsetSize64 parsed;
            // TryParse accepts a lone index; for "3:" it returns false and sets the output to
            // null.
            Assert.True(IndexListOffsetSize64.TryParse("7", EIndexListFactorySide.Default, out parsed));
            Assert.Equal(new long[] { 7 }, parsed.ToArray());
            Assert.False(IndexListOffsetSize64.TryParse("3:", EIndexListFactorySide.Default, out parsed));
            Assert.Null(parsed);
            Assert.Throws<BadIndexListStringException>(() => new IndexListStandard64("3:x", EIndexListFactorySide.Default));
        }

        [Fact]
        public void LongCountsAndHexSinglesSurvive()
        {
            // Counts above 2^32 survive Reverse and Slice: Slice(0, B − 1) covers positions 0
            // through B − 1, which is B indices.
            Assert.Equal(B + 1, new IndexListSizeBased64(B + 1).Reverse().Count);
            Assert.Equal(B, new IndexListSizeBased64(B + 1).Slice(0, B - 1).Count);
            Assert.Equal(B + 1, new IndexListOffsetSize64(5, B + 1).Reverse().Count);
            // A single index prints in hex as "0x10", and the hex text of a one-long offset-size
            // list parses back to 16.
            Assert.Equal("0x10", new IndexListSingle64(16).ToString(EIndexListFactorySide.OverrideRight, true));
            Assert.Equal(new long[] { 16 }, new IndexListStandard64(new IndexListOffsetSize64(16, 1).ToString(EIndexListFactorySide.Default, true), EIndexListFactorySide.Default).ToArray());
        }

        [Fact]
        public void SimpleResizeAndConcatenateWorkAtTheEnd()
        {
            // A negative SimpleResize drops indices from the end: 8 − 2 leaves 0..5, and 6 more
            // leaves none.
            var list = new IndexListStandard64(0, 8);
            list.SimpleResize(-2);
            Assert.Equal(new long[] { 0, 1, 2, 3, 4, 5 }, list.ToArray());
            list.SimpleResize(-6);
            Assert.True(list.IsEmpty);

            // Joining 0..3 and 4..7 gives a contiguous list equal to 0..7.
            IndexList64 joined = new IndexListStandard64(0, 4).Concatenate(new IndexListStandard64(4, 4));
            Assert.True(joined.Equals(new IndexListStandard64(0, 8)));
            Assert.True(joined.IsContiguous);
        }

        [Fact]
        public void RemoveAtSplitsRangesKeepsDirectionAndJoinsTouchingRanges()
        {
            var middle = new IndexListStandard64(0, 8);
            // Removing positions 2..4 (a count of 3) from the middle of 0..7 splits the run into
            // 0, 1 and 5, 6, 7.
            Assert.True(middle.RemoveAt(2, 3));
            Assert.Equal(new long[] { 0, 1, 5, 6, 7 }, middle.ToArray());
            Assert.Equal(5, middle.Count);

            var descending = new IndexListStandard64("12:9,5,3", EIndexListFactorySide.OverrideLeft);
            // Removing positions 1..3 of 12, 11, 10, 9, 5, 3 takes out 11, 10 and 9 and keeps the
            // descending order of what remains.
            Assert.True(descending.RemoveAt(1, 3));
            Assert.Equal(new long[] { 12, 5, 3 }, descending.ToArray());

            // Read left to right this is 0..3, 10, 4..7; dropping the 10 at position 4 lets 0..3
            // and 4..7 join into one contiguous run.
            var joined = new IndexListStandard64("0:3,10,4:7", EIndexListFactorySide.OverrideLeft);
            Assert.True(joined.RemoveAt(4, 1));
            Assert.Equal(Enumerable.Range(0, 8).Select(i => (long)i), joined);
            Assert.True(joined.IsContiguous);
        }

        [Fact]
        public void RemoveAtRefusesARunOutsideTheList()
        {
            var list = new IndexListStandard64(0, 4);
            // A negative start, a zero count and a run past the end (positions 2..4 of 4) each
            // return false and leave the list unchanged.
            Assert.False(list.RemoveAt(-1, 1));
            Assert.False(list.RemoveAt(0, 0));
            Assert.False(list.RemoveAt(2, 3));
            Assert.Equal(new long[] { 0, 1, 2, 3 }, list.ToArray());
        }
    }
}
