using System;
using System.Threading;
namespace Intel.DAL.Common.BinaryUtilities;

/// <summary>
/// BufferStack is used to pre-fetch memory that is going to
/// immediately be filled using asynchronous or unsafe means.
/// By pre-fetching memory in a multi-thread-safe manner, we
/// can reduce timeouts and other problems that can occur due
/// to OS swap-file delays.
/// </summary>
/// <typeparam name="T">A type, not necessarily a Byte.</typeparam>
public class BufferStack<T> where T : struct
{
    // The stack of buffers.  A stack is implemented with arrays in order to 
    // avoid repeated allocating and garbage collecting of individual buffers.
    internal T[][] m_freeBuffers;
    /// <summary>
    /// Capacity of m_freeBuffers; the creator thread never lets m_iBufferCount go above it.
    /// </summary>
    internal int m_iStackSize;
    internal int m_iBufferSize;


    // The number of elements in the stack.
    internal int m_iBufferCount;

    // Used to signal to the buffer creation thread that it should create more buffers.
    internal AutoResetEvent m_bufferConsumedEvent;
    internal AutoResetEvent m_ExitEvent;

    /// <summary>
    /// Set only by Destroy; both the creator loop and TakeBuffer check it to stop.
    /// </summary>
    internal bool m_bExit;


    // Each BufferStack is owned by a thread that creates new buffers and places them
    // into the buffer pool.
    internal Thread m_CreateThread;

    /// <summary>
    /// The creator thread starts filling the stack at once, so it may already hold buffers when the
    /// factory returns.
    /// </summary>
    private BufferStack(int iStackSize, int iBufferSize)
    {
        m_iStackSize = iStackSize;
        m_iBufferSize = iBufferSize;

        // Slots at m_iBufferCount and above are null; the top of the stack is slot m_iBufferCount
        // - 1.
        m_freeBuffers = new T[iStackSize][];
        for (int i = 0; i < iStackSize; i++)
        {
            m_freeBuffers[i] = null;
        }

        m_iBufferCount = 0;

        m_bufferConsumedEvent = new AutoResetEvent(false);

        m_ExitEvent = new AutoResetEvent(false);


        m_bExit = false;
        m_CreateThread = new Thread(new ThreadStart(BufferCreateThread));

        m_CreateThread.Name = "BufferStack CreateThread";
        // A background thread does not keep the process alive if Destroy is never called.
        m_CreateThread.IsBackground = true;

        m_CreateThread.Start();
    }

    /// <summary>
    /// Creates a new BufferStack
    /// </summary>
    /// <param name="iStackSize">
    /// The number of buffers to pre-populate in the buffer pool.
    /// 
    /// Note that this is a maximum.  Once this stack is filled,
    /// any buffers removed will be replaced by the background
    /// buffer-creation thread.
    /// </param>
    /// <param name="iBufferSize">The number of elements in each buffer of the stack.</param>
    public static BufferStack<T> CreateBufferStack(int iStackSize, int iBufferSize)
    {
        if (iStackSize <= 0 || iBufferSize <= 0)
        {
            throw new ArgumentOutOfRangeException(
                "iBufferSize and iStackSize are expected to be > 0");
        }

        return new BufferStack<T>(iStackSize, iBufferSize);
    }

    /// <summary>
    /// Destroys this bufferStack.  It is not the same as a destructor.
    /// A destructor is a garbage collector concept.  This method explicitly
    /// destroys the BufferStack.
    /// </summary>
    public void Destroy()
    {
        // m_bExit must be true before the event fires, so the woken creator thread sees it and
        // leaves its loop.
        m_bExit = true;
        m_ExitEvent.Set();

        lock (m_freeBuffers)
        {
            for (int i = 0; i < m_iStackSize; i++)
            {
                m_freeBuffers[i] = null;
            }
        }

        // The events cannot be closed until the creator thread has ended, because it may still be
        // waiting on them.
        while (m_CreateThread.IsAlive)
        {
            Thread.Sleep(0);
        }

        // Under the lock TakeBuffer signals in, so it never signals a closed event.
        lock (m_CreateThread)
        {
            m_bufferConsumedEvent.Close();
            m_bufferConsumedEvent = null;

            m_ExitEvent.Close();
            m_ExitEvent = null;


            m_freeBuffers = null;
        }
    } 

