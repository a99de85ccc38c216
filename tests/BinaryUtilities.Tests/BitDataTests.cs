using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class BitDataTests
    {
        [Fact]
        public void BadValueStringThrowsITPException()
        {
            Assert.Throws<ItpException.ITPException>(() => new BitData(8, "zz"));
        }

        [Fact]
        public void BitDataCopiesTheWordsOfABitData32()
        {
            var source = new BitData32 { Data = new uint[] { 0x89ABCDEF, 0x1234567 } };
            Assert.Equal(0x0123456789ABCDEFUL, new BitData(64L, (object)source).ToUInt64());
        }
    }
}
