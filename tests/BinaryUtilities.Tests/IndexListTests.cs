/*
 * Unit tests for the IndexList family, the factory that picks a class from a string and the parser
 * behind it. Each test builds its own lists, so no state is shared between tests and they can run
 * in any order. The tests check parsing, the queries every class must answer alike, edits on the
 * standard classes and refusals from the fixed ones, lists derived from others, text that
 * round-trips through the parser, and indices past int range. AssertQueries and AssertFlags hold
 * the checks shared by every class, and Longs reads any list as 64-bit values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class IndexListTests
    {
        /// <summary>
        /// B is 2^32, well past int.MaxValue, so any index written as B + k forces the long (63)
        /// classes while k keeps the numbers readable.
        /// </summary>
        const long B = 0x100000000L;

        /// <summary>
        /// Reads through AsLongEnumerable so that lists holding indices at or above B can be
        /// compared without truncation; it works on the int classes too.
        /// </summary>
        static long[] Longs(IndexList list) => list.AsLongEnumerable().ToArray();

        // Job 2: the queries every class answers, checked against the expected indices in order
        static void AssertQueries(IndexList list, params long[] expected)
        {
            // expected must be non-empty because expected[0] is read. It is in list order, not
            // sorted, so First and Last are positional while Min and Max are by value: for
            // 12,11,10,9,5,3, LongFirst is 12 and GetMinLongIndex is 3.
            Assert.Equal(expected.Length, list.LongCount);
            Assert.Equal(expected[0], list.LongFirst);
            Assert.Equal(expected[expected.Length - 1], list.LongLast);
            Assert.Equal(expected.Min(), list.GetMinLongIndex());
            Assert.Equal(expected.Max(), list.GetMaxLongIndex());
            for (int n = 0; n < expected.Length; n++)
            {
                Assert.Equal(expected[n], list.GetNthLongIndex(n));
                Assert.Equal(expected[n], list[(long)n]);
                Assert.Equal(n, list.FindIndexPosition(expected[n]));
                Assert.True(list.ContainsIndex(expected[n]));
                // Next and previous follow list position, not value, and give -1 past either end:
                // in 12,11,10,9,5,3, the next of 12 is 11 and the previous of 12 is -1.
                Assert.Equal(n + 1 < expected.Length ? expected[n + 1] : -1, list.GetNextLongIndex(expected[n]));
                Assert.Equal(n > 0 ? expected[n - 1] : -1, list.GetPrevLongIndex(expected[n]));
            }
            // Max + 1 is above every index, so it can never be present; FindIndexPosition must
            // give -1 for it and for a negative index.
            Assert.False(list.ContainsIndex(expected.Max() + 1));
            Assert.Equal(-1, list.FindIndexPosition(expected.Max() + 1));
            Assert.Equal(-1, list.FindIndexPosition(-2L));
            // The int-typed queries are checked only when every index fits in int; lists holding B
            // or more skip them, since the casts would wrap.
            if (expected.Max() <= int.MaxValue)
            {
                Assert.Equal(expected.Length, list.Count);
                Assert.Equal((int)expected[0], list.First);
                Assert.Equal((int)expected[expected.Length - 1], list.Last);
                Assert.Equal((int)expected.Min(), list.GetMinIndex());
                Assert.Equal((int)expected.Max(), list.GetMaxIndex());
                for (int n = 0; n < expected.Length; n++)
                {
                    Assert.Equal((int)expected[n], list[n]);
                    Assert.Equal(n, list.FindIndexPosition((int)expected[n]));
                    Assert.True(list.ContainsIndex((int)expected[n]));
                    Assert.Equal(n + 1 < expected.Length ? (int)expected[n + 1] : -1, list.GetNextIndex((int)expected[n]));
                    Assert.Equal(n > 0 ? (int)expected[n - 1] : -1, list.GetPrevIndex((int)expected[n]));
                }
                Assert.Equal(-1, list.FindIndexPosition(-2));
                // Enumerating the list itself yields int indices in list order.
                Assert.Equal(expected.Select(i => (int)i), list);
            }
        }

        /// <summary>
        /// Every list passed here is successive, non-repeating and non-empty, so those three are
        /// asserted for all of them; only the other four flags vary by class.
        /// </summary>
        static void AssertFlags(IndexList list, bool ascending, bool contiguous, bool modifiable, bool startsWithZero)
        {
            Assert.Equal(ascending, list.IsAscending);
            Assert.True(list.IsSuccessive);
            Assert.Equal(contiguous, list.IsContiguous);
            Assert.Equal(modifiable, list.IsModifiable);
            Assert.Equal(startsWithZero, list.StartsWithZero);
            Assert.True(list.IsNonRepeating);
            Assert.False(list.IsEmpty);
        }

        #region Job 1: parse

        [Fact]
        public void ParserReadsFromTheRightUnlessTheStringStartsWithAComma()
        {
            // By default the string is read from the right: both the order of its items and the
            // direction of each range are reversed, so "3,5,9:12" gives 12,11,10,9 then 5 then 3.
            // A leading comma switches to reading left to right.
            Assert.Equal(new[] { 7, 6, 5, 4, 3, 2, 1, 0 }, IndexListFactory.CreateIndexList("0:7").ToArray());
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, IndexListFactory.CreateIndexList(",0:7").ToArray());
            Assert.Equal(new[] { 12, 11, 10, 9, 5, 3 }, IndexListFactory.CreateIndexList("3,5,9:12").ToArray());
            Assert.Equal(new[] { 3, 5, 9, 10, 11, 12 }, IndexListFactory.CreateIndexList(",3,5,9:12").ToArray());
        }

        [Fact]
        public void ParserReadsHexAndBracketedStrings()
        {
            int[] hex = { 0x10, 0x11, 0x12, 0x13 };
            // Hex needs a 0x or 0X prefix. Square brackets, parentheses and single or double
            // quotes around the string are stripped, and spaces around the colon are allowed.
            // "19:16" is the same range written in decimal, and "1, 0xab" read from the right
            // gives 0xAB and then 1.
            Assert.Equal(hex, IndexListFactory.CreateIndexList("0x13:0x10").ToArray());
            Assert.Equal(hex, IndexListFactory.CreateIndexList("[0x13:0x10]").ToArray());
            Assert.Equal(hex, IndexListFactory.CreateIndexList("(0X13 : 0X10)").ToArray());
            Assert.Equal(hex, IndexListFactory.CreateIndexList("'19:16'").ToArray());
            Assert.Equal(new[] { 0xAB, 1 }, IndexListFactory.CreateIndexList("\"1, 0xab\"").ToArray());
        }

        [Fact]
        public void FactorySettingsChooseTheSideTheIndexSizeAndTheOptimizedClasses()
        {
            var left = new IndexListFactorySettings(EIndexListFactoryIndexSize.Auto, EIndexListFactorySide.OverrideLeft, false, false);
            // OverrideLeft gives left-to-right order without the leading comma.
            Assert.Equal(new[] { 3, 5, 9, 10, 11, 12 }, IndexListFactory.CreateIndexList("3,5,9:12", left).ToArray());

            // Only63 picks the long class even for small values. Only31 picks IndexListStandard
            // and throws IndexListSizeException for a value like B that needs more than 31 bits.
            var only63 = new IndexListFactorySettings(EIndexListFactoryIndexSize.Only63, EIndexListFactorySide.Default, false, false);
            Assert.IsType<IndexListStandard63>(IndexListFactory.CreateIndexList("3:0", only63));
            var only31 = new IndexListFactorySettings(EIndexListFactoryIndexSize.Only31, EIndexListFactorySide.Default, false, false);
            Assert.IsType<IndexListStandard>(IndexListFactory.CreateIndexList("3:0", only31));
            Assert.Throws<IndexListSizeException>(() => IndexListFactory.CreateIndexList("0x100000000", only31));

            // With the fourth setting true, the factory picks a compact class by shape: one value
            // gives Single, a range down to 0 gives SizeBased, one range starting elsewhere gives
            // OffsetSize, and anything else gives Standard. The 63 variants are used once a value
            // passes int range.
            var optimize = new IndexListFactorySettings(EIndexListFactoryIndexSize.Auto, EIndexListFactorySide.Default, false, true);
            Assert.IsType<IndexListSingle>(IndexListFactory.CreateIndexList("5", optimize));
            Assert.IsType<IndexListSizeBased>(IndexListFactory.CreateIndexList("7:0", optimize));
            Assert.IsType<IndexListOffsetSize>(IndexListFactory.CreateIndexList("13:10", optimize));
            Assert.IsType<IndexListStandard>(IndexListFactory.CreateIndexList("3,5", optimize));
            Assert.IsType<IndexListSingle63>(IndexListFactory.CreateIndexList("0x100000000", optimize));
            Assert.IsType<IndexListSizeBased63>(IndexListFactory.CreateIndexList("0x100000000:0", optimize));
            var offsetSize63 = IndexListFactory.CreateIndexList("0x100000003:0x100000000", optimize);
            Assert.IsType<IndexListOffsetSize63>(offsetSize63);
            // The OffsetSize63 list enumerates upward from its offset, B to B + 3, although the
            // string names the high end first.
            Assert.Equal(new[] { B, B + 1, B + 2, B + 3 }, Longs(offsetSize63));
        }

        [Fact]
        public void ValuesPastIntRangeGiveALongList()
        {
            // In Auto mode one value past int range turns the whole list into Standard63. Read
            // from the right, "7" comes first and the range "0x100000001:0x100000000" reverses to
            // B, B + 1.
            IndexList list = IndexListFactory.CreateIndexList("0x100000001:0x100000000,7");
            Assert.IsType<IndexListStandard63>(list);
            Assert.Equal(new[] { 7, B, B + 1 }, Longs(list));
            // 4294967296 is B written in decimal, so the decimal path chooses the long class as
            // well.
            Assert.IsType<IndexListStandard63>(IndexListFactory.CreateIndexList("4294967296"));
        }

        [Theory]
        [InlineData("1:x")]
        [InlineData("3,,4")]
        [InlineData(":4")]
        [InlineData("5g")]
        [InlineData("[3:0")]
        [InlineData("[")]
        [InlineData("")]
        public void ABadStringThrowsOrFailsQuietlyWhenExceptionsAreSuppressed(string bad)
        {
            // The empty string is not checked for a throw; both quiet paths below expect it to
            // succeed, while every other string must fail.
            if (bad.Length > 0)
                Assert.Throws<BadIndexListStringException>(() => IndexListFactory.CreateIndexList(bad));
            // The third setting suppresses exceptions, so a bad string gives a null list instead
            // of a throw.
            var quiet = new IndexListFactorySettings(EIndexListFactoryIndexSize.Auto, EIndexListFactorySide.Default, true, false);
            IndexList list;
            int end;
            // The try-parser reports failure through its bool result, false for every bad string
            // here and true for the empty one.
            Assert.Equal(bad.Length == 0, IndexListParser.TryCreateIndexList(bad, 0, false, out list, out end, EIndexListFactorySide.Default, false));
            Assert.Equal(bad.Length == 0, IndexListFactory.CreateIndexList(bad, quiet) != null);
        }

        #endregion

        #region Job 2: query

        [Fact]
        public void EveryClassAnswersTheQueries()
        {
            IndexList standard = IndexListFactory.CreateIndexList("3,5,9:12");
            AssertQueries(standard, 12, 11, 10, 9, 5, 3);
            // "3,5,9:12" is neither ascending nor contiguous, is modifiable and does not start at
            // zero.
            AssertFlags(standard, false, false, true, false);
            Assert.Equal(3, standard.RangeCount);
            // Ranges are reported in list order with first and last taken by position, so range 0
            // is 12 to 9 (first above last), and range 2 is the lone 3 with both ends equal.
            standard.GetNthRange(0, out int first, out int last);
            Assert.Equal((12, 9), (first, last));
            standard.GetNthLongRange(2, out long longFirst, out long longLast);
            Assert.Equal((3L, 3L), (longFirst, longLast));

            // OffsetSize(4, 3) is offset 4 with count 3, giving 4, 5, 6. SizeBased(3) gives 0, 1,
            // 2. The fixed classes are all ascending, contiguous and not modifiable.
            var offsetSize = new IndexListOffsetSize(4, 3);
            AssertQueries(offsetSize, 4, 5, 6);
            AssertFlags(offsetSize, true, true, false, false);
            var sizeBased = new IndexListSizeBased(3);
            AssertQueries(sizeBased, 0, 1, 2);
            AssertFlags(sizeBased, true, true, false, true);
            var single = new IndexListSingle(5);
            AssertQueries(single, 5);
            AssertFlags(single, true, true, false, false);
            Assert.True(new IndexListSingle(0).StartsWithZero);

            // Each fixed class is exactly one range whose ends match First and Last.
            foreach (IndexList fixedList in new IndexList[] { offsetSize, sizeBased, single })
            {
                Assert.Equal(1, fixedList.RangeCount);
                fixedList.GetNthRange(0, out first, out last);
                Assert.Equal((fixedList.First, fixedList.Last), (first, last));
            }
        }

        [Fact]
        public void EveryLongClassAnswersTheQueries()
        {
            // Read from the right, 7 comes first and then B + 1 to B + 3 upward. Since 7 is below
            // B + 1 the list is ascending but not contiguous, so it has two ranges.
            var standard63 = new IndexListStandard63("0x100000003:0x100000001,7");
            AssertQueries(standard63, 7, B + 1, B + 2, B + 3);
            AssertFlags(standard63, true, false, true, false);
            Assert.Equal(2, standard63.RangeCount);
            standard63.GetNthLongRange(1, out long first, out long last);
            Assert.Equal((B + 1, B + 3), (first, last));

            var offsetSize63 = new IndexListOffsetSize63(B, 3);
            // Its indices pass int range, so AssertQueries skips the int checks here.
            // SizeBased63(3) holds small values, so those checks still run for it.
            AssertQueries(offsetSize63, B, B + 1, B + 2);
            AssertFlags(offsetSize63, true, true, false, false);
            var sizeBased63 = new IndexListSizeBased63(3);
            AssertQueries(sizeBased63, 0, 1, 2);
            AssertFlags(sizeBased63, true, true, false, true);
            var single63 = new IndexListSingle63(B + 5);
            AssertQueries(single63, B + 5);
            AssertFlags(single63, true, true, false, false);
            Assert.True(new IndexListSingle63(0).StartsWithZero);

            foreach (IndexList fixedList in new IndexList[] { offsetSize63, sizeBased63, single63 })
            {
                Assert.Equal(1, fixedList.RangeCount);
                fixedList.GetNthLongRange(0, out first, out last);
                Assert.Equal((fixedList.LongFirst, fixedList.LongLast), (first, last));
            }
        }

        #endregion

        #region Job 3: edit

        [Fact]
        public void StandardListsAreEdited()
        {
            // Both standard classes go through the same edits.
            foreach (IndexList list in new IndexList[] { new IndexListStandard(), new IndexListStandard63() })
            {
                list.AppendIndex(4);
                list.AppendRange(5, 7);             // joins 4
                // 0 and 1 go in front of 4..7, leaving a gap at 2 and 3, hence two ranges.
                list.InsertRangeAtZero(0, 1);
                Assert.Equal(new long[] { 0, 1, 4, 5, 6, 7 }, Longs(list));
                Assert.Equal(2, list.RangeCount);
                list.InsertIndexAscending(2);
                list.InsertIndexAscending(3);       // fills the gap: one range
                Assert.Equal(new long[] { 0, 1, 2, 3, 4, 5, 6, 7 }, Longs(list));
                Assert.Equal(1, list.RangeCount);
                // Remove takes a value: the first call removes 5, and the second returns false
                // because 5 is gone.
                Assert.True(list.Remove(5));
                Assert.False(list.Remove(5));
                // RemoveAt takes a position and a count, removing 0 and 1 to leave 2,3,4,6,7. The
                // next call is refused because position 6 is past the five remaining entries.
                Assert.True(list.RemoveAt(0, 2));
                Assert.False(list.RemoveAt(6, 1));
                // Trace: shrinking by one drops 7, giving 2,3,4,6, and the offset of 10 shifts
                // every index, giving 12,13,14,16.
                list.SimpleResize(-1);
                list.AdjustOffset(10);
                Assert.Equal(new long[] { 12, 13, 14, 16 }, Longs(list));
                // A positive resize appends the next values after the last index, here 17 and 18.
                list.SimpleResize(2);
                Assert.Equal(new long[] { 12, 13, 14, 16, 17, 18 }, Longs(list));
                // SetFromString replaces the whole contents and follows the same side rules as the
                // factory.
                list.SetFromString("3,5,9:12");
                Assert.Equal(new long[] { 12, 11, 10, 9, 5, 3 }, Longs(list));
                list.SetFromString("3,5,9:12", EIndexListFactorySide.OverrideLeft);
                Assert.Equal(new long[] { 3, 5, 9, 10, 11, 12 }, Longs(list));
                // Removing a list drops every index it holds, here 10 and 9.
                Assert.True(list.Remove(new IndexListStandard("10:9")));
                Assert.Equal(new long[] { 3, 5, 11, 12 }, Longs(list));
                list.Clear();
                Assert.True(list.IsEmpty);
                Assert.Equal(0, list.LongCount);
            }
        }

        [Fact]
        public void TheFixedClassesRefuseEdits()
        {
            foreach (IndexList list in new IndexList[] { new IndexListOffsetSize(4, 3), new IndexListSizeBased(3), new IndexListSingle(5),
                new IndexListOffsetSize63(B, 3), new IndexListSizeBased63(3), new IndexListSingle63(B) })
            {
                Assert.Throws<IndexListNotModifiableException>(() => list.AppendIndex(9));
                // LongFirst is always present, so this throw comes from the class refusing the
                // edit, not from a missing index.
                Assert.Throws<IndexListNotModifiableException>(() => list.Remove(list.LongFirst));
                Assert.Throws<IndexListNotModifiableException>(() => list.Clear());
                Assert.Throws<IndexListNotModifiableException>(() => list.SetFromString("1"));
            }
        }

        #endregion

        #region Job 4: derive

        [Fact]
        public void ListsAreDerivedFromOthers()
        {
            IndexList list = IndexListFactory.CreateIndexList("3,5,9:12");    // 12,11,10,9,5,3
            // Copy adds its argument to every index. Slice takes start and end positions, and
            // swapping them reverses the result.
            Assert.Equal(new[] { 22, 21, 20, 19, 15, 13 }, list.Copy(10).ToArray());
            Assert.Equal(new[] { 11, 10, 9 }, list.Slice(1, 3).ToArray());
            Assert.Equal(new[] { 9, 10, 11 }, list.Slice(3, 1).ToArray());
            // Slicing by a list uses its values as positions. "2,0,5" is read from the right as
            // positions 5, 0, 2, which give 3, 12, 10.
            Assert.Equal(new[] { 3, 12, 10 }, list.Slice(IndexListFactory.CreateIndexList("2,0,5")).ToArray());
            // Subdivide takes a start position and a count: three entries from position 2 give 10,
            // 9, 5.
            Assert.Equal(new[] { 10, 9, 5 }, list.Subdivide(2, 3).ToArray());
            Assert.Equal(new[] { 3, 5, 9, 10, 11, 12 }, list.Reverse().ToArray());
            // Rotating toward the first by 2 moves the first two entries to the end; rotating
            // toward the last moves the last two to the front.
            Assert.Equal(new[] { 10, 9, 5, 3, 12, 11 }, list.RotateTowardFirst(2).ToArray());
            Assert.Equal(new[] { 5, 3, 12, 11, 10, 9 }, list.RotateTowardLast(2).ToArray());
            Assert.Equal(new[] { 12, 11, 10, 9, 5, 3 }, list.ToArray());     // the derivations leave it as it was

            IndexList other = IndexListFactory.CreateIndexList(",5:9,20");
            // other is 5..9 plus 20. The intersection keeps this list's order, 9 then 5.
            Assert.Equal(new[] { 9, 5 }, list.GetIntersectionWith(other).ToArray());
            Assert.True(list.IntersectsWith(other));
            Assert.False(list.IntersectsWith(new IndexListOffsetSize(13, 5)));
            // The argument is the candidate subset: 3, 9 and 10 are all here, while other brings
            // 6, 7, 8 and 20.
            Assert.True(list.IsSubset(IndexListFactory.CreateIndexList("3,9:10")));
            Assert.False(list.IsSubset(other));

            // Equality compares the indices in order whatever the class. The left-read string
            // holds the same indices in the opposite order, so it is not equal.
            Assert.True(list.Equals(IndexListFactory.CreateIndexList("3,5,9:12")));
            Assert.Contains(new IndexListOffsetSize(4, 3), new HashSet<IndexList> { IndexListFactory.CreateIndexList("6:4") });     // equal lists hash alike
            Assert.False(list.Equals(IndexListFactory.CreateIndexList(",3,5,9:12")));
            Assert.True(new IndexListOffsetSize(4, 3).Equals(IndexListFactory.CreateIndexList("6:4")));
            Assert.True(new IndexListSizeBased(8).Equals(new IndexListOffsetSize(0, 8)));
            Assert.True(new IndexListSingle(5).Equals(new IndexListStandard(5)));
            Assert.Contains(new IndexListStandard(5), new HashSet<IndexList> { new IndexListSingle(5) });

            // 0..3 followed by 4..7 is 0..7, equal to SizeBased(8) and contiguous.
            IndexList joined = IndexListFactory.CreateIndexList(",0:3").Concatenate(new IndexListOffsetSize(4, 4));
            Assert.True(joined.Equals(new IndexListSizeBased(8)));
            Assert.True(joined.IsContiguous);
        }

        [Fact]
        public void TheFixedClassesDeriveLists()
        {
            // Three classes built from offset 4 and count 4 all hold 4..7 and must derive the same
            // lists.
            foreach (IndexList list in new IndexList[] { new IndexListOffsetSize(4, 4), new IndexListOffsetSize63(4, 4), new IndexListStandard63(4, 4) })
            {
                Assert.Equal(new[] { 14, 15, 16, 17 }, list.Copy(10).ToArray());
                Assert.Equal(new[] { 5, 6 }, list.Slice(1, 2).ToArray());
                Assert.Equal(new[] { 6, 5 }, list.Subdivide(1, 2).Reverse().ToArray());
                Assert.Equal(new[] { 7, 6, 5, 4 }, list.Reverse().ToArray());
                Assert.Equal(new[] { 5, 6, 7, 4 }, list.RotateTowardFirst(1).ToArray());
                Assert.Equal(new[] { 7, 4, 5, 6 }, list.RotateTowardLast(1).ToArray());
                // The slice is 6..9, and only 6 and 7 fall inside 4..7.
                Assert.Equal(new[] { 6, 7 }, list.GetIntersectionWith(new IndexListSizeBased(10).Slice(6, 9)).ToArray());
                Assert.True(list.IsSubset(new IndexListSingle(7)));
            }
            // Derived lists that are no longer ascending or that start past zero, such as 2,1,0 or
            // 1,2,0, still come out right from the fixed classes.
            Assert.Equal(new[] { 2, 1, 0 }, new IndexListSizeBased(3).Reverse().ToArray());
            Assert.Equal(new[] { 1, 2, 0 }, new IndexListSizeBased63(3).RotateTowardFirst(1).ToArray());
            Assert.Equal(new[] { 15 }, new IndexListSingle(5).Copy(10).ToArray());
            Assert.Equal(new[] { 5 }, new IndexListSingle63(5).Reverse().ToArray());
        }

        #endregion

        #region Job 5: format

        [Fact]
        public void TheTextOfEveryClassParsesBackToTheSameList()
        {
            foreach (IndexList list in new IndexList[] { IndexListFactory.CreateIndexList("3,5,9:12,0x20"), new IndexListOffsetSize(4, 3),
                new IndexListSizeBased(3), new IndexListSingle(16), new IndexListStandard63("0x100000003:0x100000001,7"),
                new IndexListOffsetSize63(B, 3), new IndexListSizeBased63(3), new IndexListSingle63(B + 16) })
            {
                // Text written from either side, in decimal or hex, must parse back to the same
                // indices when the matching side is used to read it.
                foreach (bool hex in new[] { false, true })
                {
                    Assert.Equal(Longs(list), Longs(IndexListFactory.CreateIndexList(list.ToString(EIndexListFactorySide.Default, hex))));
                    var left = new IndexListFactorySettings(EIndexListFactoryIndexSize.Auto, EIndexListFactorySide.OverrideLeft, false, false);
                    Assert.Equal(Longs(list), Longs(IndexListFactory.CreateIndexList(list.ToString(EIndexListFactorySide.OverrideLeft, hex), left)));
                }
                Assert.Equal(Longs(list), Longs(IndexListFactory.CreateIndexList(list.ToString())));
            }
            // The list is 32, then 12..9, then 5 and 3. Written left to right, a range is shown as
            // its first then its last value.
            Assert.Equal("32,12:9,5,3", IndexListFactory.CreateIndexList("3,5,9:12,0x20").ToString(EIndexListFactorySide.OverrideLeft, false));
            // Default text lists items right to left so that reading from the right restores the
            // order. Lowercasing makes the check ignore the case of hex digits.
            Assert.Equal("0x3,0x5,0x9:0xc,0x20", IndexListFactory.CreateIndexList("3,5,9:12,0x20").ToString(EIndexListFactorySide.Default, true).ToLowerInvariant());
        }

        #endregion

        #region Job 6: long indices

        [Fact]
        public void LongListsHoldIndicesPastIntRange()
        {
            var list = new IndexListStandard63();
            // Trace: B..B+3 then 7. Removing B + 1 and then the entry at position 0 (which is B)
            // leaves B+2, B+3, 7.
            list.AppendRange(B, B + 3);
            list.AppendIndex(7);
            Assert.True(list.Remove(B + 1));
            Assert.True(list.RemoveAt(0L, 1));
            Assert.Equal(new[] { B + 2, B + 3, 7 }, Longs(list));
            Assert.True(list.Remove(new IndexListStandard63("0x100000003:0x100000002")));
            Assert.Equal(new[] { 7L }, Longs(list));
            // Read from the right, this range comes out B+3 down to B.
            list.SetFromString("0x100000000:0x100000003");
            Assert.Equal(new[] { B + 3, B + 2, B + 1, B }, Longs(list));

            // Copy(B) moves B, B+1 to 2B, 2B+1, and Reverse flips them.
            Assert.Equal(new[] { 2 * B + 1, 2 * B }, Longs(new IndexListOffsetSize63(B, 2).Copy(B).Reverse()));
            // The array constructor keeps the given order, and slicing positions 1..2 gives B + 1
            // and 5.
            Assert.Equal(new[] { B + 1, 5 }, Longs(new IndexListStandard63(new[] { B, B + 1, 5 }).Slice(1L, 2L)));
            Assert.Equal(new[] { B + 1 }, Longs(new IndexListOffsetSize63(B, 4).GetIntersectionWith(new IndexListSingle63(B + 1))));
            Assert.True(new IndexListSingle63(B + 5).Equals(new IndexListSingle63(B + 5).Copy()));
            Assert.Contains(new IndexListStandard63(B + 5), new HashSet<IndexList> { new IndexListSingle63(B + 5) });
            Assert.True(new IndexListSingle63(B + 5).IsSubset(new IndexListStandard63(B + 5)));
            Assert.True(new IndexListOffsetSize63(B, 4).Equals(IndexListFactory.CreateIndexList("0x100000003:0x100000000")));
            Assert.Equal("0x100000003:0x100000000", new IndexListOffsetSize63(B, 4).ToString(EIndexListFactorySide.Default, true).ToLowerInvariant());

            // The count itself exceeds int range, yet Reverse keeps it and starts from the last
            // index, B + 1.
            var sizeBased = new IndexListSizeBased63(B + 2);
            IndexList reversed = sizeBased.Reverse();
            Assert.Equal(B + 2, reversed.LongCount);
            Assert.Equal(B + 1, reversed.LongFirst);
            // Neighbouring long values are expected to hash differently, so the bits above 32 must
            // count.
            Assert.NotEqual(sizeBased.GetHashCode(), new IndexListSizeBased63(B + 3).GetHashCode());
            Assert.NotEqual(new IndexListSingle63(B + 5).GetHashCode(), new IndexListSingle63(B + 6).GetHashCode());
            // Read from the right, 2B comes first and then 0 up to B, so position 5 holds 4.
            Assert.Equal(4L, IndexListFactory.CreateIndexList("0x100000000:0,0x200000000").GetNthLongIndex(5));
        }

        [Fact]
        public void OffsetSize63ParsesLongValues()
        {
            EIndexListFactorySide side;
            // Parse also reports the side it inferred: a high-to-low range gives OverrideRight and
            // low-to-high gives OverrideLeft. Either way the list runs upward from B.
            IndexListOffsetSize63 parsed = IndexListOffsetSize63.Parse("0x100000003:0x100000000", out side);
            Assert.Equal(new[] { B, B + 1, B + 2, B + 3 }, Longs(parsed));
            Assert.Equal(EIndexListFactorySide.OverrideRight, side);
            Assert.True(IndexListOffsetSize63.TryParse("0x100000000:0x100000001", out parsed, out side));
            Assert.Equal(EIndexListFactorySide.OverrideLeft, side);
            // TryParse returns false on a non-number, while Parse on an empty string throws.
            Assert.False(IndexListOffsetSize63.TryParse("x:1", out parsed, out side));
            Assert.Throws<InvalidCastException>(() => IndexListOffsetSize63.Parse("", out side));
        }

        [Fact]
        public void CopyToOfTheLongClassesWritesLongIndices()
        {
            foreach (IndexList list in new IndexList[] { new IndexListStandard63(B, 2), new IndexListOffsetSize63(B, 2), new IndexListSingle63(B) })
            {
                // Copying starts at slot 1, so slot 0 stays 0 and the unused tail stays 0. Padding
                // with 2 - Count works because these lists hold two, two and one indices.
                var array = new long[3];
                list.CopyTo(array, 1);
                Assert.Equal(new[] { 0L }.Concat(Longs(list)).Concat(new long[2 - list.Count]), array);
            }
        }

        #endregion

        #region RemoveAt and the long constructors

        [Fact]
        public void RemoveAtReachingTheLastRangeRemovesFromIt()
        {
            // ",1,3:5" is 1,3,4,5. Removing two entries from position 0 takes 1 and then 3,
            // crossing into the last range.
            IndexList list = IndexListFactory.CreateIndexList(",1,3:5");
            Assert.True(list.RemoveAt(0, 2));
            Assert.Equal(new[] { 4, 5 }, list.ToArray());
            Assert.Equal(2, list.Count);

            list = IndexListFactory.CreateIndexList(",1,3:5");
            Assert.True(list.RemoveAt(0, 3));
            Assert.Equal(new[] { 5 }, list.ToArray());

            // The list reads 3,5,9,10,11,12, so removing two entries from position 1 drops 5 and
            // 9.
            var list63 = new IndexListStandard63("3,5,9:12", EIndexListFactorySide.OverrideLeft);
            Assert.True(list63.RemoveAt(1L, 2));
            Assert.Equal(new long[] { 3, 10, 11, 12 }, Longs(list63));

            // Positions 3 and 4 exceed the four remaining entries, and a negative position is
            // refused too.
            Assert.False(list63.RemoveAt(3, 2));
            Assert.False(list63.RemoveAt(-1, 1));
        }

        [Fact]
        public void Standard63ReadsALeadingCommaAndKeepsLongIndices()
        {
            // The string constructor follows the same side rule as the factory: a leading comma
            // reads left to right.
            Assert.Equal(new long[] { 0, 1, 2, 3 }, Longs(new IndexListStandard63(",0:3")));
            Assert.Equal(new long[] { 3, 2, 1, 0 }, Longs(new IndexListStandard63("0:3")));
            Assert.Equal(new[] { B, B + 1, 5 }, Longs(new IndexListStandard63(new[] { B, B + 1, 5 })));
        }

        #endregion
    }
}
