/*
 * Checks BitData, a fixed-width bit sequence, against worked values. It covers building values
 * from integers, arrays and text and formatting them back, reading and writing fields by offset or
 * by index list, resizing, arithmetic, comparison, bitwise work, ECC and CRC codes and the
 * Standard helpers. Arithmetic results are compared with BigInteger through the Value, Of, Ones
 * and Mask helpers, which convert through hex text. Each test builds its own values, so tests
 * share no state, and refused input is expected to raise ITPException.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text;
using Xunit;
using Intel.DAL.Common.BinaryUtilities;

namespace BinaryUtilities.Tests
{
    public class BitDataTests
    {
        // the value of a BitData, worked out independently of its arithmetic
        static BigInteger Value(BitData bits) => BigInteger.Parse("0" + bits.ToHex().Substring(2), NumberStyles.HexNumber);

        /// <summary>
        /// Turns a BigInteger into a BitData of the given width through its hex text, e.g. Of(100,
        /// a) for a 100-bit operand; BigInteger's "X" format may put a leading 0 digit before a top
        /// digit of 8 or above.
        /// </summary>
        static BitData Of(int bitSize, BigInteger value) => new BitData(bitSize, "0x" + value.ToString("X"));

        /// <summary>
        /// Rounds up to whole hex digits: Ones(70) writes 18 F digits, 72 bits of text for a 70-bit
        /// value, and the tests expect all 70 bits to come out set.
        /// </summary>
        static BitData Ones(int bitSize) => new BitData(bitSize, "0x" + new string('F', (bitSize + 3) / 4));

        /// <summary>
        /// 2^bitSize − 1; ANDing a BigInteger result with it models the wraparound of a field that
        /// wide, e.g. Mask(100) keeps bits 0..99.
        /// </summary>
        static BigInteger Mask(int bitSize) => (BigInteger.One << bitSize) - 1;

        #region Job 8: create and convert

        [Fact]
        public void BitDataIsCreatedFromValuesAndConvertedToText()
        {
            // A 16-bit value prints zero-padded to its width, as four hex digits or sixteen binary
            // digits, and "0y" marks binary.
            var bits = new BitData(16, 0xA5u);
            Assert.Equal("[16b] 0x00A5", bits.ToString());
            Assert.Equal("0x00A5", bits.ToHex());
            Assert.Equal("0y0000000010100101", bits.ToBinary());
            Assert.Equal("165", bits.ToDecimal());
            Assert.Equal(0xA5u, (uint)bits);
            Assert.Equal(0xA5UL, (ulong)bits);
            Assert.Equal(0xA5L, (long)bits);

            // -1 keeps only its low 8 bits, giving 0xFF.
            Assert.Equal("[8b] 0xFF", new BitData(8, -1).ToString());
            Assert.Equal("[40b] 0xFF00000000", new BitData(40, 0xFF00000000UL).ToString());
            // Array element 0 goes to the lowest bits: the words {1, 2} read as 0x0000000200000001
            // and the bytes {1, 2, 3} as 0x030201.
            Assert.Equal("[64b] 0x0000000200000001", new BitData(64, new uint[] { 1, 2 }).ToString());
            Assert.Equal("[24b] 0x030201", new BitData(24, new byte[] { 1, 2, 3 }).ToString());
            // Three binary digits in an explicit 8-bit width are zero-extended to 0x05.
            Assert.Equal("[8b] 0x05", new BitData(8, "0y101").ToString());
            // Without a size the width comes from the digits: two hex digits give 8 bits and three
            // binary digits give 3, while a "[12b]" prefix sets 12 and zero-pads the value.
            Assert.Equal("[8b] 0x1F", new BitData("0x1F").ToString());
            Assert.Equal("[12b] 0x01F", new BitData("[12b] 0x1F").ToString());
            Assert.Equal("[3b] 0x5", new BitData("0y101").ToString());
            // Digits with no prefix are read as decimal.
            Assert.Equal(1000UL, new BitData("1000").ToUInt64());
            Assert.Equal("[8b] 0x12", new BitData(new BitData(8, 0x12u)).ToString());
            // The object overloads take a long width and accept text or another BitData; an 8-bit
            // source in a 12-bit width is zero-extended to 0x0FF.
            Assert.Equal("[12b] 0xABC", new BitData(12L, (object)"0xABC").ToString());
            Assert.Equal("[12b] 0x0FF", new BitData(12L, (object)new BitData(8, 0xFFu)).ToString());

            // Thirty decimal digits need about 97 bits, so this round trip goes past anything a
            // 64-bit conversion could carry.
            const string big = "123456789012345678901234567890";
            Assert.Equal(big, new BitData(big).ToDecimal());
            // Zero prints as "0" both for a width that is a multiple of 32 and for one that is
            // not.
            Assert.Equal("0", new BitData(70).ToDecimal());
            Assert.Equal("0", new BitData(64).ToDecimal());

            // FromString overwrites an existing 8-bit value in place; for the four-character
            // "0x3C" the test expects 4 back.
            var parsed = new BitData(8);
            Assert.Equal(4, parsed.FromString("0x3C"));
            Assert.Equal(0x3Cu, parsed.ToUInt32());
        }

        [Fact]
        public void BitDataCopiesTheWordsOfABitData32()
        {
            // Data[0] becomes bits 0..31 and Data[1] bits 32..63, so the two words read back as
            // 0x0123456789ABCDEF.
            var source = new BitData32 { Data = new uint[] { 0x89ABCDEF, 0x1234567 } };
            Assert.Equal(0x0123456789ABCDEFUL, new BitData(64L, (object)source).ToUInt64());
        }

        [Fact]
        public void BadValuesThrowITPException()
        {
            // Refused here: letters that are not hex digits, a size prefix with no closing
            // bracket, a 40-bit value with bit 39 set read as 32 bits, and a BitData made with no
            // width.
            Assert.Throws<ItpException.ITPException>(() => new BitData(8, "zz"));
            Assert.Throws<ItpException.ITPException>(() => new BitData("[4 0x1"));
            Assert.Throws<ItpException.ITPException>(() => new BitData(40, 0x1UL << 39).ToUInt32());
            Assert.Throws<ItpException.ITPException>(() => new BitData().ToUInt64());
        }

        #endregion

        #region Job 9: read and write

        [Fact]
        public void BitsAreReadAndWrittenByOffsetAndByIndexList()
        {
            // Bits 4..11 of 0x1234 are 0x23, whether the field is given as offset and length or as
            // the list "11:4".
            var bits = new BitData(16, 0x1234u);
            Assert.Equal("[8b] 0x23", bits.Read(4, 8).ToString());
            Assert.Equal("[8b] 0x23", bits.Read(IndexListFactory.CreateIndexList("11:4")).ToString());
            // A leading comma makes the leftmost item position 0, so bit 11 lands in result bit 0
            // and the field comes out bit-reversed: 0x23 (0010 0011) becomes 0xC4 (1100 0100).
            Assert.Equal("[8b] 0xC4", bits.Read(IndexListFactory.CreateIndexList(",11:4")).ToString());
            Assert.Equal(0x23u, bits.ReadUInt32(4, 8));
            Assert.Equal(0x1234UL, bits.ReadUInt64(0, 16));
            Assert.Equal(0x23u, bits.Extract(4, 8));
            Assert.Equal(0x23u, bits.Extract(IndexListFactory.CreateIndexList("11:4")));
            Assert.Equal(0x23UL, bits.Extract64(IndexListFactory.CreateIndexList("11:4")));
            // Bytes come out lowest first: 0x1234 gives 0x34, then 0x12.
            Assert.Equal(new byte[] { 0x34, 0x12 }, bits.ReadByteArray(0, 2));
            Assert.Equal("[8b] 0x23", bits.Copy(IndexListFactory.CreateIndexList("11:4")).ToString());
            var copied = new BitData(16);
            // Bits 15..12 of 0x1234 hold 0x1, which is written at offset 4 to give 0x0010.
            copied.Copy(4, bits, IndexListFactory.CreateIndexList("15:12"));
            Assert.Equal(0x0010u, copied.ToUInt32());
            copied.Copy(IndexListFactory.CreateIndexList("3,5,9:12"), bits, 0);     // bits 0..5 go to 12,11,10,9,5,3
            // Source bits 0..5 of 0x1234 are 0, 0, 1, 0, 1, 1, so bits 10, 5 and 3 are set
            // (0x428), and bit 4 from the previous copy stays: 0x438.
            Assert.Equal(0x0438u, copied.ToUInt32());

            var written = new BitData(16);
            // 0xF written at offset 4 gives 0x00F0.
            written.Write(new BitData(4, 0xFu), 4);
            Assert.Equal(0x00F0u, written.ToUInt32());
            written.Write(new BitData(4, 0x6u), IndexListFactory.CreateIndexList("1,3,5,7"));   // position 0 is bit 7
            // 0x6 is 0110: bit 7 gets 0, bit 5 gets 1, bit 3 gets 1 and bit 1 gets 0, so 0x00F0
            // becomes 0x0078.
            Assert.Equal(0x0078u, written.ToUInt32());
            // Copies 4 bits from source offset 0, the low nibble A of 0x5A, into bits 8..11.
            written.Copy(8, new BitData(8, 0x5Au), 0, 4);
            Assert.Equal(0x0A78u, written.ToUInt32());
            written.WriteUInt32(0xBEEFu, 0);
            Assert.Equal(0xBEEFu, written.ToUInt32());
            // Deposit puts 0x12 into bits 4..11, turning 0xBEEF into 0xB12F; the byte 0x77 written
            // next replaces bits 8..15.
            written.Deposit(4, 8, 0x12u);
            Assert.Equal(0xB12Fu, written.ToUInt32());
            written.WriteByteArray(new byte[] { 0x77 }, 8);
            Assert.Equal(0x772Fu, written.ToUInt32());
            var wide = new BitData(96);
            // The 64-bit value starts at bit 16, not on a 32-bit boundary, and must come back
            // whole from the same offset.
            wide.WriteUInt64(0x0123456789ABCDEFUL, 16);
            Assert.Equal(0x0123456789ABCDEFUL, wide.ReadUInt64(16));

            var resized = new BitData(16, 0x00FFu);
            // Insert pushes the bits at and above offset 4 up by the inserted width: 0x00FF
            // becomes 0x00FAF and the size grows to 20; Delete(4, 4) undoes it.
            resized.Insert(new BitData(4, 0xAu), 4);
            Assert.Equal("[20b] 0x00FAF", resized.ToString());
            resized.Delete(4, 4);
            Assert.Equal("[16b] 0x00FF", resized.ToString());
            // Append adds above the top bit: 0x5 over the 16 bits gives 0x500FF.
            resized.Append(new BitData(4, 0x5u));
            Assert.Equal("[20b] 0x500FF", resized.ToString());
            // Writing 4 bits at offset 24 of a 20-bit value grows it to 28 bits; the gap at bits
            // 20..23 reads as zero, giving 0x30500FF.
            resized.WriteMakeRoom(new BitData(4, 0x3u), 24, 4);
            Assert.Equal("[28b] 0x30500FF", resized.ToString());
            // The argument is an amount to add, not a new size: 28 + 4 = 32.
            resized.GrowSize(4);
            Assert.Equal(32, resized.BitSize);

            var single = new BitData(8);
            // Trace: bit 1 on (0x02), bit 3 on (0x0A), bit 7 flipped (0x8A), bit 0 copied from a
            // one-bit source (0x8B), then bit 3 off, leaving 0x83.
            single.SetBitOn(1);
            single.SetBit(3, 1);
            single.InvBit(7);
            single.MoveBit(0, new BitData(1, 1u), 0);
            single.SetBitOff(3);
            Assert.Equal(0x83u, single.ToUInt32());
            Assert.Equal(1, single.GetBit(7));
            Assert.True(single.IsBitOn(1) && single.IsBitOff(2));

            var filled = new BitData(40);
            // The 32-bit pattern repeats to fill all 40 bits, so the top byte is 0xA5 again;
            // Invert and IsValue apply the same repeated pattern.
            filled.Initialize(0xA5A5A5A5u);
            Assert.Equal(0xA5A5A5A5A5UL, filled.ToUInt64());
            filled.Invert(0, 40, 0xFFFFFFFFu);
            Assert.Equal(0x5A5A5A5A5AUL, filled.ToUInt64());
            Assert.True(filled.IsValue(0, 40, 0x5A5A5A5Au));
            var interleaved = new BitData(8);
            // Four bits from each source alternate, the first source at bit 0: its ones on the
            // even bits and the other's zeros on the odd bits give 0x55.
            interleaved.Interleave(0, 4, new BitData(4, 0xFu), 0, new BitData(4, 0x0u), 0);
            Assert.Equal(0x55u, interleaved.ToUInt32());
            // Only bits set in the mask are compared: 0xA5 & 0x0F is 0x5, which matches 0x05 but
            // not 0x06; the index-list form below checks the high nibble 0xA through "7:4".
            Assert.True(new BitData(8, 0xA5u).MaskedMatch(0, 8, new BitData(8, 0x05u), new BitData(8, 0x0Fu)));
            Assert.False(new BitData(8, 0xA5u).MaskedMatch(0, 8, new BitData(8, 0x06u), new BitData(8, 0x0Fu)));
            Assert.True(new BitData(8, 0xA5u).MaskedMatch(IndexListFactory.CreateIndexList("7:4"), new BitData(4, 0xAu), new BitData(4, 0xFu)));
            // A 4-bit pattern against an 8-bit field is refused.
            Assert.Throws<ItpException.ITPException>(() => new BitData(8).MaskedMatch(0, 8, new BitData(4), new BitData(8)));
        }

        [Fact]
        public void ExtractByIndexListKeepsOnlyTheFirst32Or64Indices()
        {
            // "39:0" lists 40 bits, but Extract keeps only positions 0..31, here bits 0..31, which
            // are all zero, so the set bits 32..39 are lost.
            Assert.Equal(0u, new BitData(40, 0xFF00000000UL).Extract(IndexListFactory.CreateIndexList("39:0")));
            // Eighteen hex digits make 72 bits; Extract64 keeps positions 0..63 of "69:0" and
            // drops the 0x3F above them.
            Assert.Equal(0x0123456789ABCDEFUL, new BitData("0x3F0123456789ABCDEF").Extract64(IndexListFactory.CreateIndexList("69:0")));
        }

        [Fact]
        public void GrowingReadsZeroWhereAShrinkDroppedBits()
        {
            // Shrinking to 8 bits and growing back to 16 leaves 0x00FF, not 0xFFFF, because the
            // dropped bits don't come back.
            var bits = new BitData(16, 0xFFFFu);
            bits.BitSize = 8;
            bits.BitSize = 16;
            Assert.Equal(0x00FFu, bits.ToUInt32());

            // 0xF cut to 2 bits is 0x3, and growing by 6 leaves the value at 0x03.
            bits = new BitData("[4b] 0xF");
            bits.BitSize = 2;
            bits.GrowSize(6);
            Assert.Equal(0x03u, bits.ToUInt32());
        }

        [Fact]
        public void WriteMakeRoomWritesOnlyTheBitsAskedFor()
        {
            // Only 4 bits of the 8-bit source, its low nibble 0xB, go to bits 4..7; 24 bits
            // already cover them, so the size stays and the other bits keep their ones: 0xFFFFBF.
            var bits = new BitData(24, 0xFFFFFFu);
            bits.WriteMakeRoom(new BitData(8, 0xABu), 4, 4);
            Assert.Equal(0xFFFFBFu, bits.ToUInt32());
        }

        [Fact]
        public void InitializeAndInvertInsideOneWordTouchOnlyTheirBits()
        {
            // With an all-ones pattern on the 4-bit field at offset 4, only bits 4..7 may change,
            // giving 0x00F0 for both calls.
            var bits = new BitData(16);
            bits.Initialize(4, 4, 0xFFFFFFFFu);
            Assert.Equal(0x00F0u, bits.ToUInt32());
            bits = new BitData(16);
            bits.Invert(4, 4, 0xFFFFFFFFu);
            Assert.Equal(0x00F0u, bits.ToUInt32());
        }

        #endregion

        #region Job 10: arithmetic and comparison

        [Fact]
        public void ArithmeticMatchesBigIntegerResults()
        {
            // a has 100 significant bits (its top digit 9 sets bit 99) and b has 80, so both fit
            // the 100-bit operands; sums, differences and products are masked to 100 bits, while
            // quotient and remainder need no mask.
            BigInteger a = BigInteger.Parse("0923456789ABCDEF0123456789", NumberStyles.HexNumber);
            BigInteger b = BigInteger.Parse("0FEDCBA9876543210FEDC", NumberStyles.HexNumber);
            BitData bitsA = Of(100, a), bitsB = Of(100, b);
            Assert.Equal((a + b) & Mask(100), Value(bitsA + bitsB));
            // b − a is negative, and the mask turns it into the 100-bit wrapped value BitData is
            // expected to give.
            Assert.Equal((b - a) & Mask(100), Value(bitsB - bitsA));
            Assert.Equal((a * b) & Mask(100), Value(bitsA * bitsB));
            // The divisor can be decimal text; 1000003 fits in 32 bits.
            Assert.Equal(a / 1000003, Value(bitsA / "1000003"));
            Assert.Equal(a % 1000003, Value(bitsA % new BitData(32, 1000003u)));
            Assert.Equal(a + 5, Value(bitsA + 5));
            Assert.Equal((a * 3) & Mask(100), Value(bitsA * 3));

            var field = new BitData(32, 0xFFFFFFFFu);
            // Bits 8..23 receive 0xF0 + 0x20 = 0x110, zero-extended, so 0xFFFFFFFF becomes
            // 0xFF0110FF.
            field.Add(8, 16, new BitData(8, 0xF0u), 0, 8, new BitData(8, 0x20u), 0, 8);
            Assert.Equal(0xFF0110FFu, field.ToUInt32());
            // 0x20 − 0x30 is stored as 0x1F0, nine bits wide, zero-extended to the 16-bit field,
            // giving 0xFF01F0FF.
            field.Subtract(8, 16, new BitData(8, 0x20u), 0, 8, new BitData(8, 0x30u), 0, 8);
            Assert.Equal(0xFF01F0FFu, field.ToUInt32());
            // 0x10 × 0x10 = 0x100 fills bits 0..15 as 0x0100, and then 1000 / 7 = 142 = 0x8E
            // replaces it.
            field.Multiply(0, 16, new BitData(8, 0x10u), 0, 8, new BitData(8, 0x10u), 0, 8);
            Assert.Equal(0xFF010100u, field.ToUInt32());
            field.Divide(0, 16, new BitData(16, 1000u), 0, 16, new BitData(8, 7u), 0, 8);
            Assert.Equal(0xFF01008Eu, field.ToUInt32());

            // Divisors of 2^32 and above are refused, whether given as b, an 80-bit value, or as
            // the text 0x100000000.
            Assert.Throws<ItpException.ITPException>(() => bitsA / bitsB);
            Assert.Throws<ItpException.ITPException>(() => bitsA % bitsB);
            Assert.Throws<ItpException.ITPException>(() => bitsA / "0x100000000");
        }

        [Fact]
        public void CarriesAndBorrowsStayInsideTheirField()
        {
            // Adding 1 + 1 into all 70 bits of ones leaves exactly 2, so every bit of the field is
            // rewritten, including those above 64.
            BitData sum = Ones(70);
            sum.Add(0, 70, new BitData(8, 1u), 0, 8, new BitData(8, 1u), 0, 8);
            Assert.Equal(new BigInteger(2), Value(sum));
            sum = new BitData(16, 0xFFFFu);
            // Only bits 4..11 change: they become 0x02 while the ones on both sides stay, giving
            // 0xF02F; the subtraction 3 − 1 below ends the same way.
            sum.Add(4, 8, new BitData(4, 1u), 0, 4, new BitData(4, 1u), 0, 4);
            Assert.Equal(0xF02Fu, sum.ToUInt32());

            BitData difference = Ones(70);
            difference.Subtract(0, 70, new BitData(8, 3u), 0, 8, new BitData(8, 1u), 0, 8);
            Assert.Equal(new BigInteger(2), Value(difference));
            difference = new BitData(16, 0xFFFFu);
            difference.Subtract(4, 8, new BitData(4, 3u), 0, 4, new BitData(4, 1u), 0, 4);
            Assert.Equal(0xF02Fu, difference.ToUInt32());

            // (2^192 − 1)^2 is 2^384 − 2^193 + 1, which is 1 modulo 2^192.
            Assert.Equal(BigInteger.One, Value(Ones(192) * Ones(192)));
            // With widths 96 and 160 the product is kept to 160 bits.
            Assert.Equal((Mask(96) * Mask(160)) & Mask(160), Value(Ones(96) * Ones(160)));
        }

        [Fact]
        public void BitsLeftAboveBitSizeAreNotRead()
        {
            // 0xABCD cut to 8 bits is 0xCD = 205: 205 / 2 = 102 = 0x66 and 205 % 7 = 2, and
            // neither holds if the dropped 0xAB is read.
            var shrunk = new BitData(16, 0xABCDu);
            shrunk.BitSize = 8;
            // Four bits taken from the byte 0xFF hold 15, and 15 % 7 = 1.
            var nibble = new BitData(4, new byte[] { 0xFF });
            Assert.Equal("[8b] 0x66", (shrunk / 2u).ToString());
            Assert.Equal("[8b] 0x02", (shrunk % 7u).ToString());
            Assert.Equal("[8b] 0x02", (shrunk % new BitData(8, 7u)).ToString());
            Assert.Equal("[4b] 0x1", (nibble % 7u).ToString());

            // A 36-bit value from five bytes keeps only the low nibble of 0xF0, which is zero, so
            // the value fits 32 bits and reads 5.
            Assert.Equal(5u, new BitData(36, new byte[] { 5, 0, 0, 0, 0xF0 }).ToUInt32());
            var wide = new BitData("[64b]0xFFFFFF0000000005");
            // Cutting to 40 bits drops the 0xFFFFFF above bit 39 and leaves bits 32..39 zero, so
            // the read succeeds.
            wide.BitSize = 40;
            Assert.Equal(5u, wide.ToUInt32());

            // Copying a cut value yields only its remaining bits: 0x00CD and 0x0F.
            Assert.Equal("[16b] 0x00CD", new BitData(16L, (object)shrunk).ToString());
            Assert.Equal("[8b] 0x0F", new BitData(8L, (object)nibble).ToString());
        }

        [Fact]
        public void BitDataIsComparedAndSortedByValue()
        {
            // The widths differ (16 and 8), but ordering goes by value.
            BitData five = new BitData(16, 5u), seven = new BitData(8, 7u);
            Assert.True(five < seven && five <= seven && seven > five && seven >= five);
            Assert.True(five < 7 && 7 > five);
            Assert.True(five.Compare(seven) < 0);
#pragma warning disable CS0618 // CompareTo is kept for older callers
            Assert.True(five.CompareTo(seven) < 0);
#pragma warning restore CS0618
            Assert.True(five.ValueCompare(seven) < 0);
            Assert.True(five.ValueEquals(new BitData(8, 5u)));
            // Equals also needs equal widths; ValueEquals does not.
            Assert.False(five.Equals(new BitData(8, 5u)));
            Assert.True(five.Equals(new BitData(16, 5u)));
            // Bits 0..3 of 5 and bits 4..7 of 0x50 both hold 5, so the fields compare equal.
            Assert.Equal(0, five.Compare(0, 4, new BitData(32, 0x50u), 4, 4));

            // The value comparer sorts mixed widths (8-bit 9, 16-bit 5, 8-bit 7) as 5, 7, 9.
            var sorted = new[] { new BitData(8, 9u), five, seven }.OrderBy(x => x, BitDataValueComparer.GetComparer()).ToArray();
            Assert.Equal(new uint[] { 5, 7, 9 }, sorted.Select(x => x.ToUInt32()));
        }

        #endregion

        #region Job 11: bitwise

        [Fact]
        public void BitwiseOperationsShiftsAndScans()
        {
            BitData a = new BitData(8, 0xF0u), b = new BitData(8, 0x3Cu);
            // 0xF0 with 0x3C gives OR 0xFC, AND 0x30 and XOR 0xCC.
            Assert.Equal(0xFCu, (a | b).ToUInt32());
            Assert.Equal(0x30u, (a & b).ToUInt32());
            Assert.Equal(0xCCu, (a ^ b).ToUInt32());
            Assert.Equal(0x0Fu, (~a).ToUInt32());
            Assert.Equal(0xF3u, (a | "0x03").ToUInt32());
            // The complement stays inside the 70 bits: seventeen full hex digits plus a top digit
            // of 0x3 for the two remaining bits.
            Assert.Equal("[70b] 0x3FFFFFFFFFFFFFFFF0", (~new BitData(70, 0xFu)).ToString());

            // A shift drops the bit pushed out: 0x81 gives 0x02 to the left and 0x40 to the right,
            // and a negative count is refused.
            Assert.Equal(0x02u, (new BitData(8, 0x81u) << 1).ToUInt32());
            Assert.Equal(0x40u, (new BitData(8, 0x81u) >> 1).ToUInt32());
            Assert.Throws<ItpException.ITPException>(() => new BitData(8) << -1);
            var shifted = new BitData(16, 0x00FFu);
            // Shifting field 4..11 left by 4 turns its 0x0F into 0xF0, giving 0x0F0F; shifting
            // bits 0..3 right by 1 turns 0xF into 0x7, giving 0x0F07.
            shifted.ShiftLeft(4, 8, 4);
            shifted.ShiftRight(0, 4, 1);
            Assert.Equal(0x0F07u, shifted.ToUInt32());
            // A positive count rotates toward the high end and carries bit 7 to bit 0, so 0x81
            // gives 0x03; −1 gives 0xC0.
            Assert.Equal(0x03u, new BitData(8, 0x81u).Rotate(1).ToUInt32());
            Assert.Equal(0xC0u, new BitData(8, 0x81u).Rotate(-1).ToUInt32());
            Assert.Equal(0x80u, new BitData(8, 0x01u).Reverse().ToUInt32());

            var sparse = new BitData(100);
            // FindFirst and FindLast give the lowest and highest set bit across all 100 bits, and
            // −1 when no bit is set.
            sparse.SetBitOn(37);
            sparse.SetBitOn(90);
            Assert.Equal((37, 90), (sparse.FindFirst(), sparse.FindLast()));
            Assert.Equal((-1, -1), (new BitData(8).FindFirst(), new BitData(8).FindLast()));
            Assert.Equal(2, sparse.PopCount());
            // Parity is 0 for an even count of set bits (two here) and 1 for the three bits of
            // 0x7.
            Assert.Equal(0, sparse.Parity());
            Assert.Equal(1, new BitData(16, 0x7u).Parity());

            var updated = new BitData(16, 0xFFFFu);
            // Bits 4..11 take the source's zeros, giving 0xF00F; with the mask 0x00F0, only bits
            // 4..7 then take 0xA from 0xAAAA, giving 0xF0AF.
            updated.Update(4, 8, new BitData(8, 0x00u), 0);
            Assert.Equal(0xF00Fu, updated.ToUInt32());
            updated.Update(0, 16, new BitData(16, 0xAAAAu), 0, new BitData(16, 0x00F0u), 0);
            Assert.Equal(0xF0AFu, updated.ToUInt32());

            // MAX is refused as an operation.
            Assert.Throws<ItpException.ITPException>(() =>
                new BitData(8).BitwiseOp(0, 8, a, 0, 8, b, 0, 8, EBitwiseOperation.MAX));
        }

        [Fact]
        public void BitwiseOpIntoAWiderFieldClearsOnlyThatField()
        {
            var bits = new BitData(16, 0xFFFFu);
            // 1 OR 2 = 3 from 4-bit operands lands zero-extended in the 8-bit field: bits 4..11
            // become 0x03 and bits 0..3 and 12..15 keep their ones, giving 0xF03F.
            bits.BitwiseOp(4, 8, new BitData(4, 1u), 0, 4, new BitData(4, 2u), 0, 4, EBitwiseOperation.OR);
            Assert.Equal(0xF03Fu, bits.ToUInt32());
        }

        [Fact]
        public void RandomizeReachesEveryBitOfAWord()
        {
            BitData seen = new BitData(32);
            // If each random bit is set half the time, a given bit stays clear through 200 words
            // with probability 2^−200, so the OR reaches every bit; Randomize returns the BitData
            // it filled and keeps its width.
            for (int i = 0; i < 200; i++)
                seen = seen | new BitData(32).Randomize();
            Assert.Equal(0xFFFFFFFFu, seen.ToUInt32());
            Assert.Equal(8, new BitData(8).Randomize().BitSize);
        }

        #endregion

        #region Jobs 12 and 13: ECC and CRC

        [Fact]
        public void EccCodesShowSingleDoubleAndMultiBitErrors()
        {
            uint[] masks = { 0x7, 0xB, 0xD, 0xE, 0x13, 0x15, 0x16, 0x19 };   // odd weights: one flipped bit gives an odd syndrome
            var data = new BitData(8, 0x5Au);
            // Each set data bit adds its mask by XOR: 0x5A sets bits 1, 3, 4 and 6, and here 0xB ^
            // 0xE ^ 0x13 ^ 0x16 comes to 0.
            uint ecc = data.GenerateECC(0, 8, masks);
            Assert.Equal(masks[1] ^ masks[3] ^ masks[4] ^ masks[6], ecc);

            var single = data.Copy();
            single.InvBit(2);
            var twice = single.Copy();
            twice.InvBit(5);
            // Flipping bit 2 makes the codes differ by masks[2] = 0xD, three bits set (SINGLE);
            // also flipping bit 5 gives 0xD ^ 0x15 = 0x18, two bits set (DOUBLE); with a last
            // argument of 2 instead of 3, the same 0xD is reported as MULTI.
            Assert.Equal(EEccError.NONE, Standard.CheckECC(ecc, data.GenerateECC(0, 8, masks), 3));
            Assert.Equal(EEccError.SINGLE, Standard.CheckECC(ecc, single.GenerateECC(0, 8, masks), 3));
            Assert.Equal(EEccError.DOUBLE, Standard.CheckECC(ecc, twice.GenerateECC(0, 8, masks), 3));
            Assert.Equal(EEccError.MULTI, Standard.CheckECC(ecc, single.GenerateECC(0, 8, masks), 2));

            // Four masks don't cover the 8 data bits.
            Assert.Throws<ItpException.ITPException>(() => data.GenerateECC(0, 8, new uint[4]));
        }

        [Fact]
        public void CrcOfTheStandardCheckMessage()
        {
            var message = new BitData(72, Encoding.ASCII.GetBytes("123456789"));
            // Each Crc names a width and a polynomial (32 and 0x04C11DB7, 16 and 0x1021, 8 and
            // 0x07), followed by further settings, and all three run over the same 72 bits.
            Assert.Equal(0xCBF43926u, message.GenerateCRC(0, 72, new Crc(32, 0x04C11DB7, 0xFFFFFFFF, true, true, 0xFFFFFFFF)));
            Assert.Equal(0x29B1u, message.GenerateCRC(0, 72, new Crc(16, 0x1021, 0xFFFF, false, false, 0)));
            Assert.Equal(0xF4u, message.GenerateCRC(0, 72, new Crc(8, 0x07, 0, false, false, 0)));
        }

        #endregion

        #region Job 14: Standard helpers

        [Fact]
        public void StandardHelpersCountAndConvert()
        {
            // Each count rounds up: n bits need (n + size − 1) / size chunks, so 0 gives 0, one
            // full chunk gives 1 and one more bit gives 2.
            Assert.Equal(new uint[] { 0, 1, 1, 2 }, new uint[] { 0, 1, 32, 33 }.Select(Standard.BitsToDwordCount));
            Assert.Equal(new uint[] { 0, 1, 1, 2 }, new uint[] { 0, 1, 64, 65 }.Select(Standard.BitsToQwordCount));
            Assert.Equal(new uint[] { 0, 1, 1, 2 }, new uint[] { 0, 1, 16, 17 }.Select(Standard.BitsToWordCount));
            Assert.Equal(new uint[] { 0, 1, 1, 2 }, new uint[] { 0, 1, 8, 9 }.Select(Standard.BitsToByteCount));
            Assert.Equal(new uint[] { 0, 1, 1, 2 }, new uint[] { 0, 1, 4, 5 }.Select(Standard.BitsToNibbleCount));
            Assert.Equal(new uint[] { 0, 1, 1, 2 }, new uint[] { 0, 1, 10, 11 }.Select(n => Standard.BitsToChunkCount(n, 10)));

            // Each UTF-16 unit fills 16 bits with the first character lowest: 'H' (0x48) in bits
            // 0..15 and 'i' (0x69) above it.
            BitData text = Standard.UnicodeToBitData("Hi");
            Assert.Equal("[32b] 0x00690048", text.ToString());
            Assert.Equal("Hi", Standard.BitDataToUnicode(text));
            // A 64-bit value holds two zero units after "Hi", and they don't come back as
            // characters; null gives the empty string.
            Assert.Equal("Hi", Standard.BitDataToUnicode(Standard.UnicodeToBitData("Hi", 64)));
            Assert.Equal("", Standard.BitDataToUnicode(null));

            string nl = Environment.NewLine;
            // With 4, each row holds 8 hex digits of the 80-bit value, lowest first and numbered
            // from 0; the last row holds only 0x0123 and is padded on the left with spaces.
            Assert.Equal("0: CDEF0123" + nl + "1: 456789AB" + nl + "2:     0123" + nl,
                Standard.BitDataToHexArrayString(new BitData("0x0123456789ABCDEF0123"), 4));
        }

        #endregion
    }
}
