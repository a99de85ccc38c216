using System;
using System.Collections.Generic;

namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// A BufferPool is used get buffers of a certain length without
/// having to constantly reallocate memory.  
/// </summary>
public class BufferPool<T> where T : struct
{
    private int m_iBufferLength;
    /// <summary>
    /// Pooled buffers are held only weakly, so the garbage collector may reclaim them while they
    /// sit in the pool. TakeBuffer discards any entry whose target has been collected.
    /// </summary>
    internal List<WeakReference> m_freeBuffers = new List<WeakReference>();

    private BufferPool(int iBufferLength)
    {
        m_iBufferLength = iBufferLength;
    }

    /// <summary>
    /// Creates a new BufferPool.
    /// </summary>
    /// <param name="iBufferLength">The length of the buffers provided by the BufferPool.</param>
    public static BufferPool<T> CreateBufferPool(int iBufferLength)
    {
        // Zero and negative lengths are rejected here because the constructor is private and never
        // checks the length itself.
        if (iBufferLength <= 0)
        {
            throw new ArgumentOutOfRangeException("iBufferLength is expected to be > 0");
        }

        return new BufferPool<T>(iBufferLength);
    }

    /// <summary>
    /// Clears the Buffer Pool, causing memory to be freed (garbage
    /// collected) if possible.  
    /// </summary>
    public void Clear()
    {
        lock (m_freeBuffers)
        {
            m_freeBuffers.Clear();
        }
    }

    /// <summary>
    /// Returns a BufferPool buffer so that it can be reused 
    /// </summary>
    /// <param name="buffer">A buffer provided by this BufferPool.</param>
    public void ReturnBuffer(T[] buffer)
    {

        lock (m_freeBuffers)
        {
            // The length is not checked, so callers must return only buffers of this pool's
            // length. TakeBuffer hands out whatever array it finds.
            m_freeBuffers.Add(new WeakReference(buffer));
        }
    }

    /// <summary>
    /// Provides a buffer carved from this BufferPool.
    /// </summary>
    /// <param name="bClear">If true, clears buffer before returning it.</param>
    /// <returns>A buffer of type T[] and length m_iBufferLength.</returns>
    public T[] TakeBuffer(bool bClear)
    {
        T[] buffer = null;
                
        // First check for a buffer from the buffer pool
        lock (m_freeBuffers)
        {
            // Entries are popped from the end, so the most recently returned buffer is reused
            // first. Collected entries are removed as the loop passes them.
            while ((buffer == null) && (m_freeBuffers.Count > 0))
            {
                buffer = (T[])m_freeBuffers[m_freeBuffers.Count - 1].Target;
                m_freeBuffers.RemoveAt(m_freeBuffers.Count - 1); 
            }
        }

        // A newly allocated array is already zeroed, so bClear only matters for reused buffers.
        if (buffer == null)
        {
            // Nope.  Make a new one.
            buffer = new T[m_iBufferLength];
        }
        else if (bClear)
        {
            // Buffer from BufferPool.  Clear it if requested, otherwise leave as-is.
            Array.Clear(buffer, 0, buffer.Length);
        }

        return buffer;
    }

}