    /// <summary>
    /// Takes a pre-allocated buffer from the stack, waiting until one is available.
    /// </summary>
    /// <param name="ibuffersRemaining">Receives the number of buffers left in the stack.</param>
    /// <returns>The buffer, or null if the stack was destroyed.</returns>
    public T[] TakeBuffer(ref int ibuffersRemaining)
    {
        T[] buffer = null;
        // Destroy may clear m_freeBuffers while this waits; keep the array to lock on.
        T[][] freeBuffers = m_freeBuffers;

        // Spins until a buffer is popped or Destroy sets m_bExit; in the second case the method
        // returns null.
        while (buffer == null && !m_bExit)
        {
            bool bWaitForMoreBuffers = false;

            // First check for a buffer from the buffer pool
            lock (freeBuffers)
            {
                // See if the buffer is already available in the stack.
                if (m_iBufferCount > 0)
                {
                    // Pops from the top, so the most recently added buffer is handed out first.
                    buffer = m_freeBuffers[m_iBufferCount - 1];
                    m_freeBuffers[m_iBufferCount - 1] = null;
                    m_iBufferCount--;
                    // Updated only when a buffer was taken; while the loop waits, the caller's
                    // value is left alone.
                    ibuffersRemaining = m_iBufferCount;
                }
                else
                {
                    // Not available.  Sleep and try again later.
                    bWaitForMoreBuffers = true;
                }
            }

            if (bWaitForMoreBuffers)
            {
                // Sleep(0) only gives up the rest of the time slice, so a waiting caller keeps
                // polling rather than blocking.
                Thread.Sleep(0);
            }
        } // while (buffer == null && !m_bExit)

        // Activates the background thread to make one more buffer.
        lock (m_CreateThread)
        {
            // After Destroy the event is null, so no signal is sent.
            m_bufferConsumedEvent?.Set();
        }
                
        return buffer;
    }

    // Continually creates new buffers for the FreeBuffer stack.
    private void BufferCreateThread()
    {
        // The exit event comes first so that, when both are set, WaitAny reports exit.
        WaitHandle[] waitHandles = { m_ExitEvent, m_bufferConsumedEvent };

        while (!m_bExit)
        {
            int i = 0;
            while (i < m_iStackSize && !m_bExit)
            {
                // The buffer is allocated outside the lock so TakeBuffer is not held up by the
                // allocation.
                T[] buffer = new T[m_iBufferSize];

                lock (m_freeBuffers)
                {
                    // Make sure the buffer is still wanted by the parent and
                    // check if we already have m_iStackSize buffers to write to.
                    if (!m_bExit && m_iBufferCount < m_iStackSize)
                    {
                        // Place the buffer into the next available slot on the buffer stack.    
                        m_freeBuffers[m_iBufferCount] = buffer;
                        m_iBufferCount++;
                        // Ties the loop counter to the stack depth, so the loop ends once the
                        // stack is full.
                        i = m_iBufferCount;
                    }
                    else
                    {
                        // Ends the fill pass when the stack is full or exiting; the buffer just
                        // allocated is dropped.
                        i = m_iStackSize;
                    }
                }
            } // while

            // Wait until the consumer takes a buffer or the stack is destroyed.
            // A WaitAny is used instead of a WaitOne to allow the user thread to shut this thread down
            if (!m_bExit)
            {
                // Several takes between waits fold into one AutoResetEvent signal; one pass still
                // refills every empty slot.
                WaitHandle.WaitAny(waitHandles);
            }
        } // while !bExit
    } // BufferCreateThread()
}
