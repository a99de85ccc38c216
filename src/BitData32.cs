using System;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// A bit sequence held as 32-bit words, bit 0 the least significant bit of Data[0].
    /// BitData can be initialized from it.
    /// </summary>
    [Serializable]
    public class BitData32
    {
        /// <summary>
        /// The words of data
        /// </summary>
        public UInt32[] Data { get; set; }
    }
}
