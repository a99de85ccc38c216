using System;

namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// Represents a class to calculate Cyclic Redundancy Checks
/// </summary>
public class Crc
{
    /// <summary>
    /// Constructs a new Crc
    /// </summary>
    /// <param name="o4Width">The width of this Crc (8, 16, or 32)</param>
    /// <param name="o4Polynomial">The poly parameter</param>
    /// <param name="o4InitialValue">The initial crc value</param>
    /// <param name="bReflectIn">Whether or not to reflect the input</param>
    /// <param name="bReflectOut">Whether or not to reflect the output</param>
    /// <param name="o4XorOut">Value to XOR with the output result.</param>
    public Crc(uint o4Width, 
               uint o4Polynomial, 
               uint o4InitialValue,
               bool bReflectIn,
               bool bReflectOut,
               uint o4XorOut)
    {
        // Build the crc table
        m_ao4CrcTable = new uint[0x100];

        // Width must be between 1 and 32; the masks below shift by 32 - width, e.g. width 16 gives
        // 0xFFFFFFFF >> 16 = 0xFFFF.
        m_o4Width = o4Width;
        m_o4InitialValue = o4InitialValue;
        if (!bReflectIn)
        {
            // Both table forms produce entries in reflected bit order, so a non-reflected initial
            // value is reversed across the width to match.
            m_o4InitialValue = new BitData(o4Width, m_o4InitialValue).Reverse().ToUInt32();
        }
        m_bReflectIn = bReflectIn;
        m_bReflectOut = bReflectOut;
        m_o4XorOut = o4XorOut;

        if (bReflectIn)
        {
            // If bitReverse, reverse the polynomial as well.
            o4Polynomial = (o4Polynomial << 16) | (o4Polynomial >> 16);
            o4Polynomial = ((o4Polynomial & 0xFF00FF00) >> 8) | ((o4Polynomial & 0x00FF00FF) << 8);
            o4Polynomial = ((o4Polynomial & 0xF0F0F0F0) >> 4) | ((o4Polynomial & 0x0F0F0F0F) << 4);
            o4Polynomial = ((o4Polynomial & 0xCCCCCCCC) >> 2) | ((o4Polynomial & 0x33333333) << 2);
            o4Polynomial = ((o4Polynomial & 0xAAAAAAAA) >> 1) | ((o4Polynomial & 0x55555555) << 1);
            // Moves the reversed polynomial into the low width bits, e.g. width 16, 0x8005 becomes
            // 0xA001.
            o4Polynomial >>= (int)(32 - o4Width);
            
            for (int i = 0; i < 0x100; ++i)
            {
                uint o4Crc = (uint) i;
                for (int j = 0; j < 8; ++j)
                {
                    o4Crc = (o4Crc >> 1) ^ ((o4Crc & 0x01) != 0 ? o4Polynomial : 0);
                }
                m_ao4CrcTable[i] = o4Crc & (0xFFFFFFFF>>(int)(32-o4Width));
            }
        }
        else
        {
            uint o4HighBit = 0x80000000;
            // Places the polynomial's top bit at bit 31 so the high-bit test works for any width,
            // e.g. width 8, 0x07 becomes 0x07000000.
            o4Polynomial <<= (int) (32-o4Width);
            
            for (int i = 0; i < 0x100; ++i)
            {
                uint o4Crc = (uint) i;
                // Reverses the index byte and moves it to the top byte, so the MSB-first register
                // consumes it in reflected order.
                o4Crc = ((o4Crc & 0xF0F0F0F0) >> 4) | ((o4Crc & 0x0F0F0F0F) << 4);
                o4Crc = ((o4Crc & 0xCCCCCCCC) >> 2) | ((o4Crc & 0x33333333) << 2);
                o4Crc = ((o4Crc & 0xAAAAAAAA) >> 1) | ((o4Crc & 0x55555555) << 1);
                o4Crc <<= 24;
                for (int j = 0; j < 8; ++j)
                {
                    o4Crc = (o4Crc << 1) ^ ((o4Crc & o4HighBit) != 0 ? o4Polynomial : 0);
                }
                // Reverses the finished register, so its top width bits land in the low width bits
                // kept by the mask.
                o4Crc = (o4Crc << 16) | (o4Crc >> 16);
                o4Crc = ((o4Crc & 0xFF00FF00) >> 8) | ((o4Crc & 0x00FF00FF) << 8);
                o4Crc = ((o4Crc & 0xF0F0F0F0) >> 4) | ((o4Crc & 0x0F0F0F0F) << 4);
                o4Crc = ((o4Crc & 0xCCCCCCCC) >> 2) | ((o4Crc & 0x33333333) << 2);
                o4Crc = ((o4Crc & 0xAAAAAAAA) >> 1) | ((o4Crc & 0x55555555) << 1);
                m_ao4CrcTable[i] = o4Crc & (0xFFFFFFFF>>(int)(32-o4Width));
            }
        }

    }

    // Internal variables
    internal uint m_o4Width;
    internal uint[] m_ao4CrcTable;
    internal uint m_o4InitialValue;
    internal bool m_bReflectIn;
    internal bool m_bReflectOut;
    internal uint m_o4XorOut;
}
