using System;
using System.Text;
using Intel.DAL.Common.BinaryUtilities;

namespace Example
{
    /// <summary>
    /// The library's short example: an index list, a BitData field read through it,
    /// BitData addition and a CRC-32.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // "7:0,12": the rightmost item is position 0, so position 0 is bit 12 and positions 1..8 are bits 0..7
            IndexList field = IndexListFactory.CreateIndexList("7:0,12");
            Console.WriteLine("index list " + field + ": " + field.Count + " indices, position 8 is bit " + field[8]);

            BitData register = new BitData(16, 0x10A5u);
            Console.WriteLine("bits " + field + " of " + register.ToHex() + ": " + ((BitData)register.Read(field)).ToHex());

            BitData sum = new BitData(16, 0x1234u) + new BitData(16, 0x0FFFu);
            Console.WriteLine("0x1234 + 0x0FFF = " + sum.ToHex());

            // CRC-32: message byte k at bits 8k..8k+7
            BitData message = new BitData(72, Encoding.ASCII.GetBytes("123456789"));
            Crc crc32 = new Crc(32, 0x04C11DB7, 0xFFFFFFFF, true, true, 0xFFFFFFFF);
            Console.WriteLine("CRC-32 of \"123456789\" = 0x" + message.GenerateCRC(0, message.BitSize, crc32).ToString("X8"));
        }
    }
}
