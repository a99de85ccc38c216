using System.Linq;
using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class IndexList64Tests
    {
        [Fact]
        public void RemoveAtSplitsRangesKeepsDirectionAndJoinsTouchingRanges()
        {
            var middle = new IndexListStandard64(0, 8);
            Assert.True(middle.RemoveAt(2, 3));
            Assert.Equal(new long[] { 0, 1, 5, 6, 7 }, middle.ToArray());
            Assert.Equal(5, middle.Count);

            var descending = new IndexListStandard64("12:9,5,3", EIndexListFactorySide.OverrideLeft);
            Assert.True(descending.RemoveAt(1, 3));
            Assert.Equal(new long[] { 12, 5, 3 }, descending.ToArray());

            var joined = new IndexListStandard64("0:3,10,4:7", EIndexListFactorySide.OverrideLeft);
            Assert.True(joined.RemoveAt(4, 1));
            Assert.Equal(Enumerable.Range(0, 8).Select(i => (long)i), joined);
            Assert.True(joined.IsContiguous);
        }

        [Fact]
        public void RemoveAtRefusesARunOutsideTheList()
        {
            var list = new IndexListStandard64(0, 4);
            Assert.False(list.RemoveAt(-1, 1));
            Assert.False(list.RemoveAt(0, 0));
            Assert.False(list.RemoveAt(2, 3));
            Assert.Equal(new long[] { 0, 1, 2, 3 }, list.ToArray());
        }
    }
}
