using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


namespace Intel.DAL.Common.BinaryUtilities
{
#region Class BitData

    /// <summary>
    /// Class used to efficiently represent and manipulate a sequence of bits.  It was not a goal of this
    /// class to handle complex mathematical operations, but only simple assignment, comparison and basic
    /// arithmetic operators.  This class is optimized to do this in a fast way and not have to allocate
    /// space to work with the data.  The bit arrays can also grow to large bit counts as needed and can
    /// alter bit alignment on the fly, left and right bit shifting for values of any bit separation.
    /// </summary>
    [Serializable]
    public class BitData : DataStore, IComparable<BitData>
    {
        #region Member fields and limits

        /// <summary>
        /// Maximum number of bits this class can hold
        /// </summary>
        private const Int64 c_u8maxCapacity = Int32.MaxValue;

        /// <summary>
        /// Number of bits of data of this class
        /// </summary>
        private Int32 _bitSize;

        /// <summary>
        /// Random number generator used by the Randomize members
        /// </summary>
        private Random m_cRandom;

        /// <summary>
        /// Number of bits needed per decimal digit
        /// </summary>
        private const double LOG_2_10 = 3.321928094887362;

        /// <summary>
        /// Maximum DWORD count the internal array is grown to
        /// </summary>
        private const Int32 MaxDwordSize = 67108864;

        #endregion



        #region DataStore overrides

        /// <summary>
        /// Gets the smallest number of bits this class can address
        /// </summary>
        public override int BitGranularity
        {
            get { return 1; }
        }


        /// <summary>
        /// Gets the maximum number of bits this class can hold
        /// </summary>
        public override long MaxBitSize
        {
            get { return c_u8maxCapacity; }
        }


        /// <summary>
        /// Gets whether the size of this class can change
        /// </summary>
        public override bool IsResizable
        {
            get { return true; }
        }


        /// <summary>
        /// Gets whether the data of this class is read only
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }


        /// <summary>
        /// Gets whether access to this class is synchronized
        /// </summary>
        public override bool IsSynchronized
        {
            get { return false; }
        }


        /// <summary>
        /// Gets the object used to synchronize access to the data
        /// </summary>
        public override object SyncRoot
        {
            // The lock object is the current DWORD array, so it changes whenever a resize
            // reallocates it.
            get { return Data.SyncRoot; }
        }


        /// <summary>
        /// Gets or sets the number of bits of data of this class as a 64-bit value
        /// </summary>
        public override long LongBitSize
        {
            get { return BitSize; }
            set
            {
                // The range is checked before the narrowing cast, as in every long overload,
                // because an out-of-range long would otherwise wrap to an unrelated int.
                if (value > c_u8maxCapacity)
                {
                    throw new ItpException.ITPException("Maximum bit size supported is 2^31");
                }
                BitSize = (int)value;
            }
        }


        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>Returns the copy</returns>
        public override DataStore Clone()
        {
            // The clone has an exact-size array holding only the bits within BitSize, and no
            // random generator.
            return Copy();
        }


        /// <summary>
        /// Creates a new object of the same bit size as this one
        /// </summary>
        /// <returns>Returns the new object</returns>
        public override DataStore CreateSizeClone()
        {
            // The new object has the same size with all bits zero, since a new array is zeroed.
            return new BitData(_bitSize);
        }


        /// <summary>
        /// Reads the bits at the given indices into a new object
        /// </summary>
        /// <param name="indices">The bit positions to read</param>
        /// <returns>Returns the bits read</returns>
        public override DataStore Read(IndexList indices)
        {
            return Copy(indices);
        }


        /// <summary>
        /// Reads a range of bits into a new object
        /// </summary>
        /// <param name="bitOffset">The starting bit position</param>
        /// <param name="bitSize">The number of bits to read</param>
        /// <returns>Returns the bits read</returns>
        public override DataStore Read(int bitOffset, int bitSize)
        {
            return Copy(bitOffset, bitSize);
        }


