using System;

namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
	/// Static class that creates intelligent IndexLists
	/// </summary>
    [Serializable]
    public static class IndexListFactory
    {
    
        /// <summary>
        /// Create a new IndexList object for a specific string, with default settings.
        /// Upon exception, this function returns a null pointer.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static IndexList CreateIndexList(String str)
        {
            IndexList		index_list;
            int				new_start_offset;

            // The success flag is ignored, so the result is whatever the parser leaves in the out
            // value. Exceptions are requested, and the last argument is false as for every size
            // except Only63.
            IndexListParser.TryCreateIndexList(str, 0, true, out index_list, out new_start_offset, EIndexListFactorySide.Default, false);

            return index_list;
        }
        
        /// <summary>
        /// Create a new IndexList object for a specific string.
        /// Upon exception, this function returns a null pointer.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="settings">Factory settings for this IndexList</param>
        /// <returns></returns>
        public static IndexList CreateIndexList(String str, IndexListFactorySettings settings)
        {
            int					new_start_offset;
            // Parsing always starts at offset 0 here, and the end offset is discarded.
            return CreateIndexList(str, 0, settings, out new_start_offset);
        }

        /// <summary>
        /// Create a new IndexList object for a specific string, with default settings and start offset
        /// You may start somewhere in the middle of the string.
        /// Upon exception, this function returns a null pointer.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strOffset"></param>
        /// <param name="settings">Factory settings for this IndexList</param>
        /// <param name="newStrOffset"></param>
        /// <returns></returns>
        public static IndexList CreateIndexList(String str, int strOffset, IndexListFactorySettings settings, out int newStrOffset)
        {
            IndexList   index_list;
            bool        success;

            // With no settings this matches the default overload: exceptions on, no size check and
            // no optimization.
            if (settings == null)
            {
                IndexListParser.TryCreateIndexList(str, strOffset, true, out index_list, out newStrOffset, EIndexListFactorySide.Default, false);
                return index_list;
            }
            else
            {
                // Only63 is the only size that passes true as the parser's last argument.
                if (settings.IndexSize == EIndexListFactoryIndexSize.Only63)
                {
                    // SuppressExceptions is inverted into the parser's throw flag.
                    success = IndexListParser.TryCreateIndexList(str, strOffset, !settings.SuppressExceptions, out index_list, out newStrOffset, settings.Side, true);
                }
                else
                {
                    success = IndexListParser.TryCreateIndexList(str, strOffset, !settings.SuppressExceptions, out index_list, out newStrOffset, settings.Side, false);
                }

                if (success)
                {
                    // Only31 rejects lists that support 64-bit indices, and Only63 rejects lists
                    // that support 32-bit indices. Any other size passes unchecked.
                    switch (settings.IndexSize)
                    {
                        case EIndexListFactoryIndexSize.Only31:
                            if (index_list.SupportsInt64Indices)
                            {
                                if (settings.SuppressExceptions)
                                {
                                    return null;
                                }
                                throw new IndexListSizeException();
                            }
                            break;

                        case EIndexListFactoryIndexSize.Only63:
                            if (index_list.SupportsInt32Indices)
                            {
                                if (settings.SuppressExceptions)
                                {
                                    return null;
                                }
                                throw new IndexListSizeException();
                            }
                            break;
                    }

                    // Optimization runs only after the size check has passed, so a rejected list
                    // is never converted.
                    if (settings.OptimizeWithNonModifiableCreations)
                    {
                        return TryCreateOptimalIndexList(index_list);
                    }

                    return index_list;
                }
                else
                {
                    // A failed parse that did not throw also yields null, whatever
                    // SuppressExceptions says.
                    return null;
                }
            }
        }

        /// <summary>
        /// Whether this list starts with 0 and has contiguous indices
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static bool CanBeSizeBased(IndexList list)
        {
            return list.StartsWithZero && list.IsContiguous;
        }

        /// <summary>
        /// Whether this list is contiguous and ascending
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static bool CanBeOffsetSizeBased(IndexList list)
        {
            return list.IsContiguous && list.IsAscending;
        }

        /// <summary>
        /// Whether this list has only one element in it
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static bool CanBeSingleton(IndexList list)
        {
            return list.LongCount == 1;
        }

        /// <summary>
        /// Tries to create a more optimized IndexList given a generic one
        /// </summary>
        /// <param name="srcIndexList"></param>
        /// <returns></returns>
        private static IndexList TryCreateOptimalIndexList(IndexList srcIndexList)
        {
            if (srcIndexList == null)
            {
                throw new System.ArgumentNullException("srcIndexList");
            }

            // The order matters. A single index is also contiguous, so checking size-based first
            // would turn {0} into a size-based list of one element.
            if (CanBeSingleton(srcIndexList))
            {
                // Each replacement keeps the source's index width: 63 variants when the source
                // supports 64-bit indices.
                if (srcIndexList.SupportsInt64Indices)
                {
                    return new IndexListSingle63(srcIndexList.LongFirst);
                }
                else
                {
                    return new IndexListSingle(srcIndexList.First);
                }
            }

            // A contiguous list starting at 0 needs only its count. For example, {0,1,2} becomes
            // size 3.
            if (CanBeSizeBased(srcIndexList))
            {
                if (srcIndexList.SupportsInt64Indices)
                {
                    return new IndexListSizeBased63(srcIndexList.LongCount);
                }
                else
                {
                    return new IndexListSizeBased(srcIndexList.Count);
                }
            }

            // A contiguous ascending list needs only its first index and count. For example,
            // {4,5,6} becomes offset 4, size 3.
            if (CanBeOffsetSizeBased(srcIndexList))
            {
                if (srcIndexList.SupportsInt64Indices)
                {
                    return new IndexListOffsetSize63(srcIndexList.LongFirst, srcIndexList.LongCount);
                }
                else
                {
                    return new IndexListOffsetSize(srcIndexList.First, srcIndexList.Count);
                }
            }

            // A list matching no compact shape is returned as the same instance.
            return srcIndexList;
        }
    }
}
