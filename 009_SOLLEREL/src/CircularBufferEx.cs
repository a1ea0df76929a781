/*
 * Implements a fixed-capacity FIFO queue of elements of type T stored in one unmanaged memory
 * block, copying elements in and out as raw bytes. Each Enqueue overload copies from a managed
 * array, a 2-D array or a raw pointer into the ring at the write index, and each Dequeue overload
 * copies from the read index into the caller's storage. When a copy would run past the end of the
 * block, it is split into two copies, one to the end and one from the start. A count of stored
 * elements tells a full ring from an empty one, because both indices are equal in either case.
 * Every method that reads or changes the indices or the count locks on the instance, so one thread
 * can produce while another consumes.
 */
using System;
using System.Runtime.InteropServices;


namespace SOLLEREL
{
    class CircularBufferEx<T>
    {
        /// <summary>
        /// Size in bytes of one element, as reported by Marshal.SizeOf. Every element index is
        /// multiplied by this value to get a byte offset into the block or into the caller's data.
        /// </summary>
        readonly int _sizeOfT;
        /// <summary>
        /// Start of the unmanaged block, which holds _bufferSize * _sizeOfT bytes. Dispose sets it
        /// back to IntPtr.Zero once the block is freed.
        /// </summary>
        IntPtr _bufferPtr;
        /// <summary>
        /// Slot where the next element will be written. Every write path either resets it to 0 on
        /// reaching the end or sets it to the wrapped remainder, so it stays in [0, _bufferSize).
        /// </summary>
        int _WRIdx;
        /// <summary>
        /// Slot of the oldest unread element. It is kept in [0, _bufferSize) by the same wrap rules
        /// as the write index.
        /// </summary>
        int _RDIdx;
        /// <summary>
        /// Number of stored elements, kept in [0, _bufferSize) by the capacity checks. With valid
        /// arguments, _WRIdx equals (_RDIdx + _numOfElement) modulo _bufferSize, so this count
        /// alone separates full from empty.
        /// </summary>
        volatile int _numOfElement;
        int _bufferSize;



        /// <summary>
        /// Read under the same lock as Enqueue and Dequeue, so the value never reflects a
        /// half-finished operation.
        /// </summary>
        public int NumOfElement { get { lock (this) { return _numOfElement; } } }
        /// <summary>
        /// Not locked: the value is only assigned in the constructors.
        /// </summary>
        public int BufferSize { get { return _bufferSize; } }
        /// <summary>
        /// Number of free slots. For example, with a capacity of 8 and 5 stored elements, it
        /// returns 3, which is the largest len a single Enqueue will accept.
        /// </summary>
        public int CurrentCapacity { get { lock (this) { return _bufferSize - _numOfElement; } } }

        /// <summary>
        /// Allocates the block for bufferSize elements. The memory is not initialized, but no slot
        /// can be read before it has been written, because the count starts at 0.
        /// </summary>
        public CircularBufferEx(int bufferSize)
        {
            // A zero or negative size falls back to 1024 elements, the same size the parameterless
            // constructor uses.
            if (bufferSize <= 0)
            {
                bufferSize = 1024;
            }

            _bufferSize = bufferSize;


            _sizeOfT = Marshal.SizeOf(typeof(T));
            // The byte size is elements times element size in int arithmetic. AllocHGlobal throws
            // OutOfMemoryException if the block cannot be allocated.
            _bufferPtr = Marshal.AllocHGlobal( bufferSize * _sizeOfT);


            _WRIdx = 0;
            _RDIdx = 0;
            _numOfElement = 0;
        }

        /// <summary>
        /// Builds a ring of 1024 elements, with the same steps as the sized constructor.
        /// </summary>
        public CircularBufferEx()
        {
            _bufferSize = 1024;

            _sizeOfT = Marshal.SizeOf(typeof(T));
            _bufferPtr = Marshal.AllocHGlobal(_bufferSize * _sizeOfT);

            _WRIdx = 0;
            _RDIdx = 0;
            _numOfElement = 0;
        }