        /// <summary>
        /// Reads a range of bits into a new object
        /// </summary>
        /// <param name="bitOffset">The starting bit position</param>
        /// <param name="bitSize">The number of bits to read</param>
        /// <returns>Returns the bits read</returns>
        public override DataStore Read(long bitOffset, long bitSize)
        {
            if (bitOffset + bitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            return Copy((int)bitOffset, (int)bitSize);
        }


        /// <summary>
        /// Writes the given data into this object at the given bit position
        /// </summary>
        /// <param name="data">The data to write</param>
        /// <param name="bitOffset">The bit position to write to</param>
        public override void Write(DataStore data, int bitOffset)
        {
            // This object is not grown, so its array must already cover bitOffset + data.BitSize
            // bits.
            if (bitOffset + data.BitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Copy(bitOffset, data as BitData, 0, data.BitSize);
        }


        /// <summary>
        /// Writes the given data into this object at the given bit position
        /// </summary>
        /// <param name="data">The data to write</param>
        /// <param name="bitOffset">The bit position to write to</param>
        public override void Write(DataStore data, long bitOffset)
        {
            if (bitOffset + data.BitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Copy((int)bitOffset, data as BitData, 0, data.BitSize);
        }


        /// <summary>
        /// Writes the given data into this object at the given bit positions
        /// </summary>
        /// <param name="data">The data to write</param>
        /// <param name="indices">The bit positions to write to</param>
        public override void Write(DataStore data, IndexList indices)
        {
            if (indices.Count + data.BitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }

            // Source bits are used in order across the ranges. A range whose iHigh is above iLow
            // is written reversed, so its first source bit lands at iHigh, mirroring the gather in
            // Copy(IndexList).
            Int32 o4SrcOffset = 0;
            for (var o4 = 0; o4 < indices.RangeCount; ++o4)
            {
                int iHigh, iLow;
                indices.GetNthRange(o4, out iHigh, out iLow);
                if (iHigh <= iLow)
                {
                    Int32 cnt = iLow - iHigh + 1;
                    Copy(iHigh, data as BitData, o4SrcOffset, cnt);
                    o4SrcOffset += cnt;
                }
                else
                {
                    Int32 cnt = iHigh - iLow + 1;
                    Copy(iLow, data as BitData, o4SrcOffset, cnt);
                    Reverse(iLow, cnt);
                    o4SrcOffset += cnt;
                }
            }
        }


        /// <summary>
        /// Writes a number of bits of the given data into this object at the given bit position
        /// </summary>
        /// <param name="data">The data to write</param>
        /// <param name="bitDstOffset">The bit position to write to</param>
        /// <param name="bitSize">The number of bits to write</param>
        public override void Write(DataStore data, int bitDstOffset, int bitSize)
        {
            if (bitDstOffset + data.BitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            // The first bitSize bits of data are copied.
            Copy(bitDstOffset, data as BitData, 0, bitSize);
        }


        /// <summary>
        /// Writes a number of bits of the given data into this object at the given bit position
        /// </summary>
        /// <param name="data">The data to write</param>
        /// <param name="bitDstOffset">The bit position to write to</param>
        /// <param name="bitSize">The number of bits to write</param>
        public override void Write(DataStore data, long bitDstOffset, long bitSize)
        {
            if (bitDstOffset + data.BitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Copy((int)bitDstOffset, data as BitData, 0, (int)bitSize);
        }


        /// <summary>
        /// Copies a portion of the given data into this object
        /// </summary>
        /// <param name="bitOffsetDst">The bit position to copy to</param>
        /// <param name="data">The data to copy from</param>
        /// <param name="bitOffsetSrc">The bit position to copy from</param>
        /// <param name="bitSize">The number of bits to copy</param>
        public override void Copy(int bitOffsetDst, DataStore data, int bitOffsetSrc, int bitSize)
        {
            Copy(bitOffsetDst, data as BitData, bitOffsetSrc, bitSize);
        }


        /// <summary>
        /// Copies a portion of the given data into this object
        /// </summary>
        /// <param name="bitOffsetDst">The bit position to copy to</param>
        /// <param name="data">The data to copy from</param>
        /// <param name="bitOffsetSrc">The bit position to copy from</param>
        /// <param name="bitSize">The number of bits to copy</param>
        public override void Copy(long bitOffsetDst, DataStore data, long bitOffsetSrc, long bitSize)
        {
            if (bitOffsetDst + bitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Copy((int)bitOffsetDst, data as BitData, (int)bitOffsetSrc, (int)bitSize);
        }


        /// <summary>
        /// Copies the bits at the given indices of the source into this object
        /// </summary>
        /// <param name="bitOffsetDst">The bit position to copy to</param>
        /// <param name="dataSrc">The data to copy from</param>
        /// <param name="indicesSrc">The bit positions of the source to copy</param>
        public override void Copy(int bitOffsetDst, DataStore dataSrc, IndexList indicesSrc)
        {
            Write((dataSrc as BitData).Copy(indicesSrc), bitOffsetDst);
        }


        /// <summary>
        /// Copies the bits at the given indices of the source into this object
        /// </summary>
        /// <param name="bitOffsetDst">The bit position to copy to</param>
        /// <param name="dataSrc">The data to copy from</param>
        /// <param name="indicesSrc">The bit positions of the source to copy</param>
        public override void Copy(long bitOffsetDst, DataStore dataSrc, IndexList indicesSrc)
        {
            if (bitOffsetDst + indicesSrc.Count > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Write((dataSrc as BitData).Copy(indicesSrc), (int)bitOffsetDst);
        }


        /// <summary>
        /// Copies bits of the source into the given indices of this object, zero filling
        /// the indices the source can't fill
        /// </summary>
        /// <param name="indicesDst">The bit positions to copy to</param>
        /// <param name="dataSrc">The data to copy from</param>
        /// <param name="bitOffsetSrc">The bit position of the source to copy from</param>
        public override void Copy(IndexList indicesDst, DataStore dataSrc, int bitOffsetSrc)
        {
            // An offset equal to the source size is rejected too, so an empty source always
            // throws.
            if (bitOffsetSrc < 0 || bitOffsetSrc >= dataSrc.BitSize)
            {
                throw new ItpException.ITPException(string.Format("bitOffsetSrc of {0} is outside the range of dataSrc.BitSize of {1}", bitOffsetSrc, dataSrc.BitSize));
            }

            Int32 o4DstSize = indicesDst.Count;
            Int32 o4SrcRmnd = dataSrc.BitSize - bitOffsetSrc;
            // Example: 10 indices with a 16-bit source at offset 12 copy 4 bits and zero 6
            // indices.
            Int32 o4CopySize = (o4SrcRmnd < o4DstSize) ? o4SrcRmnd : o4DstSize;

            // A contiguous ascending list is a plain range, so the bits go straight in without a
            // temporary.
            if (indicesDst.IsContiguous && indicesDst.IsAscending)
            {
                Copy(indicesDst.First, (BitData)dataSrc, bitOffsetSrc, o4CopySize);
                if (o4CopySize < o4DstSize)
                {
                    Initialize(indicesDst.First + o4CopySize, o4DstSize - o4CopySize, 0);
                }
            }
            else
            {
                // Otherwise the bits go into a temporary, which is zero-padded for the indices the
                // source can't fill and then scattered by Write.
                BitData cBitDataTmp = ((BitData)dataSrc).Copy(bitOffsetSrc, o4CopySize);
                if (o4CopySize < o4DstSize)
                {
                    cBitDataTmp.GrowSize(o4DstSize);
                    cBitDataTmp.Initialize(o4CopySize, cBitDataTmp.BitSize - o4CopySize, 0);
                }
                Write(cBitDataTmp, indicesDst);
            }
        }


        /// <summary>
        /// Copies bits of the source into the given indices of this object
        /// </summary>
        /// <param name="indicesDst">The bit positions to copy to</param>
        /// <param name="dataSrc">The data to copy from</param>
        /// <param name="bitOffsetSrc">The bit position of the source to copy from</param>
        public override void Copy(IndexList indicesDst, DataStore dataSrc, long bitOffsetSrc)
        {
            if (bitOffsetSrc + indicesDst.Count > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Copy(indicesDst, dataSrc, (int)bitOffsetSrc);
        }


        /// <summary>
        /// Reads 32 bits from the given bit position
        /// </summary>
        public override uint ReadUInt32(int bitOffset)
        {
            // Extract32 doesn't mask, so bits past BitSize can appear in the upper part.
            return Extract32(bitOffset);
        }


        /// <summary>
        /// Reads up to 32 bits from the given bit position
        /// </summary>
        public override uint ReadUInt32(int bitOffset, int bitSize)
        {
            return Extract(bitOffset, bitSize);
        }


        /// <summary>
        /// Reads up to 32 bits from the given bit position
        /// </summary>
        public override uint ReadUInt32(long bitOffset, long bitSize)
        {
            return Extract((int)bitOffset, (int)bitSize);
        }


        /// <summary>
        /// Reads 64 bits from the given bit position
        /// </summary>
        public override ulong ReadUInt64(int bitOffset)
        {
            // The low word comes from bitOffset and the high word from bitOffset + 32.
            return Extract32(bitOffset) | ((ulong)Extract32(bitOffset + 32) << 32);
        }


        /// <summary>
        /// Reads up to 64 bits from the given bit position
        /// </summary>
        public override ulong ReadUInt64(int bitOffset, int bitSize)
        {
            if (bitSize <= 32)
            {
                return Extract(bitOffset, bitSize);
            }
            // The part above 32 bits is sized and shifted into the high half; the low 32 bits are
            // read whole.
            return ((ulong)Extract(bitOffset + 32, bitSize - 32) << 32) | Extract32(bitOffset);
        }


        /// <summary>
        /// Reads up to 64 bits from the given bit position
        /// </summary>
        public override ulong ReadUInt64(long bitOffset, long bitSize)
        {
            if (bitSize <= 32L)
            {
                return Extract((int)bitOffset, (int)bitSize);
            }
            return ((ulong)Extract((int)bitOffset + 32, (int)bitSize - 32) << 32) | Extract32((int)bitOffset);
        }


        /// <summary>
        /// Reads 32 bits from the given bit position
        /// </summary>
        public override uint ReadUInt32(long bitOffset)
        {
            if (bitOffset > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            return Extract32((int)bitOffset);
        }


        /// <summary>
        /// Reads 64 bits from the given bit position
        /// </summary>
        public override ulong ReadUInt64(long bitOffset)
        {
            if (bitOffset > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            return Extract32((int)bitOffset) | ((ulong)Extract32((int)bitOffset + 32) << 32);
        }


        /// <summary>
        /// Writes 32 bits at the given bit position
        /// </summary>
        public override void WriteUInt32(uint data, int bitOffset)
        {
            Deposit32(bitOffset, data);
        }


        /// <summary>
        /// Writes 64 bits at the given bit position
        /// </summary>
        public override void WriteUInt64(ulong data, int bitOffset)
        {
            // The low 32 bits go first, then the high 32 at bitOffset + 32, overwriting 64 bits.
            Deposit32(bitOffset, (uint)data);
            Deposit32(bitOffset + 32, (uint)(data >> 32));
        }


        /// <summary>
        /// Writes 32 bits at the given bit position
        /// </summary>
        public override void WriteUInt32(uint data, long bitOffset)
        {
            if (bitOffset > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Deposit32((int)bitOffset, data);
        }


        /// <summary>
        /// Writes 64 bits at the given bit position
        /// </summary>
        public override void WriteUInt64(ulong data, long bitOffset)
        {
            if (bitOffset > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Deposit32((int)bitOffset, (uint)data);
            Deposit32((int)bitOffset + 32, (uint)(data >> 32));
        }


        /// <summary>
        /// Writes up to 32 bits at the given bit position
        /// </summary>
        public override void WriteUInt32(uint data, long bitOffset, int bitSize)
        {
            if (bitOffset > c_u8maxCapacity)
            {
                throw new ArgumentOutOfRangeException("bitOffset", "BitData can't handle a bit offset requiring more than 31bits");
            }
            Deposit((int)bitOffset, bitSize, data);
        }


        /// <summary>
        /// Determines whether the bits of the given range match the value for every bit set in the mask
        /// </summary>
        /// <param name="bitOffset">The starting bit position to check</param>
        /// <param name="bitSize">The number of bits to check</param>
        /// <param name="value">The value to match</param>
        /// <param name="mask">The mask of bits to compare</param>
        /// <returns>Returns true if all masked bits match</returns>
        public override bool MaskedMatch(int bitOffset, int bitSize, DataStore value, DataStore mask)
        {
            // Value and mask are read word by word from their own bit 0 and lined up against this
            // object's bits from bitOffset. The first mismatch stops the scan. Value and mask must
            // both be exactly bitSize bits, or it throws.
            var fMatch = true;
            var bdValue = value as BitData;
            var bdMask = mask as BitData;
            if (bitSize != value.BitSize || bitSize != mask.BitSize)
            {
                throw new ItpException.ITPException("The mask and match value bit sizes must precisely match the bitSize being checked.");
            }

            Int32 o4Cnt = bitSize;
            Int32 o4Indx = -1;
            while (fMatch && 0 != o4Cnt)
            {
                UInt32 o4Mask = bdMask.m_ao4Data[++o4Indx];
                UInt32 o4Data;
                if (o4Cnt >= 32)
                {
                    o4Cnt -= 32;
                    // nothing to compare when no mask bits are set
                    if (0 == o4Mask)
                    {
                        // The count was already lowered, so skipping the read still moves the scan
                        // on.
                        continue;
                    }
                    o4Data = Extract32(bitOffset + (o4Indx << 5));
                }
                else
                {
                    // The last partial DWORD trims the mask to the bits left; 5 bits give 0x1F.
                    o4Mask &= (1U << o4Cnt) - 1U;
                    if (0 == o4Mask)
                    {
                        // No mask bits remain in the tail and every earlier word matched, so the
                        // result stays true.
                        break;
                    }
                    o4Data = Extract(bitOffset + (o4Indx << 5), o4Cnt);
                    o4Cnt = 0;
                }
                // The value word is not trimmed, but the trimmed mask already covers it.
                fMatch = (bdValue.m_ao4Data[o4Indx] & o4Mask) == (o4Data & o4Mask);
            }
            return fMatch;
        }


        /// <summary>
        /// Determines whether the bits at the given indices match the value for every bit set in the mask
        /// </summary>
        /// <param name="indices">The bit positions to check</param>
        /// <param name="value">The value to match</param>
        /// <param name="mask">The mask of bits to compare</param>
        /// <returns>Returns true if all masked bits match</returns>
        public override bool MaskedMatch(IndexList indices, DataStore value, DataStore mask)
        {
            var fMatch = true;
            var bdValue = value as BitData;
            var bdMask = mask as BitData;
            // The indexed bits are gathered first so they line up word for word with value and
            // mask.
            var bdData = Copy(indices) as BitData;
            Int32 o4Size = indices.Count;
            if (o4Size != value.BitSize || o4Size != mask.BitSize)
            {
                throw new ItpException.ITPException("The mask and match value bit sizes must precisely match the bitSize being checked.");
            }

            Int32 o4Cnt = o4Size;
            Int32 o4Indx = -1;
            while (fMatch && 0 != o4Cnt)
            {
                UInt32 o4Mask = bdMask.m_ao4Data[++o4Indx];
                if (o4Cnt >= 32)
                {
                    o4Cnt -= 32;
                }
                else
                {
                    o4Mask &= (1U << o4Cnt) - 1U;
                    o4Cnt = 0;
                }
                if (0 != o4Mask)
                {
                    fMatch = (bdValue.m_ao4Data[o4Indx] & o4Mask) == (bdData.m_ao4Data[o4Indx] & o4Mask);
                }
            }
            return fMatch;
        }


        /// <summary>
        /// Reads a number of bytes starting at the given bit position
        /// </summary>
        /// <param name="bitOffset">The starting bit position</param>
        /// <param name="byteCount">The number of bytes to read</param>
        /// <returns>Returns the bytes read</returns>
        public override byte[] ReadByteArray(int bitOffset, int byteCount)
        {
            // Bytes come straight from the DWORD memory of a copy. On a little-endian platform
            // byte 0 is bits bitOffset..bitOffset+7. The copy's array covers whole DWORDs, so it
            // has at least byteCount bytes.
            var ao1Data = new byte[byteCount];
            Buffer.BlockCopy(Copy(bitOffset, byteCount * 8).Data, 0, ao1Data, 0, byteCount);
            return ao1Data;
        }


        /// <summary>
        /// Writes the given bytes starting at the given bit position
        /// </summary>
        /// <param name="data">The bytes to write</param>
        /// <param name="bitOffset">The starting bit position</param>
        public override void WriteByteArray(byte[] data, int bitOffset)
        {
            Copy(bitOffset, new BitData(data.Length * 8, data), 0, data.Length * 8);
        }


        /// <summary>
        /// Inserts the given data at the given bit position, moving the bits above it up
        /// </summary>
        /// <param name="data">The data to insert</param>
        /// <param name="bitOffset">The bit position to insert at</param>
        public override void Insert(DataStore data, int bitOffset)
        {
            // The order matters: grow first so the shift has room, move the tail up by the insert
            // size, then copy the data into the gap. The shifted region includes the inserted size
            // so ShiftLeft's destination fits inside it. Example: 10 bits with 4 inserted at 6
            // move bits 6..9 to 10..13, and the data fills 6..9.
            Int32 o4MoveSize = BitSize - bitOffset;
            BitSize = BitSize + data.BitSize;
            ShiftLeft(bitOffset, o4MoveSize + data.BitSize, data.BitSize);
            Copy(bitOffset, data as BitData, 0, data.BitSize);
        }


        /// <summary>
        /// Inserts the given data at the given bit position, moving the bits above it up
        /// </summary>
        /// <param name="data">The data to insert</param>
        /// <param name="bitOffset">The bit position to insert at</param>
        public override void Insert(DataStore data, long bitOffset)
        {
            if (bitOffset + data.BitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Int32 o4MoveSize = BitSize - (int)bitOffset;
            BitSize = BitSize + data.BitSize;
            ShiftLeft((int)bitOffset, o4MoveSize + data.BitSize, data.BitSize);
            Copy((int)bitOffset, data as BitData, 0, data.BitSize);
        }


        /// <summary>
        /// Removes a range of bits, moving the bits above it down
        /// </summary>
        /// <param name="bitOffset">The starting bit position to remove</param>
        /// <param name="bitSize">The number of bits to remove</param>
        public override void Delete(int bitOffset, int bitSize)
        {
            // Shift first, then shrink: ShiftRight zeroes the vacated top bits before BitSize
            // drops them. Example: deleting 4 of 14 bits at 6 moves 10..13 to 6..9, clears 10..13,
            // and leaves BitSize 10.
            Int32 o4MoveSize = BitSize - bitOffset;
            ShiftRight(bitOffset, o4MoveSize, bitSize);
            BitSize = BitSize - bitSize;
        }


        /// <summary>
        /// Removes a range of bits, moving the bits above it down
        /// </summary>
        /// <param name="bitOffset">The starting bit position to remove</param>
        /// <param name="bitSize">The number of bits to remove</param>
        public override void Delete(long bitOffset, long bitSize)
        {
            if (bitOffset + bitSize > c_u8maxCapacity)
            {
                throw new ItpException.ITPException("Maximum bit size supported is 2^31");
            }
            Int32 o4MoveSize = BitSize - (int)bitOffset;
            ShiftRight((int)bitOffset, o4MoveSize, (int)bitSize);
            BitSize = BitSize - (int)bitSize;
        }

        #endregion



        #region Member Field to exchange data with this class

        /// <summary>
        /// Gets or sets the raw data array of this class
        /// </summary>
        public UInt32[] Data
        {
            // The getter returns the live array, not a copy, so writes through it change this
            // object.
            get { return m_ao4Data; }
            set
            {
                // The array is taken by reference, and BitSize becomes its full width: Length ×
                // 32, or 0 for null.
                m_ao4Data = value;
                _bitSize = BitCapacity;
            }
        }
        private UInt32[] m_ao4Data;

        /// <summary>
        /// Gets or sets the number of bits currently allocated.  If a smaller number is given and the data
        /// requires more bits, the data will be truncated to fit into the specified bit capacity.  If a
        /// larger number is given than what is currently required, the capacity will be allocated but no
        /// data will be destroyed.
        /// </summary>
        public Int32 BitCapacity
        {
            get
            {
                if (null == m_ao4Data)
                {
                    return 0;
                }
                return m_ao4Data.Length << 5; // current allocated capacity
            }
            // Unlike the BitSize setter, this sizes the array to exactly the DWORDs needed,
            // without doubling.
            set
            {
                // valid?
                if (value < _bitSize)
                {
                    // Capacity can't cut into the live bits.
                    throw new ArgumentOutOfRangeException("BitCapacity", "BitCapacity cannot be set to less than the BitSize");
                }

                // determine the DWORD array size needed to fit the requested size
                int o4NewSize = (int)Standard.BitsToDwordCount((UInt32)value);

                // done if data is zero with no DWORD array needed
                if (0 == o4NewSize)
                {
                    // Reachable only when BitSize is 0 too, since the value is at least BitSize.
                    m_ao4Data = null;
                    return;
                }

                // if never allocated, allocate it
                if (null == m_ao4Data)
                {
                    m_ao4Data = new UInt32[o4NewSize];
                    return;
                }

                // if the capacity is the same as the requested value, just return
                if (m_ao4Data.Length == o4NewSize)
                {
                    return;
                }

                // resize the array for the new size
                Array.Resize(ref m_ao4Data, o4NewSize);
            }
        }

        /// <summary>
        /// Gets or sets the number of bits of data of this class
        /// </summary>
        public override int BitSize
        {
            get { return _bitSize; }
            set
            {
                // check range
                if (value < 0 || value > c_u8maxCapacity)
                {
                    throw new ArgumentOutOfRangeException("value", "Bit size must be in range of 0 to 2^31.");
                }

                // if zero, deallocate the DWORD array
                if (0 == value)
                {
                    // Size 0 drops the array, and ToHex and the other printers then report
                    // "empty".
                    m_ao4Data = null;
                }
                // if no DWORD array has been allocated, allocate enough for the requested bit count
                else if (null == m_ao4Data)
                {
                    // The first allocation is exact and zeroed.
                    m_ao4Data = new UInt32[Standard.BitsToDwordCount((UInt32)value)];
                }
                // if size has been changed, adjust the DWORD array to handle the requested size
                else if (_bitSize != value)
                {
                    // Growth doubles the array, and shrinking only halves it when under half used.
                    // Most size changes don't reallocate, so bits above the old size may still
                    // hold old data.
                    _AdjustCapacity(value);
                    // bits gained read as zero, whatever a shrink left behind
                    if (value > _bitSize)
                    {
                        Initialize(_bitSize, value - _bitSize, 0);
                    }
                }

                // at this point, adjust the member to reflect the adjustment
                _bitSize = value;
            }
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Constructs a new empty BitData class
        /// </summary>
        public BitData()
        {
        }


        /// <summary>
        /// Constructs a new BitData class and copies the value from the given BitData
        /// </summary>
        /// <param name="bitData"></param>
        public BitData
        (
            BitData bitData           // [in] bit array to copy
        )
        {
            // Copies only the DWORDs covering the source's bits. The source array may be longer
            // because of capacity slack.
            BitSize = bitData._bitSize;
            UInt32 o4Iter = Standard.BitsToDwordCount((UInt32)bitData._bitSize);
            // The post-decrement tests before stepping, so the loop visits n - 1 down to 0.
            while (0 != o4Iter--)
            {
                m_ao4Data[(Int32)o4Iter] = bitData.m_ao4Data[(Int32)o4Iter];
            }
        }


        /// <summary>
        /// Constructs a new uninitialized BitData class
        /// </summary>
        /// <param name="bitSize">The bit size the new BitData should be</param>
        public BitData(int bitSize)
        {
            // A fresh array is zeroed by the runtime, so the bits start at zero. A size of 0
            // allocates nothing.
            BitSize = bitSize;
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given Int32 value truncated to the given bit count
        /// The BitData is always considered unsigned with any data above the bit size specified beging disregarded
        /// </summary>
        /// <param name="bitSize">Truncated bit size of the value</param>
        /// <param name="i4Value">The Int32 value to initialize to</param>
        public BitData
        (
            Int32 bitSize,            // [in] bit size
            Int32 i4Value             // [in] initial value
        )
        {
            BitSize = bitSize;

            // A size of 0 has no array to write into.
            if (0 != bitSize)
            {
                // Negative values keep their two's complement low bits, so bitSize 4 with -1 gives
                // 0xF. From 32 bits up the mask is all ones.
                m_ao4Data[0] = (UInt32)(i4Value & ((bitSize < 32) ? ((1 << bitSize) - 1) : -1));
            }
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given UInt32 value truncated to the given bit count
        /// </summary>
        /// <param name="bitSize">Truncated bit size of the value</param>
        /// <param name="o4Value">The UInt32 value to initialize to</param>
        public BitData
        (
            Int32 bitSize,            // [in] bit size
            UInt32 o4Value            // [in] initial value
        )
        {
            BitSize = bitSize;

            if (0 != bitSize)
            {
                m_ao4Data[0] = o4Value & (UInt32)((bitSize < 32) ? ((1 << bitSize) - 1) : -1);
            }
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given UInt64 value truncated to the given bit count
        /// </summary>
        /// <param name="bitSize">Truncated bit size of the value</param>
        /// <param name="o8Value">The UInt64 value to initialize to</param>
        public BitData
        (
            Int32 bitSize,            // [in] bit size
            UInt64 o8Value            // [in] initial value
        )
        {
            BitSize = bitSize;

            if (0 != bitSize)
            {
                m_ao4Data[0] = (UInt32)o8Value & (UInt32)((bitSize < 32) ? ((1 << bitSize) - 1) : -1);
                if (bitSize > 32)
                {
                    // C# takes an int shift count mod 32, so for bitSize 33..63 this mask is (1 <<
                    // (bitSize - 32)) - 1. It keeps exactly the part of the high word that fits;
                    // bitSize 40 keeps 8 bits.
                    m_ao4Data[1] = (UInt32)(o8Value >> 32) & (UInt32)((bitSize < 64) ? ((1 << bitSize) - 1) : -1);
                }
            }
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given UInt32 array value truncated to the given bit count
        /// </summary>
        /// <param name="bitSize">Truncated bit size of the value</param>
        /// <param name="ao4InitVal">The dword array value to initialize to</param>
        public BitData
        (
            Int32 bitSize,            // [in] bit size
            UInt32[] ao4InitVal       // [in] initial value
        )
        {
            _InitializeFromArray(bitSize, ao4InitVal);
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given byte array value truncated to the given bit count
        /// </summary>
        /// <param name="bitSize">Truncated bit size of the value</param>
        /// <param name="ao1InitVal">The byte array value to initialize to</param>
        public BitData
        (
            Int32 bitSize,            // [in] bit size
            Byte[] ao1InitVal           // [in] initial value
        )
        {
            _InitializeFromArray(bitSize, ao1InitVal);
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given string value truncated to the given bit count
        /// </summary>
        /// <param name="bitSize">Truncated bit size of the value</param>
        /// <param name="strValue">The string value to initialize to</param>
        public BitData
        (
            Int32 bitSize,            // [in] bit size
            string strValue           // [in] initial value
        )
        {
            // No "[Nb]" prefix is parsed here. The string must start with 0x, 0X, 0y or a digit,
            // and bitSize alone sets the width.
            BitSize = bitSize;
            FromString(0, bitSize, strValue);
        }


        /// <summary>
        /// Constructs a new BitData class initialized from the given string value
        /// </summary>
        /// <param name="strValue">The string value to initialize to</param>
        public BitData
        (
            string strValue           // [in] initial value
        )
        {
            // The value is parsed at its natural width first so every digit fits, then any "[Nb]"
            // size is applied. Narrowing keeps the low bits and widening zero-fills, so "[4b]0x1F"
            // ends as 0xF and "[12b]0x1F" as 0x01F.
            UInt32 o4BitSizeSpec;   // force bit size if specified

            // extract the bit size, if any, from the string
            int iOffset = _GetBitSizeSpec(out o4BitSizeSpec, ref strValue);

            // initialize using just the natural size from the string
            BitSize = _StringValueSize(strValue);
            FromString(0, _bitSize, strValue);

            // truncate to the forced bit size, if any
            if (0 != iOffset)
            {
                // The array is kept. Bits dropped by narrowing stay in it, but they read as zero
                // if the size grows again, since the BitSize setter clears gained bits.
                BitSize = (Int32)o4BitSizeSpec;
            }
        }


        /// <summary>
        /// Constructs a new BitData class initialized to the given value truncated to the given bit count.
        /// </summary>
        /// <param name="i8Size">Truncated bit size of the restricting value</param>
        /// <param name="objValue">The value to initialize to</param>
        public BitData
        (
            Int64 i8Size,             // [in] bit size
            object objValue           // [in] initial value
        )
        {
            // Arrays are copied raw and BitData sources through a trimmed copy. Anything else goes
            // through its ToString() text, which must be in a form FromString accepts.
            if (objValue is Array)
            {
                _InitializeFromArray((int)i8Size, objValue as Array);
            }
            else if (objValue is BitData)
            {
                // Initialize BitData from another BitData
                var bd = objValue as BitData;
                // Copy trims to the source's BitSize, so bits it holds above that don't come
                // along.
                _InitializeFromArray((int)i8Size, bd.Copy().Data);
            }
            else if (objValue is BitData32)
            {
                // Initialize BitData from a BitData32
                var bd = objValue as BitData32;
                _InitializeFromArray((int)i8Size, bd.Data);
            }
            else
            {
                BitSize = (int)i8Size;
                // For example, an int 5 gives "5"; a negative number prints with '-' and is
                // rejected.
                string strValue = objValue.ToString();
                FromString(0, _bitSize, strValue);
            }
        }


        #endregion



        #region Implicit casting operators

        /// <summary>
        /// Overload implicit cast operator to/from UInt32
        /// </summary>
        /// <param name="bitData">The BitData object</param>
        /// <returns>Returns the UInt32 value of this BitData</returns>
        public static implicit operator UInt32(BitData bitData)
        {
            // Although implicit, this throws when the value needs more than 32 bits or the object
            // is empty.
            return bitData.ToUInt32();
        }


        /// <summary>
        /// Overload implicit cast operator to/from UInt64
        /// </summary>
        /// <param name="bitData">The BitData object</param>
        /// <returns>Returns the UInt64 value of this BitData</returns>
        public static implicit operator UInt64(BitData bitData)
        {
            // Although implicit, this throws when the value needs more than 64 bits or the object
            // is empty.
            return bitData.ToUInt64();
        }

        #endregion



        #region Object System overrides and casting operators

        /// <summary>
        /// Used by the DB debugger to display the value of this object
        /// </summary>
        /// <returns>Returns a description string of this object</returns>
        public override string __repr__()
        {
            return ToString();
        }


        /// <summary>
        /// Used by the DB debugger to display the value of this object
        /// </summary>
        /// <returns>Returns a description string of this object</returns>
        public string __hex__()
        {
            return ToHex();
        }


        /// <summary>
        /// Overload explicit cast operator to long
        /// </summary>
        /// <param name="obj">The BitData object</param>
        /// <returns>Returns the UInt64 value of this BitData as a long</returns>
        public static explicit operator long(BitData obj)
        {
            // The cast reinterprets the bits, so a value with bit 63 set comes out negative unless
            // the build checks overflow.
            return (long)obj.ToUInt64();
        }


        /// <summary>
        /// CompareTo compares this BitData object to another BitData object.  <b>This method has been deprecated</b>
        /// and remains here solely for backwards compatibility since it behaves exactly the same as Compare.
        /// </summary>
        /// <param name="other">Another BitData object to compare with this one</param>
        /// <returns>&lt;0 if this is less, 0 if they are equal, or &gt;0 if greater</returns>
        [Obsolete("CompareTo is deprecated, please use Compare(bitdata) instead.")]
        public int CompareTo(BitData other)
        {
            return Compare(other);
        }


        /// <summary>
        /// Provide a string description of this object
        /// </summary>
        /// <returns>Returns a string of this object's data value in hex</returns>
        public override string ToString()
        {
            // The string constructor parses this "[Nb] 0x…" form back, including the space after
            // the bracket. An empty object prints "[0b] empty", which does not parse.
            return string.Format("[{0}b] {1}", _bitSize, ToHex());
        }


        /// <summary>
        /// Provideds a string of this BitData object in the hex format with a "0x" prefix.
        /// </summary>
        /// <returns>Returns the string of the data contained within this object</returns>
        public override string ToHex()
        {
            if (null == m_ao4Data)
            {
                return "empty";
            }

            // One digit per nibble, most significant first. For example, 10 bits holding 0x2A5
            // print "2A5".
            return "0x" + ToHex(0, _bitSize);
        }


        /// <summary>
        /// Provides a string of this BitData object in the binary format with a "0y" prefix.
        /// </summary>
        /// <returns>Returns the string of the data contained within this object</returns>
        public string ToBinary()
        {
            if (null == m_ao4Data)
            {
                return "empty";
            }

            // "0y" is the binary prefix FromString reads back.
            return "0y" + ToBinary(0, _bitSize);
        }


        /// <summary>
        /// Provides a string of this BitData object in the decimal format
        /// with strict data checking.  For data set sizes less than a QWORD
        /// the decimal string will also be marked as unsigned.
        /// </summary>
        /// <returns>Returns the string of the data contained within this object</returns>
        public string ToDecimal()
        {
            if (null == m_ao4Data)
            {
                return "empty";
            }

            return ToDecimal(0, _bitSize);
        }

        #endregion



        #region Externally available methods to manipulate the data

        /// <summary>
        /// Reverses this object's data placing the LSB of the data in the MSB of the DWORD,
        /// next MSB in the following MSB, etc starting with the LSB
        /// </summary>
        /// <returns>Returns a new object with the complemented data</returns>
        public BitData Reverse()
        {
            BitData bitData = Copy();
            bitData.Reverse(0, _bitSize);
            return bitData;
        }


        /// <summary>
        /// Randomizes this object's entire data
        /// </summary>
        /// <returns>Returns a new object with the randomized data</returns>
        public BitData Randomize()
        {
            BitData bitData = Copy();
            // The copy shares this object's generator, if any, so repeated calls continue one
            // sequence. With none, Randomize makes a fresh one for the copy.
            bitData.Random = Random;  // get a RNG ready
            bitData.Randomize(0, _bitSize);  // fill the BitData class with random data
            // The returned copy keeps no generator.
            bitData.Random = null;  // free up the RNG
            return bitData;
        }


        /// <summary>
        /// Rotates this object's data to a new BitData with the specified rotation count
        /// </summary>
        /// <param name="i4Count">Bit count to rotate the data by.  Negative counts are accepted</param>
        /// <returns>Returns a new object with the rotated data</returns>
        public BitData Rotate(Int32 i4Count)
        {
            BitData bitData = Copy();
            bitData.Rotate(0, _bitSize, i4Count);
            return bitData;
        }


        /// <summary>
        /// Finds the first bit set in this object's entire data
        /// </summary>
        /// <returns>Returns -1 if no bits found, else the bit index of the first one 0 origin based</returns>
        public Int32 FindFirst()
        {
            return FindFirst(0, _bitSize);
        }


        /// <summary>
        /// Finds the left most bit set in this object's entire data
        /// </summary>
        /// <returns>Returns -1 if no bits found, else the bit index of the leftmost one 0 origin based</returns>
        public Int32 FindLast()
        {
            return FindLast(0, _bitSize);
        }


        /// <summary>
        /// Computes the even parity for this object's entire data
        /// </summary>
        /// <returns>Returns 0 if the bit count is even or 1 if odd</returns>
        public Int32 Parity()
        {
            return Parity(0, _bitSize);
        }


        /// <summary>
        /// Computes the bit population count for this object's entire data
        /// </summary>
        /// <returns>Returns the number of bits set in the data s.t. 0<=PopCount()<=BitSize</returns>
        public Int32 PopCount()
        {
            return PopCount(0, _bitSize);
        }

        #endregion



        #region > overloading methods

        /// <summary>
        /// Overload BitData greater than operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is greater than the right side</returns>
        public static bool operator >(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            // Unsigned value comparison; the operands' sizes don't matter, only their values.
            return (cBitDataSrcA.Compare(0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize) > 0);
        }


        /// <summary>
        /// Overload BitData greater than operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns whether the left side value is greater than the right side</returns>
        public static bool operator >(BitData cBitDataSrcA, object objSrcB)
        {
            // The object's text is parsed at its natural width, "[Nb]" prefix included.
            var bitData = new BitData(objSrcB.ToString());
            return cBitDataSrcA > bitData;
        }


        /// <summary>
        /// Overload BitData greater than operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is greater than the right side</returns>
        public static bool operator >(object objSrcA, BitData cBitDataSrcB)
        {
            var bitData = new BitData(objSrcA.ToString());
            return bitData > cBitDataSrcB;
        }


        /// <summary>
        /// Overload BitData greater than or equal operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is greater than or equal to the right side</returns>
        public static bool operator >=(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            return (cBitDataSrcA.Compare(0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize) >= 0);
        }


        /// <summary>
        /// Overload BitData greater than or equal operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns whether the left side value is greater than or equal to the right side</returns>
        public static bool operator >=(BitData cBitDataSrcA, object objSrcB)
        {
            var bitData = new BitData(objSrcB.ToString());
            return cBitDataSrcA >= bitData;
        }


        /// <summary>
        /// Overload BitData greater than or equal operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is greater than or equal to the right side</returns>
        public static bool operator >=(object objSrcA, BitData cBitDataSrcB)
        {
            var bitData = new BitData(objSrcA.ToString());
            return bitData >= cBitDataSrcB;
        }

        #endregion



        #region < overloading methods

        /// <summary>
        /// Overload BitData less than operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is less than the right side</returns>
        public static bool operator <(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            // Defined through > with the operands swapped.
            return cBitDataSrcB > cBitDataSrcA;
        }


        /// <summary>
        /// Overload BitData less than operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns whether the left side value is less than the right side</returns>
        public static bool operator <(BitData cBitDataSrcA, object objSrcB)
        {
            var bitData = new BitData(objSrcB.ToString());
            return cBitDataSrcA < bitData;
        }


        /// <summary>
        /// Overload BitData less than operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is less than the right side</returns>
        public static bool operator <(object objSrcA, BitData cBitDataSrcB)
        {
            var bitData = new BitData(objSrcA.ToString());
            return bitData < cBitDataSrcB;
        }


        /// <summary>
        /// Overload BitData less than or equal operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is less than or equal to the right side</returns>
        public static bool operator <=(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            return cBitDataSrcB >= cBitDataSrcA;
        }


        /// <summary>
        /// Overload BitData less than or equal operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns whether the left side value is less than or equal to the right side</returns>
        public static bool operator <=(BitData cBitDataSrcA, object objSrcB)
        {
            var bitData = new BitData(objSrcB.ToString());
            return cBitDataSrcA <= bitData;
        }


        /// <summary>
        /// Overload BitData less than or equal operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns whether the left side value is less than or equal to the right side</returns>
        public static bool operator <=(object objSrcA, BitData cBitDataSrcB)
        {
            var bitData = new BitData(objSrcA.ToString());
            return bitData <= cBitDataSrcB;
        }

        #endregion



        #region + overloading methods

        /// <summary>
        /// Overload BitData addition operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator +(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            // The result has the wider operand's width, so a carry out of it is dropped: 0xFF +
            // 0x01 in 8 bits gives 0x00.
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.Add(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData addition operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator +(BitData cBitDataSrcA, object objSrcB)
        {
            // A numeric string is sized from its digits, so "5" is 4 bits. The result takes the
            // wider of A and that.
            var bitData = new BitData(objSrcB.ToString());
            var cBitData = new BitData(cBitDataSrcA._bitSize >= bitData._bitSize ? cBitDataSrcA._bitSize : bitData._bitSize);
            cBitData.Add(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, bitData, 0, bitData._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData addition operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator +(object objSrcA, BitData cBitDataSrcB)
        {
            return cBitDataSrcB + objSrcA;
        }
        #endregion


        #region - overloading methods

        /// <summary>
        /// Overload BitData subtraction operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator -(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.Subtract(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData subtraction operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom object or string</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator -(BitData cBitDataSrcA, object objSrcB)
        {
            // The result width is A's alone, unlike the BitData form, which takes the wider. The
            // difference wraps, so 8-bit 1 - "2" gives 0xFF.
            var cBitData = new BitData(cBitDataSrcA.BitSize);
            var bitData = new BitData(objSrcB.ToString());
            cBitData.Subtract(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, bitData, 0, bitData._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData subtraction operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator -(object objSrcA, BitData cBitDataSrcB)
        {
            // The result width is B's alone.
            var cBitData = new BitData(cBitDataSrcB.BitSize);
            var bitData = new BitData(objSrcA.ToString());
            cBitData.Subtract(0, cBitData._bitSize, bitData, 0, bitData._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize);
            return cBitData;
        }

        #endregion



        #region * overloading methods

        /// <summary>
        /// Overload BitData multiplication operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator *(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            // The product is truncated to the wider operand's width.
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.Multiply(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData multiplication operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator *(BitData cBitDataSrcA, object objSrcB)
        {
            // at the minimum the destination has to be as big as the first source to handle all bits
            var cBitData = cBitDataSrcA.Copy();
            // The result width is A's, and Multiply writes or clears every bit of it.
            var bitData = new BitData(objSrcB.ToString());
            cBitData.Multiply(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, bitData, 0, bitData._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData multiplication operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator *(object objSrcA, BitData cBitDataSrcB)
        {
            return cBitDataSrcB * objSrcA;
        }

        #endregion



        #region / overloading methods

        /// <summary>
        /// Overload BitData division operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator /(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            // The divisor must have at most 32 significant bits, or Divide throws.
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.Divide(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData division operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator /(BitData cBitDataSrcA, object objSrcB)
        {
            // at the minimum the destination has to be as big as the first source to handle all bits
            var cBitData = cBitDataSrcA.Copy();
            var bitData = new BitData(objSrcB.ToString());

            // divisor needs to fit within a DWORD for our current division implementation
            if (bitData.FindLast(0, bitData.BitSize) + 1 > 32)
            {
                throw new ItpException.ITPException("Support for divisor longer than 32-bits is not yet implemented.");
            }
            // The implicit UInt32 conversion turns bitData into the divisor. The quotient replaces
            // the copy of A in place, and a zero divisor throws DivideByZeroException.
            cBitData._DivideByUInt32(bitData);
            return cBitData;
        }

        #endregion



        #region % overloading methods

        /// <summary>
        /// Overload BitData modulo operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator %(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            // divisor needs to fit within a DWORD for our current division implementation
            if (cBitDataSrcB.FindLast(0, cBitDataSrcB.BitSize) + 1 > 32)
            {
                throw new ItpException.ITPException("Support for modulos longer than 32-bits is not yet implemented.");
            }

            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            // The remainder is below the divisor, so it fits 32 bits. It goes into the low min(32,
            // width) bits of a zeroed result, and A itself is left untouched through the copy.
            uint o4Val = cBitDataSrcA.Copy()._DivideByUInt32(cBitDataSrcB.ToUInt32());
            cBitData.Deposit(0, (cBitData.BitSize >= 32 ? 32 : cBitData.BitSize), o4Val);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData modulo operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the arithmetic operation</returns>
        public static BitData operator %(BitData cBitDataSrcA, object objSrcB)
        {
            var cBitData = new BitData(cBitDataSrcA.BitSize);
            var bitData = new BitData(objSrcB.ToString());

            // divisor needs to fit within a DWORD for our current division implementation
            if (bitData.FindLast(0, bitData.BitSize) + 1 > 32)
            {
                throw new ItpException.ITPException("Support for modulos longer than 32-bits is not yet implemented.");
            }
            cBitData.Deposit32(0, cBitDataSrcA.Copy()._DivideByUInt32(bitData));
            return cBitData;
        }

        #endregion



        #region | overloading methods

        /// <summary>
        /// Overload BitData logical OR operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator |(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.BitwiseOp(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize, EBitwiseOperation.OR);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData logical OR operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator |(BitData cBitDataSrcA, object objSrcB)
        {
            // The string is parsed at exactly A's width, keeping its rightmost digits. For
            // example, "0x1FF" against 8 bits gives 0xFF.
            return cBitDataSrcA | new BitData(cBitDataSrcA.BitSize, objSrcB.ToString());
        }


        /// <summary>
        /// Overload BitData logical OR operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator |(object objSrcA, BitData cBitDataSrcB)
        {
            return new BitData(cBitDataSrcB.BitSize, objSrcA.ToString()) | cBitDataSrcB;
        }

        #endregion



        #region & overloading methods

        /// <summary>
        /// Overload BitData logical AND operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator &(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.BitwiseOp(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize, EBitwiseOperation.AND);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData logical AND operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator &(BitData cBitDataSrcA, object objSrcB)
        {
            return cBitDataSrcA & new BitData(cBitDataSrcA.BitSize, objSrcB.ToString());
        }


        /// <summary>
        /// Overload BitData logical AND operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator &(object objSrcA, BitData cBitDataSrcB)
        {
            return new BitData(cBitDataSrcB.BitSize, objSrcA.ToString()) & cBitDataSrcB;
        }

        #endregion



        #region ^ overloading methods

        /// <summary>
        /// Overload BitData logical XOR operator for two BitData arrays
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator ^(BitData cBitDataSrcA, BitData cBitDataSrcB)
        {
            var cBitData = new BitData(cBitDataSrcA._bitSize >= cBitDataSrcB._bitSize ? cBitDataSrcA._bitSize : cBitDataSrcB._bitSize);
            cBitData.BitwiseOp(0, cBitData._bitSize, cBitDataSrcA, 0, cBitDataSrcA._bitSize, cBitDataSrcB, 0, cBitDataSrcB._bitSize, EBitwiseOperation.XOR);
            return cBitData;
        }


        /// <summary>
        /// Overload BitData logical XOR operator for a BitData array and custom data
        /// </summary>
        /// <param name="cBitDataSrcA">The left side BitData array</param>
        /// <param name="objSrcB">The right side custom data object or string</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator ^(BitData cBitDataSrcA, object objSrcB)
        {
            return cBitDataSrcA ^ new BitData(cBitDataSrcA.BitSize, objSrcB.ToString());
        }


        /// <summary>
        /// Overload BitData logical XOR operator for custom data and a BitData array
        /// </summary>
        /// <param name="objSrcA">The left side custom data object or string</param>
        /// <param name="cBitDataSrcB">The right side BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator ^(object objSrcA, BitData cBitDataSrcB)
        {
            return new BitData(cBitDataSrcB.BitSize, objSrcA.ToString()) ^ cBitDataSrcB;
        }

        #endregion



        #region ~ overloading methods

        /// <summary>
        /// Overload BitData logical NOT operator for the BitData array
        /// </summary>
        /// <param name="cBitData">The BitData array</param>
        /// <returns>Returns the result of the logical operation</returns>
        public static BitData operator ~(BitData cBitData)
        {
            // Only bits within BitSize are flipped.
            BitData cBitDataRes = cBitData.Copy();
            cBitDataRes.Invert(0, cBitDataRes._bitSize, 0xffffffff);
            return cBitDataRes;
        }

        #endregion



        #region << overloading methods

        /// <summary>
        /// Overload BitData shift left operator
        /// </summary>
        /// <param name="cBitData">The BitData array</param>
        /// <param name="i4ShiftCount">The shift count</param>
        /// <returns>Returns the result of the shift operation</returns>
        public static BitData operator <<(BitData cBitData, Int32 i4ShiftCount)
        {
            // The sign-bit test rejects negative counts. The size doesn't change: bits shifted
            // past the top drop off, zeros fill the bottom, and a count at or above the size gives
            // all zeros.
            if (i4ShiftCount >> 31 != 0)
            {
                throw new ItpException.ITPException("Only unsigned 32-bit integers are supported");
            }
            BitData cBitDataRes = cBitData.Copy();
            cBitDataRes.ShiftLeft(0, cBitDataRes._bitSize, i4ShiftCount);
            return cBitDataRes;
        }

        #endregion



        #region >> overloading methods

        /// <summary>
        /// Overload BitData shift right operator
        /// </summary>
        /// <param name="cBitData">The BitData array</param>
        /// <param name="i4ShiftCount">The shift count</param>
        /// <returns>Returns the result of the shift operation</returns>
        public static BitData operator >>(BitData cBitData, Int32 i4ShiftCount)
        {
            // Negative counts are rejected. Bits shifted below bit 0 drop off, zeros fill the top,
            // and the size doesn't change.
            if (i4ShiftCount >> 31 != 0)
            {
                throw new ItpException.ITPException("Only unsigned 32-bit integers are supported");
            }
            BitData cBitDataRes = cBitData.Copy();
            cBitDataRes.ShiftRight(0, cBitDataRes._bitSize, i4ShiftCount);
            return cBitDataRes;
        }

        #endregion



        #region Overloading size changing methods

        /// <summary>
        /// Creates a new BitData class with a copy of the data of this class
        /// </summary>
        /// <returns>Returns the BitData value copy of this class</returns>
        public BitData Copy()
        {
            return Copy(0, _bitSize);   // only the bits within BitSize
        }


        #endregion



        #region Public properties

        /// <summary>
        /// Gets or sets the random number generator of this object used by the Randomize members
        /// </summary>
        public Random Random
        {
            get { return m_cRandom; }
            set { m_cRandom = value; }
        }

        #endregion



        #region New DataStore virtual methods and properties

        /// <summary>
        /// Reduces the internal capacity of data to the minimum necessary
        /// </summary>
        public override void TrimCapacity()
        {
            // Drops the slack that doubling growth leaves. Size 0 frees the array.
            if (0 == _bitSize)
            {
                m_ao4Data = null;
                return;
            }
            UInt32 o4DwrdSize = Standard.BitsToDwordCount((UInt32)(_bitSize));
            if (m_ao4Data.Length != (Int32)o4DwrdSize)
            {
                Array.Resize(ref m_ao4Data, (Int32)o4DwrdSize);
            }
        }


        /// <summary>
        /// Increases the number of bits maintained by this object without destroying existing bits
        /// </summary>
        /// <param name="i8Bits">Bit count to add to the structure</param>
        public override void GrowSize(Int64 i8Bits)
        {
            // i8Bits is added to the current size; it is not the new total.
            var i8NewSize = _bitSize + i8Bits;
            if (i8NewSize > MaxBitSize)
            {
                throw new ArgumentOutOfRangeException("i8Bits", @"Cannot increase BitData size beyond 256MB");
            }
            Int32 o4NewSize = (Int32)i8NewSize;
            // Beyond capacity, the BitSize setter reallocates and zeroes the gained bits.
            if (o4NewSize > BitCapacity || null == m_ao4Data)
            {
                BitSize = o4NewSize;
                return;
            }
            if (o4NewSize > _bitSize)
            {
                // Within capacity the array may still hold old bits above BitSize, so they are
                // zeroed before the size moves up.
                Initialize(_bitSize, o4NewSize - _bitSize, 0);
            }
            _bitSize = o4NewSize;
        }


        /// <summary>
        /// Appends one BitData array to this one
        /// </summary>
        /// <param name="cBitData">The BitData to append</param>
        public void Append
        (
            BitData cBitData          // bit array to append
        )
        {
            // nothing to append if the source is empty
            if (0 == cBitData.BitSize)
            {
                // Appending an empty source changes nothing.
                return;
            }

            // get size of this object and compute extraction bit positions for both
            Int32 o4SrcSize = _bitSize;
            // o4SrcLeftShift is the number of bits used in this object's last DWORD, and
            // o4SrcSrcIdx is that DWORD's index. For example, 10 bits give shift 10 and index 0.
            Int32 o4SrcLeftShift = o4SrcSize & (32 - 1);
            Int32 o4SrcSrcIdx = o4SrcSize >> 5;
            Int32 o4AppendSize = cBitData._bitSize;
            Int32 o4DstDwrdSize = (Int32)Standard.BitsToDwordCount((UInt32)o4AppendSize);

            // grow the bit array before appending
            GrowSize(o4AppendSize);

            // if this object is dword aligned, just placed them back to back
            if (0 == o4SrcLeftShift)
            {
                while (0 != o4DstDwrdSize--)
                {
                    // Aligned case: whole source DWORDs go back to back from the first free DWORD.
                    m_ao4Data[o4SrcSrcIdx + o4DstDwrdSize] = cBitData.m_ao4Data[o4DstDwrdSize];
                }
                return;
            }

            // compute source order extraction bit positions
            UInt32 o4DstMask0 = (1U << o4SrcLeftShift) - 1U;
            // The first source word, shifted up, fills the free top of the last partial word, and
            // o4DstMask0 keeps the existing bits. For example, this object at 10 bits takes source
            // bits 0..21 into 10..31.
            Int32 o4DstIdx = 0;

            // copy alignment block
            m_ao4Data[o4SrcSrcIdx] = (m_ao4Data[o4SrcSrcIdx] & o4DstMask0) | (cBitData.m_ao4Data[o4DstIdx] << o4SrcLeftShift);

            // copy remaining bit dwords
            if (o4SrcLeftShift + o4AppendSize > 32)
            {
                // After that, each destination DWORD takes the top o4SrcLeftShift bits of one
                // source word and the low bits of the next.
                Int32 o4DstRightShift = 32 - o4SrcLeftShift;
                ++o4SrcSrcIdx;
                Int32 o4DstRmndSize = o4AppendSize - o4DstRightShift;
                // Counts the full destination DWORDs after the first. Appending 70 bits at shift
                // 10 fills 22 bits first, leaving 48: one full DWORD and 16 bits.
                Int32 o4DstDwrdCnt = o4DstRmndSize >> 5;

                while (0 != o4DstDwrdCnt--)
                {
                    m_ao4Data[o4SrcSrcIdx++] = (cBitData.m_ao4Data[o4DstIdx] >> o4DstRightShift) | (cBitData.m_ao4Data[o4DstIdx + 1] << o4SrcLeftShift);
                    ++o4DstIdx;
                }
                // copy last remainder bits
                o4DstRmndSize &= (32 - 1);
                if (0 != o4DstRmndSize)
                {
                    m_ao4Data[o4SrcSrcIdx] = cBitData.m_ao4Data[o4DstIdx] >> o4DstRightShift;
                    // The tail takes its low bits from the top of the current source word. It
                    // reads the next source word only when it needs more than those o4SrcLeftShift
                    // bits.
                    if (o4DstRmndSize > o4SrcLeftShift)
                    {
                        m_ao4Data[o4SrcSrcIdx] |= cBitData.m_ao4Data[o4DstIdx + 1] << o4SrcLeftShift;
                    }
                }
            }
        }


        /// <summary>
        /// Appends atleast a portion of one BitData array to this one
        /// </summary>
        /// <param name="cBitData">The BitData to append</param>
        /// <param name="iSrcBitOffset">The starting bit position to extract from the source</param>
        /// <param name="iSrcBitSize">The number of bits to extract from the source position</param>
        public void Append
        (
            BitData cBitData,         // bit array to append
            Int32 iSrcBitOffset,      // [in] bit position to extract from the array to copy
            Int32 iSrcBitSize         // [in] number of bits to extract from the array to copy
        )
        {
            // nothing to append if the source is empty
            if (0 == cBitData.BitSize)
            {
                return;
            }

            // get size of this object and compute extraction bit positions for both
            Int32 iDstBitOffset = _bitSize;

            // grow the bit array before appending
            GrowSize(iSrcBitSize);

            // place the new bits at the end of this object
            Copy(iDstBitOffset, cBitData, iSrcBitOffset, iSrcBitSize);
        }


        /// <summary>
        /// Shifts this BitData array to the right by inserting the array list argument at position 0
        /// </summary>
        /// <param name="acBitData">The array of BitData to insert</param>
        public void ShiftRightGroup
        (
            BitData[] acBitData
        )
        {
            // The group members and then this object are joined low to high, shifted down by this
            // object's BitSize, and split back. Each member takes its upper neighbour's low bits,
            // and the first member's lowest BitSize bits drop off. This object's bits enter at the
            // top of the last member, and this object itself is not changed. Example: with 8-bit
            // members A and B and a 4-bit T, A gets A4..7 and B0..3, and B gets B4..7 and T0..3.
            var cTempBits = new BitData();

            //build a new BitData with all the BitData appended together
            foreach (var bd in acBitData)
            {
                cTempBits.Append(bd);
            }
            cTempBits.Append(this);

            //shift the new BitData to the right
            cTempBits._CopyForwards(0, _bitSize, (cTempBits._bitSize - _bitSize));

            //now copy the bits back into their individual BitData objects
            Int32 o4SrcStart = 0;
            foreach (var bd in acBitData)
            {
                bd.Copy(0, cTempBits, o4SrcStart, bd._bitSize);
                o4SrcStart += bd._bitSize;
            }
        }


        /// <summary>
        /// Creates a copy of this object's data into a new BitData object
        /// </summary>
        /// <param name="o4Offset">The starting bit position to copy from </param>
        /// <param name="o4Size">The size of the bit string to be copied</param>
        /// <returns>Returns the BitData value from the given indices</returns>
        public BitData Copy(Int32 o4Offset, Int32 o4Size)
        {
            // create a temporary object to hold the results
            var cBitDataDst = new BitData(o4Size);
            // Each output DWORD is taken from the source at a fixed bit shift. The next source
            // word is read only when the piece spans a boundary. The last piece is masked, so the
            // copy's bits above o4Size are zero; a size of 0 gives an empty object with no array.
            Int32 o4Shft = o4Offset & (32 - 1);
            Int32 o4Indx = o4Offset >> 5;
            Int32 o4Cnt = o4Size;
            Int32 o4Iter = 0;

            // get each dword of the results
            while (0 != o4Cnt)
            {
                Int32 o4Xtrct = (o4Cnt >= 32) ? 32 : o4Cnt;
                // Example: offset 30 with 8 bits has shift 30, so bits 30..31 of word 0 join bits
                // 0..5 of word 1.
                cBitDataDst.m_ao4Data[o4Iter++] = ((o4Shft + o4Xtrct) > 32 ? (m_ao4Data[o4Indx] >> o4Shft) | (m_ao4Data[o4Indx + 1] << (32 - o4Shft)) : (m_ao4Data[o4Indx] >> o4Shft)) & (UInt32)((o4Xtrct < 32) ? ((1 << o4Xtrct) - 1) : -1);
                ++o4Indx;
                o4Cnt -= o4Xtrct;
            }

            // return the extracted data to the caller
            return cBitDataDst;
        }


        /// <summary>
        /// Creates a copy of this object's data into a new BitData object
        /// </summary>
        /// <param name="indexList">Dump the data read to the indices given in this field</param>
        /// <returns>Returns a DataStore of the requested data</returns>
        public override DataStore Copy(IndexList indexList)
        {
            // create a temporary object to hold the results
            var cBitDataDst = new BitData(indexList.Count);

            // get each dword of the results
            Int32 o4Iter = 0;
            // Result bits follow the list order. In both branches the position returned as iHigh
            // maps to the lowest result bit of its range, so a range of 7 and 4 yields source bits
            // 7, 6, 5, 4 at result bits 0..3.
            for (var o4 = 0; o4 < indexList.RangeCount; ++o4)
            {
                int iHigh, iLow;
                indexList.GetNthRange(o4, out iHigh, out iLow);
                if (iHigh <= iLow)
                {
                    Int32 cnt = iLow - iHigh + 1;
                    cBitDataDst.Copy(o4Iter, this, iHigh, cnt);
                    o4Iter += cnt;
                }
                else
                {
                    Int32 cnt = iHigh - iLow + 1;
                    cBitDataDst.Copy(o4Iter, this, iLow, cnt);
                    cBitDataDst.Reverse(o4Iter, cnt);
                    o4Iter += cnt;
                }
            }
            return cBitDataDst;
        }


        /// <summary>
        /// Extracts 32 bits from the data at the specified bit offset location making
        /// no effort to mask out the unused bits if the given bit remainder can't
        /// fill a full 32-bits.
        /// </summary>
        /// <param name="o4StartBit">The bit offset into this class's data to enrax the dword from </param>
        /// <returns>Returns the dword containing the extracted bits from the final position</returns>
        public UInt32 Extract32
        (
            Int32 o4StartBit          // bit position to start extraction from
        )
        {
            // No masking: the upper bits of the result are whatever the array holds after the
            // start, including bits beyond BitSize. An unaligned start also reads the next DWORD,
            // which must exist.
            Int32 o4LeftShift = o4StartBit & (32 - 1);
            var o4BitIndex = o4StartBit >> 5;
            return (0 == o4LeftShift) ? m_ao4Data[o4BitIndex] : ((m_ao4Data[o4BitIndex] >> o4LeftShift) | (m_ao4Data[o4BitIndex + 1] << (32 - o4LeftShift)));
        }


        /// <summary>
        /// Extracts an arbitrary number of bits from the data starting at the specified bit offset location.
        /// </summary>
        /// <param name="o4StartBit">The bit offset into this class's data to start extraction from </param>
        /// <param name="o4BitSize">The size of the bits to be extracted</param>
        /// <returns>Returns the dword containing the extracted bits from the final position</returns>
        public UInt32 Extract
        (
            Int32 o4StartBit,         // bit position to start extraction from
            Int32 o4BitSize           // number of bits to be extracted
        )
        {
            // Reads the second word only when the field crosses a DWORD boundary, and masks the
            // result to o4BitSize bits.
            Int32 o4LeftShift = o4StartBit & (32 - 1);
            var o4BitIndex = o4StartBit >> 5;

            return ((o4LeftShift + o4BitSize) > 32 ? (m_ao4Data[o4BitIndex] >> o4LeftShift) | (m_ao4Data[o4BitIndex + 1] << (32 - o4LeftShift)) : (m_ao4Data[o4BitIndex] >> o4LeftShift)) & (UInt32)((o4BitSize < 32) ? ((1 << o4BitSize) - 1) : -1);
        }


        /// <summary>
        /// Extracts an arbitrary number of bits from the data starting at the specified
        /// bit offset location.  This routine does not boudary check the requested bits to
        /// make sure they are within the preset size of the data class object.  The caller
        /// must assure this ahead of time.
        /// </summary>
        /// <param name="indices">
        /// The index list of the bit positions of the data starting at position 0.  This function only goes up to a 32-bit return,
        /// if too many indices are sent in via this variable, then it will only take the first 32 indexes</param>
        /// <returns>Returns the dword containing the extracted bits from the final position</returns>
        public UInt32 Extract
        (
            IndexList indices      // bit position to start extraction from
        )
        {
            //see if we can do this faster...
            if (indices.IsContiguous && indices.IsAscending)
            {
                // A contiguous ascending list reads straight from its first index, at most 32
                // bits.
                int low = indices.First;
                int pos = Math.Min(indices.Last - low + 1, 32);
                return Extract(low, pos);
            }

            //max bit-to-int conversion size is 32-bits, so truncate
            if (indices.Count > 32)
            {
                indices = indices.Slice(0, 31);
            }

            int pos3 = 0;
            UInt32 result = 0;

            var bitsInIndicies = indices.RangeCount;
            for (var i = 0; i < bitsInIndicies; ++i)
            {
                // pull out the highest and lowest values
                int high, low, pos2;
                indices.GetNthRange(i, out high, out low);

                // if ascending, extract the value
                if (high <= low)
                {
                    pos2 = low - high + 1;
                    // Ranges pack from result bit 0 upward in list order. A range with iHigh above
                    // iLow is mirrored so that iHigh lands lowest, as in Copy(IndexList).
                    result |= (Extract(high, pos2) << pos3);
                }
                // if descending, get the reverse value
                else
                {
                    pos2 = high - low + 1;
                    result |= (Copy(low, pos2).Reverse().ToUInt32() << pos3);
                }
                pos3 += pos2;
            }
            return result;
        }


        /// <summary>
        /// Extract up to 64-bits from the index list
        /// </summary>
        /// <param name="indices">Index list of data to extract</param>
        /// <returns>The 64-bits of the index list as an unsigned 64-bit value</returns>
        public UInt64 Extract64
        (
            IndexList indices      // bit position to start extraction from
        )
        {
            //see if we can do this faster...
            if (indices.IsContiguous && indices.IsAscending)
            {
                // A contiguous ascending list reads straight from its first index, at most 64
                // bits.
                int low = indices.First;
                int pos = Math.Min(indices.Last - low + 1, 64);
                return Extract64(low, pos);
            }

            //max bit-to-int conversion size is 64-bits, so truncate
            if (indices.Count > 64)
            {
                indices = indices.Slice(0, 63);
            }

            int pos3 = 0;
            UInt64 result = 0;

            var bitsInIndicies = indices.RangeCount;
            for (var i = 0; i < bitsInIndicies; ++i)
            {
                // pull out the highest and lowest values
                int high, low, pos2;
                indices.GetNthRange(i, out high, out low);

                // if ascending, extract the value
                if (high <= low)
                {
                    pos2 = low - high + 1;
                    result |= (Extract64(high, pos2) << pos3);
                }
                // if descending, get the reverse value
                else
                {
                    pos2 = high - low + 1;
                    result |= (Copy(low, pos2).Reverse().ToUInt64() << pos3);
                }
                pos3 += pos2;
            }
            return result;
        }


        /// <summary>
        /// Extracts up to 64 bits from the data at the specified bit offset location.
        /// </summary>
        /// <param name="o4StartBit">The bit offset into this class's data to enrax the dword from </param>
        /// <param name="o4BitSize">The size of the bits to be extracted</param>
        /// <returns>Returns the extracted bits in a uint64</returns>
        public UInt64 Extract64
        (
            Int32 o4StartBit,         // bit position to start extraction from
            Int32 o4BitSize           // size of the bits to be extracted
        )
        {
            // The third word is read only when the field starts late enough in the first to spill
            // past 64 bits, e.g. shift 8 with 60 bits.
            Int32 o4LeftShift = o4StartBit & (32 - 1);
            var o4BitIndex = o4StartBit >> 5;

            UInt64 o8Res;

            if ((o4LeftShift + o4BitSize) > 64)
            {
                o8Res = ((UInt64)m_ao4Data[o4BitIndex] >> o4LeftShift) |
                        ((UInt64)m_ao4Data[o4BitIndex + 1] << (32 - o4LeftShift)) |
                        ((UInt64)m_ao4Data[o4BitIndex + 2] << (64 - o4LeftShift)) & (UInt64)((o4BitSize < 64) ? ((1L << o4BitSize) - 1L) : -1L);

            }
            else if ((o4LeftShift + o4BitSize) > 32)
            {
                o8Res = ((UInt64)m_ao4Data[o4BitIndex] >> o4LeftShift) | ((UInt64)m_ao4Data[o4BitIndex + 1] << (32 - o4LeftShift)) & (UInt64)((o4BitSize < 64) ? ((1L << o4BitSize) - 1L) : -1L);
            }
            else
            {
                o8Res = ((UInt64)m_ao4Data[o4BitIndex] >> o4LeftShift) & ((1UL << o4BitSize) - 1UL);
            }

            return o8Res;
        }


        /// <summary>
        /// This function converts to a 32-bit value, but will only convert
        /// values less than 32-bits to preserve accuracy.
        /// </summary>
        /// <returns>The UInt32 nteger value of this BitData's data</returns>
        public override UInt32 ToUInt32()
        {
            //make sure the bitdata is 32bits or less
            if (_bitSize > 32 && FindLast(0, _bitSize) + 1 > 32)
            {
                throw new ItpException.ITPException("This BitData object contains a value greater than a UInt32");
            }

            if (m_ao4Data == null)
            {
                throw new ItpException.ITPException("This BitData object is empty");
            }
            // The value is read at its width, capped at 32 bits.
            return Extract(0, Math.Min(_bitSize, 32));
        }


        /// <summary>
        /// This function converts to a 64-bit value, but will only convert
        /// values less than 64-bits to preserve accuracy.
        /// </summary>
        /// <returns>A UInt64 of this value</returns>
        public override UInt64 ToUInt64()
        {
            //make sure the bitdata is 64bits or less
            if (_bitSize > 64 && FindLast(0, _bitSize) + 1 > 64)
            {
                throw new ItpException.ITPException("This BitData object contains a value greater than a UInt64");
            }

            if (m_ao4Data == null)
            {
                throw new ItpException.ITPException("This BitData object is empty");
            }
            UInt64 res = 0;

            if (_bitSize > 32)
            {
                // Above 32 bits the two low words are read directly and masked to BitSize when
                // under 64. For example, 40 bits keep 2^40 - 1.
                res = (UInt64)m_ao4Data[1] << 32 | m_ao4Data[0];
                if (_bitSize < 64)
                {
                    res &= ((UInt64)1 << _bitSize) - 1;
                }
            }
            else
            {
                res = Extract(0, _bitSize);
            }
            return res;
        }


        /// <summary>
        /// Inserts 32 bits into the data at the specified bit offset location.
        /// </summary>
        /// <param name="o4StartBit">The bit offset into the data to start inserting at</param>
        /// <param name="o4Value">The value to be inserted</param>
        public void Deposit32
        (
            Int32 o4StartBit,         // bit position to start insertion
            UInt32 o4Value            // value to be inserted
        )
        {
            // Writes exactly 32 bits. At an unaligned position it touches two DWORDs, so the word
            // after the start must exist. Only the array length limits the position, not BitSize.
            Int32 o4LeftShift = o4StartBit & (32 - 1);
            var o4BitIndex = o4StartBit >> 5;

            // if possible just assign it
            if (0 == o4LeftShift)
            {
                m_ao4Data[o4BitIndex] = o4Value;
            }
                // handle bits across two DWORDs
            else
            {
                // The low mask keeps the bits below the start in the first word; its complement
                // keeps the bits past the end in the second.
                UInt32 o4Mask = (1U << o4LeftShift) - 1U;
                m_ao4Data[o4BitIndex] = (o4Value << o4LeftShift) | (m_ao4Data[o4BitIndex] & o4Mask);
                ++o4BitIndex;
                m_ao4Data[o4BitIndex] = (o4Value >> (32 - o4LeftShift)) | (m_ao4Data[o4BitIndex] & ~o4Mask);
            }
        }


        /// <summary>
        /// Inserts 32 bits into the data at the specified bit offset location.
        /// </summary>
        /// <param name="o4StartBit">The bit offset into the data to start inserting at</param>
        /// <param name="o4BitSize">The size of the data to be inserted</param>
        /// <param name="o4Value">The value to be inserted</param>
        public void Deposit
        (
            Int32 o4StartBit,         // bit position to start insertion
            Int32 o4BitSize,          // size of the object to be inserted
            UInt32 o4Value            // value to be inserted
        )
        {
            // Writes the low o4BitSize bits of o4Value and leaves every other bit of the array as
            // it was. A size of 0 changes nothing.
            Int32 o4LeftShift = o4StartBit & (32 - 1);
            var o4BitIndex = o4StartBit >> 5;
            uint o4Mask;

            // handle bits across two DWORDs
            if ((o4LeftShift + o4BitSize) > 32)
            {
                // A field that spans two words runs to the top of the first one, so the plain left
                // shift can't push stray value bits into that word.
                m_ao4Data[o4BitIndex] = ((o4Value << o4LeftShift) | (m_ao4Data[o4BitIndex] & ((1U << o4LeftShift) - 1U)));
                ++o4BitIndex;
                // This masks the bits landing in the second word. For example, start shift 28 with
                // 8 bits leaves 4 bits there, mask 0xF.
                o4Mask = ((1U << ((o4LeftShift + o4BitSize) & (32 - 1))) - 1U);
                m_ao4Data[o4BitIndex] = (m_ao4Data[o4BitIndex] & ~o4Mask) | ((o4Value >> (32 - o4LeftShift)) & o4Mask);
            }
                // handle bits within one DWORDs
            else
            {
                // Field within one word: 5 bits at shift 3 give mask 0xF8. A 32-bit field only
                // reaches this branch when aligned, where the -1 gives the full mask.
                o4Mask = (uint)((((o4BitSize < 32) ? ((1 << o4BitSize) - 1) : -1) << o4LeftShift));
                m_ao4Data[o4BitIndex] = (m_ao4Data[o4BitIndex] & ~o4Mask) | ((o4Value << o4LeftShift) & o4Mask);
            }
        }


        /// <summary>
        /// Inserts up to 64 bits into the data at the specified bit offset location.
        /// </summary>
        /// <param name="o4StartBit">Bit offset to start depositing the data</param>
        /// <param name="o4BitSize">The size of the data to be inserted with 64 bits as the max</param>
        /// <param name="o8Value">The value to be inserted with the Least Signifigant Bit at position 0</param>
        public void Deposit
        (
            Int32 o4StartBit,         // bit position to start insertion
            Int32 o4BitSize,          // size of the object to be inserted
            UInt64 o8Value            // value to be inserted
        )
        {
            // Above 32 bits the low 32 go in whole and only the rest is sized. For example, 40
            // bits write 32, then 8 at o4StartBit + 32.
            if (o4BitSize <= 32)
            {
                Deposit(o4StartBit, o4BitSize, (uint)o8Value);
            }
            else
            {
                Deposit32(o4StartBit, (uint)o8Value);
                Deposit(o4StartBit + 32, o4BitSize - 32, (uint)(o8Value >> 32));
            }
        }


        /// <summary>
        /// Extract a portion of this object's data as a hex string
        /// </summary>
        /// <param name="o4SrcStart">The starting bit position to extract the string from.  The entire object is always examined, so this can be 0.</param>
        /// <param name="o4SrcSize">The size of the bit string to be extracted as a string</param>
        /// <returns>Returns a string containing the requested data in hex</returns>
        public string ToHex
        (
            Int32 o4SrcStart,           // start extraction at this bit offset
            Int32 o4SrcSize            // extract this many bits
        )
        {
            // Walks the range from the top: a partial chunk of size mod 32 bits first, then whole
            // DWORDs down, each printing its nibbles most significant first. The buffer fits
            // exactly because 32 bits is a whole number of nibbles; 36 bits give 1 + 8 = 9 digits.
            Int32 o4SrcIdx = o4SrcSize;
            // Kept at 0 because callers add any prefix, so digits start at index 0.
            Int32 o4DstSize = 0;    //!!!OPTIONAL "0x" prefix!!! 
            Int32 o4DstIdx = o4DstSize;
            char[] achDigits = new char[Standard.BitsToNibbleCount((UInt32)o4SrcSize) + o4DstIdx];

            while (0 != o4SrcIdx)
            {
                Int32 o4Shft;
                uint o4DWord;
                if (0 != (o4SrcIdx & 31))
                {
                    o4Shft = o4SrcIdx & 31;
                    o4DWord = Extract(o4SrcIdx - o4Shft + o4SrcStart, o4Shft);
                }
                else
                {
                    o4Shft = 32;
                    o4DWord = Extract32(o4SrcIdx - o4Shft + o4SrcStart);
                }
                o4SrcIdx -= o4Shft;
                for (Int32 o4Nibl = (o4Shft - 1) >> 2; o4Nibl >= 0; --o4Nibl)
                {
                    var chHex = (char)((o4DWord >> (o4Nibl << 2)) & 0x0f);
                    achDigits[o4DstIdx++] = sc_achHexDigits[chHex];
                }
            }

            return new string(achDigits);
        }


        /// <summary>
        /// Extract a portion of this object's data as a binary string
        /// </summary>
        /// <param name="o4SrcStart">The starting bit position to extract the string from.  The entire object is always examined, so this can be 0.</param>
        /// <param name="o4SrcSize">The size of the bit string to be extracted</param>
        /// <returns>Returns a string containing the requested data in binary</returns>
        public string ToBinary
        (
            Int32 o4SrcStart,           // start extraction at this bit offset
            Int32 o4SrcSize            // extract this many bits
        )
        {
            // One character per bit, most significant first, with the top partial chunk printed
            // first.
            Int32 o4SrcIdx = o4SrcSize;
            UInt32 o4DstSize = 0;   //!!!OPTIONAL "0y" prefix!!! 
            UInt32 o4DstIdx = o4DstSize;
            char[] achDigits = new char[o4SrcSize + o4DstIdx];

            while (0 != o4SrcIdx)
            {
                Int32 o4Shft;
                uint o4Data;

                if (0 != (o4SrcIdx & 31))
                {
                    o4Shft = o4SrcIdx & 31;
                    o4Data = Extract(o4SrcIdx - o4Shft + o4SrcStart, o4Shft);
                }
                else
                {
                    o4Shft = 32;
                    o4Data = Extract32(o4SrcIdx - o4Shft + o4SrcStart);
                }
                o4SrcIdx -= o4Shft;

                for (Int32 o4Bit = o4Shft - 1; o4Bit >= 0; --o4Bit)
                {
                    achDigits[o4DstIdx++] = (char)(((o4Data >> o4Bit) & 0x01) + '0');
                }
            }

            return (new string(achDigits));
        }


        /// <summary>
        /// Extract a portion of this object's data as a decimal string.
        /// </summary>
        /// <param name="o4SrcStart">The starting bit position to extract the string from.  The entire object is always examined, so this can be 0.</param>
        /// <param name="o4SrcSize">The size of the bit string to be extracted as a string</param>
        /// <returns>Returns a string contain the requested data in decimal</returns>
        public string ToDecimal
        (
            Int32 o4SrcStart,           // start extraction at this bit offset
            Int32 o4SrcSize            // extract this many bits
        )
        {
            // Up to 64 bits print through the built-in integer formatting. Wider ranges are
            // divided by 10^9 repeatedly, each step giving nine digits from the right.
            string strValue;
            //unsigned support?
            if (o4SrcSize <= 64)
            {
                if (o4SrcSize <= 32)
                {
                    strValue = Extract(o4SrcStart, o4SrcSize).ToString();
                }
                else
                {
                    // The low word is read whole, and the upper o4SrcSize - 32 bits are shifted
                    // into the high half.
                    ulong val = Extract32(o4SrcStart) | ((ulong)Extract(o4SrcStart + 32, o4SrcSize - 32) << 32);
                    strValue = val.ToString();
                }
            }
            else
            {
                // The significant width drives everything below. Forcing at least 1 bit makes a
                // zero value print "0".
                int bits = Math.Max(this.FindLast(o4SrcStart, o4SrcSize) + 1, 1);   // zero still has one digit
                // Working on a trimmed copy keeps the source intact and limits the divisions to
                // the needed DWORDs.
                var bd = this.Copy(o4SrcStart, bits);
                // Sized for any value of that width: bits / log2(10) rounded up. For example, 70
                // bits give 22 digits, and 2^70 - 1 has 22.
                var achDigits = new char[(int)Math.Ceiling(bits / LOG_2_10)];
                int iDigit = achDigits.Length - 1;
                while (bits > 0)
                {
                    // Before the value fits 64 bits, each remainder of the division by 10^9 is
                    // padded to nine digits, so zeros inside the number survive. Once it fits, the
                    // rest prints unpadded as the leading digits.
                    string strCopy = bits <= 32 ? bd.Extract(0, bits).ToString() :
                             (bits <= 64 ? (bd.Extract32(0) | ((UInt64)bd.Extract(32, bits - 32) << 32)).ToString() :
                                  bd._DivideByUInt32(1000000000).ToString("D9"));
                    // Digits are placed right to left from the end of the buffer.
                    for (int ii = strCopy.Length; ii-- != 0; )
                    {
                        achDigits[iDigit--] = strCopy[ii];
                    }
                    // Recomputing the significant width after each division shrinks the work, and
                    // the loop ends once the value has fit in 64 bits.
                    bits = bits <= 64 ? 0 : bd.FindLast(0, bits) + 1;
                }
                ++iDigit;   // come back to last digit processed
                // iDigit is now the first digit written, and unused leading slots are dropped.
                strValue = iDigit == 0 ? new string(achDigits) : new string(achDigits, iDigit, achDigits.Length - iDigit);
            }
            return strValue;
        }


        /// <summary>
        /// Converts the parameter string into a set BitData
        /// Strings can be in one of the following formats where the only restriction is that 
        /// the value string to be unpacked must fit into the requested bit capacity of this object.
        /// <ul>
        /// <li>Hex digit string used exactly to infer the padded bit string value</li>
        /// <li>Hex digit string specifying the exact bit unpacked bit value and truncation</li>
        /// <li>Binary digit string used exactly to infer the padded bit string value</li>
        /// <li>Binary digit string specifying the exact bit unpacked bit value and truncation</li>
        /// <li>Signed decimal digit string used exactly to infer the exact bit string unpacked value</li>
        /// <li>Signed decimal digit string specifying the exact bit unpacked bit value and truncation</li>
        /// </ul>
        /// When unpacking into this object's capacity, no boundary checking is done rightly, so overflow will occur 
        /// if the requested bit capacity can't accomadate the data.  It is recommended that the DB Debugger
        /// be used to determine safe practices when using this method.
        /// </summary>
        /// <param name="strValue">The string to convert to the bit array.</param>
        /// <returns>Returns the number of matching characters the string used to unpack against -1 of no match</returns>
        public int FromString(string strValue)
        {
            // Works like the string constructor: size from the digits, then the optional "[Nb]"
            // prefix sets the final width. The returned count includes the prefix, so "[8b] 0xFF"
            // gives 5 + 4 = 9.
            UInt32 o4BitSizeSpec;   // force bit size if specified

            // extract the bit size, if any, from the string
            int iOffset = _GetBitSizeSpec(out o4BitSizeSpec, ref strValue);

            // initialize using just the natural size from the string
            BitSize = _StringValueSize(strValue);
            Int32 iRet = FromString(0, _bitSize, strValue);

            // truncate to the forced bit size, if any
            if (0 != iOffset)
            {
                BitSize = (Int32)o4BitSizeSpec;
            }

            // return number of unpacked string characters
            return (iRet + iOffset);
        }


        /// <summary>
        /// Converts the parameter string into a set range of this BitData class.
        /// Strings can be in one of the following formats where the only restriction is that 
        /// the value string to be unpacked must fit into the requested bit range of this object.
        /// <ul>
        /// <li>Hex digit string used exactly to infer the padded bit string value</li>
        /// <li>Hex digit string specifying the exact bit unpacked bit value and truncation</li>
        /// <li>Binary digit string used exactly to infer the padded bit string value</li>
        /// <li>Binary digit string specifying the exact bit unpacked bit value and truncation</li>
        /// <li>Signed decimal digit string used exactly to infer the exact bit string unpacked value</li>
        /// <li>Signed decimal digit string specifying the exact bit unpacked bit value and truncation</li>
        /// </ul>
        /// When unpacking into this object's capacity, no boundary checking is done rightly, so overflow will occur 
        /// if the requested bit range can't accomadate the data.  It is recommended that the DB Debugger
        /// be used to determine safe practices when using this method.
        /// </summary>
        /// <param name="dstStart">The position to start depositing the given string into.</param>
        /// <param name="dstSize">The size of this data store to deposit the string value into.</param>
        /// <param name="strValue">The string to convert to the bit array.</param>
        /// <returns>Returns the number of matching characters the string used to unpack against -1 of no match</returns>
        public int FromString(int dstStart, int dstSize, String strValue)
        {
            // Every bit of the range ends up written: the digits fill the low part, and o4PadSize
            // zeroes whatever lies above them. Returns how many characters were used. A dstSize of
            // 0 parses nothing and returns 0, even for an unrecognized string.
            int iRet = 0;

            // if destination is size zero, then ignore the return count
            if (0 != dstSize)
            {
                UInt32 o4PadSize = 0;
                int iCnt = strValue.Length;

                // if it is the <Hex> form...
                if ((iCnt > 2) && ('0' == strValue[0]) && (('x' == strValue[1]) || ('X' == strValue[1])))
                {
                    int iIndex = 2;
                    // Digits run until the first non-hex character, and anything after it is
                    // ignored.
                    for (; (iIndex < iCnt) && (((strValue[iIndex] >= '0') && (strValue[iIndex] <= '9')) || ((strValue[iIndex] >= 'a') && (strValue[iIndex] <= 'f')) || ((strValue[iIndex] >= 'A') && (strValue[iIndex] <= 'F'))); ++iIndex)
                    {
                        ;
                    }
                    // the matched is until iIndex

                    UInt32 o4CurrentDWordValue = 0;
                        //our value we will pull from the hex string and use for deposit

                    // if the string represents more data than available bits, use only the digits that fit
                    iRet = ((iIndex - 2) * 4 > dstSize) ? (dstSize + 3) / 4 : iIndex - 2;
                    // When the string has more digits than fit, only the rightmost (dstSize + 3) /
                    // 4 are used, and the return count covers only those. For example, dstSize 10
                    // with "0x12345" uses "345" and returns 5. o4PadSize is the destination width
                    // left above the digits.
                    int iDigitBits = iRet << 2;
                    o4PadSize = (dstSize < iDigitBits) ? 0 : (UInt32)(dstSize - iDigitBits);

                    // Digits are taken from the last character backwards, eight to a DWORD, each
                    // at nibble position iDNibble mod 8.
                    int iDNibble = 0;
                    for (; iDNibble < iRet; ++iDNibble)
                    {
                        //get our dig from the back, so start at the end of the string
                        char chHex = strValue[--iIndex];

                        //determine our hex value of the digit then shift it to the right bit
                        UInt32 digVal = (UInt32) (((chHex >= '0' && chHex <= '9')
                                                       ? chHex - '0'
                                                       :
                                                           ((chHex >= 'a' && chHex <= 'f')
                                                                ? chHex - 'a' + 10
                                                                : chHex - 'A' + 10)) & 0x0f) << ((iDNibble & 7)*4);

                        //mask it with our current result
                        o4CurrentDWordValue |= digVal;

                        //if we have converted 8 times, then we have 32 bits here alone, time to cut
                        if ((iDNibble & 7) == 7)
                        {
                            //the last digits only partially fit the destination
                            if ((iDNibble + 1) == iRet && (iDNibble << 2) + 3 >= dstSize)
                            {
                                // The group holding the last used digit may run past dstSize, so
                                // only dstSize & 31 bits of it are written. For example, dstSize
                                // 30 with eight digits writes 30 bits.
                                Deposit(dstStart + ((iDNibble & ~7) << 2), dstSize & 31, o4CurrentDWordValue);
                            }
                            else
                            {
                                // Groups land every 32 bits from dstStart, so the lowest digit is
                                // always at dstStart.
                                Deposit32(dstStart + ((iDNibble & ~7) << 2), o4CurrentDWordValue);
                                o4CurrentDWordValue = 0;
                            }
                        }
                    }

                    // take away remainder off the top
                    if ((iDNibble & 7) != 0)
                    {
                        // Fewer than eight digits are left over. Their bits go in at the next
                        // group position, cut at dstSize when the last digit crosses it; dstSize
                        // 10 with three digits writes 10 bits.
                        int iRemBits = (iDNibble & 7) << 2;
                        //truncate to the destination size
                        if ((iDNibble << 2) > dstSize)
                        {
                            iRemBits = dstSize & 31;
                        }

                        //get our bits (whatever there were on a boundary
                        Deposit(dstStart + ((iDNibble & ~7) << 2), iRemBits, o4CurrentDWordValue);
                    }

                    // don't forget the 2 from "0x"
                    iRet += 2;
                }

                    // it is the <Binary> form
                else if ((iCnt > 2) && ('0' == strValue[0]) && ('y' == strValue[1]))
                {
                    // Only lowercase 'y' marks the binary form, while hex accepts 'x' or 'X'.
                    int iIndex = 2;
                    for (; (iIndex < iCnt) && (('0' == strValue[iIndex]) || ('1' == strValue[iIndex])); ++iIndex)
                    {
                        ;
                    }
                    // the matched is until iIndex

                    iRet = iIndex - 2;
                    // With more digits than dstSize, only the rightmost dstSize are kept, and the
                    // return count covers only those.
                    if (dstSize < iRet)
                    {
                        // if the string represents more data than available bits, truncate down to fit.
                        iRet = dstSize;
                    }

                    o4PadSize = (UInt32) dstSize - (UInt32) iRet;

                    UInt32 o4DWordValue = 0;
                    int iBitStr = 0;
                    for (; iBitStr < iRet; ++iBitStr)
                    {
                        //go from the back
                        char chHex = strValue[--iIndex];
                        if (chHex == '1')
                        {
                            // Bit i of the digits, counted from the right, goes to position i mod
                            // 32 of the current DWORD.
                            o4DWordValue |= (UInt32) (1 << (iBitStr & 31));
                        }

                        //if we have converted 32 times, then time to flush
                        if ((iBitStr & 31) == 31)
                        {
                            // Each full 32 bits is flushed at dstStart plus a multiple of 32.
                            Deposit32(dstStart + (iBitStr & ~31), o4DWordValue);
                            o4DWordValue = 0;
                        }
                    }

                    //wind down remainder
                    if ((iBitStr & 31) != 0)
                    {
                        // The remaining bits, fewer than 32, go in with their exact size.
                        Deposit(dstStart + (iBitStr & ~31), iBitStr & 31, o4DWordValue);
                    }

                    //don't forget the 2 from "0y"
                    iRet += 2;
                }

                    // it is the <Decimal> form
                else if ((iCnt > 0) && ((strValue[0] >= '0') && (strValue[0] <= '9')))
                {
                    // Decimal digits only: a leading '-', '+' or space matches no form and throws
                    // below.
                    Int32 iIndex = 1;
                    for (; (iIndex < iCnt) && ((strValue[iIndex] >= '0') && (strValue[iIndex] <= '9')); ++iIndex)
                    {
                        ;
                    }
                    // the matched is until iIndex
                    Int32 iStrSigDigits = 1 + (Int32) Math.Ceiling(LOG_2_10*iIndex); // maximum digits or string
                    // The working width is an upper bound on the value's bits, clipped to dstSize.
                    // A value too wide for dstSize keeps only its low dstSize bits. For example,
                    // "255" into 8 bits has a bound of 11 bits, so 8 are used.
                    var iTSize = (dstSize > iStrSigDigits) ? iStrSigDigits : dstSize;
                        // our bits-on-value we will poke this string into

                    var tempBitData = new BitData(iTSize, 0);
                    var multiplierBitData = new BitData(4);
                    UInt32 o4DWordValue = 0;
                    UInt32 o4DecMult = 0;
                    for (o4DWordValue = 0; o4DWordValue < iIndex; ++o4DWordValue)
                    {
                        // Digits accumulate nine at a time in a UInt32, and 999,999,999 is below
                        // 2^32.
                        o4DecMult = o4DecMult*10 + (UInt32) (strValue[(Int32) o4DWordValue] - '0');
                        // After each full group of nine, the running value is scaled by 10^9 and
                        // the group is added. The first group starts from zero and needs no
                        // scaling.
                        if ((o4DWordValue%9) == 8)
                        {
                            if (o4DWordValue > 8)
                            {
                                tempBitData._MultiplyByUInt32(1000000000);
                            }

                            multiplierBitData.m_ao4Data[0] = o4DecMult; //assign here!
                            tempBitData.Add(0, iTSize, tempBitData, 0, iTSize, multiplierBitData, 0, 32);
                            o4DecMult = 0;
                        }
                    }
                    // A leftover group of k < 9 digits scales the value by 10^k from
                    // sc_ao4Multiplier, e.g. "1234567890" is 123456789 * 10 + 0. With fewer than
                    // nine digits in all, the group is added straight.
                    if ((o4DWordValue%9) != 0)
                    {
                        if (o4DWordValue > 8)
                        {
                            tempBitData._MultiplyByUInt32(sc_ao4Multiplier[o4DWordValue%9]);
                        }

                        multiplierBitData.m_ao4Data[0] = o4DecMult; //assign here!
                        tempBitData.Add(0, iTSize, tempBitData, 0, iTSize, multiplierBitData, 0, 32);
                    }

                    // Only iTSize bits of the result are copied, and o4PadSize zeroes the rest of
                    // the destination.
                    Copy(dstStart, tempBitData, 0, iTSize);
                    if (dstSize > iTSize)
                    {
                        o4PadSize = (UInt32) dstSize - (UInt32) iTSize;
                    }
                    // Decimal has no prefix, so the count is just the digits used.
                    iRet = iIndex;
                }

                    // did not meet any formats, so evaluate nothing
                else
                {
                    // An empty string also ends here, as no form matches.
                    throw new ItpException.ITPException(string.Format("Unrecognized value string: {0}", strValue));
                }

                // See about zero filling the remainder bits
                if (0 != o4PadSize)
                {
                    // only zero fill the remainder
                    Initialize(dstStart + dstSize - (Int32) o4PadSize, (Int32) o4PadSize, 0);
                }
            }
            return iRet;
        }

        #endregion



        #region Added BitData methods for backwards compatibility

        /// <summary>
        /// Extracts the bit value from the specified bit offset (value is 0 or 1)
        /// from this object's single bit.
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit in this object</param>
        /// <returns>Returns 0 or 1 bit value of the specified offset</returns>
        public Int32 GetBit
        (
            Int32 o4Offset            // bit position to retrieve
        )
        {
            // Only the array bounds are checked, not BitSize, so positions between BitSize and the
            // end of the allocated array can be read and written.
            return ((Int32)(m_ao4Data[o4Offset >> 5] >> (o4Offset & (32 - 1))) & 1);
        }


        /// <summary>
        /// Determines if the bit value at the specified bit offset is 1
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit in this object</param>
        /// <returns>Returns true of the offset value is 1 and false if not</returns>
        public bool IsBitOn
        (
            Int32 o4Offset            // bit position to check
        )
        {
            return ((m_ao4Data[o4Offset >> 5] >> (o4Offset & (32 - 1)) & 1) == 1);
        }


        /// <summary>
        /// Determines if the bit value at the specified bit offset is 0
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit in this object</param>
        /// <returns>Returns true of the offset value is 0 and false if not</returns>
        public bool IsBitOff
        (
            Int32 o4Offset            // bit position to check
        )
        {
            return ((m_ao4Data[o4Offset >> 5] >> (o4Offset & (32 - 1)) & 1) == 0);
        }


        /// <summary>
        /// Sets the bit value at the specified bit offset to 1
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit in this object</param>
        public void SetBitOn
        (
            Int32 o4Offset            // bit position to set
        )
        {
            m_ao4Data[o4Offset >> 5] |= (uint)1 << (o4Offset & (32 - 1));
        }


        /// <summary>
        /// Sets the bit value at the specified bit offset to 0
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit in this object</param>
        public void SetBitOff
        (
            Int32 o4Offset            // bit position to clear
        )
        {
            m_ao4Data[o4Offset >> 5] = m_ao4Data[o4Offset >> 5] & ~((UInt32)1 << (o4Offset & (32 - 1)));
        }


        /// <summary>
        /// Inverts the bit value at the specified bit offset
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit in this object</param>
        public void InvBit
        (
            Int32 o4Offset            // bit position to invert
        )
        {
            m_ao4Data[o4Offset >> 5] = m_ao4Data[o4Offset >> 5] ^ ((UInt32)1 << (o4Offset & (32 - 1)));
        }


        /// <summary>
        /// Sets the specified object bit value at its corresponding bit offset within
        /// this object
        /// </summary>
        /// <param name="o4Offset">The specified offset of the bit to set</param>
        /// <param name="o4Bit">The specified value of the bit to set (odd numbers evaluates to 1)</param>
        public void SetBit
        (
            Int32 o4Offset,           // bit position to set
            Int32 o4Bit               // Bit value to set (odd a value of 1)
        )
        {
            // Only the lowest bit of o4Bit counts: 2 clears, 3 sets.
            if (0 != (o4Bit & 0x01))
            {
                m_ao4Data[o4Offset >> 5] |= ((UInt32)1 << (o4Offset & (32 - 1)));
            }
            else
            {
                m_ao4Data[o4Offset >> 5] = m_ao4Data[o4Offset >> 5] & ~((UInt32)1 << (o4Offset & (32 - 1)));
            }
        }


        /// <summary>
        /// Sets the bit value at the specified destination bit array offset with the
        /// specified source bit array value at its corresponding bit offset
        /// </summary>
        /// <param name="o4DstOffset">The specified destination bit offset</param>
        /// <param name="cbdSrc">The source BitData array to copy from</param>
        /// <param name="o4SrcOffset">The specified source bit offset</param>
        public void MoveBit
        (
            Int32 o4DstOffset,        // bit position to set
            BitData cbdSrc,           // source array to read from
            Int32 o4SrcOffset         // source bit position to read
        )
        {
            // Source and destination may be the same object.
            if ((cbdSrc.m_ao4Data[o4SrcOffset >> 5] >> (o4SrcOffset & (32 - 1)) & 1) == 1)
            {
                m_ao4Data[o4DstOffset >> 5] |= ((UInt32)1 << (o4DstOffset & (32 - 1)));
            }
            else
            {
                m_ao4Data[o4DstOffset >> 5] = m_ao4Data[o4DstOffset >> 5] & ~((UInt32)1 << (o4DstOffset & (32 - 1)));
            }
        }


        /// <summary>
        /// Copies a portion of one bit data array to this one
        /// </summary>
        /// <param name="o4DstOffset">The starting bit position of this object to copy to</param>
        /// <param name="cbdSrc">The source BitData array to copy from</param>
        /// <param name="o4SrcOffset">The specified source bit offset</param>
        /// <param name="o4Size">The size of the copy operation</param>
        public void Copy
        (
            Int32 o4DstOffset,        // bit position to copy to
            BitData cbdSrc,           // source array to copy from
            Int32 o4SrcOffset,        // source bit position to copy from
            Int32 o4Size              // size of the bit string to copy
        )
        {
            // A self-copy to a higher offset must run top down, or it would overwrite source bits
            // before reading them. Every other case runs bottom up below, including copies from
            // another object.
            if ((this == cbdSrc) && (o4DstOffset > o4SrcOffset))
            {
                _CopyBackwards(o4DstOffset, o4SrcOffset, o4Size);
                return;
            }

            // Work splits into whole DWORDs, then a remainder of o4Size mod 32 bits. For example,
            // 70 bits give 2 DWORDs and 6 remainder bits.
            Int32 o4SrcShft = o4SrcOffset & (32 - 1);
            Int32 o4DstShft = o4DstOffset & (32 - 1);
            Int32 o4RmndSize = o4Size & (32 - 1);
            o4Size -= o4RmndSize;
            Int32 o4DwordCnt = o4Size >> 5;
            Int32 o4SrcIdx = o4SrcOffset >> 5;
            Int32 o4DstIdx = o4DstOffset >> 5;

            // copy all dword wide blocks
            if (0 < o4DwordCnt)
            {
                // if the destination offset is not dword aligned, use an alignment mask to perform the copy
                if (0 != o4DstShft)
                {
                    UInt32 o4DstMask0 = (1U << o4DstShft) - 1U;
                    Int32 o4DstRghtShft = 32 - o4DstShft;
                    UInt32 o4DstMask1 = ~o4DstMask0;

                    // dst bit alignment case with 4 combinations of src bit alignment
                    if (0 != o4SrcShft)
                    {
                        // get the o4SrcShft case left shift counts
                        Int32 o4SrcLeftShft = 32 - o4SrcShft;

                        // shifts result in 4 different forms of copy loop
                        for (; 0 != o4DwordCnt--; )
                        {
                            // Each output DWORD joins the high part of one source word with the
                            // low part of the next. It is then split across two destination words.
                            UInt32 o4Data = (cbdSrc.m_ao4Data[o4SrcIdx] >> o4SrcShft) | (cbdSrc.m_ao4Data[o4SrcIdx + 1] << o4SrcLeftShft);
                            ++o4SrcIdx;
                            m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & o4DstMask0);
                            ++o4DstIdx;
                            m_ao4Data[o4DstIdx] = (o4Data >> o4DstRghtShft) | (m_ao4Data[o4DstIdx] & o4DstMask1);
                        }
                    }
                    else
                    {
                        // dst unaligned vs. src aligned shift results in copy loop with no left bit shift due to still aligned source with dest
                        for (; 0 != o4DwordCnt--; )
                        {
                            UInt32 o4Data = cbdSrc.m_ao4Data[o4SrcIdx++];
                            m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & o4DstMask0);
                            ++o4DstIdx;
                            m_ao4Data[o4DstIdx] = (o4Data >> o4DstRghtShft) | (m_ao4Data[o4DstIdx] & o4DstMask1);
                        }
                    }
                }
                // if the source offset is not dword aligned, use a mask to perform the copy - only one case
                else if (0 != o4SrcShft)
                {
                    Int32 o4SrcLeftShft = 32 - o4SrcShft;

                    // dst aligned vs. src unaligned shift results in copy loop with only a right bit shift
                    for (; 0 != o4DwordCnt--; )
                    {
                        m_ao4Data[o4DstIdx++] = (cbdSrc.m_ao4Data[o4SrcIdx] >> o4SrcShft) | (cbdSrc.m_ao4Data[o4SrcIdx + 1] << o4SrcLeftShft);
                        ++o4SrcIdx;
                    }
                }
                else
                {
                    // no bit shifting needed in this case, a straight copy loop
                    for (; 0 != o4DwordCnt--; )
                    {
                        m_ao4Data[o4DstIdx++] = cbdSrc.m_ao4Data[o4SrcIdx++];
                    }
                }
            }

            // copy remainder bits now with minimal shifting
            if (0 != o4RmndSize)
            {
                // The second source word is read only when o4SrcShft + o4RmndSize passes 32.
                uint o4Data = ((o4SrcShft + o4RmndSize) > 32) ? ((cbdSrc.m_ao4Data[o4SrcIdx] >> o4SrcShft) | (cbdSrc.m_ao4Data[o4SrcIdx + 1] << (32 - o4SrcShft))) : (cbdSrc.m_ao4Data[o4SrcIdx] >> o4SrcShft);
                if ((o4DstShft + o4RmndSize) > 32)
                {
                    m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & ((1U << o4DstShft) - 1U));
                    // This masks the part of the remainder that lands in the next destination
                    // word. For example, o4DstShft 28 with 8 remainder bits puts 4 bits there,
                    // mask 0xF.
                    var o4Mask = ((1U << ((o4DstShft + o4RmndSize) & (32 - 1))) - 1U);
                    ++o4DstIdx;
                    m_ao4Data[o4DstIdx] = (m_ao4Data[o4DstIdx] & ~o4Mask) | (((o4Data >> (32 - o4DstShft)) & o4Mask));
                }
                else
                {
                    // Single-word case: 5 bits at shift 3 give mask 0xF8, and every other bit of
                    // the word is kept.
                    var o4Mask = (((1U << (o4RmndSize)) - 1U) << o4DstShft);
                    m_ao4Data[o4DstIdx] = (m_ao4Data[o4DstIdx] & ~o4Mask) | ((o4Data << o4DstShft) & o4Mask);
                }
            }
        }


        /// <summary>
        /// Copies a portion of this object's data to a different section of this data.
        /// </summary>
        /// <param name="o4DstOffset">The starting bit position to copy to</param>
        /// <param name="o4SrcOffset">The starting bit position to copy from. The source and destination may overlap.</param>
        /// <param name="o4Size">The size of the bit string to be copied</param>
        public void Copy
        (
            Int32 o4DstOffset,        // bit position to copy to
            Int32 o4SrcOffset,        // source bit position to copy from
            Int32 o4Size              // size of the bit string to copy
        )
        {
            // if the destination lies above the source, copy from the top down
            if (o4DstOffset > o4SrcOffset)
            {
                // The direction is chosen by position alone, so overlapping ranges copy correctly
                // either way.
                _CopyBackwards(o4DstOffset, o4SrcOffset, o4Size);
            }
                // otherwise, copy from the bottom up
            else
            {
                _CopyForwards(o4DstOffset, o4SrcOffset, o4Size);
            }
        }


        /// <summary>
        /// Sets the 32 bit value at the specified offset for the specified size of this
        /// object's structure
        /// </summary>
        /// <param name="o4DstOffset">The specified extract bit offset of value</param>
        /// <param name="o4Size">The size of the assignment set</param>
        /// <param name="o4Value">The value to assign to this object</param>
        public void Initialize
        (
            Int32 o4DstOffset,        // bit position to set
            Int32 o4Size,             // size of the bit string to set
            UInt32 o4Value            // value with which to initialize
        )
        {
            // Fills the range with o4Value repeated every 32 bits, counted from o4DstOffset. Bits
            // outside the range keep their values.
            Int32 o4Cnt = o4Size;
            Int32 o4Shft = o4DstOffset & (32 - 1);
            Int32 o4Indx = o4DstOffset >> 5;
            UInt32 o4DWordValue = o4Value;

            // see if the bit position is aligned ...
            if (0 != o4Shft)
            {
                Int32 o4RmndSize = 32 - o4Shft;
                // A range that ends inside the first word is clipped here, leaving o4Cnt at 0 so
                // the later steps do nothing.
                if (o4RmndSize > o4Cnt)
                {
                    o4RmndSize = o4Cnt;
                }
                // After the first partial word the pattern becomes the value rotated left by
                // o4Shft. Every later bit p then gets bit (p - o4DstOffset) mod 32 of o4Value:
                // with offset 4 and value 1, bits 4, 36, 68 and so on are set.
                o4DWordValue <<= o4Shft;
                // o4RmndSize is at most 31 here because o4Shft is at least 1, so the shift that
                // builds the mask never reaches 32.
                m_ao4Data[o4Indx] = (m_ao4Data[o4Indx] & ~(((1U << o4RmndSize) - 1) << o4Shft)) | (o4DWordValue & (((1U << o4RmndSize) - 1) << o4Shft));
                o4DWordValue |= o4Value >> o4RmndSize;
                ++o4Indx;
                o4Cnt -= o4RmndSize;
            }

            // set all dword aligned groups with the specified value
            while (o4Cnt >= 32)
            {
                m_ao4Data[o4Indx++] = o4DWordValue;
                o4Cnt -= 32;
            }

            // deal with the remainder
            if (0 != o4Cnt)
            {
                // Shifting right then left by o4Cnt clears exactly the low o4Cnt bits and keeps
                // the rest of the word.
                m_ao4Data[o4Indx] = ((m_ao4Data[o4Indx] >> o4Cnt) << o4Cnt) | (o4DWordValue & ((1U << o4Cnt) - 1U));
            }
        }


        /// <summary>
        /// Fills this entire object's value with the specified 32-bit value
        /// </summary>
        /// <param name="o4Value">The value to and group of 32 bits to initialize in</param>
        public void Initialize
        (
            uint o4Value              // value with which to initialize
        )
        {
            Initialize(0, BitSize, o4Value);
        }


        /// <summary>
        /// Inverts the specified 32-bit value's bits with the corresponding positions in this object
        /// </summary>
        /// <param name="o4DstOffset">The bit offset position to users from this object to invert with</param>
        /// <param name="o4Size">The size of the inversion set of bits</param>
        /// <param name="o4Value">The value containing the bits to invert with</param>
        public void Invert
        (
            Int32 o4DstOffset,        // bit position to set
            Int32 o4Size,             // size of the bit string to set
            UInt32 o4Value            // value with which to initialize
        )
        {
            // Same walk as Initialize, but the repeating pattern is XORed in. The ~ operator
            // passes 0xffffffff to flip every bit of the range.
            Int32 o4Cnt = o4Size;
            Int32 o4Shft = o4DstOffset & (32 - 1);
            Int32 o4Indx = o4DstOffset >> 5;
            UInt32 o4DWordValue = o4Value;

            // see if the bit position is aligned ...
            if (0 != o4Shft)
            {
                Int32 o4RmndSize = 32 - o4Shft;
                if (o4RmndSize > o4Cnt)
                {
                    o4RmndSize = o4Cnt;
                }
                o4DWordValue <<= o4Shft;
                m_ao4Data[o4Indx] ^= o4DWordValue & (((1U << o4RmndSize) - 1) << o4Shft);
                o4DWordValue |= o4Value >> o4RmndSize;
                ++o4Indx;
                o4Cnt -= o4RmndSize;
            }

            // invert all dword aligned groups with the specified value
            while (o4Cnt >= 32)
            {
                m_ao4Data[o4Indx++] ^= o4DWordValue;
                o4Cnt -= 32;
            }

            // deal with the remainder
            if (0 != o4Cnt)
            {
                m_ao4Data[o4Indx] = m_ao4Data[o4Indx] ^ (o4DWordValue & ((1U << o4Cnt) - 1U));
            }
        }


        /// <summary>
        /// Interleaves the combination of bits formed by two input bit arrays
        /// </summary>
        public void Interleave
        (
            Int32 o4DstOffset,        // [in] bit position of this object to deposit interleaved bits
            Int32 o4DstSize,          // [in] number of bits to interleave from both input arrays
            BitData bitDataSrcA,  // [in] source array which provides the even sequenced bits 
            Int32 o4SrcAOffset,       // [in] bit position of the source array to extract
            BitData bitDataSrcB,  // [in] source array which provides the odd sequenced bits 
            Int32 o4SrcBOffset        // [in] bit position of the source array to extract
        )
        {
            // Writes 2 × o4DstSize bits: o4DstSize from each source, A's bits at even positions
            // and B's at odd ones.
            Int32 o4Size2;
            for (o4Size2 = o4DstSize; o4Size2 != 0; )
            {
                // extract a dword or remainder from each wide source
                UInt64 o8Chunk0;
                UInt64 o8Chunk1;
                if (o4Size2 >= 32)
                {
                    o8Chunk0 = bitDataSrcA.Extract32(o4SrcAOffset);
                    o8Chunk1 = bitDataSrcB.Extract32(o4SrcBOffset);
                }
                else
                {
                    o8Chunk0 = bitDataSrcA.Extract(o4SrcAOffset, o4Size2);
                    o8Chunk1 = bitDataSrcB.Extract(o4SrcBOffset, o4Size2);
                }

                // interleave source operands
                o8Chunk0 = (o8Chunk0 | (o8Chunk0 << 16)) & 0x0000ffff0000ffff;
                o8Chunk0 = (o8Chunk0 | (o8Chunk0 << 8)) & 0x00ff00ff00ff00ff;
                o8Chunk0 = (o8Chunk0 | (o8Chunk0 << 4)) & 0x0f0f0f0f0f0f0f0f;
                o8Chunk0 = (o8Chunk0 | (o8Chunk0 << 2)) & 0x3333333333333333;
                o8Chunk0 = (o8Chunk0 | (o8Chunk0 << 1)) & 0x5555555555555555;

                o8Chunk1 = (o8Chunk1 | (o8Chunk1 << 16)) & 0x0000ffff0000ffff;
                o8Chunk1 = (o8Chunk1 | (o8Chunk1 << 8)) & 0x00ff00ff00ff00ff;
                o8Chunk1 = (o8Chunk1 | (o8Chunk1 << 4)) & 0x0f0f0f0f0f0f0f0f;
                o8Chunk1 = (o8Chunk1 | (o8Chunk1 << 2)) & 0x3333333333333333;
                o8Chunk1 = (o8Chunk1 | (o8Chunk1 << 1)) & 0x5555555555555555;

                // deposit dwords or remainder bit pairs from the interleaved source operands into the target
                UInt64 o8Result = o8Chunk0 | (o8Chunk1 << 1);
                if (o4Size2 >= 32)
                {
                    Deposit32(o4DstOffset, (uint)o8Result);
                    o4DstOffset += 32;
                    Deposit32(o4DstOffset, (uint)(o8Result >> 32));
                    o4DstOffset += 32;
                    o4SrcAOffset += 32;
                    o4SrcBOffset += 32;
                    o4Size2 -= 32;
                }
                else
                {
                    // Fewer than 32 bits from each source give twice as many result bits. With 16
                    // or more, the low 32 are full and the rest come from the high half; 20 bits
                    // write 32, then 8.
                    if (o4Size2 >= 16)
                    {
                        Deposit32(o4DstOffset, (uint)o8Result);
                        o4DstOffset += 32;
                        o4Size2 -= 16;
                        if (o4Size2 > 0)
                        {
                            Deposit(o4DstOffset, o4Size2 << 1, (uint)(o8Result >> 32));
                        }
                    }
                    else
                    {
                        Deposit(o4DstOffset, o4Size2 << 1, (uint)o8Result);
                    }
                    o4Size2 = 0;
                }
            }
        }


        /// <summary>
        /// Comapres if the given bit offset value matches the given 32-bit value
        /// </summary>
        /// <param name="o4Offset">The bit offset position of this object's data to compare with</param>
        /// <param name="o4Size">The size of the desired bits to compare</param>
        /// <param name="o4Value">The 32-bit value to compare with</param>
        /// <returns>Returns whether the given offset matches the value</returns>
        public bool IsValue
        (
            Int32 o4Offset,            // bit position to check
            Int32 o4Size,              // size of the assignment to check
            UInt32 o4Value             // value to check against inside bit range
        )
        {
            // Compares every 32-bit chunk with o4Value, and the last partial chunk with its low
            // bits. An empty range is true. ValueEquals passes 0 to test for zero bits.
            var fRes = true;
            Int32 o4Cnt = o4Size;

            while ((0 != o4Cnt) & fRes)
            {
                if (o4Cnt >= 32)
                {
                    fRes = (Extract32(o4Offset) == o4Value);
                    o4Cnt -= 32;
                    o4Offset += 32;
                }
                else
                {
                    fRes = (Extract(o4Offset, o4Cnt) == (o4Value & ((1 << o4Cnt) - 1)));
                    o4Cnt = 0;
                }
            }

            return fRes;
        }


        /// <summary>
        /// Finds the first bit set in this object's entire data with the given offset and size
        /// </summary>
        /// <param name="o4Offset">The bit offset position to start looking from</param>
        /// <param name="o4Size">The size of the scan</param>
        /// <returns>Returns -1 if no bits found, else the bit index of the first one 0 origin based</returns>
        public Int32 FindFirst
        (
            Int32 o4Offset,           // bit position to start scan
            Int32 o4Size              // size of the bit scan
        )
        {
            Int32 o4BitIndex = -1;
            Int32 o4Cnt = o4Size;

            // scan all dwords until done or bits found
            while (0 != o4Cnt && -1 == o4BitIndex)
            {
                UInt32 o4Val;
                // o4BitCount is how many bits of the range were already scanned, so the result
                // counts from o4Offset.
                Int32 o4BitCount = o4Size - o4Cnt;
                if (o4Cnt >= 32)
                {
                    o4Cnt -= 32;
                    o4Val = Extract32(o4BitCount + o4Offset);
                }
                else
                {
                    o4Val = Extract(o4BitCount + o4Offset, o4Cnt);
                    o4Cnt = 0;
                }
                // check if any bits are set in this dword
                if (0 != o4Val)
                {
                    // isolate the lowest set bit for the lookup
                    o4Val &= ~(o4Val - 1);
                    // x & ~(x - 1) has left only the lowest set bit, e.g. 0x14 becomes 0x04.
                    // Multiplying that single bit by the constant gives distinct top five bits for
                    // each of the 32 positions, and these index the table of bit positions.
                    o4BitIndex = o4BitCount + (Int32)sc_o4FindFirstLookup[(o4Val * 0x077CB531U) >> 27];
                }
            }

            return o4BitIndex;
        }


        /// <summary>
        /// Finds the left most bit set in a section of this object's entire data
        /// </summary>
        /// <param name="bitOffset">The bit offset position to start looking from</param>
        /// <param name="bitSize">The size of the scan</param>
        /// <returns>
        /// Returns -1 if no bits found, else the bit index of the leftmost 
        /// one 0 origin based from the beginning of the buffer
        /// </returns>
        public override Int64 FindLast
        (
            Int64 bitOffset,
            Int64 bitSize
        )
        {
            return FindLast((int)bitOffset, (int)bitSize);
        }


        /// <summary>
        /// Finds the left most bit set in a section of this object's entire data
        /// </summary>
        /// <param name="o4Offset">The bit offset position to start looking from</param>
        /// <param name="o4Size">The size of the scan</param>
        /// <returns>
        /// Returns -1 if no bits found, else the bit index of the leftmost 
        /// one 0 origin based from the beginning of the buffer
        /// </returns>
        public override Int32 FindLast
        (
            Int32 o4Offset,
            Int32 o4Size
        )
        {
            // Returns -1 for an all-zero or empty range.
            Int32 o4BitIndex = -1;
            Int32 o4Cnt = o4Size;

            // scan all dwords until done or bits found
            while (0 != o4Cnt && -1 == o4BitIndex)
            {
                UInt32 o4Val;
                // Scans from the top, so the first set bit found is the highest. Whole DWORDs are
                // taken from the end of the range and any partial chunk comes last at o4Offset.
                // For example, 40 bits read bits 8..39 first, then 0..7.
                if (o4Cnt >= 32)
                {
                    o4Cnt -= 32;
                    o4Val = Extract32(o4Offset + o4Cnt);
                }
                else
                {
                    o4Val = Extract(o4Offset, o4Cnt);
                    o4Cnt = 0;
                }

                // check if any bits are set in this dword
                if (0 != o4Val)
                {
                    // isolate the highest set bit for the lookup
                    o4Val |= (o4Val >> 1);
                    o4Val |= (o4Val >> 2);
                    o4Val |= (o4Val >> 4);
                    o4Val |= (o4Val >> 8);
                    o4Val |= (o4Val >> 16);
                    o4Val = (o4Val >> 1) + 1;
                    // The result counts from o4Offset, not from bit 0 of the array, because o4Cnt
                    // is the chunk's place within the range. Callers use index + 1 as the range's
                    // significant width.
                    o4BitIndex = o4Cnt + (Int32)sc_o4FindFirstLookup[(o4Val * 0x077CB531U) >> 27];
                }
            }

            return o4BitIndex;
        }


        /// <summary>
        /// Computes the even parity for this object's bit structure
        /// </summary>
        /// <param name="o4Offset">The bit offset position to start looking from</param>
        /// <param name="o4Size">The size of the scan</param>
        /// <returns>Returns 0 if the bit count is even or 1 if odd</returns>
        public Int32 Parity
        (
            Int32 o4Offset,           // bit position to start scan from
            Int32 o4Size              // size of the bit scan
        )
        {
            // Returns the XOR of all bits in the range, so 1 means an odd count.
            UInt32 o4Res = 0;
            Int32 o4WordIndex = o4Offset >> 5;
            Int32 o4WordShift = o4Offset & (32 - 1);
            if (0 != o4WordShift)
            {
                Int32 o4Shift = 32 - o4WordShift;
                if (o4Shift > o4Size)
                {
                    o4Shift = o4Size;
                }
                // The bits stay at their place in the word; parity ignores position, so no shift
                // down is needed.
                o4Res = m_ao4Data[o4WordIndex++] & ((1U << o4Shift) - 1) << o4WordShift;
                o4Size -= o4Shift;
            }
            while (o4Size >= 32)
            {
                o4Res ^= m_ao4Data[o4WordIndex++];
                o4Size -= 32;
            }
            // last remainder bits
            o4Size &= 31;
            if (0 != o4Size)
            {
                o4Res ^= m_ao4Data[o4WordIndex] & ((1U << o4Size) - 1);
            }

            // fold the dword down to a nibble...
            o4Res = o4Res ^ (o4Res >> 16);
            o4Res = o4Res ^ (o4Res >> 8);
            // The nibble then picks its own bit of the 16-bit constant. For example, nibble 7 has
            // three set bits, and bit 7 of 0x6996 is 1.
            o4Res = o4Res ^ (o4Res >> 4);

            // the parity of the nibble is looked up for the return
            return (0x6996 >> ((int)o4Res & 0xF)) & 1;
        }


        /// <summary>
        /// Computes the bit population count for this object's bit structure
        /// </summary>
        /// <param name="o4SrcStart">The bit offset position to start looking from</param>
        /// <param name="o4Size">The size of the scan</param>
        /// <returns>Returns the number of bits set in the scan range s.t. 0<=PopCount()<=Size</returns>
        public Int32 PopCount
        (
            Int32 o4SrcStart,         // bit position to start scan from
            Int32 o4Size              // size of the bit scan
        )
        {
            // The first word may start unaligned and the last may end early. Both are masked in
            // place without shifting, since counting ignores position.
            Int32 o4BitCount = 0;
            Int32 o4Cnt = o4Size;
            Int32 o4Shft = o4SrcStart & (32 - 1);
            Int32 o4Indx = o4SrcStart >> 5;

            // perform the population count dword at a time...
            while (0 != o4Cnt)
            {
                UInt32 o4Word;
                if (0 != o4Shft)
                {
                    Int32 o4Rmndr = 32 - o4Shft;
                    if (o4Rmndr > o4Cnt)
                    {
                        o4Rmndr = o4Cnt;
                    }
                    o4Word = m_ao4Data[o4Indx++] & (((UInt32)1 << o4Rmndr) - 1) << o4Shft;
                    o4Cnt -= o4Rmndr;
                    o4Shft = 0;
                }
                else if (o4Cnt >= 32)
                {
                    o4Word = m_ao4Data[o4Indx++];
                    o4Cnt -= 32;
                }
                else
                {
                    o4Word = m_ao4Data[o4Indx] & (((UInt32)1 << o4Cnt) - 1);
                    o4Cnt = 0;
                }
                if (0 != o4Word)
                {
                    // Counts pairs, then nibbles, then bytes, and the multiply adds the four byte
                    // counts into the top byte; 0xFF counts 8.
                    o4Word -= (o4Word >> 1) & 0x55555555;
                    o4Word = (o4Word & 0x33333333) + ((o4Word >> 2) & 0x33333333);
                    o4BitCount += (Int32)((((o4Word + (o4Word >> 4)) & 0x0F0F0F0F) * 0x01010101) >> 24);
                }
            }

            // return the total count of bits set...
            return o4BitCount;
        }


        /// <summary>
        /// Computes the ECC codes for the bits specified from this object's structure
        /// by masking the bit set corresponding to the mask table and exclusive-OR'ing them together
        /// </summary>
        /// <param name="o4Offset">The division set of bits to compute the ECC code for</param>
        /// <param name="o4Size">The size of the division to compute an ecc mask for</param>
        /// <param name="ao4EccMasks">The ECC mask which describes which bits are used to create the result</param>
        /// <returns>Returns the computed ECC code describe by the mask table</returns>
        public UInt32 GenerateECC
        (
            Int32 o4Offset,           // division set of bits over which to compute the CRC
            Int32 o4Size,             // size of the division
            UInt32[] ao4EccMasks      // 32-bit bit masks sized as the size of the division
        )
        {
            UInt32 o4Res = 0;

            // The table needs exactly one mask per bit of the range, or it throws.
            if ((1 == ao4EccMasks.Rank) && (ao4EccMasks.GetLength(0) == o4Size) && (0 == ao4EccMasks.GetLowerBound(0)))
            {
                // use every bit that is set in this object's structure for the addressing range of table mask entries
                for (UInt32 o4Iter = (UInt32)o4Offset; o4Iter < o4Offset + o4Size; ++o4Iter)
                {
                    // collect those marked bits' table mask entries into the result
                    if (((m_ao4Data[o4Iter >> 5] >> (int)(o4Iter & (32 - 1))) & 1) != 0)
                    {
                        // The code is the XOR of the masks of all set bits. For example, bits 0
                        // and 2 set give masks[0] ^ masks[2].
                        o4Res ^= ao4EccMasks[o4Iter - o4Offset];
                    }
                }
            }
            else
            {
                throw new ItpException.ITPException("Unexpected ECC mask table format");
            }

            return o4Res;
        }


        /// <summary>
        /// Computes the CRC value for the specified bit division of this object's
        /// structure based on the specified CRC definition describing the calculation
        /// </summary>
        /// <param name="o4Offset">The bit offset position to extract the CRC specifics from </param>
        /// <param name="o4Size">The size of the desired bits to compute</param>
        /// <param name="crcDef">The CRC definition describing how to calculate the desired CRC</param>
        /// <returns>Returns the CRC value</returns>
        public UInt32 GenerateCRC
        (
            Int32 o4Offset,           // division set of bits over which to compute the CRC
            Int32 o4Size,             // size of the division
            Crc crcDef                // CRC definition all this object
        )
        {
            // Table-driven CRC, a byte at a time, in the reflected form: result = table[(result ^
            // byte) & 0xFF] ^ (result >> 8). The table must be built for that form.
            var o4Result = crcDef.m_o4InitialValue;

            while (0 < o4Size)
            {
                UInt32 o4Data;
                Int32 o4EndIndex;
                if (32 <= o4Size)
                {
                    o4Data = Extract32(o4Offset);
                    o4Offset += 32;
                    o4Size -= 32;
                    // A full DWORD feeds 4 bytes, low byte first.
                    o4EndIndex = 4;
                }
                else
                {
                    o4Data = Extract(o4Offset, o4Size);
                    // A partial chunk feeds its byte count rounded up. For example, 12 bits feed 2
                    // bytes, with the top 4 bits zero.
                    o4EndIndex = (o4Size + 7) >> 3;
                    o4Size = 0;
                }
                // Without input reflection, each byte is mirrored in place, so the reflected loop
                // takes its bits most significant first. Byte order is unchanged.
                if (!crcDef.m_bReflectIn)
                {
                    // Data input bit stream is not reflected, we have to reflect each byte ourselves
                    // using our alternating bit pair scheme in the most minimal ALU operations
                    o4Data = ((o4Data & 0xf0f0f0f0) >> 4) | ((o4Data & 0x0f0f0f0f) << 4);
                    o4Data = ((o4Data & 0xcccccccc) >> 2) | ((o4Data & 0x33333333) << 2);
                    o4Data = ((o4Data & 0xaaaaaaaa) >> 1) | ((o4Data & 0x55555555) << 1);
                }
                while (0 != o4EndIndex--)
                {
                    o4Result = crcDef.m_ao4CrcTable[(o4Result ^ o4Data) & 0xFF] ^ (o4Result >> 8);
                    o4Data >>= 8;
                }
            }

            // add the constant after reflection before returning the result
            return crcDef.m_o4XorOut ^ (crcDef.m_bReflectOut ? o4Result : new BitData((Int64)crcDef.m_o4Width, (object)o4Result).Reverse().ToUInt32());
        }


        /// <summary>
        /// Reverses the region's specified bit structure deep within the data for the range set
        /// </summary>
        /// <param name="o4Offset">The bit offset position to start reversing from</param>
        /// <param name="o4Size">The size of thr region to reverse</param>
        public void Reverse
        (
            Int32 o4Offset,           // bit position to start reversing from 
            Int32 o4Size              // number of bits to reverse
        )
        {
            var o4Count = o4Size;
            var o4LowPos = o4Offset;
            // Sets up a 32-bit window at each end of the range. The loop swaps mirrored windows
            // and walks both ends inward by 32.
            var o4HghPos = o4Offset + (o4Size - 32);

            // A single remaining bit is its own mirror, so the loop stops above 1.
            while (o4Count > 1)
            {
                if (o4Count >= 32)
                {
                    // Both windows are read before either is written, and the low window's
                    // mirrored bits are written last. With 33 to 63 bits left the windows overlap,
                    // and the shared bits then come from the low window, which holds their mirror
                    // images. Example: with 40 bits, windows 0..31 and 8..39 give the right result
                    // for every bit.
                    var o4Low = Extract32(o4LowPos);
                    o4Low = (o4Low >> 16) | (o4Low << 16);
                    o4Low = ((o4Low & 0xff00ff00) >> 8) | ((o4Low & 0x00ff00ff) << 8);
                    o4Low = ((o4Low & 0xf0f0f0f0) >> 4) | ((o4Low & 0x0f0f0f0f) << 4);
                    o4Low = ((o4Low & 0xcccccccc) >> 2) | ((o4Low & 0x33333333) << 2);
                    o4Low = ((o4Low & 0xaaaaaaaa) >> 1) | ((o4Low & 0x55555555) << 1);

                    // At exactly 32 bits both windows are the same, so one mirrored write does it.
                    if (o4LowPos != o4HghPos)
                    {
                        var o4Hgh = Extract32(o4HghPos);
                        o4Hgh = (o4Hgh >> 16) | (o4Hgh << 16);
                        o4Hgh = ((o4Hgh & 0xff00ff00) >> 8) | ((o4Hgh & 0x00ff00ff) << 8);
                        o4Hgh = ((o4Hgh & 0xf0f0f0f0) >> 4) | ((o4Hgh & 0x0f0f0f0f) << 4);
                        o4Hgh = ((o4Hgh & 0xcccccccc) >> 2) | ((o4Hgh & 0x33333333) << 2);
                        o4Hgh = ((o4Hgh & 0xaaaaaaaa) >> 1) | ((o4Hgh & 0x55555555) << 1);
                        Deposit32(o4LowPos, o4Hgh);
                    }
                    Deposit32(o4HghPos, o4Low);

                    // A pass with 64 or fewer bits left covers everything, so the count drops to
                    // 0. Otherwise 32 bits are done at each end.
                    o4Count = (o4Count > 64) ? (o4Count - 64) : 0;
                    o4HghPos -= 32;
                }
                else
                {
                    var o4Mrgn = Extract(o4LowPos, o4Count);
                    o4Mrgn = (o4Mrgn >> 16) | (o4Mrgn << 16);
                    o4Mrgn = ((o4Mrgn & 0xff00ff00) >> 8) | ((o4Mrgn & 0x00ff00ff) << 8);
                    o4Mrgn = ((o4Mrgn & 0xf0f0f0f0) >> 4) | ((o4Mrgn & 0x0f0f0f0f) << 4);
                    o4Mrgn = ((o4Mrgn & 0xcccccccc) >> 2) | ((o4Mrgn & 0x33333333) << 2);
                    o4Mrgn = ((o4Mrgn & 0xaaaaaaaa) >> 1) | ((o4Mrgn & 0x55555555) << 1);
                    // The 32-bit mirror puts the o4Count bits at the top of the word, and the
                    // shift brings them back down. For example, 5 bits move from 27..31 to 0..4.
                    Deposit(o4LowPos, o4Count, o4Mrgn >> (32 - o4Count));
                    o4Count = 0;
                }
                o4LowPos += 32;
            }
        }


        /// <summary>
        /// Shifts the data in the specified area by the specified count
        /// </summary>
        /// <param name="o4Offset">The bit offset to start left shifting at </param>
        /// <param name="o4Size">The region the selected bit structure.  Data has to be within the
        /// main size of the containing bit array of this object, so this a boundary check
        /// just does not automatically have to fit nicely into the array being operated on</param>
        /// <param name="o4Count">The number of bits to shift by towards the greater index end</param>
        public void ShiftLeft                       // left shift the selected bit structure
        (
            Int32 o4Offset,           // bit position to start shifting from
            Int32 o4Size,             // number of bits to shift
            Int32 o4Count             // shift count
        )
        {
            // Only a positive count does anything. The region is [o4Offset, o4Offset + o4Size),
            // and bits pushed past its top are lost.
            if (0 < o4Count)
            {
                // A count at or above the region size just clears it.
                Int32 o4ClearSize = (o4Size <= o4Count) ? o4Size : o4Count;
                Int32 o4CopySize = o4Size - o4ClearSize;
                if (0 < o4CopySize)
                {
                    // The destination is above an overlapping source, so the copy runs top down.
                    _CopyBackwards(o4Offset + o4Count, o4Offset, o4CopySize);
                }
                // The vacated low end is zeroed.
                Initialize(o4Offset, o4ClearSize, 0);
            }
        }


        /// <summary>
        /// Shifts the data in the specified area by the specified count
        /// </summary>
        /// <param name="o4Offset">The offset bit in this object's area to start shifting to the right at</param>
        /// <param name="o4Size">The region the selected bit structure.  Data has to be within the
        /// main size of the containing bit array of this object, so this a boundary check
        /// just does not automatically have to fit nicely into the array being operated on</param>
        /// <param name="o4Count">The number of bits to shift by towards the lower index end</param>
        public void ShiftRight
        (
            Int32 o4Offset,           // bit position to start shifting from
            Int32 o4Size,             // number of bits to shift
            Int32 o4Count             // shift count
        )
        {
            if (0 < o4Count)
            {
                Int32 o4ClearSize = (o4Size <= o4Count) ? o4Size : o4Count;
                Int32 o4CopySize = o4Size - o4ClearSize;
                if (0 < o4CopySize)
                {
                    // The destination is below the source, so the copy runs bottom up.
                    _CopyForwards(o4Offset, o4Offset + o4Count, o4CopySize);
                }
                // The vacated top end is zeroed.
                Initialize(o4Offset + o4CopySize, o4ClearSize, 0);
            }
        }


        /// <summary>
        /// Rotates a portion of this objects data with the specified count
        /// </summary>
        /// <param name="o4Offset">The offset bit in this object's area to start rotating</param>
        /// <param name="o4Size">The region the selected bit structure</param>
        /// <param name="i4Count">The count by which to rotate</param>
        public void Rotate
        (
            Int32 o4Offset,           // bit position to start rotating from
            Int32 o4Size,             // number of bits to rotate
            Int32 i4Count             // rotate count, negative performs rightward rotation
        )
        {
            if (0 != i4Count)
            {
                // Turns any count into a left rotation. A negative count -k becomes size - (k mod
                // size), so size 8 with -3 gives 5.
                var i4CalculateRotateCount = (i4Count >= 0) ? (i4Count % o4Size) : (o4Size - (Int32)((UInt32)(-i4Count) % o4Size));
                // The top bits that wrap are saved before ShiftLeft drops them, then written back
                // at the bottom. For example, size 8 rotated by 3 moves bits 5..7 to 0..2.
                var cbdTemp = Copy(o4Offset + o4Size - i4CalculateRotateCount, i4CalculateRotateCount);
                ShiftLeft(o4Offset, o4Size, i4CalculateRotateCount);
                Copy(o4Offset, cbdTemp, 0, i4CalculateRotateCount);
            }
        }


        /// <summary>
        /// Randomizes the data in the given position of this object's bit space.
        /// </summary>
        /// <param name="o4Offset">The offset bit in this object's area to start randomizing at</param>
        /// <param name="o4Size">The region the selected bit structure</param>
        public void Randomize
        (
            Int32 o4Offset,           // bit position to start randomizing from
            Int32 o4Size              // number of bits to randomize
        )
        {
            // if this is the first time, create a RNG
            if (null == m_cRandom)
            {
                // The generator is created on first use and reused afterwards.
                m_cRandom = new Random();
            }
            // randomize all the bits...
            while (o4Size != 0)
            {
                var cRandom = m_cRandom;
                if (o4Size >= 32)
                {
                    // NextInt64 is non-negative, but all 32 of its low bits are random.
                    Deposit32(o4Offset, (uint)cRandom.NextInt64());
                    o4Size -= 32;
                    o4Offset += 32;
                }
                else
                {
                    // Next() never sets bit 31, which doesn't matter because fewer than 32 bits
                    // are kept.
                    Deposit(o4Offset, o4Size, (uint)cRandom.Next());
                    o4Size = 0;
                }
            }
        }


        /// <summary>
        /// Compares the given bit offset data from this object with another with normal (ascending) ordering
        /// </summary>
        /// <param name="o4SrcAOffset">The offset bit in this object's srea to setart comparing at</param>
        /// <param name="o4SrcASize">The number of bits in the region</param>
        /// <param name="cbdSrcB">The BitData array to compare with</param>
        /// <param name="o4SrcBOffset">The offset bit in the cbdSrcB BitData array's area to start comparing at</param>
        /// <param name="o4SrcBSize">The size of data to compare in cbdSrcB</param>
        /// <returns>&lt;0 if the given bit offset, size value is less than the BitData array&lt;br&gt;
        /// 0 if the bit offset, size value is equal to the BitData array&lt;br&gt;
        /// &gt;0 if the bit offset, size value is greater than the BitData array</returns>
        public override Int64 Compare
        (
            Int64 o4SrcAOffset,      // bit position to start left side compare from
            Int64 o4SrcASize,        // size of left side compare bits
            DataStore cbdSrcB,        // BitData array to compare with
            Int64 o4SrcBOffset,      // bit position to start right side compare from
            Int64 o4SrcBSize         // size of right side compare bits
        )
        {
            return Compare((Int32)o4SrcAOffset, (Int32)o4SrcASize, cbdSrcB, (Int32)o4SrcBOffset,
                           (Int32)o4SrcBSize);
        }


        /// <summary>
        /// Compares the given bit offset data from this object with another with normal (ascending) ordering
        /// </summary>
        /// <param name="o4SrcAOffset">The offset bit in this object's srea to setart comparing at</param>
        /// <param name="o4SrcASize">The number of bits in the region</param>
        /// <param name="cbdSrcB">The BitData array to compare with</param>
        /// <param name="o4SrcBOffset">The offset bit in the cbdSrcB BitData array's area to start comparing at</param>
        /// <param name="o4SrcBSize">The size of data to compare in cbdSrcB</param>
        /// <returns>&lt;0 if the given bit offset, size value is less than the BitData array&lt;br&gt;
        /// 0 if the bit offset, size value is equal to the BitData array&lt;br&gt;
        /// &gt;0 if the bit offset, size value is greater than the BitData array</returns>
        public override Int32 Compare
        (
            Int32 o4SrcAOffset,      // bit position to start left side compare from
            Int32 o4SrcASize,        // size of left side compare bits
            DataStore cbdSrcB,        // BitData array to compare with
            Int32 o4SrcBOffset,      // bit position to start right side compare from
            Int32 o4SrcBSize         // size of right side compare bits
        )
        {
            Int32 o4Result = 0;

            // A range compared with itself is equal without a scan.
            if ((cbdSrcB != this) || (o4SrcAOffset != o4SrcBOffset) || (o4SrcASize != o4SrcBSize))
            {
                // look for a most significant bit
                Int32 o4SignA = FindLast(o4SrcAOffset, o4SrcASize) + 1;
                Int32 o4SignB = cbdSrcB.FindLast(o4SrcBOffset, o4SrcBSize) + 1;

                // only if the most significant bit offsets match do we need to look deeper
                if (o4SignA == o4SignB)
                {
                    // scan across the entire objects for any differences
                    Int32 o4Cnt = o4SignA;
                    // Scans from the top chunk down as unsigned values, and the first differing
                    // chunk decides.
                    while ((0 == o4Result) && (0 != o4Cnt))
                    {
                        UInt32 o4MloBtData;
                        UInt32 o4MloMask;
                        if (o4Cnt >= 32)
                        {
                            o4Cnt -= 32;
                            o4MloBtData = ReadUInt32(o4Cnt + o4SrcAOffset);
                            o4MloMask = cbdSrcB.ReadUInt32(o4Cnt + o4SrcBOffset);
                        }
                        else
                        {
                            // The partial chunk sits at the bottom of the range.
                            o4MloBtData = ReadUInt32(o4SrcAOffset, o4Cnt);
                            o4MloMask = cbdSrcB.ReadUInt32(o4SrcBOffset, o4Cnt);
                            o4Cnt = 0;
                        }
                        o4Result = (o4MloBtData == o4MloMask) ? 0 : ((o4MloBtData > o4MloMask) ? 1 : -1);
                    }
                }
                else
                {
                    o4Result = (o4SignA > o4SignB) ? 1 : -1;
                }
            }

            return o4Result;
        }


        /// <summary>
        /// Compares this BitData array with the parameter with normal (ascending) value comparison.
        /// If both objects are unsigned, the value comparison becomes your normal comparison.
        /// </summary>
        /// <param name="cbdSrcB">The BitData to compare with</param>
        /// <returns>&lt;0 if this is less, 0 if they are equal, or &gt;0 if greater</returns>
        public int Compare
        (
            BitData cbdSrcB
            )
        {
            // Compares the whole of both objects by value, so their sizes may differ.
            return Compare(0, this._bitSize, cbdSrcB, 0, cbdSrcB._bitSize);
        }


        /// <summary>
        /// Performs a bitwise operation on two bit arrays and places them in the given bit offset area
        /// of this bit array with optional truncation.
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start bitwise operation to</param>
        /// <param name="o4DstSize">The size of the bit operation</param>
        /// <param name="cbdSrcA">The source BitData array to conduct bitwise operations with</param>
        /// <param name="o4SrcAOffset">The offset bit in this object's area to start source bitwise operation from</param>
        /// <param name="o4SrcASize">The maximum size of the bit operation allowed</param>
        /// <param name="cbdSrcB">The source BitData array to conduct bitwise operations with</param>
        /// <param name="o4SrcBOffset">The offset bit in this object's area to start source bitwise operation from</param>
        /// <param name="o4SrcBSize">The maximum size of the bit operation allowed</param>
        /// <param name="eboType">The BITWISE_OPERATION type to conduct this operation in</param>
        public override void BitwiseOp       // perform bitwise logical operations with another bit array
        (
            Int32 o4DstOffset,        // destination bit position to start operation
            Int32 o4DstSize,          // size of the bit operation on the destination
            DataStore cbdSrcA,        // source bit array to operate with
            Int32 o4SrcAOffset,       // source bit position to start operation
            Int32 o4SrcASize,         // total bits in the source
            DataStore cbdSrcB,        // [in] source bit array to operate with
            Int32 o4SrcBOffset,       // [in] source bit position to start operation
            Int32 o4SrcBSize,         // [in] total bits in the source
            EBitwiseOperation eboType            // bitwise operation to perform
        )
        {
            // Despite its name, o4MinSize is the wider source size. The result covers that width
            // clipped to the destination, and destination bits above it are zeroed. A used-up
            // source reads as zero, so AND with a shorter source clears the upper bits, while OR
            // and XOR pass the longer one through.
            var o4MinSize = (o4SrcASize > o4SrcBSize) ? o4SrcASize : o4SrcBSize;
            var o4RstSize = (o4MinSize < o4DstSize) ? o4MinSize : o4DstSize;

            // see if the destination size must be cleared
            if (o4RstSize < o4DstSize)
            {
                Initialize(o4DstOffset + o4RstSize, o4DstSize - o4RstSize, 0);
            }

            // request a bitwise op...
            var o4Sz = o4RstSize;
            var o4SrcA = o4SrcASize;
            var o4SrcB = o4SrcBSize;
            while (0 != o4Sz)
            {
                UInt32 o4SrcADWord = 0;
                UInt32 o4SrcBDWord = 0;
                UInt32 o4DstDWord = 0;
                if (o4SrcA >= 32)
                {
                    // ReadUInt32 is virtual, so either source may be any DataStore.
                    o4SrcADWord = cbdSrcA.ReadUInt32(o4SrcAOffset);
                    o4SrcAOffset += 32;
                    o4SrcA -= 32;
                }
                else if (0 != o4SrcA)
                {
                    o4SrcADWord = cbdSrcA.ReadUInt32(o4SrcAOffset, o4SrcA);
                    o4SrcA = 0;
                }
                if (o4SrcB >= 32)
                {
                    o4SrcBDWord = cbdSrcB.ReadUInt32(o4SrcBOffset);
                    o4SrcBOffset += 32;
                    o4SrcB -= 32;
                }
                else if (0 != o4SrcB)
                {
                    o4SrcBDWord = cbdSrcB.ReadUInt32(o4SrcBOffset, o4SrcB);
                    o4SrcB = 0;
                }

                switch (eboType)
                {
                    case EBitwiseOperation.XOR:
                        o4DstDWord = o4SrcADWord ^ o4SrcBDWord;
                        break;
                    case EBitwiseOperation.AND:
                        o4DstDWord = o4SrcADWord & o4SrcBDWord;
                        break;
                    case EBitwiseOperation.OR:
                        o4DstDWord = o4SrcADWord | o4SrcBDWord;
                        break;
                    default:
                        throw new ItpException.ITPException("Invalid bitwise operation requested");
                }

                if (o4Sz >= 32)
                {
                    Deposit32(o4DstOffset, o4DstDWord);
                    o4DstOffset += 32;
                    o4Sz -= 32;
                }
                else
                {
                    Deposit(o4DstOffset, o4Sz, o4DstDWord);
                    o4Sz = 0;
                }
            }
        }


        /// <summary>
        /// Performs a bitwise operation on two bit arrays and places them in the given bit offset area
        /// of this bit array with optional truncation.
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start bitwise operation to</param>
        /// <param name="o4DstSize">The size of the bit operation</param>
        /// <param name="cbdSrcA">The source BitData array to conduct bitwise operations with</param>
        /// <param name="o4SrcAOffset">The offset bit in this object's area to start source bitwise operation from</param>
        /// <param name="o4SrcASize">The maximum size of the bit operation allowed</param>
        /// <param name="cbdSrcB">The source BitData array to conduct bitwise operations with</param>
        /// <param name="o4SrcBOffset">The offset bit in this object's area to start source bitwise operation from</param>
        /// <param name="o4SrcBSize">The maximum size of the bit operation allowed</param>
        /// <param name="eboType">The BITWISE_OPERATION type to conduct this operation in</param>
        public override void BitwiseOp       // perform bitwise logical operations with another bit array
        (
            Int64 o4DstOffset,        // destination bit position to start operation
            Int64 o4DstSize,          // size of the bit operation on the destination
            DataStore cbdSrcA,        // source bit array to operate with
            Int64 o4SrcAOffset,       // source bit position to start operation
            Int64 o4SrcASize,         // total bits in the source
            DataStore cbdSrcB,        // [in] source bit array to operate with
            Int64 o4SrcBOffset,       // [in] source bit position to start operation
            Int64 o4SrcBSize,         // [in] total bits in the source
            EBitwiseOperation eboType            // bitwise operation to perform
        )
        {
            if (
                o4DstOffset > c_u8maxCapacity ||
                o4DstSize > c_u8maxCapacity ||
                o4SrcAOffset > c_u8maxCapacity ||
                o4SrcASize > c_u8maxCapacity ||
                o4SrcBOffset > c_u8maxCapacity ||
                o4SrcBSize > c_u8maxCapacity)
            {
                throw new NotImplementedException(
                    "BitData's BitwiseOp method with Int64 isn't supporting anything larger than what can be stored in an Int32 right now");
            }

            BitwiseOp((Int32)o4DstOffset, (Int32)o4DstSize, cbdSrcA, (Int32)o4SrcAOffset, (Int32)o4SrcASize, cbdSrcB,
                      (Int32)o4SrcBOffset, (Int32)o4SrcBSize, eboType);
        }


        /// <summary>
        /// Performs a direct bit update of another bit array into the destination array
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start bit update to</param>
        /// <param name="o4DstSize">The size of the bit update</param>
        /// <param name="bitDataUpdate">The update BitData to write in</param>
        /// <param name="o4SrcAOffset">The offset bit in the cbtUpdate BitData array's area to start update from</param>
        public void Update(
            Int32 o4DstOffset,        // destination bit position to start update
            Int32 o4DstSize,          // size of the bit update on the destination
            BitData bitDataUpdate,    // source bit array to read
            Int32 o4SrcAOffset        // source bit position to start reading from
            )
        {
            // Copies o4DstSize bits from bitDataUpdate, starting at o4SrcAOffset.
            var o4Sz = o4DstSize;
            while (0 != o4Sz)
            {
                if (o4Sz >= 32)
                {
                    Deposit32(o4DstOffset, bitDataUpdate.Extract32(o4SrcAOffset));
                    o4SrcAOffset += 32;
                    o4DstOffset += 32;
                    o4Sz -= 32;
                }
                else
                {
                    Deposit(o4DstOffset, o4Sz, bitDataUpdate.Extract(o4SrcAOffset, o4Sz));
                    o4Sz = 0;
                }
            }
        }


        /// <summary>
        /// Performs a bit update with another bit array with the given mask into the destination array
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start bit update to</param>
        /// <param name="o4DstSize">The size of the bit update</param>
        /// <param name="bitDataUpdate">The update BitData to write in</param>
        /// <param name="o4SrcAOffset">The offset bit in the cbtUpdate BitData array's area to start update from</param>
        /// <param name="bitDataMask">The bit mask to mask the update with.  For every bit in this mask not set, the update
        /// value will also have that bit not written.  The inverse is true as well for every bit set in this mask that
        /// bit will be written to over in this object</param>
        /// <param name="o4SrcBOffset">The offset bit in the cbtUpdate BitData array's area to take mask off</param>
        public void Update(
            Int32 o4DstOffset,        // destination bit position to start update
            Int32 o4DstSize,          // size of the bit update on the destination
            BitData bitDataUpdate,    // source bit array to read
            Int32 o4SrcAOffset,       // source bit position to start reading from
            BitData bitDataMask,      // mask bit array to mask update value out with
            Int32 o4SrcBOffset        // source bit position to start reading from with the mask
            )
        {
            var o4Sz = o4DstSize;
            while (0 != o4Sz)
            {
                if (o4Sz >= 32)
                {
                    // Set mask bits take the update and clear ones keep the destination. For
                    // example, mask 0x0F replaces only the low nibble.
                    var o4Mask = bitDataMask.Extract32(o4SrcBOffset);
                    Deposit32(o4DstOffset,
                              (Extract32(o4DstOffset) & ~o4Mask) | ((bitDataUpdate.Extract32(o4SrcAOffset)) & o4Mask));
                    o4SrcAOffset += 32;
                    o4SrcBOffset += 32;
                    o4DstOffset += 32;
                    o4Sz -= 32;
                }
                else
                {
                    var o4Mask = bitDataMask.Extract(o4SrcBOffset, o4Sz);
                    Deposit(o4DstOffset, o4Sz,
                            (Extract(o4DstOffset, o4Sz) & ~o4Mask) | ((bitDataUpdate.Extract(o4SrcAOffset, o4Sz)) & o4Mask));
                    o4Sz = 0;
                }

            }
        }


        /// <summary>
        /// Performs an addition on two bit arrays and places them in the given bit offset area
        /// of this bit array with optional truncation.
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start addition to</param>
        /// <param name="o4DstSize">The size of the addition</param>
        /// <param name="cbdSrcA">The source BitData array to add with</param>
        /// <param name="o4SrcAOffset">The offset bit in this object's area to start source addition from</param>
        /// <param name="o4SrcASize">The maximum size of the addition allowed</param>
        /// <param name="cbdSrcB">The source BitData array to add with</param>
        /// <param name="o4SrcBOffset">The offset bit in this object's area to start source addition from</param>
        /// <param name="o4SrcBSize">The maximum size of the addition allowed</param>
        public void Add
        (
            Int32 o4DstOffset,        // destination bit position to start addition
            Int32 o4DstSize,          // size of the bit addition on the destination
            BitData cbdSrcA,          // source bit array to add with
            Int32 o4SrcAOffset,       // source bit position to start saddition
            Int32 o4SrcASize,         // total bits in the source
            BitData cbdSrcB,          // source bit array to add with
            Int32 o4SrcBOffset,       // source bit position to start addition
            Int32 o4SrcBSize          // total bits in the source
        )
        {
            // Despite its name, this is the larger of the two source sizes. The shorter source
            // reads as zero once used up.
            var o4MinSize = (o4SrcASize > o4SrcBSize) ? o4SrcASize : o4SrcBSize;
            // The result gets one bit more than the wider source for the carry, clipped to the
            // destination, and destination bits above it are zeroed. For example, two 8-bit
            // sources into 16 bits write 9 bits and clear 7.
            var o4RstSize = (o4MinSize < o4DstSize) ? o4MinSize + 1 : o4DstSize;

            // see if the destination size must be cleared
            if (o4RstSize < o4DstSize)
            {
                Initialize(o4DstOffset + o4RstSize, o4DstSize - o4RstSize, 0);
            }

            // request a carry propagating addition...
            var o4Sz = o4RstSize;
            var o4SrcA = o4SrcASize;
            var o4SrcB = o4SrcBSize;
            UInt32 o4Carry = 0;
            // Each DWORD of the sources is read before the same DWORD of the destination is
            // written, and never again. The destination may therefore be a source at the same
            // offset, as FromString uses it.
            while (0 != o4Sz)
            {
                UInt32 o4OpADWord = 0;
                UInt32 o4OpBDWord = 0;
                if (o4SrcA >= 32)
                {
                    o4OpADWord = cbdSrcA.Extract32(o4SrcAOffset);
                    o4SrcAOffset += 32;
                    o4SrcA -= 32;
                }
                else if (0 != o4SrcA)
                {
                    o4OpADWord = cbdSrcA.Extract(o4SrcAOffset, o4SrcA);
                    o4SrcA = 0;
                }
                if (o4SrcB >= 32)
                {
                    o4OpBDWord = cbdSrcB.Extract32(o4SrcBOffset);
                    o4SrcBOffset += 32;
                    o4SrcB -= 32;
                }
                else if (0 != o4SrcB)
                {
                    o4OpBDWord = cbdSrcB.Extract(o4SrcBOffset, o4SrcB);
                    o4SrcB = 0;
                }

                if (o4Sz >= 32)
                {
                    Deposit32(o4DstOffset, o4OpADWord + o4OpBDWord + o4Carry);
                    // a + b wraps past 32 bits exactly when b > ~a. When b == ~a the sum is all
                    // ones, so the carry out equals the carry in. Example: a = 0xFFFFFFFF, b = 1
                    // gives ~a = 0 < b, carry 1.
                    o4Carry = (~o4OpADWord > o4OpBDWord) ? 0 : ((~o4OpADWord != o4OpBDWord) ? 1 : o4Carry);
                    o4DstOffset += 32;
                    o4Sz -= 32;
                }
                else
                {
                    // The final chunk is narrower than 32 bits. Deposit keeps only its o4Sz bits,
                    // so any carry past the result width is dropped.
                    Deposit(o4DstOffset, o4Sz, o4OpADWord + o4OpBDWord + o4Carry);
                    o4Sz = 0;
                }
            }
        }


        /// <summary>
        /// Performs a subtraction on two bit arrays and places them in the given bit offset area
        /// of this bit array with optional truncation.
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start subtraction to</param>
        /// <param name="o4DstSize">The size of the subtraction</param>
        /// <param name="cbdSrcA">The source BitData array to subtract</param>
        /// <param name="o4SrcAOffset">The offset bit in this object's area to start subtraction from</param>
        /// <param name="o4SrcASize">The maximum size of the subtraction allowed</param>
        /// <param name="cbdSrcB">The source BitData array to subtract</param>
        /// <param name="o4SrcBOffset">The offset bit in this object's area to start subtraction from</param>
        /// <param name="o4SrcBSize">The maximum size of the subtraction allowed</param>
        public void Subtract
        (
            Int32 o4DstOffset,        // destination bit position to start subtraction
            Int32 o4DstSize,          // size of the bit subtraction on the destination
            BitData cbdSrcA,          // source bit array to subtract
            Int32 o4SrcAOffset,       // source bit position to start subtraction
            Int32 o4SrcASize,         // total bits in the source
            BitData cbdSrcB,          // source bit array to subtract
            Int32 o4SrcBOffset,       // source bit position to start subtraction
            Int32 o4SrcBSize          // total bits in the source
        )
        {
            var o4MinSize = (o4SrcASize > o4SrcBSize) ? o4SrcASize : o4SrcBSize;
            // As in Add, one extra bit above the wider source receives the final borrow. For
            // example, 1 - 2 with 8-bit sources into 16 bits writes 0x1FF over 9 bits and clears
            // the other 7.
            var o4RstSize = (o4MinSize < o4DstSize) ? o4MinSize + 1 : o4DstSize;

            // see if the destination size must be cleared
            if (o4RstSize < o4DstSize)
            {
                Initialize(o4DstOffset + o4RstSize, o4DstSize - o4RstSize, 0);
            }

            // request a borrow propagating subtraction...
            var o4Sz = o4RstSize;
            var o4SrcA = o4SrcASize;
            var o4SrcB = o4SrcBSize;
            UInt32 o4Borrow = 0;
            while (0 != o4Sz)
            {
                UInt32 o4OpADWord = 0;
                UInt32 o4OpBDWord = 0;
                if (o4SrcA >= 32)
                {
                    o4OpADWord = cbdSrcA.Extract32(o4SrcAOffset);
                    o4SrcAOffset += 32;
                    o4SrcA -= 32;
                }
                else if (0 != o4SrcA)
                {
                    o4OpADWord = cbdSrcA.Extract(o4SrcAOffset, o4SrcA);
                    o4SrcA = 0;
                }
                if (o4SrcB >= 32)
                {
                    o4OpBDWord = cbdSrcB.Extract32(o4SrcBOffset);
                    o4SrcBOffset += 32;
                    o4SrcB -= 32;
                }
                else if (0 != o4SrcB)
                {
                    o4OpBDWord = cbdSrcB.Extract(o4SrcBOffset, o4SrcB);
                    o4SrcB = 0;
                }

                if (o4Sz >= 32)
                {
                    Deposit32(o4DstOffset, o4OpADWord - o4OpBDWord - o4Borrow);
                    // a - b borrows exactly when b > a. When they are equal the result is 0 minus
                    // the incoming borrow, so the borrow passes through.
                    o4Borrow = (o4OpADWord > o4OpBDWord) ? 0 : ((o4OpADWord != o4OpBDWord) ? 1 : o4Borrow);
                    o4DstOffset += 32;
                    o4Sz -= 32;
                }
                else
                {
                    Deposit(o4DstOffset, o4Sz, o4OpADWord - o4OpBDWord - o4Borrow);
                    o4Sz = 0;
                }
            }
        }


        /// <summary>
        /// Performs a multiplication on two bit arrays and places them in the given bit offset area
        /// of this bit array with optional truncation.
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start multiplication to</param>
        /// <param name="o4DstSize">The size of the multiplication</param>
        /// <param name="cbdSrcA">The source BitData array to multiply</param>
        /// <param name="o4SrcAOffset">The offset bit in this object's area to start multiplication from</param>
        /// <param name="o4SrcASize">The maximum size of the multiplication allowed</param>
        /// <param name="cbdSrcB">The source BitData array to multiply</param>
        /// <param name="o4SrcBOffset">The offset bit in this object's area to start multiplication from</param>
        /// <param name="o4SrcBSize">The maximum size of the multiplication allowed</param>
        public void Multiply
        (
            Int32 o4DstOffset,        // destination bit position to start multiplication
            Int32 o4DstSize,          // size of the bit multiplication on the destination
            BitData cbdSrcA,          // source bit array to multiply
            Int32 o4SrcAOffset,       // source bit position to start multiplication
            Int32 o4SrcASize,         // total bits in the source
            BitData cbdSrcB,          // source bit array to multiply
            Int32 o4SrcBOffset,       // source bit position to start multiplication
            Int32 o4SrcBSize          // total bits in the source
        )
        {
            // Schoolbook product over 32-bit words. Only the significant bits of each operand take
            // part, the product is clipped to the destination, and the remaining destination bits
            // are zeroed.
            Int32 iClearSize = 0;
            int iSrcASignDwordBits =
                cbdSrcA.FindLast(o4SrcAOffset, o4SrcASize) + 1;
            // A zero operand skips the product, and the whole destination is cleared below.
            if (0 != iSrcASignDwordBits)
            {
                int iSrcBSignDwordBits =
                    cbdSrcB.FindLast(o4SrcBOffset, o4SrcBSize) +
                    1;
                if (0 != iSrcBSignDwordBits)
                {
                    // A product never needs more bits than the two significant widths added. For
                    // example, 40 bits by 20 bits needs at most 60.
                    Int32 o4MaxSize =
                        iSrcASignDwordBits + iSrcBSignDwordBits;
                    Int32 o4ResultSize =
                        (o4MaxSize < o4DstSize)
                            ? o4MaxSize
                            : o4DstSize;
                    iClearSize =
                        o4DstSize - o4ResultSize;

                    // obtain number of dword's in the operand bit positions to the left
                    // of the bit offsets...
                    Int32 o4SrcADWordCount =
                        (Int32)
                        (Standard.
                             BitsToDwordCount
                             ((uint)
                              iSrcASignDwordBits))
                        - 1;

                    Int32 iSrcBDWordCount =
                        (Int32) (Standard.BitsToDwordCount((uint)iSrcBSignDwordBits)) -
                        1;

                    Int32 o4ResDWordCount =
                        (Int32)
                        (Standard.
                             BitsToDwordCount((uint) o4ResultSize))
                        - 1;
                    // This is the number of bits held by each operand's top DWORD. For example, 40
                    // significant bits give top index 1 with 8 bits in it. Only that word is read
                    // with a size, so bits above the significant width stay out.
                    Int32 o4SrcARight = iSrcASignDwordBits -
                                        (o4SrcADWordCount << 5);
                    Int32 o4SrcBRight = iSrcBSignDwordBits -
                                        (iSrcBDWordCount << 5);

                    ulong o8Carry = 0;

                    // Column off2 sums every product a[i] * b[j] with i + j == off2. The
                    // destination must not overlap a source range, because later columns read
                    // source words whose place may already have been written.
                    for (Int32 off2 = 0; off2 <= o4ResDWordCount; ++off2)
                    {
                        // The low half of the running carry seeds this column, and the high half
                        // moves on to the next.
                        ulong o8Mul = o8Carry & 0x00000000ffffffff;
                        o8Carry >>= 32;

                        // loop through source operands bits that are partial products of this pass
                        Int32 o4PrdSrcAIndex = (off2 < o4SrcADWordCount)
                                                   ? off2
                                                   : o4SrcADWordCount;
                        // j starts at off2 - i and rises while i falls, so it never goes negative.
                        // Once off2 passes both top indices no pair is left, and only the carry is
                        // written out.
                        Int32 o4PrdSrcBIndex =
                            off2 - o4PrdSrcAIndex;
                        while ((0 <= o4PrdSrcAIndex) &&
                               (iSrcBDWordCount >=
                                o4PrdSrcBIndex))
                        {
                            // broken up at the sign dwords, extract only the valid bits
                            UInt32 o4OprndADWord;
                            if (o4SrcADWordCount != o4PrdSrcAIndex)
                            {
                                o4OprndADWord =
                                    cbdSrcA.
                                        Extract32
                                        (o4SrcAOffset +
                                         (o4PrdSrcAIndex << 5));
                            }
                            else
                            {
                                o4OprndADWord =
                                    cbdSrcA.
                                        Extract
                                        (o4SrcAOffset +
                                         (o4PrdSrcAIndex << 5),
                                         o4SrcARight);
                            }
                            UInt32 o4OprndBDWord;
                            if (iSrcBDWordCount !=
                                o4PrdSrcBIndex)
                            {
                                o4OprndBDWord =
                                    cbdSrcB.
                                        Extract32
                                        (o4SrcBOffset +
                                         (o4PrdSrcBIndex << 5));
                            }
                            else
                            {
                                o4OprndBDWord =
                                    cbdSrcB.
                                        Extract
                                        (o4SrcBOffset +
                                         (o4PrdSrcBIndex << 5),
                                         o4SrcBRight);
                            }
                            // o8Mul is below 2^32 before each add, and a 32 x 32 product is at
                            // most (2^32 - 1)^2, so the sum still fits in 64 bits.
                            o8Mul +=
                                (ulong) o4OprndADWord*
                                o4OprndBDWord;
                            // The overflow above 32 bits moves into the carry, so o8Mul stays one
                            // word.
                            o8Carry += o8Mul >> 32;
                            o8Mul &= 0x00000000ffffffff;
                            --o4PrdSrcAIndex;
                            ++o4PrdSrcBIndex;
                        }
                        if (o4ResultSize >= 32)
                        {
                            Deposit32
                                (o4DstOffset,
                                 (UInt32) o8Mul);
                            o4DstOffset += 32;
                            o4ResultSize -= 32;
                        }
                        else
                        {
                            Deposit(o4DstOffset,
                                    o4ResultSize,
                                    (UInt32) o8Mul);
                            // The destination offset always ends just past the product, so the
                            // clear below starts where the product stops. With a zero operand the
                            // offset hasn't moved and the whole destination is cleared.
                            o4DstOffset +=
                                o4ResultSize;
                            o4ResultSize = 0;
                        }
                    }
                }
                else
                {
                    iClearSize = o4DstSize;
                }
            }
            else
            {
                iClearSize = o4DstSize;
            }
            if (0 != iClearSize)
            {
                Initialize(o4DstOffset, iClearSize, 0);
            }
        }


        /// <summary>
        /// Performs a divide on two bit arrays and places them in the given bit offset area
        /// of this bit array with optional truncation.
        /// </summary>
        /// <param name="o4DstOffset">The offset bit in this object's area to start division to</param>
        /// <param name="o4DstSize">The size of the division value</param>
        /// <param name="cbdSrcA">The source BitData array to divide</param>
        /// <param name="o4SrcAOffset">The offset bit in the dividend to start division from</param>
        /// <param name="o4SrcASize">The maximum size of the dividend</param>
        /// <param name="cbdSrcB">The source BitData array to divide by</param>
        /// <param name="o4SrcBOffset">The offset bit in the divisor to start division from</param>
        /// <param name="o4SrcBSize">The maximum size of the divisor</param>
        public void Divide
        (
            Int32 o4DstOffset,        // destination bit position to start division
            Int32 o4DstSize,          // size of the bit division on the destination
            BitData cbdSrcA,          // source bit array to divide
            Int32 o4SrcAOffset,       // source bit position to start division
            Int32 o4SrcASize,         // total bits in the source
            BitData cbdSrcB,          // source bit array to divide by
            Int32 o4SrcBOffset,       // source bit position to start division
            Int32 o4SrcBSize          // total bits in the source
        )
        {
            // Only the divisor's significant bits count, so a wide divisor with leading zeros is
            // accepted. A zero divisor leaves o4Div at 0, and the division throws
            // DivideByZeroException.
            var o4SrcBSignIndex = cbdSrcB.FindLast(o4SrcBOffset, o4SrcBSize);
            if ((o4SrcBSignIndex + 1) > 32)
            {
                throw new ItpException.ITPException("Support for divisors longer than 32-bits is not yet implemented.");
            }
            uint o4Div = cbdSrcB.Extract(o4SrcBOffset, o4SrcBSignIndex + 1);

            // The quotient is formed in a copy of the dividend range. Both sources stay untouched,
            // and the remainder is discarded.
            var cbdRsl = cbdSrcA.Copy(o4SrcAOffset, o4SrcASize);
            cbdRsl._DivideByUInt32(o4Div);
            // The quotient has the dividend's width. A wider destination is zero-extended; a
            // narrower one gets only the low bits.
            if (o4DstSize > cbdRsl._bitSize)
            {
                Copy(o4DstOffset, cbdRsl, 0, cbdRsl._bitSize);
                Initialize(o4DstOffset + cbdRsl._bitSize, (o4DstSize - cbdRsl._bitSize), 0);
            }
            else
            {
                Copy(o4DstOffset, cbdRsl, 0, o4DstSize);
            }
        }

        #endregion



        #region Overridden object system methods

        /// <summary>
        /// Indicates whether some other object is "equal to" this one.  This function
        /// determines equality by a bit by bit comparison against the second argument.
        /// </summary>
        /// <param name="obj">Another BitData object to compare against</param>
        /// <returns>Returns true if the two objects are equal, false if they are not</returns>
        public override bool Equals
        (
            object obj                // another BitData object to compare against
        )
        {
            // assume they are equal and use OMD to stop the comparison when they are not
            var fRes = true;

            // compare to another bit data array of the same size
            var obj2 = obj as BitData;

            // if both objects are not the same and the sizes match...
            if (obj2 != this)
            {
                // Sizes must match, so equal values of different widths are not Equal; ValueEquals
                // ignores width. Bits above BitSize in the last word are masked out. Two empty
                // objects are equal without touching an array, and null or a non-BitData gives
                // false.
                if (null != obj2 && (_bitSize == obj2._bitSize))
                {
                    Int32 o4Len = _bitSize >> 5;
                    Int32 o4Shft = _bitSize & (32 - 1);

                    // perform the comparison
                    if (0 != o4Shft)
                    {
                        fRes = ((m_ao4Data[o4Len] ^ obj2.m_ao4Data[o4Len]) & ((1 << o4Shft) - 1)) == 0;
                    }

                    // After the partial word, whole DWORDs are compared from the top down.
                    while (fRes && (0 <= --o4Len))
                    {
                        fRes = (m_ao4Data[o4Len] == obj2.m_ao4Data[o4Len]);
                    }
                }
                else
                {
                    fRes = false;
                }
            }

            return fRes;
        }


        /// <summary>
        /// Compares this BitData array with the parameter with normal (ascending) value comparison.
        /// The function pads the smaller of the two values to the bigger size before comparing
        /// them.  If both objects are unsigned, the value comparison becomes your normal comparison.
        /// </summary>
        /// <param name="cBitData">The BitData to compare with</param>
        /// <returns>&lt;0 if this is less, 0 if they are equal, or &gt;0 if greater</returns>
        public int ValueCompare
        (
            BitData cBitData
        )
        {
            // see if we can compare as is...
            int m = this._bitSize;
            // With equal widths the values compare directly.
            if (m == cBitData._bitSize)
            {
                return Compare(0, m, cBitData, 0, m);
            }

            // if this data is smaller than the right side, create a new data that is the bigger size
            // of the two nad pad the one with smaller size...
            BitData cbtMax, clbt;
            int iM;
            if (m > cBitData._bitSize)
            {
                // get the max size value on this side ...
                iM = m;
                cbtMax = this;
                // create a new object and pad it for the comparison...
                clbt = new BitData(iM);
                // The shorter value is written into a zeroed object of the larger width.
                clbt.Write(cBitData, 0);
            }
            else
            {
                // get the max size of the right hand side ...
                iM = cBitData.BitSize;
                // create a new object and pad it for the comparison...
                cbtMax = new BitData(iM);
                cbtMax.Write(this, 0);
                clbt = cBitData;
            }
            // perform the comparison of the padded values
            return cbtMax.Compare(0, iM, clbt, 0, iM);
        }


        /// <summary>
        /// Determines if the bit sets are equal condoning different sizes
        /// </summary>
        /// <param name="cBitData">The bit array to compare with</param>
        /// <returns>
        /// Returns true if the two objects are equal, false if they are not
        /// equal
        /// </returns>
        public bool ValueEquals
        (
            BitData cBitData
        )
        {
            // if these are the same objects, then they are the same   
            if (cBitData == this)
            {
                return true;
            }

            // if they are of different sizes, then check that the unmatched bits are zeroed out...
            int m = this._bitSize;
            // With different widths, the longer one's extra bits must be zero. For example, 8-bit
            // 0x05 equals 16-bit 0x0005 but not 0x0105.
            if (m != cBitData._bitSize)
            {
                BitData cbdMin;
                int iM;
                if (m < cBitData._bitSize)
                {
                    // get the min shift count for deciding what to mask
                    cbdMin = cBitData;
                    iM = m;
                }
                else
                {
                    // get the min shift count for deciding what to mask
                    cbdMin = this;
                    iM = cBitData._bitSize;
                }
                // check the remainder bits are zero
                int iN = cbdMin._bitSize - iM;
                if (!cbdMin.IsValue(iM, iN, 0))
                {
                    return false;
                }

                // get the matching bit count for the comparison
                m = iM;
            }

            // if we made it this far we now examine the common bit values
            var fRes = true;

            // compare to another bit data array of the same size
            Int32 n5 = m >> 5;
            int o4Shft = m & (32 - 1);

            if (0 != o4Shft)
            {
                // The common low bits then compare as in Equals.
                fRes = ((m_ao4Data[n5] ^ cBitData.m_ao4Data[n5]) & ((1 << o4Shft) - 1)) == 0;
            }

            while (fRes && (0 <= --n5))
            {
                fRes = (m_ao4Data[n5] == cBitData.m_ao4Data[n5]);
            }

            return fRes;
        }


        /// <summary>
        /// Makes the hash function for this bit array
        /// </summary>
        /// <returns>Returns an integer hash value of this object</returns>
        public override int GetHashCode()
        {
            // Consistent with Equals: only bits within BitSize feed the hash, and BitSize itself
            // is mixed in. The object is mutable, so a hash taken while it sits in a hash table
            // goes stale if its bits or size change. An empty object hashes to 0 without reading
            // the array.
            var o4Word = (_bitSize >> 5);
            int o4RsltHshd = 0;
            var o4Remainder = _bitSize & (32 - 1);

            if (0 != o4Remainder)
            {
                o4RsltHshd = _bitSize ^ (int) (m_ao4Data[o4Word] & ((1 << o4Remainder) - 1));
            }
            else
            {
                o4RsltHshd ^= _bitSize;
            }

            while (0 <= --o4Word)
            {
                o4RsltHshd ^= (int) m_ao4Data[o4Word];
            }

            return o4RsltHshd;
        }

        #endregion



        #region Non-interface protected methods

        /// <summary>
        /// Adjusts the internal memory size of this class so that it will be capable of storing the bit size
        /// </summary>
        /// <param name="o4MinimumBitSize">The memory sizes to grow to</param>
        private void _AdjustCapacity(int o4MinimumBitSize)
        {
            // Expects an existing array. Only the BitSize setter calls this, and only after
            // checking for null.
            int o4RqstDwordSize = (int)Standard.BitsToDwordCount((uint)o4MinimumBitSize);
            int o4DWordSize = m_ao4Data.Length;

            if (o4RqstDwordSize != o4DWordSize)
            {
                int o4CurrSize = o4DWordSize;
                // grow if we can
                if (o4RqstDwordSize > o4CurrSize)
                {
                    // Doubling until the request fits keeps repeated growth cheap. For example, 3
                    // DWORDs needing 5 become 6.
                    while (o4CurrSize < o4RqstDwordSize)
                    {
                        o4CurrSize <<= 1;
                    }
                    // clip at 256MB so that BS can fit in 1GB
                    if (o4CurrSize > MaxDwordSize)
                    {
                        // MaxDwordSize DWORDs are 256 MB, holding 2^31 bits.
                        o4CurrSize = MaxDwordSize;
                    }
                }
                    // shrink while less than half filled
                else
                {
                    // Halves only while the request fits in half, so up to twice the needed space
                    // is kept. For example, 16 DWORDs needing 3 shrink to 4.
                    while ((o4CurrSize >> 1) > o4RqstDwordSize)
                    {
                        o4CurrSize >>= 1;
                    }
                }
                // change if size is different
                if (o4CurrSize != o4DWordSize)
                {
                    // Array.Resize keeps the leading words: growth adds zeroed words, and
                    // shrinking drops the top ones.
                    Array.Resize(ref m_ao4Data, o4CurrSize);
                }
            }
        }


        /// <summary>
        /// Performs the multiply by 32-bit integer reducing the bit size to only the number of bits in this instance
        /// </summary>
        /// <param name="o4Value">Value to multiply this object's data by</param>
        private void _MultiplyByUInt32
        (
            uint o4Value             // multiplier
        )
        {
            // Works in place over the DWORDs covering BitSize, and a carry out of the top DWORD is
            // dropped. For example, a single word 0x80000000 times 2 becomes 0.
            uint o4Carry = 0;
            uint o4WrdSze = Standard.BitsToDwordCount((uint)_bitSize);

            for (Int32 o4Indx = 0; o4Indx < o4WrdSze; ++o4Indx)
            {
                ulong q = o4Carry;
                o4Carry = 0;
                if (o4Indx < o4WrdSze)
                {
                    // A 32 x 32 product plus a 32-bit carry fits in 64 bits, since (2^32 - 1)^2 +
                    // (2^32 - 1) < 2^64.
                    q += m_ao4Data[o4Indx] * (ulong)o4Value;
                }
                o4Carry = (uint)(q >> 32);
                m_ao4Data[o4Indx] = (uint)q;
            }
        }


        /// <summary>
        /// Performs the divide by 32-bit integer reducing the bit size to only the number of bits in this instance
        /// </summary>
        /// <param name="o4Value">Value to divide this object's data by</param>
        /// <returns>Returns the remainder of the division operation</returns>
        private uint _DivideByUInt32
        (
            uint o4Value             // divisor
        )
        {
            // Long division in place, from the top DWORD down. Each step divides (remainder << 32
            // | word); since the remainder is below the divisor, every quotient word fits 32 bits.
            // Returns the final remainder. Example: words {0, 1} divided by 2 give {0x80000000,
            // 0}, remainder 0.
            UInt64 o8Carry = 0;

            for (Int32 o4Indx = (int)Standard.BitsToDwordCount((uint)_bitSize) - 1; o4Indx >= 0; --o4Indx)
            {
                o8Carry |= m_ao4Data[o4Indx];
                m_ao4Data[o4Indx] = (uint)(o8Carry / o4Value);
                // The remainder is kept in the upper half, ready for the next word to be ORed in
                // below it.
                o8Carry = (o8Carry % o4Value) << 32;
            }

            return (uint)(o8Carry >> 32);
        }


        /// <summary>
        /// Obtains the bit spec in format "[&lt;size&gt;b]" from the BitData::int64 string if available
        /// </summary>
        /// <param name="o4BitSizeSpec">Bit size from the spec if available</param>
        /// <param name="strValue">The string value to parse</param>
        /// <returns>Zero, or the bit offset in the string that the spec ends</returns>
        private static Int32 _GetBitSizeSpec(out uint o4BitSizeSpec, ref String strValue)
        {
            // Accepts "[N]" or "[Nb]" with at most one space after the bracket. The prefix is cut
            // from strValue and its length returned, e.g. "[16b] 0x1F" returns 6 and leaves
            // "0x1F". A string not starting with '[', or of three characters or fewer, is left
            // alone and 0 is returned.
            o4BitSizeSpec = 0;
            Int32 iOffset = 0;

            // get string length
            Int32 iCnt = strValue.Length;

            // if it is the <Size> form...
            if ((iCnt > 3) && ('[' == strValue[0]))
            {
                int iStrOffset = strValue.IndexOf("]");
                if (-1 != iStrOffset)
                {
                    // The count excludes '[' and a 'b' just before ']'. A size that doesn't parse
                    // as a UInt32 throws.
                    if (UInt32.TryParse(strValue.Substring(1, (strValue[iStrOffset - 1] == 'b' ? iStrOffset - 2 : iStrOffset - 1)), out o4BitSizeSpec))
                    {
                        if (iCnt > (iStrOffset + 1) && ' ' == strValue[iStrOffset + 1])
                        {
                            ++iStrOffset;
                        }
                        iOffset = iStrOffset + 1;
                        strValue = strValue.Substring(iOffset);
                    }
                    else
                    {
                        throw new ItpException.ITPException(string.Format("Unrecognized value string: {0}", strValue));
                    }
                }
                else
                {
                    // A '[' with no ']' is rejected instead of being read as a value.
                    throw new ItpException.ITPException(string.Format("Unrecognized value string: {0}", strValue));
                }
            }

            // return bit offset if bit size spec was found, zero otherwise
            return iOffset;
        }


        /// <summary>
        /// Determines the size of the natural binary value conveyed by a string in hex, binary or decimal format
        /// </summary>
        /// <param name="strValue">The string to convert to the bit array.</param>
        /// <returns>Returns the bit size of the converted value</returns>
        private static Int32 _StringValueSize
        (
            String strValue           // string to check
        )
        {
            // Natural width of a value string: 4 bits per hex digit and 1 per binary digit,
            // leading zeros included, so "0x00FF" gives 16. Characters after the digits are
            // ignored.
            Int32 iCapacity = 0;

            // get string length
            int iCnt = strValue.Length;

            // see if it is the <Hex> format...
            if ((iCnt > 2) && ('0' == strValue[0]) && (('x' == strValue[1]) || ('X' == strValue[1])))
            {
                int iIdx = 2;
                for (; (iIdx < iCnt) && (((strValue[iIdx] >= '0') && (strValue[iIdx] <= '9')) || ((strValue[iIdx] >= 'a') && (strValue[iIdx] <= 'f')) || ((strValue[iIdx] >= 'A') && (strValue[iIdx] <= 'F'))); ++iIdx)
                {
                    ;
                }
                // the matched is until iIdx

                iCapacity = (iIdx - 2) << 2;    // minimum 'Hex' bit positions
            }
            // see if it is the <Binary> format...
            else if ((iCnt > 2) && ('0' == strValue[0]) && ('y' == strValue[1]))
            {
                int iIdx = 2;
                for (; (iIdx < iCnt) && (('0' == strValue[iIdx]) || ('1' == strValue[iIdx])); ++iIdx)
                {
                    ;
                }
                // the matched is until iIdx
                iCapacity = iIdx - 2;           // minimum 'Binary' bit positions
            }
            // it is the <Decimal> format
            else if ((iCnt > 0) && ((strValue[0] >= '0') && (strValue[0] <= '9')))
            {
                // The decimal width is digits × log2(10) rounded up. For example, three digits
                // give 10 bits, enough for 999.
                int iIdx = 1;
                for (; (iIdx < iCnt) && ((strValue[iIdx] >= '0') && (strValue[iIdx] <= '9')); ++iIdx)
                {
                    ;
                }
                // the matched is until iIdx
                var iStrSigDigits = iIdx;
                // maximum 'Decimal' bit positions
                iCapacity = (Int32)Math.Ceiling(LOG_2_10 * iStrSigDigits);
            }
            // did not meet any formats, so evaluate nothing
            else
            {
                throw new ItpException.ITPException(string.Format("Unrecognized value string: {0}", strValue));
            }

            return iCapacity;
        }


        /// <summary>
        /// Copies a portion of this object's data to a different section of this BitData with another offset
        /// </summary>
        /// <param name="o4DstOffset">The starting bit position to copy to</param>
        /// <param name="o4SrcOffset">The starting bit position to copy from. The source and destination may overlap.</param>
        /// <param name="o4Size">The size of the bit string to be copied</param>
        private void _CopyBackwards
        (
            Int32 o4DstOffset,        // bit position to backwards copy to
            Int32 o4SrcOffset,        // source bit position to backwards copy from
            Int32 o4Size              // size of the bit string to copy
        )
        {
            // Used when the destination lies above an overlapping source. The top remainder bits
            // go first, then whole DWORDs from the top down, so each source word is read before
            // the destination can overwrite it.
            Int32 o4SrcShft = o4SrcOffset & (32 - 1);
            Int32 o4DstShft = o4DstOffset & (32 - 1);
            Int32 o4RmndSize = o4Size & (32 - 1);
            o4Size -= o4RmndSize;
            var o4DwordCnt = o4Size >> 5;
            // Both indices start at the DWORD holding the first bit above the whole-DWORD part,
            // where the remainder bits begin. The loops below pre-decrement them to walk down.
            var o4SrcIdx = (o4SrcOffset + o4Size) >> 5;
            var o4DstIdx = (o4DstOffset + o4Size) >> 5;

            // copy remainder bits first with more complex shifting operations...
            if (0 != o4RmndSize)
            {
                // The second source word is read only when the remainder runs across a DWORD
                // boundary.
                uint o4Data = ((o4SrcShft + o4RmndSize) > 32) ? ((m_ao4Data[o4SrcIdx] >> o4SrcShft) | (m_ao4Data[o4SrcIdx + 1] << (32 - o4SrcShft))) : (m_ao4Data[o4SrcIdx] >> o4SrcShft);
                if ((o4DstShft + o4RmndSize) > 32)
                {
                    m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & ((1U << o4DstShft) - 1U));
                    // These are the remainder bits that spill into the next destination word. For
                    // example, o4DstShft 28 with 8 remainder bits leaves 4 bits there, mask 0xF.
                    var o4Mask = ((1U << ((o4DstShft + o4RmndSize) & (32 - 1))) - 1U);
                    m_ao4Data[o4DstIdx + 1] = (m_ao4Data[o4DstIdx + 1] & ~o4Mask) | (((o4Data >> (32 - o4DstShft)) & o4Mask));
                }
                else
                {
                    var o4Mask = (((1U << (o4RmndSize)) - 1U) << o4DstShft);
                    m_ao4Data[o4DstIdx] = (m_ao4Data[o4DstIdx] & ~o4Mask) | ((o4Data << o4DstShft) & o4Mask);
                }
            }
            // copy all dword wide blocks
            if (0 < o4DwordCnt)
            {
                // if the destination offset is not dword aligned, use an alignment mask to perform the copy
                if (0 != o4DstShft)
                {
                    var o4DstMask0 = (1U << o4DstShft) - 1U;
                    var o4DstRghtShft = 32 - o4DstShft;
                    var o4DstMask1 = ~o4DstMask0;

                    // dst bit alignment case with 4 combinations of src bit alignment
                    if (0 != o4SrcShft)
                    {
                        // get the o4SrcShft case left shift counts
                        var o4SrcLeftShft = 32 - o4SrcShft;

                        // shifts result in 4 different forms of copy loop
                        for (; 0 != o4DwordCnt--; )
                        {
                            --o4SrcIdx;
                            --o4DstIdx;
                            var o4Data = (m_ao4Data[o4SrcIdx] >> o4SrcShft) | (m_ao4Data[o4SrcIdx + 1] << o4SrcLeftShft);
                            m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & o4DstMask0);
                            m_ao4Data[o4DstIdx + 1] = (o4Data >> o4DstRghtShft) | (m_ao4Data[o4DstIdx + 1] & o4DstMask1);
                        }
                    }
                    else
                    {
                        // dst unaligned vs. src aligned shift results in copy loop with no left bit shift due to still aligned source with dest
                        for (; 0 != o4DwordCnt--; )
                        {
                            var o4Data = m_ao4Data[--o4SrcIdx];
                            // C# evaluates the left-hand element access, decrement included,
                            // before the right-hand side. The masked read on the right therefore
                            // sees the same decremented o4DstIdx as the write.
                            m_ao4Data[--o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & o4DstMask0);
                            m_ao4Data[o4DstIdx + 1] = (o4Data >> o4DstRghtShft) | (m_ao4Data[o4DstIdx + 1] & o4DstMask1);
                        }
                    }
                }
                // if the source offset is not dword aligned, use a mask to perform the copy - only one case
                else if (0 != o4SrcShft)
                {
                    var o4SrcLeftShft = 32 - o4SrcShft;

                    // dst aligned vs. src unaligned shift results in copy loop with only a right bit shift
                    for (; 0 != o4DwordCnt--; )
                    {
                        // Operands are evaluated left to right, so --o4SrcIdx happens before
                        // o4SrcIdx + 1 is read. The pair is the word just reached plus the one
                        // above it.
                        m_ao4Data[--o4DstIdx] = (m_ao4Data[--o4SrcIdx] >> o4SrcShft) | (m_ao4Data[o4SrcIdx + 1] << o4SrcLeftShft);
                    }
                }
                else
                {
                    // no bit shifting needed in this case, a straight copy loop
                    for (; 0 != o4DwordCnt--; )
                    {
                        m_ao4Data[--o4DstIdx] = m_ao4Data[--o4SrcIdx];
                    }
                }
            }
        }


        /// <summary>
        /// Copies a portion of this object's data to a different section of this data.
        /// </summary>
        /// <param name="o4DstOffset">The starting bit position to copy to</param>
        /// <param name="o4SrcOffset">The starting bit position to copy from. The source and destination may overlap.</param>
        /// <param name="o4Size">The size of the bit string to be copied</param>
        private void _CopyForwards
        (
            Int32 o4DstOffset,        // bit position to forward copy to
            Int32 o4SrcOffset,        // source bit position to forward copy from
            Int32 o4Size              // size of the bit string to copy
        )
        {
            // Bottom-up copy, valid when the destination is at or below an overlapping source:
            // each source word is read before the trailing destination can reach it. Whole DWORDs
            // go first and the remainder last.
            Int32 o4SrcShft = o4SrcOffset & (32 - 1);
            Int32 o4DstShft = o4DstOffset & (32 - 1);
            Int32 o4RmndSize = o4Size & (32 - 1);
            o4Size -= o4RmndSize;
            Int32 o4DwordCnt = o4Size >> 5;
            Int32 o4SrcIdx = o4SrcOffset >> 5;
            Int32 o4DstIdx = o4DstOffset >> 5;

            // copy all dword wide blocks
            if (0 < o4DwordCnt)
            {
                // if the destination offset is not dword aligned, use an alignment mask to perform the copy
                if (0 != o4DstShft)
                {
                    var o4DstMask0 = (1U << o4DstShft) - 1U;
                    var o4DstMask1 = ~o4DstMask0;
                    var o4DstRghtShft = 32 - o4DstShft;

                    // dst bit alignment case with 4 combinations of src bit alignment
                    if (0 != o4SrcShft)
                    {
                        // get the o4SrcShft case left shift counts
                        var o4SrcLeftShft = 32 - o4SrcShft;

                        // shifts result in 4 different forms of copy loop
                        for (; 0 != o4DwordCnt--; )
                        {
                            // An unaligned source needs two words per output DWORD, so the word
                            // above o4SrcIdx must exist in the array even for the last whole
                            // DWORD.
                            var o4Data = (m_ao4Data[o4SrcIdx] >> o4SrcShft) | (m_ao4Data[o4SrcIdx + 1] << o4SrcLeftShft);
                            // An unaligned destination splits each DWORD over two words.
                            // o4DstMask0 keeps the bits below the start and o4DstMask1 the bits
                            // above the end.
                            m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & o4DstMask0);
                            ++o4DstIdx;
                            m_ao4Data[o4DstIdx] = (o4Data >> o4DstRghtShft) | (m_ao4Data[o4DstIdx] & o4DstMask1);
                            ++o4SrcIdx;
                        }
                    }
                    else
                    {
                        // dst unaligned vs. src aligned shift results in copy loop with no left bit shift due to still aligned source with dest
                        for (; 0 != o4DwordCnt--; )
                        {
                            var o4Data = m_ao4Data[o4SrcIdx++];
                            m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & o4DstMask0);
                            ++o4DstIdx;
                            m_ao4Data[o4DstIdx] = (o4Data >> o4DstRghtShft) | (m_ao4Data[o4DstIdx] & o4DstMask1);
                        }
                    }
                }
                // if the source offset is not dword aligned, use a mask to perform the copy - only one case
                else if (0 != o4SrcShft)
                {
                    var o4SrcLeftShft = 32 - o4SrcShft;

                    // dst aligned vs. src unaligned shift results in copy loop with only a right bit shift
                    for (; 0 != o4DwordCnt--; )
                    {
                        m_ao4Data[o4DstIdx++] = (m_ao4Data[o4SrcIdx] >> o4SrcShft) | (m_ao4Data[o4SrcIdx + 1] << o4SrcLeftShft);
                        ++o4SrcIdx;
                    }
                }
                else
                {
                    // no bit shifting needed in this case, a straight copy loop
                    for (; 0 != o4DwordCnt--; )
                    {
                        m_ao4Data[o4DstIdx++] = m_ao4Data[o4SrcIdx++];
                    }
                }
            }

            // copy remainder bits now with minimal shifting
            if (0 != o4RmndSize)
            {
                // The remainder reads a second source word only when it actually spans the
                // boundary.
                var o4Data = ((o4SrcShft + o4RmndSize) > 32) ? ((m_ao4Data[o4SrcIdx] >> o4SrcShft) | (m_ao4Data[o4SrcIdx + 1] << (32 - o4SrcShft))) : (m_ao4Data[o4SrcIdx] >> o4SrcShft);
                if ((o4DstShft + o4RmndSize) > 32)
                {
                    m_ao4Data[o4DstIdx] = (o4Data << o4DstShft) | (m_ao4Data[o4DstIdx] & ((1U << o4DstShft) - 1U));
                    var o4Mask = ((1U << ((o4DstShft + o4RmndSize) & (32 - 1))) - 1U);
                    ++o4DstIdx;
                    m_ao4Data[o4DstIdx] = (m_ao4Data[o4DstIdx] & ~o4Mask) | (((o4Data >> (32 - o4DstShft)) & o4Mask));
                }
                else
                {
                    var o4Mask = (((1U << (o4RmndSize)) - 1U) << o4DstShft);
                    m_ao4Data[o4DstIdx] = (m_ao4Data[o4DstIdx] & ~o4Mask) | ((o4Data << o4DstShft) & o4Mask);
                }
            }
        }


        /// <summary>
        /// Initializes this object using an array with the given bit size specification limiting this object
        /// </summary>
        /// <param name="bitSize">The bit size to truncate any excess from the given array</param>
        /// <param name="data">The array to initialize this object with</param>
        private void _InitializeFromArray(int bitSize, Array data)
        {
            // The element width comes from the array type. A null array only sets the size; any
            // other unlisted type throws.
            int m = 0;
            if (data is byte[])
                m = 8;
            else if (data is ushort[] || data is short[])
                m = 16;
            else if (data is uint[] || data is int[])
                m = 32;
            else if (data is ulong[] || data is long[])
                m = 64;
            else if (null != data)
                throw new ItpException.ITPException("The array type used to initialize BitData is not supported.");

            // The BitSize setter supplies a zeroed array for the copy.
            BitSize = bitSize;

            if (bitSize > 0 && data != null && data.Length > 0)
            {
                int n = data.Length * m;
                // Copies the array's bits or BitSize, whichever is less, rounded up to whole
                // bytes. The copy is raw memory, so on a little-endian platform element 0's low
                // byte becomes bits 0..7; a ushort 0xABCD gives 0xCD there.
                int o = (int) (Standard.BitsToByteCount((uint)((n > _bitSize) ? _bitSize : n)));
                Buffer.BlockCopy(data, 0, Data, 0, o);
            }
        }

        #endregion



        #region Constants

        /// <summary>
        /// Hex character digits
        /// </summary>
        private static readonly char[] sc_achHexDigits =
            {
                '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
            };


        /// <summary>
        /// decimal multiplier
        /// </summary>
        private static readonly UInt32[] sc_ao4Multiplier =
            {
                1U, 10U, 100U, 1000U, 10000U, 100000U, 1000000U, 10000000U, 100000000U, 1000000000U
            };


        /// <Summary>
        /// The lookup table to find the index of an isolated set bit
        /// </Summary>
        private static readonly uint[] sc_o4FindFirstLookup =
            {
                0U, 1U, 28U, 2U, 29U, 14U, 24U, 3U, 30U, 22U, 20U, 15U,
                25U, 17U, 4U, 8U, 31U, 27U, 13U, 23U, 21U, 19U, 16U, 7U,
                26U, 12U, 18U, 6U, 11U, 5U, 10U, 9U
            };


        #endregion



        #region Class SortBitData

        /// <summary>
        /// Class used to sort BitData objects so they can be used in Generic IList like Array.Sort
        /// </summary>
        internal class SortBitData : IComparer, System.Collections.Generic.IComparer<BitData>
        {
            #region IComparer implementation



            /// <summary>
            /// Compares two BitData objects for fast value sorting
            /// </summary>
            /// <param name="x">First BitData object</param>
            /// <param name="y">Second BitData object</param>
            /// <returns>
            /// A signed integer that indicates the relative values of x and y, as shown in the following table.
            /// Value Meaning Less than zero x is less than y. Zero x equals y. Greater than zero x is greater than y.
            /// </returns>
            public int Compare(Object x, Object y)
            {
                // Orders by value through Compare, so objects of different widths with the same
                // value sort as equal. Anything that is not a BitData, null included, throws.
                var btDataFirst = x as BitData;
                var btDataSecond = y as BitData;
                if (btDataFirst == null || btDataSecond == null)
                {
                    throw new Exception("This comparer is only for BitData!");
                }

                return btDataFirst.Compare(btDataSecond);
            }

            #endregion

            #region IComparer<BitData> implementation

            /// <summary>
            /// Compares two BitData objects for fast value sorting
            /// </summary>
            /// <param name="x">First BitData object</param>
            /// <param name="y">Second BitData object</param>
            /// <returns>
            /// A signed integer that indicates the relative values of x and y, as shown in the following table.
            /// Value Meaning Less than zero x is less than y. Zero x equals y. Greater than zero x is greater than y.
            /// </returns>
            /// <exception cref="Exception"></exception>
            public int Compare(BitData x, BitData y)
            {
                // Null arguments throw instead of sorting first.
                if (x == null || y == null)
                {
                    throw new Exception("Both BitData's must have values");
                }

                return x.Compare(y);
            }

            #endregion
        }

        #endregion Class SortBitData
    }

#endregion
}
