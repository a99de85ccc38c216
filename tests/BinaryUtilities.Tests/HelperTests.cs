/*
 * Tests the helper classes one at a time. BufferPool and BufferStack hand out reusable arrays,
 * MostRecentlyUsedCache keeps a bounded set of entries in order of use, NestedForLoop walks every
 * combination of several index lists, and DalConvert reads integers written in hex, binary or
 * decimal. The BufferStack test runs on a worker task under a time limit, so a take that blocks
 * fails the test instead of stalling the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class HelperTests
    {
        [Fact]
        public void BufferPoolReusesReturnedBuffers()
        {
            BufferPool<byte> pool = BufferPool<byte>.CreateBufferPool(4);
            // A returned buffer comes back as the same array; taken with false it keeps its
            // contents (the 7), taken with true it is zeroed.
            byte[] buffer = pool.TakeBuffer(false);
            Assert.Equal(4, buffer.Length);
            buffer[0] = 7;
            pool.ReturnBuffer(buffer);
            byte[] again = pool.TakeBuffer(false);
            Assert.Same(buffer, again);
            Assert.Equal(7, again[0]);
            pool.ReturnBuffer(again);
            Assert.Equal(0, pool.TakeBuffer(true)[0]);

            pool.ReturnBuffer(again);
            // Clear drops the returned buffers, so the next take is a new array; a buffer length
            // of 0 is refused.
            pool.Clear();
            Assert.NotSame(again, pool.TakeBuffer(false));
            Assert.Throws<ArgumentOutOfRangeException>(() => BufferPool<byte>.CreateBufferPool(0));
        }

        [Fact]
        public async Task BufferStackIsRefilledAndGivesNullOnceDestroyed()
        {
            // A first argument of 0 and a buffer length of 0 are both refused; the stack below
            // starts with 2 and hands out 8-element arrays.
            Assert.Throws<ArgumentOutOfRangeException>(() => BufferStack<int>.CreateBufferStack(0, 4));
            Assert.Throws<ArgumentOutOfRangeException>(() => BufferStack<int>.CreateBufferStack(2, 0));

            BufferStack<int> stack = BufferStack<int>.CreateBufferStack(2, 8);
            Task<int[]> run = Task.Run(() =>
            {
                var taken = new List<int[]>();
                int remaining = -1;
                // Five takes from a stack made with 2 all succeed with distinct arrays and none is
                // returned, so it refills instead of waiting; remaining ends at 0 or 1.
                for (int i = 0; i < 5; i++)
                    taken.Add(stack.TakeBuffer(ref remaining));
                Assert.InRange(remaining, 0, 1);
                Assert.Equal(5, taken.Distinct().Count());
                Assert.All(taken, buffer => Assert.Equal(8, buffer.Length));
                // After Destroy, TakeBuffer gives null instead of a buffer.
                stack.Destroy();
                return stack.TakeBuffer(ref remaining);
            });
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(30))));   // no hang
            Assert.Null(await run);
        }

        [Fact]
        public void MostRecentlyUsedCacheEvictsTheLeastRecentlyUsed()
        {
            var cache = new MostRecentlyUsedCache<string, int>(2);
            cache.SetValue("a", 1);
            cache.SetValue("b", 2);
            Assert.True(cache.TryGetValue("a", out int a));        // "a" moves to the front
            Assert.Equal(1, a);
            cache.SetValue(new KeyValuePair<string, int>("c", 3));  // evicts "b"
            Assert.False(cache.TryGetValue("b", out _));
            // FindAll lists entries most recent first: "c", then "a".
            Assert.Equal(new[] { "c", "a" }, cache.FindAll(kv => true).Select(kv => kv.Key));
            cache.SetValue("a", 10);                               // replaces, evicts nothing
            Assert.True(cache.TryGetValue("c", out int c));
            Assert.Equal(new[] { 3, 10 }, cache.FindAll(kv => true).Select(kv => kv.Value));

            // RemoveLast drops the least recently used entry, "a", because "c" was just read.
            cache.RemoveLast();
            Assert.False(cache.TryGetValue("a", out _));
            // With room for 3, adding "d" and "e" evicts nothing; removing "d" leaves "e" then
            // "c", and RemoveAll then drops "e", whose value 5 is above 4.
            cache.SetMaximumCacheSize(3);
            cache.SetValue("d", 4);
            cache.SetValue("e", 5);
            cache.RemoveKey("d");
            Assert.Equal(new[] { "e", "c" }, cache.FindAll(kv => true).Select(kv => kv.Key));
            cache.RemoveAll(kv => kv.Value > 4);
            Assert.Equal(new[] { "c" }, cache.FindAll(kv => true).Select(kv => kv.Key));
            foreach (var found in cache.FindAll(kv => kv.Key == "c"))   // what FindAll found may be changed while read
                cache.SetValue(found.Key, found.Value);
            cache.SetValue("f", 6);
            // Shrinking to 1 evicts down to the most recent entry, "f".
            cache.SetMaximumCacheSize(1);
            Assert.Equal(new[] { "f" }, cache.FindAll(kv => true).Select(kv => kv.Key));
            cache.Clear();
            Assert.Empty(cache.FindAll(kv => true));
        }

        [Fact]
        public void NestedForLoopVisitsEveryCombinationFirstListFastest()
        {
            // "1:0" yields 0 then 1, and the offset-size list yields 5, 6, 7: 2 × 3 = 6 visits,
            // with the first list changing on every step.
            var loop = new NestedForLoop(new IndexList[] { IndexListFactory.CreateIndexList("1:0"), new IndexListOffsetSize(5, 3) });
            var visited = new List<(int, int)>();
            for (loop.Initialize(); loop.Continue(); loop.Increment())
                visited.Add((loop.Index(0), loop.Index(1)));
            Assert.Equal(new[] { (0, 5), (1, 5), (0, 6), (1, 6), (0, 7), (1, 7) }, visited);
            Assert.Equal("((1:0),(7:5))", loop.ToString());

            // With no lists Continue is false at once, so the loop body runs zero times.
            var empty = new NestedForLoop();
            empty.Initialize();
            Assert.False(empty.Continue());
            Assert.Equal("()", empty.ToString());
        }

        [Fact]
        public void DalConvertReadsHexBinaryAndDecimalStrings()
        {
            // "0x" means hex, "0y" binary, and "0n" or no prefix decimal.
            Assert.Equal(0xFFFFFFFFu, DalConvert.ToU32("0xFFFFFFFF"));
            Assert.Equal(5u, DalConvert.ToU32("0y101"));
            Assert.Equal(-12, DalConvert.ToI32("-12"));
            Assert.Equal(12, DalConvert.ToI32("0n12"));
            Assert.Equal(0x123456789UL, DalConvert.ToU64("0x123456789"));
            Assert.Equal(7UL, DalConvert.ToU64("7"));

            // Surrounding spaces are ignored; a value that fits int fills only the first output,
            // and 0x100000000, too large for int, fills only the long one.
            DalConvert.ToInteger32or64(" 0x10 ", out int? small, out long? large);
            Assert.Equal((16, (long?)null), (small, large));
            DalConvert.ToInteger32or64("0x100000000", out small, out large);
            Assert.Equal(((int?)null, 0x100000000L), (small, large));
            DalConvert.ToInteger32or64("0y11", out small, out large);
            Assert.Equal(3, small);

            // Assert.Throws matches the exact type, so these failures throw Exception itself; "-1"
            // is refused for an unsigned result.
            Assert.Throws<Exception>(() => DalConvert.ToU32("0xZZ"));
            Assert.Throws<Exception>(() => DalConvert.ToI32("twelve"));
            Assert.Throws<Exception>(() => DalConvert.ToU64("-1"));
        }
    }
}
