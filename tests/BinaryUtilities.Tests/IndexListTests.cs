using System.Linq;
using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class IndexListTests
    {
        [Fact]
        public void ParserReadsFromTheRightUnlessTheStringStartsWithAComma()
        {
            Assert.Equal(new[] { 7, 6, 5, 4, 3, 2, 1, 0 }, IndexListFactory.CreateIndexList("0:7").ToArray());
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, IndexListFactory.CreateIndexList(",0:7").ToArray());
        }
    }
}