        /// <summary>
        /// Frees the unmanaged block and resets the indices and the count. It runs under the lock,
        /// so it cannot free the block in the middle of a copy.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // Zeroing the pointer after the free turns a second call into a no-op, for example
                // the finalizer running after an explicit Dispose.
                if (!_bufferPtr.Equals(IntPtr.Zero))
                {
                    Marshal.FreeHGlobal(_bufferPtr);
                }
                _bufferPtr = IntPtr.Zero;
                _numOfElement = 0;
                _WRIdx = 0;
                _RDIdx = 0;

            }
        }


        /// <summary>
        /// Empties the queue logically, without touching memory: the old bytes stay in the block
        /// but become unreachable because the count is 0. It has no effect after Dispose.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                if (!_bufferPtr.Equals(IntPtr.Zero))
                {
                    _numOfElement = 0;
                    _WRIdx = 0;
                    _RDIdx = 0;
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged block when the object is collected without Dispose having been
        /// called.
        /// </summary>
        ~CircularBufferEx()
        {
            Dispose();
        }


        /// <summary>
        /// Appends the whole array, or nothing. It returns elements.Length on success and -1 if the
        /// free space is too small; in that case the indices and the count are unchanged.
        /// </summary>
        public int Enqueue( T[] elements )
        {
            lock (this)
            {
                // The capacity check comes first, so the wrap logic below can assume the data
                // always fits in the free slots.
                if ((_numOfElement + elements.Length) > _bufferSize)
                {
                    return -1;
                }

                // The data crosses the end of the block. For example, with a size of 8, _WRIdx at
                // 6 and 5 elements, 6 + 5 = 11 > 8: elements 0..1 go to slots 6..7 and elements
                // 2..4 go to slots 0..2.
                if ((_WRIdx + elements.Length) > _bufferSize)
                {
                    // Pinning keeps the garbage collector from moving the array while its address
                    // is used by the raw copies. The handle is freed after the second copy.
                    // GCHandle.Alloc with Pinned throws if T is not blittable.
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();
                    
                    IntPtr pSrc = IntPtr.Zero;

                    // Pointer arithmetic is done in the width of the process; ToInt32 on a 64-bit
                    // address could overflow.
                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr( _bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));

                    // pSrc is the destination slot inside the ring, and memcpy takes the
                    // destination first, as in C memcpy. This first copy fills from _WRIdx up to
                    // the end of the block.
                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    // LTemp elements were written before the end of the block; the remaining RTemp
                    // elements go to the start. In the example, LTemp = 8 - 6 = 2 and RTemp = 5 -
                    // 2 = 3.
                    int LTemp = _bufferSize - _WRIdx;
                    int RTemp = elements.Length - LTemp;

                    _WRIdx = 0;

                    pSrc = _bufferPtr;
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr .ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));


                    // Copies the remaining RTemp elements, from source offset LTemp onward, into
                    // slot 0 and beyond.
                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)(RTemp * _sizeOfT));
                    handleElements.Free();

                    
                    // The write index ends just past the wrapped part: 3 in the example.
                    _WRIdx = 0 + RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));

                    // No wrap is needed, so one copy from slot _WRIdx moves the whole array.
                    WinAPI.memcpy( pSrc, elementsPtr, (UIntPtr)((elements.Length) * _sizeOfT));
                    handleElements.Free();


                    // A write that ends exactly at the last slot resets the index to 0 rather than
                    // to _bufferSize, which keeps the index inside the block.
                    if (_WRIdx + elements.Length == _bufferSize)
                    {
                        _WRIdx = 0;
                    }
                    else
                    {
                        _WRIdx += elements.Length;
                    }

                    
                }

                // The count is raised only after the bytes are in place, and both happen under the
                // lock, so a reader never sees elements that have not yet been copied.
                _numOfElement += elements.Length;

                return elements.Length;


            }
        }




        /// <summary>
        /// Appends the first len elements of the array, with the same all-or-nothing rules. For
        /// example, with an array of 10 and len 4, only elements 0..3 are queued and 4 is returned.
        /// </summary>
        public int Enqueue(T[] elements, int len)
        {

            lock (this)
            {
                if ((_numOfElement + len) > _bufferSize)
                {
                    return -1;
                }

                // The wrap decision and the split sizes use len rather than the array length;
                // otherwise the logic matches the whole-array overload.
                if ((_WRIdx + len) > _bufferSize)
                {
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));

                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int LTemp = _bufferSize - _WRIdx;
                    // For example, with a size of 8, _WRIdx at 7 and len 3: LTemp = 1 element goes
                    // to slot 7, and RTemp = 2 elements go to slots 0..1.
                    int RTemp = len - LTemp;

                    _WRIdx = 0;

                    pSrc = _bufferPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((RTemp) * _sizeOfT));

                    handleElements.Free();


                    _WRIdx = 0 + RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((len) * _sizeOfT));

                    handleElements.Free();


                    // An exact fit at the end resets the write index to 0.
                    if (_WRIdx + len == _bufferSize)
                    {
                        _WRIdx = 0;
                    }
                    else
                    {
                        _WRIdx += len;
                    }


                }

                _numOfElement += len;

                return len;

            }
        }


        /// <summary>
        /// Appends len elements taken from the array starting at index srcIdx. For example, srcIdx
        /// 2 with len 3 queues elements 2..4.
        /// </summary>
        public int Enqueue(T[] elements, int srcIdx, int len)
        {

            lock (this)
            {
                if ((_numOfElement + len) > _bufferSize)
                {
                    return -1;
                }



                if ((_WRIdx + len) > _bufferSize)
                {

                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    // The source pointer is moved forward by srcIdx elements before any copy. In
                    // the wrap case, the second copy then adds LTemp on top of that offset, so it
                    // reads from srcIdx + LTemp.
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (srcIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (srcIdx * _sizeOfT));
                 
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));


                    // The first chunk fills the ring from _WRIdx to the end.
                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int LTemp = _bufferSize - _WRIdx;
                    int RTemp = len - LTemp;

                    _WRIdx = 0;

                    pSrc = _bufferPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((RTemp) * _sizeOfT));


                    handleElements.Free();

                    // After the wrap, the write index equals the number of elements placed at the
                    // start of the block.
                    _WRIdx = 0 + RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (srcIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (srcIdx * _sizeOfT));
                    
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((len) * _sizeOfT));

                    handleElements.Free();


                    // The same exact-fit reset as in the other Enqueue overloads.
                    if (_WRIdx + len == _bufferSize)
                    {
                        _WRIdx = 0;
                    }
                    else
                    {
                        _WRIdx += len;
                    }


                }

                // The count grows by len whichever branch ran.
                _numOfElement += len;

                return len;

            }
        }



        /// <summary>
        /// Appends every element of a 2-D array. Length is the total element count, rows times
        /// columns, and the pinned address is the first element, so the rows are queued one after
        /// another in row-major order.
        /// </summary>
        public int Enqueue(T[,] elements)
        {

            lock (this)
            {
                if ((_numOfElement + elements.Length) > _bufferSize)
                {
                    return -1;
                }



                // The wrap test works on the flat element count. A 3x4 array therefore counts as
                // 12 elements.
                if ((_WRIdx + elements.Length) > _bufferSize)
                {
                    // Pinning the 2-D array lets its storage be treated as one contiguous run of
                    // _sizeOfT-byte elements.
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));

                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int LTemp = _bufferSize - _WRIdx;
                    int RTemp = elements.Length - LTemp;

                    _WRIdx = 0;

                    pSrc = _bufferPtr;
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((RTemp) * _sizeOfT));

                    handleElements.Free();


                    // The write index resumes after the RTemp elements copied to the start of the
                    // block.
                    _WRIdx = 0 + RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((elements.Length) * _sizeOfT));

                    handleElements.Free();


                    if (_WRIdx + elements.Length == _bufferSize)
                    {
                        _WRIdx = 0;
                    }
                    else
                    {
                        _WRIdx += elements.Length;
                    }


                }

                _numOfElement += elements.Length;

                // Returns the flat count, rows times columns, on success.
                return elements.Length;

            }
        }



        /// <summary>
        /// Appends len elements from a 2-D array, starting at the flat row-major index srcIdx. For
        /// example, in a 3x4 array, srcIdx 5 refers to row 1, column 1.
        /// </summary>
        public int Enqueue( T[,] elements, int srcIdx, int len)
        {

            lock (this)
            {
                if ((_numOfElement + len) > _bufferSize)
                {
                    return -1;
                }



                if ((_WRIdx + len) > _bufferSize)
                {

                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    // srcIdx is applied as a flat element offset from the first element of the
                    // pinned array.
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (srcIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (srcIdx * _sizeOfT));
                 
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));

                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int LTemp = _bufferSize - _WRIdx;
                    // RTemp is what remains of len after the LTemp elements that fit before the
                    // end of the block.
                    int RTemp = len - LTemp;

                    _WRIdx = 0;

                    pSrc = _bufferPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT)); 


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)(RTemp * _sizeOfT) );

                    handleElements.Free();


                    _WRIdx = 0 + RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (srcIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (srcIdx * _sizeOfT));
                    
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((len) * _sizeOfT));

                    handleElements.Free();


                    // An exact fit at the end resets the write index to 0.
                    if (_WRIdx + len == _bufferSize)
                    {
                        _WRIdx = 0;
                    }
                    else
                    {
                        _WRIdx += len;
                    }


                }

                _numOfElement += len;

                return len;

            }
        }


        /// <summary>
        /// Appends len elements read from unmanaged memory at dataPtr plus srcIdx elements. Nothing
        /// is pinned here, so the caller must keep that memory valid for the whole call.
        /// </summary>
        public int Enqueue( IntPtr dataPtr, int srcIdx, int len )
        {

            lock (this)
            {
                if ((_numOfElement + len) > _bufferSize)
                {
                    return -1;
                }



                if ((_WRIdx + len) > _bufferSize)
                {

                    // The caller's pointer is used directly. It is advanced by srcIdx elements,
                    // and in the wrap case by LTemp more for the second copy.
                    IntPtr elementsPtr = dataPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (srcIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (srcIdx * _sizeOfT));
                  
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));


                    // The first chunk goes from the caller's memory into the ring, up to the end
                    // of the block.
                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int LTemp = _bufferSize - _WRIdx;
                    int RTemp = len - LTemp;

                    _WRIdx = 0;

                    pSrc = _bufferPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));


                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((RTemp) * _sizeOfT));


                    // The write index continues after the wrapped part.
                    _WRIdx = 0 + RTemp;
                }
                else
                {
                    IntPtr elementsPtr = dataPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (srcIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (srcIdx * _sizeOfT));                   
                    
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_WRIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_WRIdx * _sizeOfT));

                    // A single copy suffices when the data ends at or before the last slot.
                    WinAPI.memcpy(pSrc, elementsPtr, (UIntPtr)((len) * _sizeOfT));



                    if (_WRIdx + len == _bufferSize)
                    {
                        _WRIdx = 0;
                    }
                    else
                    {
                        _WRIdx += len;
                    }


                }

                // The count is updated once both copies have completed.
                _numOfElement += len;

                return len;

            }
        }


        /// <summary>
        /// Removes len elements into reqBuffer, starting at index 0. It returns the number removed,
        /// or -1 if len exceeds the stored count or the queue is empty. The array reference is not
        /// reassigned; only its contents are written.
        /// </summary>
        public int Dequeue(ref T[] reqBuffer, int len)
        {
            lock (this)
            {
                int len2 = len;
                // A request for more than is stored fails as a whole and leaves the queue
                // untouched. An empty queue fails for every len, including 0.
                if (len > _numOfElement || _numOfElement <= 0)
                {

                    return -1;
                }

                // A zero or negative len means "take everything". For example, with 6 stored
                // elements and len 0, 6 are removed and 6 is returned.
                if (len <= 0)
                {
                    len2 = _numOfElement;
                }

                // The stored data crosses the end of the block. For example, with a size of 8,
                // _RDIdx at 5 and 6 elements, slots 5..7 go to reqBuffer[0..2] and slots 0..2 go
                // to reqBuffer[3..5].
                if (_RDIdx + len2 > _bufferSize)
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));



                    // The copy direction is the reverse of Enqueue: the caller's array is the
                    // destination and the ring slot at _RDIdx is the source.
                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));


                    int LTemp = _bufferSize - _RDIdx;
                    // LTemp elements were read from the tail of the block; RTemp = len2 - LTemp
                    // remain at the start. In the example, these are 3 and 3.
                    int RTemp = len2 - LTemp;

                    _RDIdx = 0;
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));

                    pSrc = _bufferPtr;

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(RTemp * _sizeOfT));

                    handleElements.Free();


                    // The read index ends just after the last element taken from the start of the
                    // block.
                    _RDIdx = RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)((len2) * _sizeOfT));

                    handleElements.Free();


                    // A read that ends exactly at the last slot resets the index to 0.
                    if (_RDIdx + len2 == _bufferSize)
                    {
                        _RDIdx = 0;
                    }
                    else
                    {
                        _RDIdx += len2;
                    }

                }

                // Lowering the count frees the slots for writers; it happens only after the bytes
                // have been copied out.
                _numOfElement -= len2;

                return len2;


            }
        }



        /// <summary>
        /// Same as Dequeue(ref T[], int), but the elements land in reqBuffer starting at dstIdx.
        /// </summary>
        public int Dequeue(ref T[] reqBuffer, int dstIdx, int len)
        {
            lock (this)
            {
                int len2 = len;
                if (len > _numOfElement || _numOfElement <= 0)
                {

                    return -1;
                }

                if (len <= 0)
                {
                    len2 = _numOfElement;
                }



                if (_RDIdx + len2 > _bufferSize)
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    // The destination is moved forward by dstIdx elements. In the wrap case, LTemp
                    // more is added for the second copy, so the output stays contiguous.
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (dstIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (dstIdx * _sizeOfT));
                 

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));


                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));


                    int LTemp = _bufferSize - _RDIdx;
                    // For example, with _RDIdx at 7, len2 3 and dstIdx 4: slot 7 goes to index 4,
                    // and slots 0..1 go to indices 5..6.
                    int RTemp = len2 - LTemp;

                    _RDIdx = 0;
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));
                    
                    pSrc = _bufferPtr;

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(RTemp * _sizeOfT));


                    handleElements.Free();




                    _RDIdx = RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (dstIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (dstIdx * _sizeOfT));
                    
                    
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(len2 * _sizeOfT));


                    handleElements.Free();

                    // An exact fit at the end resets the read index to 0.
                    if (_RDIdx + len2 == _bufferSize)
                    {
                        _RDIdx = 0;
                    }
                    else
                    {
                        _RDIdx += len2;
                    }

                }

                // The count drops by len2, which is the full stored count when len was zero or
                // negative.
                _numOfElement -= len2;

                return len2;


            }


        }


        /// <summary>
        /// Removes elements into a 2-D array, starting at the flat row-major index dstIdx, with the
        /// same length and failure rules as the 1-D overloads.
        /// </summary>
        public int Dequeue(ref T[,] reqBuffer, int dstIdx, int len)
        {
            lock (this)
            {
                int len2 = len;
                if (len > _numOfElement || _numOfElement <= 0)
                {

                    return -1;
                }

                if (len <= 0)
                {
                    len2 = _numOfElement;
                }


                if (_RDIdx + len2 > _bufferSize)
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    // dstIdx is a flat offset from the first element of the pinned 2-D array.
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (dstIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (dstIdx * _sizeOfT));
                                     

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));



                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));


                    int LTemp = _bufferSize - _RDIdx;
                    int RTemp = len2 - LTemp;

                    _RDIdx = 0;
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));
                 
                    pSrc = _bufferPtr;

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(RTemp * _sizeOfT));


                    handleElements.Free();


                    // The read index continues after the RTemp elements taken from the start of
                    // the block.
                    _RDIdx = RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (dstIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (dstIdx * _sizeOfT));
                    
                    
                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));


                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(len2 * _sizeOfT));


                    handleElements.Free();

                    if (_RDIdx + len2 == _bufferSize)
                    {
                        _RDIdx = 0;
                    }
                    else
                    {
                        _RDIdx += len2;
                    }

                }

                // Returns len2 after lowering the count.
                _numOfElement -= len2;

                return len2;

            }

        }




        /// <summary>
        /// Removes elements into a 2-D array starting at its first element, with rows filled in
        /// row-major order.
        /// </summary>
        public int Dequeue(ref T[,] reqBuffer, int len)
        {
            lock (this)
            {
                int len2 = len;
                if (len > _numOfElement || _numOfElement <= 0)
                {

                    return -1;
                }

                if (len <= 0)
                {
                    len2 = _numOfElement;
                }



                // The wrap test and split are the same as in the 1-D overloads; only the
                // destination array type differs.
                if (_RDIdx + len2 > _bufferSize)
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));



                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));


                    int LTemp = _bufferSize - _RDIdx;
                    int RTemp = len2 - LTemp;

                    _RDIdx = 0;
                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));
                 
                    pSrc = _bufferPtr;

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(RTemp * _sizeOfT));


                    handleElements.Free();




                    // The read index is set to the number of elements read from the start of the
                    // block.
                    _RDIdx = RTemp;
                }
                else
                {
                    var handleElements = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr elementsPtr = handleElements.AddrOfPinnedObject();

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(len2 * _sizeOfT));


                    handleElements.Free();

                    if (_RDIdx + len2 == _bufferSize)
                    {
                        _RDIdx = 0;
                    }
                    else
                    {
                        _RDIdx += len2;
                    }

                }

                _numOfElement -= len2;

                return len2;


            }
        }




        /// <summary>
        /// Removes elements into unmanaged memory at reqBufferPtr plus dstIdx elements. Nothing is
        /// pinned, so the caller must provide memory that stays valid and has room for len2
        /// elements.
        /// </summary>
        public int Dequeue(IntPtr reqBufferPtr, int dstIdx, int len)
        {
            lock (this)
            {
                int len2 = len;
                if (len > _numOfElement || _numOfElement <= 0)
                {

                    return -1;
                }

                if (len <= 0)
                {
                    len2 = _numOfElement;
                }



                if (_RDIdx + len2 > _bufferSize)
                {
                    // The caller's pointer is advanced by dstIdx elements, and in the wrap case by
                    // LTemp more for the second copy.
                    IntPtr elementsPtr = reqBufferPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (dstIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (dstIdx * _sizeOfT));
                 

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));


                    // The first chunk runs from _RDIdx to the end of the block into the caller's
                    // memory.
                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));


                    int LTemp = _bufferSize - _RDIdx;
                    int RTemp = len2 - LTemp;

                    _RDIdx = 0;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (LTemp * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (LTemp * _sizeOfT));

                    pSrc = _bufferPtr;

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(RTemp * _sizeOfT));


                    // After the split read, the read index equals the number of elements taken
                    // from the start of the block.
                    _RDIdx = RTemp;
                }
                else
                {
                    IntPtr elementsPtr = reqBufferPtr;

                    if (System.Environment.Is64BitProcess == true)
                        elementsPtr = new IntPtr(elementsPtr.ToInt64() + (dstIdx * _sizeOfT));
                    else
                        elementsPtr = new IntPtr(elementsPtr.ToInt32() + (dstIdx * _sizeOfT));
                                     

                    IntPtr pSrc = IntPtr.Zero;

                    if (System.Environment.Is64BitProcess == true)
                        pSrc = new IntPtr(_bufferPtr.ToInt64() + (_RDIdx * _sizeOfT));
                    else
                        pSrc = new IntPtr(_bufferPtr.ToInt32() + (_RDIdx * _sizeOfT));

                    WinAPI.memcpy(elementsPtr, pSrc, (UIntPtr)(len2 * _sizeOfT));





                    // An exact fit at the end resets the read index to 0.
                    if (_RDIdx + len2 == _bufferSize)
                    {
                        _RDIdx = 0;
                    }
                    else
                    {
                        _RDIdx += len2;
                    }

                }

                // The count is lowered under the lock, after both copies, so a concurrent Enqueue
                // sees the freed space only once the data has been read out.
                _numOfElement -= len2;

                return len2;

            }
        }




    }
}
