using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Intel.DAL.Common.BinaryUtilities
{
    public interface IIndexRange
    {
        int First { get; }
        int Last { get; }
    }

    public static class Standard
    {
        /// <summary>
        /// this calculates how many chunks of the specified size are needed (rounds up)
        /// </summary>
        public static uint BitsToChunkCount(uint o4BitSize, uint o4ChunkBitSize)
        {
            // this is faster than ceiling... % is faster than **
            return (o4BitSize / o4ChunkBitSize) + ((0-(o4BitSize % o4ChunkBitSize)) >> 31); // this must remain a >>, not an <<
        }
        /// <summary>
        /// this calculates how many quad words are needed (rounds up)
        /// </summary>
        public static uint BitsToQwordCount(uint o4BitSize)
        {
            // The low six bits are the remainder; 0 minus a nonzero remainder wraps to a value
            // with bit 31 set, which adds 1. Example: 65 bits gives 1 + 1 = 2, 64 bits gives 1 + 0
            // = 1.
            return (o4BitSize >> 6) + ((0 - (o4BitSize & 63U)) >> 31); // this must remain a >>, not an <<
        }
        /// <summary>
        /// this calculates how many double words are needed (rounds up)
        /// </summary>
        public static uint BitsToDwordCount(uint o4BitSize)
        {
            // C# masks a uint shift count to five bits, so this picks bit (n mod 32) of the
            // constant, which is clear only at position 0. Example: 33 bits gives 1 + bit 1 = 2.
            return (o4BitSize >> 5) + ((0xfffffffeU >> (int)o4BitSize) & 1U); // this must remain a >>, not an <<
        }
        /// <summary>
        /// this calculates how many words are needed (rounds up)
        /// </summary>
        public static uint BitsToWordCount(uint o4BitSize)
        {
            // Bits 0 and 16 of the constant are clear, so nothing is added when the size is a
            // multiple of 16. Example: 17 bits gives 1 + 1 = 2.
            return (o4BitSize >> 4) + ((0xfffefffeU >> (int)o4BitSize) & 1U); // this must remain a >>, not an <<
        }
        /// <summary>
        /// this calculates how many bytes are needed (rounds up)
        /// </summary>
        public static uint BitsToByteCount(uint o4BitSize)
        {
            // Bits 0, 8, 16 and 24 of the constant are clear. Example: 9 bits gives 1 + 1 = 2.
            return (o4BitSize >> 3) + ((0xFEFEFEFEU >> (int)o4BitSize) & 1U); // this must remain a >>, not an <<
        }
        /// <summary>
        /// this calculates how many nybbles are needed (rounds up)
        /// </summary>
        public static uint BitsToNibbleCount(uint o4BitSize)
        {
            // Every fourth bit of the constant, starting at bit 0, is clear. Example: 5 bits gives
            // 1 + 1 = 2.
            return (o4BitSize >> 2) + ((0xEEEEEEEEU >> (int)o4BitSize) & 1U); // this must remain a >>, not an <<
        }

        /// <summary>
        /// Mainstream ECC-visibility test, returns NONE, SINGLE, DOUBLE or MULTI
        /// </summary>
        public static EEccError CheckECC(uint c_o4ECC_A, uint c_o4ECC_B, uint c_o4MultiThreshold)
        {
            EEccError eResultingEccType = EEccError.NONE;
            // The XOR holds the bits where the two codes differ; zero means NONE.
            int c_o4XorECC_A_B = (int)(c_o4ECC_A ^ c_o4ECC_B);
            if (c_o4XorECC_A_B != 0)
            {
                int c_o4PopCntECC_A_B = new BitData(32,c_o4XorECC_A_B).PopCount(0, 32);
                // An even number of differing bits is DOUBLE whatever the threshold; an odd number
                // is SINGLE up to the threshold and MULTI above it.
                if ((c_o4PopCntECC_A_B & 0x1) == 0)
                {
                    eResultingEccType = EEccError.DOUBLE;
                }
                else
                {
                    if (c_o4PopCntECC_A_B <= c_o4MultiThreshold)
                    {
                        eResultingEccType = EEccError.SINGLE;
                    }
                    else
                    {
                        eResultingEccType = EEccError.MULTI;
                    }
                }
            }
            return eResultingEccType;
        }

        #region BitData conversion

        /// <summary>
        /// this function returns a BitData value that has a width equal to the size of the passed string in UNICODE format
        /// </summary>
        public static BitData UnicodeToBitData(string str)
        {
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
            // UTF-16 takes two bytes per char, so "Hi" becomes 4 bytes and 32 bits.
            return new BitData(bytes.Length << 3, bytes);
        }
        /// <summary>
        /// this function returns a BitData value of the given width holding the passed string in UNICODE format
        /// </summary>
        public static BitData UnicodeToBitData(string str, int bitSize)
        {
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
            return new BitData(bitSize, bytes);
        }
        /// <summary>
        /// this function returns a string given the source BitData in unicode format
        /// </summary>
        public static string BitDataToUnicode(BitData src)
        {
            if (src == null)
            {
                return "";
            }
            int byteCount = (int)Standard.BitsToByteCount((uint)src.BitSize);
            byte[] bytes = new byte[byteCount];
            // BlockCopy copies in memory byte order, so the first char comes from the low bytes of
            // Data.
            Buffer.BlockCopy(src.Data, 0, bytes, 0, byteCount);
            // Zero chars are trimmed so that padding from a width wider than the string, such as
            // "Hi" in 64 bits, does not show up as trailing NULs.
            return System.Text.Encoding.Unicode.GetString(bytes).TrimEnd((char)0);
        }

        #endregion BitData conversion

        public static string BitDataToHexArrayString(BitData src, int bytesPerLine)
        {
            string hex = src.ToHex(0, src.BitSize);
            int hexLength = hex.Length;
            int nibblesPerLine = bytesPerLine << 1;
            // Same round-up as BitsToChunkCount: 20 nibbles at 8 per line give 2 + 1 = 3 lines.
            int linesRequired = hexLength / nibblesPerLine + (int)((uint)(0-(hexLength % nibblesPerLine)) >> 31);
            int nibblesOnLastLine = hexLength % nibblesPerLine;
            if (nibblesOnLastLine == 0)
            {
                nibblesOnLastLine = nibblesPerLine;
            }
            int offsetWidthNeeded = linesRequired.ToString().Length;
            int offsetWidthRemaining = offsetWidthNeeded; // account for the line number
            int newLineLength = Environment.NewLine.Length;
            int linePrefixLength = 2 + offsetWidthNeeded + 1 + newLineLength;
            StringBuilder dst = new StringBuilder((nibblesPerLine + linePrefixLength) * linesRequired);
            // Line numbers are padded to the width of the line count; one space is dropped each
            // time the number gains a digit, at 10, 100 and so on.
            string spaces = offsetWidthRemaining <= 1 ? "" : new String(' ', offsetWidthRemaining - 1);
            int hexOffset = linesRequired <= 1 ? 0 : hexLength - nibblesPerLine;
            int power = 10;
            int powerLimit = power - 1;
            string currentLineNumber;
            for (int lines = 0; lines < (linesRequired - 1); ++lines)
            {
                currentLineNumber = lines.ToString();
                dst.Append(spaces).Append(currentLineNumber).Append(": ").AppendLine(hex.Substring(hexOffset, nibblesPerLine));
                hexOffset -= nibblesPerLine;
                if (lines == powerLimit)
                {
                    spaces = spaces.Length > 1 ? spaces.Substring(0, spaces.Length - 1) : "";
                    power = power * 10;
                    powerLimit = power - 1;
                }

            }
            // A short top line leaves the offset negative, for example -4 for 20 nibbles at 8 per
            // line.
            if (hexOffset < 0)
            {
                hexOffset = 0;
            }
            currentLineNumber = (linesRequired - 1).ToString();
            string filler = new String(' ',nibblesPerLine - nibblesOnLastLine);
            dst.Append(spaces).Append(currentLineNumber).Append(": ").Append(filler).AppendLine(hex.Substring(hexOffset, nibblesOnLastLine));

            return dst.ToString();
        }

    }

    [Serializable]
    public class BitDataValueComparer : IComparer<BitData>
    {

        public BitDataValueComparer() { }
        public static BitDataValueComparer GetComparer()
        {
            return instance;
        }

        #region IComparer<BitData> Members

        public int Compare(BitData x, BitData y)
        {
            // x must not be null; values of different widths are ordered by value alone.
            return x.ValueCompare(y);
        }

        #endregion

        static readonly BitDataValueComparer instance = new BitDataValueComparer();
    }


}
