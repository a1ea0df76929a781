/*
 * Keeps a fixed-capacity first-in, first-out ring of T values in unmanaged memory obtained with
 * Marshal.AllocHGlobal, and moves blocks of elements in and out with a memcpy wrapper. Each
 * Enqueue overload takes a managed array (one- or two-dimensional, pinned for the copy) or a raw
 * pointer, and each Dequeue overload copies out to the same kinds of destination. When a block
 * crosses the end of the ring it is split into a tail part and a part that restarts at slot zero.
 * A write index, a read index and an element count are shared by all of them, and every Enqueue,
 * Dequeue, Clear and Dispose changes them under lock(this). Dispose releases the native block,
 * while Clear only rewinds the indices.
 */
namespace VALDERIX
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// T must have a fixed unmanaged size, because elements are moved as raw bytes sized by
    /// Marshal.SizeOf. The managed-array overloads also pin the array, and GCHandle refuses to pin
    /// arrays whose elements contain references.
    /// </summary>
    public class CircularBufferEx<T>
    {
        /// <summary>
        /// Bytes per element, fixed at construction. Every offset in the class is an element index
        /// multiplied by this value; for example, index 6 of a double ring is 48 bytes from the
        /// start.
        /// </summary>
        readonly int _sizeOfT;

        /// <summary>
        /// Start of the native block of _bufferSize * _sizeOfT bytes; it is IntPtr.Zero after
        /// Dispose.
        /// </summary>
        IntPtr _bufferPtr;
        /// <summary>
        /// Slot the next enqueued element goes to. It is kept in 0.._bufferSize-1 by wrapping to 0
        /// when a write ends exactly at the last slot.
        /// </summary>
        int _WRIdx;
        /// <summary>
        /// Slot of the oldest stored element, advanced by Dequeue with the same wrap rule as the
        /// write index.
        /// </summary>
        int _RDIdx;
        /// <summary>
        /// Number of stored elements. A full ring and an empty ring both have _WRIdx == _RDIdx, so
        /// this count is what tells them apart and what every capacity check uses.
        /// </summary>
        volatile int _numOfElement;
        /// <summary>
        /// Capacity in elements, assigned only by the constructors.
        /// </summary>
        int _bufferSize;

        /// <summary>
        /// (_bufferSize - _numOfElement) 는 총 가용 가능한 공간이지 ARRAY 연속 방향으로의 빈 공간 크기가 아니다.
        /// </summary>
        public int NumOfElement
        {
            get
            {
                // Reads under the same lock the writers take, so the value returned is either from
                // before or from after any Enqueue or Dequeue, never from the middle of one.
                lock (this)
                {
                    return _numOfElement;
                }
            }
        }

        /// <summary>
        /// Circular buffer 구조 특성 상 실질적으로 찬 부분과 empty 부분의 위치에 대해 알 수 없다.
        /// </summary>
        public int BufferSize
        {
            // Not locked, because the field is only assigned in the constructors.
            get { return _bufferSize; }
        }

        /// <summary>
        /// Circular buffer 구조 특성 상 실질적으로 찬 부분과 empty 부분의 위치에 대해 알 수 없다.
        /// </summary>
        public int CurrentCapacity
        {
            get
            {
                // Free slots in total, though a write of this many elements may still be split in
                // two when the free region wraps past the end. Example: capacity 8, 5 stored with
                // _WRIdx 6 (so _RDIdx 1) gives 3, written to slots 6, 7 and 0.
                lock (this)
                {
                    return _bufferSize - _numOfElement;
                }
            }
        }

        /// <summary>
        /// Allocates the native ring for bufferSize elements. The memory is not zeroed, but Dequeue
        /// only reads slots inside the stored run, which have already been written.
        /// </summary>
        public CircularBufferEx(int bufferSize)
        {
            // Zero or negative sizes fall back to 1024 elements, the same as the parameterless
            // constructor.
            if (bufferSize <= 0)
                bufferSize = 1024;

            _bufferSize = bufferSize;
            // Marshal.SizeOf gives the unmanaged size of T. For primitives and blittable structs
            // this equals the size of one array element, which the raw copies rely on.
            _sizeOfT = Marshal.SizeOf(typeof(T));
            // Native memory lives outside the GC heap, so the ring's addresses stay fixed and this
            // side of each copy needs no pinning.
            _bufferPtr = Marshal.AllocHGlobal(bufferSize * _sizeOfT);

            // An empty ring starts reading and writing at slot 0.
            _WRIdx = _RDIdx = 0;
            _numOfElement = 0;
        }

        /// <summary>
        /// Behaves like the sized constructor called with 1024 elements.
        /// </summary>
        public CircularBufferEx()
        {
            _bufferSize = 1024;
            _sizeOfT = Marshal.SizeOf(typeof(T));
            _bufferPtr = Marshal.AllocHGlobal(_bufferSize * _sizeOfT);

            _WRIdx = _RDIdx = 0;
            _numOfElement = 0;
        }

        /// <summary>
        /// Frees the native block and leaves the ring empty with both indices at 0.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                // IntPtr.Zero marks a freed ring, so a second call, such as the finalizer's after
                // an explicit Dispose, skips FreeHGlobal.
                if (_bufferPtr.Equals(IntPtr.Zero) == false)
                    Marshal.FreeHGlobal(_bufferPtr);
                _bufferPtr = IntPtr.Zero;
                _numOfElement = 0;
                _WRIdx = _RDIdx = 0;
            }
        }

        /// <summary>
        /// Empties the ring by rewinding both indices and the count. The stored bytes are left in
        /// place and are overwritten by later writes.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                // After Dispose the pointer is zero and nothing is reset here.
                if (_bufferPtr.Equals(IntPtr.Zero) == false)
                {
                    _numOfElement = 0;
                    _WRIdx = _RDIdx = 0;
                }
            }
        }

        /// <summary>
        /// Releases the native block through Dispose when it was never called explicitly.
        /// </summary>
        ~CircularBufferEx()
        {
            Dispose();
        }

        /// <summary>
        /// Appends the whole one-dimensional array or nothing. It returns -1 without copying when
        /// free space is smaller than elements.Length, and otherwise returns the number of elements
        /// added.
        /// </summary>
        public int Enqueue(T[] elements)
        {
            lock (this)
            {
                // All-or-nothing capacity check: with capacity 8 and 6 stored, a 3-element array
                // is refused and the ring stays unchanged.
                if (_numOfElement + elements.Length > _bufferSize) return -1;

                // The write would run past the last slot, so it is split: the tail from _WRIdx to
                // the end is filled first, and the rest starts at slot 0. The capacity check above
                // guarantees the second part ends at or before _RDIdx.
                if (_WRIdx + elements.Length > _bufferSize)
                {
                    // Pinning keeps the managed array from moving while memcpy reads from its raw
                    // address.
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();

                    IntPtr dst = IntPtr.Zero;
                    // The address arithmetic uses the 64-bit or 32-bit integer form to match the
                    // pointer size of the process.
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    // First part: _bufferSize - _WRIdx elements go into the tail of the ring.
                    WinAPI.memcpy(dst, src, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    // Worked example: capacity 8, _WRIdx 6 and 5 elements give firstPartLen 2
                    // (slots 6 and 7) and secondPartLen 3 (slots 0 to 2).
                    int firstPartLen = (_bufferSize - _WRIdx);
                    int secondPartLen = elements.Length - firstPartLen;

                    _WRIdx = 0;

                    dst = _bufferPtr;
                    // The source moves past the elements already copied, while the destination
                    // restarts at the ring's base.
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + firstPartLen * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(secondPartLen * _sizeOfT));

                    // The pin is released only after both copies, since the second copy still
                    // reads from the array.
                    handle.Free();
                    // The next write continues right after the wrapped part, which is slot 3 in
                    // the example.
                    _WRIdx = secondPartLen;
                }
                else
                {
                    // The block fits before the end of the ring, so one copy is enough.
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(elements.Length * _sizeOfT));
                    handle.Free();

                    // A write ending exactly on the last slot wraps the index to 0 so it stays
                    // inside the ring. For example, capacity 8, _WRIdx 5 and 3 elements leave
                    // _WRIdx at 0.
                    if (_WRIdx + elements.Length == _bufferSize)
                        _WRIdx = 0;
                    else
                        _WRIdx += elements.Length;
                }

                // The count is updated last, after the data is in place, so NumOfElement, read
                // under the lock, only reports elements whose bytes are already copied.
                _numOfElement += elements.Length;
                return elements.Length;
            }
        }

        /// <summary>
        /// Same as the whole-array overload, but copies only the first len elements of the array.
        /// The capacity check, the split and the returned count all use len.
        /// </summary>
        public int Enqueue(T[] elements, int len)
        {
            lock (this)
            {
                if (_numOfElement + len > _bufferSize) return -1;

                if (_WRIdx + len > _bufferSize)
                {
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);
                    WinAPI.memcpy(dst, src, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _WRIdx);
                    int secondPartLen = len - firstPartLen;

                    _WRIdx = 0;

                    dst = _bufferPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + firstPartLen * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(secondPartLen * _sizeOfT));

                    handle.Free();
                    _WRIdx = secondPartLen;
                }
                else
                {
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);
                    WinAPI.memcpy(dst, src, (UIntPtr)(len * _sizeOfT));
                    handle.Free();

                    if (_WRIdx + len == _bufferSize)
                        _WRIdx = 0;
                    else
                        _WRIdx += len;
                }

                _numOfElement += len;
                return len;
            }
        }


        /// <summary>
        /// Copies len elements starting at array index srcIdx. For example, indexes 4 to 8 are
        /// added with srcIdx 4 and len 5.
        /// </summary>
        public int Enqueue(T[] elements, int srcIdx, int len)
        {
            lock (this)
            {
                // A refused request leaves the ring and both indices untouched.
                if (_numOfElement + len > _bufferSize) return -1;

                if (_WRIdx + len > _bufferSize)
                {
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();
                    // The source is offset by srcIdx elements before the split, so the second
                    // part's source starts at srcIdx + firstPartLen.
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + srcIdx * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + srcIdx * _sizeOfT);

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _WRIdx);
                    int secondPartLen = len - firstPartLen;

                    _WRIdx = 0;

                    dst = _bufferPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + firstPartLen * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(secondPartLen * _sizeOfT));

                    handle.Free();
                    _WRIdx = secondPartLen;
                }
                else
                {
                    // Same single copy as the other overloads, starting from the srcIdx offset.
                    GCHandle clsSrc = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = clsSrc.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + srcIdx * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + srcIdx * _sizeOfT);

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(len * _sizeOfT));
                    clsSrc.Free();

                    if (_WRIdx + len == _bufferSize)
                        _WRIdx = 0;
                    else
                        _WRIdx += len;
                }

                _numOfElement += len;
                return len;
            }
        }

        /// <summary>
        /// Adds every element of a two-dimensional array. Such an array is one contiguous row-major
        /// block, so elements.Length (rows times columns) elements are copied in that order; a 2x3
        /// array yields [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
        /// </summary>
        public int Enqueue(T[,] elements)
        {
            lock (this)
            {
                if (_numOfElement + elements.Length > _bufferSize) return -1;

                // Wrap handling is the same as in the one-dimensional Enqueue.
                if (_WRIdx + elements.Length > _bufferSize)
                {
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _WRIdx);
                    int secondPartLen = elements.Length - firstPartLen;

                    _WRIdx = 0;

                    dst = _bufferPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + firstPartLen * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(secondPartLen * _sizeOfT));

                    handle.Free();
                    _WRIdx = secondPartLen;
                }
                else
                {
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);
                    WinAPI.memcpy(dst, src, (UIntPtr)(elements.Length * _sizeOfT));
                    handle.Free();

                    if (_WRIdx + elements.Length == _bufferSize)
                        _WRIdx = 0;
                    else
                        _WRIdx += elements.Length;
                }

                // The count grows by the total number of array cells, which is also the value
                // returned.
                _numOfElement += elements.Length;
                return elements.Length;
            }
        }

        /// <summary>
        /// srcIdx is a flat index into the row-major block, not a row number: in a 4-column array,
        /// srcIdx 5 starts at [1,1].
        /// </summary>
        public int Enqueue(T[,] elements, int srcIdx, int len)
        {
            lock (this)
            {
                if (_numOfElement + len > _bufferSize) return -1;

                if (_WRIdx + len > _bufferSize)
                {
                    GCHandle handle = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = handle.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + srcIdx * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + srcIdx * _sizeOfT);

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _WRIdx);
                    int secondPartLen = len - firstPartLen;

                    _WRIdx = 0;

                    dst = _bufferPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + firstPartLen * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(secondPartLen * _sizeOfT));

                    handle.Free();
                    _WRIdx = secondPartLen;
                }
                else
                {
                    GCHandle clsSrc = GCHandle.Alloc(elements, GCHandleType.Pinned);
                    IntPtr src = clsSrc.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + srcIdx * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + srcIdx * _sizeOfT);

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(len * _sizeOfT));
                    clsSrc.Free();

                    if (_WRIdx + len == _bufferSize)
                        _WRIdx = 0;
                    else
                        _WRIdx += len;
                }

                _numOfElement += len;
                return len;
            }
        }

        /// <summary>
        /// Copies from caller-owned memory, which needs no pinning. dataPtr must stay valid and
        /// hold at least srcIdx + len elements of T laid out as in the ring.
        /// </summary>
        public int Enqueue(IntPtr dataPtr, int srcIdx, int len)
        {
            lock (this)
            {
                if (_numOfElement + len > _bufferSize) return -1;

                if (_WRIdx + len > _bufferSize)
                {
                    IntPtr src = dataPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + srcIdx * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + srcIdx * _sizeOfT);

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)((_bufferSize - _WRIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _WRIdx);
                    int secondPartLen = len - firstPartLen;

                    _WRIdx = 0;

                    dst = _bufferPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + firstPartLen * _sizeOfT);

                    // The second part comes from dataPtr plus (srcIdx + firstPartLen) elements and
                    // goes to the ring's base.
                    WinAPI.memcpy(dst, src, (UIntPtr)(secondPartLen * _sizeOfT));

                    // There is no handle to release here, unlike the array overloads.
                    _WRIdx = secondPartLen;
                }
                else
                {
                    IntPtr src = dataPtr;
                    if (Environment.Is64BitProcess == true)
                        src = new IntPtr(src.ToInt64() + srcIdx * _sizeOfT);
                    else
                        src = new IntPtr(src.ToInt32() + srcIdx * _sizeOfT);

                    IntPtr dst = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _WRIdx * _sizeOfT);
                    else
                        dst = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _WRIdx * _sizeOfT);

                    WinAPI.memcpy(dst, src, (UIntPtr)(len * _sizeOfT));

                    if (_WRIdx + len == _bufferSize)
                        _WRIdx = 0;
                    else
                        _WRIdx += len;
                }

                _numOfElement += len;
                return len;
            }
        }
        /// <summary>
        /// Copies the oldest len elements to the start of reqBuffer and removes them from the ring.
        /// It returns the count copied, or -1 when the ring is empty or holds fewer than len
        /// elements.
        /// </summary>
        public int Dequeue(ref T[] reqBuffer, int len)
        {
            lock (this)
            {
                int reqLen = len;

                // These checks run before len is replaced, so a non-positive len passes the first
                // test and is then treated as a request for everything stored.
                if (len > _numOfElement || _numOfElement <= 0) return -1;
                // Example: with 5 stored, len 0 or -1 dequeues all 5. reqBuffer then has to hold
                // at least that many elements, since the copy size comes from reqLen alone.
                if (len <= 0) reqLen = _numOfElement;

                // The stored run crosses the end of the ring, so it is read in two pieces: from
                // _RDIdx to the last slot, then from slot 0.
                if (_RDIdx + reqLen > _bufferSize)
                {
                    IntPtr reqBufferAddrPtr;

                    // reqBuffer stays pinned for both copies because memcpy writes through its raw
                    // address.
                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    reqBufferAddrPtr = var.AddrOfPinnedObject();

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    // First piece: the tail of the ring goes into the front of reqBuffer.
                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));

                    // Example: capacity 8, _RDIdx 6 and 5 requested copy 2 elements from slots 6
                    // and 7 into reqBuffer[0..1], then 3 from slots 0 to 2 into reqBuffer[2..4].
                    int firstPartLen = (_bufferSize - _RDIdx);
                    int secondPartLen = reqLen - firstPartLen;

                    _RDIdx = 0;

                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + firstPartLen * _sizeOfT);

                    // The second piece is read from the ring's base.
                    bufferPtr = _bufferPtr;

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(secondPartLen * _sizeOfT));
                    var.Free();
                    // Reading resumes after the wrapped piece, which is slot 3 in the example.
                    _RDIdx = secondPartLen;
                }
                else
                {
                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr reqBufferAddrPtr = var.AddrOfPinnedObject();

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(reqLen * _sizeOfT));
                    var.Free();

                    // The same exact-end wrap as in Enqueue keeps _RDIdx inside 0.._bufferSize-1.
                    if (_RDIdx + reqLen == _bufferSize)
                        _RDIdx = 0;
                    else
                    {
                        _RDIdx += reqLen;
                    }
                }

                // Freeing the slots is the last step; only after this can Enqueue count them as
                // free space.
                _numOfElement -= reqLen;
                return reqLen;
            }
        }

        /// <summary>
        /// Like the previous overload, but writes starting at reqBuffer[dstIdx]. The destination is
        /// offset before the split, so the second piece lands at dstIdx + firstPartLen.
        /// </summary>
        public int Dequeue(ref T[] reqBuffer, int dstIdx, int len)
        {
            lock (this)
            {
                int reqLen = len;

                // Same -1 cases and the same rule for a non-positive len as the overload without
                // dstIdx.
                if (len > _numOfElement || _numOfElement <= 0) return -1;
                if (len <= 0) reqLen = _numOfElement;

                if (_RDIdx + reqLen > _bufferSize)
                {
                    IntPtr reqBufferAddrPtr;

                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    reqBufferAddrPtr = var.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + dstIdx * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + dstIdx * _sizeOfT);

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _RDIdx);
                    int secondPartLen = reqLen - firstPartLen;

                    _RDIdx = 0;

                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + firstPartLen * _sizeOfT);

                    bufferPtr = _bufferPtr;

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(secondPartLen * _sizeOfT));
                    var.Free();
                    _RDIdx = secondPartLen;
                }
                else
                {
                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr reqBufferAddrPtr = var.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + dstIdx * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + dstIdx * _sizeOfT);

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(reqLen * _sizeOfT));
                    var.Free();

                    if (_RDIdx + reqLen == _bufferSize)
                        _RDIdx = 0;
                    else
                        _RDIdx += reqLen;
                }

                _numOfElement -= reqLen;
                return reqLen;
            }
        }
        /// <summary>
        /// Two-dimensional destination: dstIdx is a flat row-major index, so in a 3-column array
        /// dstIdx 4 starts at [1,1].
        /// </summary>
        public int Dequeue(ref T[,] reqBuffer, int dstIdx, int len)
        {
            lock (this)
            {
                int reqLen = len;

                if (len > _numOfElement || _numOfElement <= 0) return -1;
                if (len <= 0) reqLen = _numOfElement;

                if (_RDIdx + reqLen > _bufferSize)
                {
                    IntPtr reqBufferAddrPtr;

                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    reqBufferAddrPtr = var.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + dstIdx * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + dstIdx * _sizeOfT);

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _RDIdx);
                    int secondPartLen = reqLen - firstPartLen;

                    _RDIdx = 0;

                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + firstPartLen * _sizeOfT);

                    bufferPtr = _bufferPtr;

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(secondPartLen * _sizeOfT));
                    var.Free();
                    _RDIdx = secondPartLen;
                }
                else
                {
                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr reqBufferAddrPtr = var.AddrOfPinnedObject();
                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + dstIdx * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + dstIdx * _sizeOfT);

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(reqLen * _sizeOfT));
                    var.Free();

                    if (_RDIdx + reqLen == _bufferSize)
                        _RDIdx = 0;
                    else
                        _RDIdx += reqLen;
                }

                _numOfElement -= reqLen;
                return reqLen;
            }
        }

        /// <summary>
        /// Fills a two-dimensional array from its first element in row-major order. With len 6 and
        /// a 2x3 array, the whole array is overwritten.
        /// </summary>
        public int Dequeue(ref T[,] reqBuffer, int len)
        {
            lock (this)
            {
                int reqLen = len;

                if (len > _numOfElement || _numOfElement <= 0) return -1;
                if (len <= 0) reqLen = _numOfElement;

                if (_RDIdx + reqLen > _bufferSize)
                {
                    IntPtr reqBufferAddrPtr;

                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    reqBufferAddrPtr = var.AddrOfPinnedObject();

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _RDIdx);
                    int secondPartLen = reqLen - firstPartLen;

                    _RDIdx = 0;

                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + firstPartLen * _sizeOfT);

                    bufferPtr = _bufferPtr;

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(secondPartLen * _sizeOfT));
                    var.Free();
                    _RDIdx = secondPartLen;
                }
                else
                {
                    GCHandle var = GCHandle.Alloc(reqBuffer, GCHandleType.Pinned);
                    IntPtr reqBufferAddrPtr = var.AddrOfPinnedObject();

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(reqLen * _sizeOfT));
                    var.Free();

                    if (_RDIdx + reqLen == _bufferSize)
                        _RDIdx = 0;
                    else
                        _RDIdx += reqLen;
                }

                _numOfElement -= reqLen;
                return reqLen;
            }
        }

        /// <summary>
        /// Copies into caller-owned memory at element offset dstIdx. Nothing is pinned, so the
        /// caller keeps that memory valid and large enough for dstIdx + reqLen elements.
        /// </summary>
        public int Dequeue(IntPtr reqBufferPtr, int dstIdx, int len)
        {
            lock (this)
            {
                int reqLen = len;

                if (len > _numOfElement || _numOfElement <= 0) return -1;
                // Same rules for -1 and for a non-positive len. In the take-everything case, the
                // caller's block has to hold every stored element after dstIdx.
                if (len <= 0) reqLen = _numOfElement;

                if (_RDIdx + reqLen > _bufferSize)
                {
                    IntPtr reqBufferAddrPtr;

                    reqBufferAddrPtr = reqBufferPtr;
                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + dstIdx * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + dstIdx * _sizeOfT);

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)((_bufferSize - _RDIdx) * _sizeOfT));

                    int firstPartLen = (_bufferSize - _RDIdx);
                    int secondPartLen = reqLen - firstPartLen;

                    _RDIdx = 0;

                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + firstPartLen * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + firstPartLen * _sizeOfT);

                    bufferPtr = _bufferPtr;

                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(secondPartLen * _sizeOfT));
                    // As in the array overloads, reading continues after the wrapped piece.
                    _RDIdx = secondPartLen;
                }
                else
                {
                    IntPtr reqBufferAddrPtr = reqBufferPtr;
                    if (Environment.Is64BitProcess == true)
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt64() + dstIdx * _sizeOfT);
                    else
                        reqBufferAddrPtr = new IntPtr(reqBufferAddrPtr.ToInt32() + dstIdx * _sizeOfT);

                    IntPtr bufferPtr = IntPtr.Zero;
                    if (Environment.Is64BitProcess == true)
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt64() + _RDIdx * _sizeOfT);
                    else
                        bufferPtr = new IntPtr(((IntPtr)_bufferPtr).ToInt32() + _RDIdx * _sizeOfT);

                    // A single copy is used when the run does not cross the end of the ring.
                    WinAPI.memcpy(reqBufferAddrPtr, bufferPtr, (UIntPtr)(reqLen * _sizeOfT));

                    if (_RDIdx + reqLen == _bufferSize)
                        _RDIdx = 0;
                    else
                        _RDIdx += reqLen;
                }

                // Returns reqLen, which differs from len when len was zero or negative.
                _numOfElement -= reqLen;
                return reqLen;
            }
        }
    }
}
