using System;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
	/// Thrown when the IndexList contains elements outside of the expected range
    /// (IE: an IndexMap was expecting an IndexList that has fixed Int32 indices,
    ///  but the IndexList read in has Int64 elements instead)
	/// </summary>
    [Serializable]
    public class IndexListSizeException : Exception
    {
        /// <summary>
        /// Carries no message; the exception type alone signals the out-of-range index size.
        /// </summary>
        public IndexListSizeException()
            : base()
        { }
    }
}
