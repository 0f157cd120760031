/*
 * Provides pointer-level helpers over native vectors and tree nodes, a stable merge sort over
 * arrays of row pointers, and glue that builds and styles an OxyPlot model inside a CGPlot
 * control. A vector is read as three consecutive pointers (begin, last, end of storage), and tree
 * nodes as 24-byte blocks with links at offsets 0, 4 and 8 and a value at 16. The sort starts in
 * MergeSortRecursive, which splits the range and sorts each part with MergeSortWithBuffer or by
 * recursing, then joins the parts through MergeSortedRuns, MergeWithBuffer and MergeWithoutBuffer.
 * Every comparison goes through InvokeLess. The plot methods read the control back from offset 28
 * of the handle, so InitializePlot must run first. Most setters call EnsurePlotModel, which
 * creates the model on first use.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Legends;
using OxyPlot.Series;
using NativeAtl;
using std;
using CGHelper = allebex.CGHelper;
using CGPlot = allebex.CGPlot;

internal partial class Module1
{
     /// <summary>
     /// Allocates a GCHandle with no target and writes its IntPtr form into the first pointer-sized
     /// bytes of slot, then returns slot so the call can be chained. The handle stays allocated
     /// until GCHandle.Free is called on it.
     /// </summary>
     [SecuritySafeCritical]
     [DebuggerStepThrough]
     internal static unsafe HandleSlot* CreateHandleSlot(HandleSlot* slot)
     {
          IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
          *(IntPtr*)slot = handle;
          return slot;
     }

     /// <summary>
     /// Passes the vector straight to TidyVector and adds no work of its own.
     /// </summary>
     internal static unsafe void DisposeVector(StdStringIndex* vector)
     {
          TidyVector(vector);
     }

     /// <summary>
     /// Swaps the three header pointers of two vectors one by one, so the vectors trade whole
     /// buffers without copying, moving or freeing any element. Each buffer's ownership moves with
     /// its pointers.
     /// </summary>
     internal static unsafe void SwapVectorHeaders(StdIndexVector* left, StdIndexVector* right)
     {
          NativeString*** leftFields = (NativeString***)left;
          NativeString*** rightFields = (NativeString***)right;

          NativeString** first = leftFields[0];
          leftFields[0] = rightFields[0];
          rightFields[0] = first;

          NativeString** last = leftFields[1];
          leftFields[1] = rightFields[1];
          rightFields[1] = last;

          NativeString** end = leftFields[2];
          leftFields[2] = rightFields[2];
          rightFields[2] = end;
     }

     /// <summary>
     /// Reinterprets the vector's own address as its allocator, with no offset applied.
     /// </summary>
     internal static unsafe IndexAllocator* CastToIndexAllocator(StdStringIndex* vector)
     {
          return (IndexAllocator*)vector;
     }

     internal static unsafe void PrepareRangeInsert(StdStringIndex* vector, NativeString** first, NativeString** last)
     {
     }

     internal static unsafe void PrepareRangeAssign(StdStringIndex* vector, NativeString** first, NativeString** last)
     {
     }

     /// <summary>
     /// Linear search over elements stored inline from the begin pointer up to the second pointer.
     /// It returns the index of the first element whose text compares equal to element. An empty
     /// vector gives a count of 0 and returns -1 at once.
     /// </summary>
     internal static unsafe int FindIndexOf(ColumnIndexVector* vector, NativeString* element)
     {
          NativeString* begin = ((NativeString**)vector)[0];
          uint count = (uint)(((NativeString**)vector)[1] - begin);
          for (uint index = 0u; index < count; index++)
          {
               if (CompareNativeStrings(begin + index, GetNativeStringChars((NativeString2*)element)) == 0)
               {
                    return (int)index;
               }
          }

          return -1;
     }

     /// <summary>
     /// Frees a subtree by recursing into the link at offset 8 and then following the link at
     /// offset 0 in the loop, so only one side of each node adds to the recursion depth. The walk
     /// stops at any node whose byte at offset 13 is nonzero. CreateSentinelNode sets that byte on
     /// the head node, so passing the head frees nothing.
     /// </summary>
     internal static unsafe void DestroyTree(StdTreeBase* tree, TreeNodeAllocator* allocator, StdTreeLink* root)
     {
          while (*((sbyte*)root + 13) == 0)
          {
               DestroyTree(tree, allocator, *(StdTreeLink**)((byte*)root + 8));
               StdTreeLink* node = root;
               // The next link must be read before DestroyNode frees the block that holds it.
               root = *(StdTreeLink**)root;
               DestroyNode(allocator, node);
          }
     }

     /// <summary>
     /// Copies the pointers in [first, last) with memmove, so overlapping source and target are
     /// allowed, and returns the end of the copied block. For example, 3 pointers of 4 bytes give
     /// 12 bytes and return destination plus 12 bytes.
     /// </summary>
     internal static unsafe NativeString** CopyRangeForward(NativeString** first, NativeString** last, NativeString** destination)
     {
          uint byteCount = (uint)((byte*)last - (byte*)first);
          memmove(destination, first, byteCount);
          return (NativeString**)((byte*)destination + byteCount);
     }

     /// <summary>
     /// Allocates one 24-byte node and points all three of its links at itself, then sets the bytes
     /// at offsets 12 and 13 to 1. DestroyTree and IsKeyLessThanBound treat the byte at 13 as the
     /// mark that stops them at this node.
     /// </summary>
     internal static unsafe StdTreeLink* CreateSentinelNode(TreeNodeAllocator* allocator)
     {
          StdTreeLink* node = AllocateNodes(allocator, 1u);
          *(StdTreeLink**)node = node;
          *(StdTreeLink**)((byte*)node + 4) = node;
          *(StdTreeLink**)((byte*)node + 8) = node;
          *((sbyte*)node + 12) = 1;
          *((sbyte*)node + 13) = 1;
          return node;
     }

     internal static unsafe void DisposeEmptyBlock(EmptyHolder* holder)
     {
     }

     /// <summary>
     /// Deletes the pointer held at offset 0 only when the uint at offset 4 is greater than 1024.
     /// At exactly 1024 or less, nothing is freed.
     /// </summary>
     internal static unsafe void ReleaseLargeBuffer(BufferHolder* holder)
     {
          if (*(uint*)((byte*)holder + 4) > 1024u)
          {
               delete(*(void**)holder);
          }
     }

     internal static unsafe StdTreeLink* AllocateNodes(TreeNodeAllocator* allocator, uint count)
     {
          if (count > 178956970u)
          {
               ThrowBadAlloc();
          }

          uint byteCount = count * 24u;
          void* memory;
          if (byteCount >= 4096u)
          {
               memory = AllocateAligned(byteCount);
          }
          else if (byteCount != 0u)
          {
               memory = @new(byteCount);
          }
          else
          {
               memory = null;
          }

          return (StdTreeLink*)memory;
     }

     /// <summary>
     /// Grows capacity by half again, but never below newSize and never above 1073741823 elements.
     /// For example, capacity 10 gives 15, and a request for 20 gives 20. The test compares
     /// capacity with max minus half so that capacity plus half cannot overflow.
     /// </summary>
     internal static unsafe uint CalculateGrowCapacity(StdStringIndex* vector, uint newSize)
     {
          NativeString*** fields = (NativeString***)vector;
          uint capacity = (uint)(fields[2] - fields[0]);
          uint half = capacity >> 1;
          if (capacity > 1073741823u - half)
          {
               return 1073741823u;
          }

          uint geometric = half + capacity;
          return geometric >= newSize ? geometric : newSize;
     }

     /// <summary>
     /// Forwards to CopyRangeAllocatorAware, using the vector's own address as the allocator.
     /// </summary>
     internal static unsafe NativeString** CopyRangeToAllocator(StdStringIndex* vector, NativeString** first, NativeString** last, NativeString** destination)
     {
          return CopyRangeAllocatorAware(first, last, destination, (IndexAllocator*)vector);
     }

     internal static unsafe NativeString** AllocateIndexBuffer(IndexAllocator* allocator, uint count)
     {
          if (count > 1073741823u)
          {
               ThrowBadAlloc();
          }

          uint byteCount = count * 4u;
          void* memory;
          if (byteCount >= 4096u)
          {
               memory = AllocateAligned(byteCount);
          }
          else if (byteCount != 0u)
          {
               memory = @new(byteCount);
          }
          else
          {
               memory = null;
          }

          return (NativeString**)memory;
     }

     /// <summary>
     /// Reinterprets the proxy as a buffer block and releases it through ReleaseBuffer.
     /// </summary>
     internal static unsafe void ReleaseProxyBuffer(ProxyBuffer* proxy)
     {
          ReleaseBuffer((BufferBlock*)proxy);
     }

     /// <summary>
     /// Deletes the 24-byte block whose pointer sits at offset 4. A null pointer is skipped, so a
     /// holder with no block does nothing.
     /// </summary>
     internal static unsafe void ReleaseBuffer(BufferBlock* block)
     {
          void* memory = *(void**)((byte*)block + 4);
          if (memory != null)
          {
               delete(memory, 24u);
          }
     }

     /// <summary>
     /// Stable merge sort of count row pointers, given a scratch buffer that holds capacity
     /// entries. When the first half fits the buffer, both halves are sorted by
     /// MergeSortWithBuffer; otherwise each half recurses. MergeSortedRuns then joins the two
     /// sorted halves in place. For example, count 101 splits into 51 and 50, and with capacity 60
     /// both halves are sorted in the buffer.
     /// </summary>
     internal static unsafe void MergeSortRecursive(NativeString** first, NativeString** last, int count, NativeString** tempBuffer, int capacity, LessPredicate predicate)
     {
          // Ranges of 32 elements or fewer are sorted directly by InsertionSort. Larger ranges are split,
          // with the first half getting the extra element when the count is odd.
          if (count <= 32)
          {
               InsertionSort(first, last, predicate);
          }
          else
          {
               int secondCount = count >> 1;
               int firstCount = count - secondCount;
               NativeString** mid = first + firstCount;
               // secondCount is never larger than firstCount, so checking the first half alone
               // proves that both halves fit.
               if (firstCount <= capacity)
               {
                    MergeSortWithBuffer(first, mid, firstCount, tempBuffer, predicate);
                    MergeSortWithBuffer(mid, last, secondCount, tempBuffer, predicate);
               }
               else
               {
                    MergeSortRecursive(first, mid, firstCount, tempBuffer, capacity, predicate);
                    MergeSortRecursive(mid, last, secondCount, tempBuffer, capacity, predicate);
               }

               MergeSortedRuns(first, mid, last, firstCount, secondCount, tempBuffer, capacity, predicate);
          }
     }

     /// <summary>
     /// Returns true only when bound is an ordinary node, meaning its byte at 13 is zero, and key
     /// compares greater than or equal to the string stored at offset 16. The head node always
     /// gives false.
     /// </summary>
     internal static unsafe bool IsKeyLessThanBound(KeyComparer* comparer, StdTreeLink* bound, NativeString* key)
     {
          return *((sbyte*)bound + 13) == 0 && CompareNativeStrings(key, GetNativeStringChars((NativeString2*)((byte*)bound + 16))) >= 0;
     }

     /// <summary>
     /// The value lives inside the node at offset 16, so it is released through ReleaseNativeObject
     /// before the 24-byte block itself is deleted.
     /// </summary>
     internal static unsafe void DestroyNode(TreeNodeAllocator* allocator, StdTreeLink* node)
     {
          NodeValueHeader* value = (NodeValueHeader*)((byte*)node + 16);
          ReleaseNativeObject((NativeString*)value);
          delete(node, 24u);
     }

     /// <summary>
     /// Moves [first, last) so that it ends at destination and returns where the moved block now
     /// starts. memmove allows the overlap that RotateWithBuffer creates when it shifts the left
     /// piece right by the length of the right piece.
     /// </summary>
     internal static unsafe NativeString** MoveRangeBackward(NativeString** first, NativeString** last, NativeString** destination)
     {
          uint byteCount = (uint)((byte*)last - (byte*)first);
          return (NativeString**)memmove((byte*)destination - byteCount, first, byteCount);
     }

     /// <summary>
     /// Copies like CopyRangeForward but returns the end as an element offset: byteCount &gt;&gt; 2
     /// turns bytes into 4-byte pointer counts, so 20 bytes give destination + 5.
     /// </summary>
     internal static unsafe NativeString** CopyRangeAllocatorAware(NativeString** first, NativeString** last, NativeString** destination, IndexAllocator* allocator)
     {
          int byteCount = (int)((byte*)last - (byte*)first);
          memmove(destination, first, (uint)byteCount);
          return destination + (byteCount >> 2);
     }

     /// <summary>
     /// With deallocate false nothing happens; with true, the 8-byte holder is deleted. The three
     /// other Release*Comparer methods follow the same rule.
     /// </summary>
     internal static unsafe void ReleaseAscendingComparer(AscendingRangeHolder* holder, bool deallocate)
     {
          if (deallocate)
          {
               delete(holder, 8u);
          }
     }

     /// <summary>
     /// The stored comparer starts 4 bytes into the holder, the same offset that
     /// CompareAscendingRange passes on.
     /// </summary>
     internal static unsafe void* GetHolderValueAddress(AscendingRangeHolder* holder)
     {
          return (byte*)holder + 4;
     }

     /// <summary>
     /// Hands the comparer at offset 4, together with both row pointers, to IsLessName.
     /// </summary>
     internal static unsafe bool CompareAscendingRange(AscendingRangeHolder* holder, NativeString** left, NativeString** right)
     {
          return IsLessName((k.__l5.AscendingRangeComparer*)((byte*)holder + 4), left, right);
     }

     internal static unsafe void ReleaseDescendingComparer(DescendingRangeHolder* holder, bool deallocate)
     {
          if (deallocate)
          {
               delete(holder, 8u);
          }
     }

     internal static unsafe void* GetDescendingValueAddress(DescendingRangeHolder* holder)
     {
          return (byte*)holder + 4;
     }

     /// <summary>
     /// Hands the comparer at offset 4, together with both row pointers, to IsGreaterName.
     /// </summary>
     internal static unsafe bool CompareDescendingRange(DescendingRangeHolder* holder, NativeString** left, NativeString** right)
     {
          return IsGreaterName((k.__l4.DescendingRangeComparer*)((byte*)holder + 4), left, right);
     }

     internal static unsafe void ReleaseIteratorComparer(IteratorRangeHolder* holder, bool deallocate)
     {
          if (deallocate)
          {
               delete(holder, 8u);
          }
     }

     internal static unsafe void* GetIteratorValueAddress(IteratorRangeHolder* holder)
     {
          return (byte*)holder + 4;
     }

     /// <summary>
     /// Reads a column index from offset 4 and compares that column's string in each row. It
     /// returns true when left's string sorts before right's. For example, column 2 compares
     /// (*left)[2] with (*right)[2].
     /// </summary>
     internal static unsafe bool IsLessThanLast(IteratorRangeHolder* holder, NativeString** left, NativeString** right)
     {
          int column = *(int*)((byte*)holder + 4);
          NativeString* rightValue = *right + column;
          return CompareNativeStrings(*left + column, GetNativeStringChars((NativeString2*)rightValue)) < 0;
     }

     internal static unsafe void ReleaseStrictComparer(StrictRangeHolder* holder, bool deallocate)
     {
          if (deallocate)
          {
               delete(holder, 8u);
          }
     }

     internal static unsafe void* GetStrictValueAddress(StrictRangeHolder* holder)
     {
          return (byte*)holder + 4;
     }

     /// <summary>
     /// Reads the same column index as IsLessThanLast but returns true only when left's string
     /// sorts after right's, so equal strings give false.
     /// </summary>
     internal static unsafe bool IsGreaterThanLast(StrictRangeHolder* holder, NativeString** left, NativeString** right)
     {
          int column = *(int*)((byte*)holder + 4);
          NativeString* rightValue = *right + column;
          return CompareNativeStrings(*left + column, GetNativeStringChars((NativeString2*)rightValue)) > 0;
     }

     internal static unsafe void ReleaseUnusedHolder(UnusedHolder* holder)
     {
     }

     /// <summary>
     /// Same copy as CopyRangeAllocatorAware: it returns destination advanced by the number of
     /// 4-byte entries moved.
     /// </summary>
     internal static unsafe NativeString** MoveRangeAllocatorAware(NativeString** first, NativeString** last, NativeString** destination, IndexAllocator* allocator)
     {
          int byteCount = (int)((byte*)last - (byte*)first);
          memmove(destination, first, (uint)byteCount);
          return destination + (byteCount >> 2);
     }

     /// <summary>
     /// Places a median estimate at mid. last is dereferenced by MedianOfThree, so it must point at
     /// the final row, not one past it.
     /// </summary>
     internal static unsafe void GuessMedian(NativeString** first, NativeString** mid, NativeString** last, LessPredicate predicate)
     {
          int count = (int)(last - first);
          // Above 40 elements, MedianOfThree runs on nine samples taken in three groups, spaced (count+1)/8
          // apart. For example, 49 elements give a step of 6. Smaller ranges use a single triple.
          if (40 < count)
          {
               int step = (count + 1) >> 3;
               int twoSteps = step << 1;
               NativeString** firstStep = first + step;
               MedianOfThree(first, firstStep, first + twoSteps, predicate);
               MedianOfThree(mid - step, mid, mid + step, predicate);
               NativeString** lastStep = last - step;
               MedianOfThree(last - twoSteps, lastStep, last, predicate);
               // This final call orders the three group medians, which leaves the median of the
               // medians at mid.
               MedianOfThree(firstStep, mid, lastStep, predicate);
          }
          else
          {
               MedianOfThree(first, mid, last, predicate);
          }
     }

     /// <summary>
     /// Sorts consecutive runs of 32 rows, then whatever remains, using the end returned by
     /// InsertionSort to step forward. chunks counts the full runs before the last one. For
     /// example, count 100 gives ((100 − 33) &gt;&gt; 5) + 1 = 3 runs of 32 and a last run of 4,
     /// while count 64 gives one run and then a last run of 32.
     /// </summary>
     internal static unsafe void InsertionSortChunks(NativeString** first, NativeString** last, int count, LessPredicate predicate)
     {
          if (32 < count)
          {
               uint chunks = ((uint)(count - 33) >> 5) + 1u;
               do
               {
                    first = InsertionSort(first, first + 32, predicate);
                    chunks--;
               } while (chunks > 0u);
          }

          InsertionSort(first, last, predicate);
     }

     /// <summary>
     /// Chooses a merge method. If the left run is no longer than the right and fits the buffer, it
     /// is merged forward. Otherwise, if the right run fits, it is merged from the back. If neither
     /// fits, the runs are split and merged without the buffer. With capacity 16, counts 10 and 40
     /// go forward, 40 and 10 go backward, and 40 and 40 go to MergeWithoutBuffer.
     /// </summary>
     internal static unsafe void MergeWithBuffer(NativeString** first, NativeString** mid, NativeString** last, int count1, int count2, NativeString** tempBuffer, int capacity, LessPredicate predicate)
     {
          if (count1 <= count2 && count1 <= capacity)
          {
               MergeForwardWithBuffer(first, mid, last, tempBuffer, predicate);
          }
          else if (count2 <= capacity)
          {
               MergeBackwardWithBuffer(first, mid, last, tempBuffer, predicate);
          }
          else
          {
               MergeWithoutBuffer(first, mid, last, count1, count2, tempBuffer, capacity, predicate);
          }
     }

     /// <summary>
     /// Same memmove copy as CopyRangeForward, returning the end of the written block.
     /// </summary>
     internal static unsafe NativeString** CopyRangeReturnEnd(NativeString** first, NativeString** last, NativeString** destination)
     {
          uint byteCount = (uint)((byte*)last - (byte*)first);
          memmove(destination, first, byteCount);
          return (NativeString**)((byte*)destination + byteCount);
     }

     /// <summary>
     /// Divide-and-conquer merge. It cuts the longer run in half, finds by binary search where the
     /// cut row belongs in the other run, and rotates the two middle pieces. Each side of the
     /// result is then merged by MergeSortedRuns. Using LowerBound when the left run is cut and
     /// UpperBound when the right run is cut keeps equal rows in their original order.
     /// </summary>
     internal static unsafe void MergeWithoutBuffer(NativeString** first, NativeString** mid, NativeString** last, int count1, int count2, NativeString** tempBuffer, int capacity, LessPredicate predicate)
     {
          if (count1 <= count2)
          {
               int firstHalf = count1 >> 1;
               NativeString** firstCut = first + firstHalf;
               NativeString** secondCut = LowerBound(mid, last, firstCut, predicate);
               int secondHalf = (int)(secondCut - mid);
               int firstRest = count1 - firstHalf;
               // After the rotation, the right piece [mid, secondCut) sits before the left rest,
               // and newMid is where that left rest now begins, i.e. firstCut + secondHalf.
               NativeString** newMid = RotateWithBuffer(firstCut, mid, secondCut, firstRest, secondHalf, tempBuffer, capacity);
               MergeSortedRuns(first, firstCut, newMid, firstHalf, secondHalf, tempBuffer, capacity, predicate);
               MergeSortedRuns(newMid, secondCut, last, firstRest, count2 - secondHalf, tempBuffer, capacity, predicate);
          }
          else
          {
               int secondHalf = count2 >> 1;
               NativeString** secondCut = mid + secondHalf;
               // firstHalf here counts the left rows that stay before the cut, which can be
               // anywhere from none to all of count1.
               NativeString** firstCut = UpperBound(first, mid, secondCut, predicate);
               int firstHalf = (int)(firstCut - first);
               int firstRest = count1 - firstHalf;
               NativeString** newMid = RotateWithBuffer(firstCut, mid, secondCut, firstRest, secondHalf, tempBuffer, capacity);
               MergeSortedRuns(first, firstCut, newMid, firstHalf, secondHalf, tempBuffer, capacity, predicate);
               MergeSortedRuns(newMid, secondCut, last, firstRest, count2 - secondHalf, tempBuffer, capacity, predicate);
          }
     }

     /// <summary>
     /// Rotates with three reversals: each side is reversed, then the whole range. It returns the
     /// new place of the row that was at first. For example, [a b | c d e] becomes [b a | e d c]
     /// and then [c d e a b], returning first + 3. An empty side is returned directly, with no
     /// swaps.
     /// </summary>
     internal static unsafe NativeString** RotateRanges(NativeString** first, NativeString** mid, NativeString** last)
     {
          if (first == mid)
          {
               return last;
          }

          if (mid == last)
          {
               return first;
          }

          SwapRangeElements(first, mid);
          SwapRangeElements(mid, last);
          SwapRangeElements(first, last);
          return first + (last - mid);
     }

     /// <summary>
     /// last is one past the end and is decremented before each test, so a range of zero or one row
     /// is left untouched and the middle row of an odd-length range stays put.
     /// </summary>
     internal static unsafe void SwapRangeElements(NativeString** first, NativeString** last)
     {
          // Reverses the range in place, swapping inward from both ends.
          for (; first < --last; first++)
          {
               SwapRows(first, last);
          }
     }

     /// <summary>
     /// Copies the font family, weight and small size found from parent's WPF resources onto an
     /// OxyPlot element. Any resource that is missing leaves that property as it was. The weight is
     /// turned into the OpenType number OxyPlot expects; for example, Bold gives 700.
     /// </summary>
     internal static void ApplyCachedFontSettings(FrameworkElement parent, PlotElement element)
     {
          object? resource;
          FontFamily? fontFamily = (FontFamily)parent.TryFindResource("CGFontFamily");
          if (fontFamily is not null)
          {
               element.Font = fontFamily.ToString();
          }

          resource = parent.TryFindResource("CGFontWeight");
          if (resource is not null)
          {
               FontWeight fontWeight = (FontWeight)resource;
               element.FontWeight = fontWeight.ToOpenTypeWeight();
          }

          resource = parent.TryFindResource("CGFontSizeSmall");
          if (resource is not null)
          {
               element.FontSize = (double)resource;
          }
     }

     /// <summary>
     /// The series handle sits 4 bytes into the collection. The count is taken from the managed
     /// series list that the handle resolves to.
     /// </summary>
     internal static unsafe int GetSeriesCount(CWPFSeriesCollection* seriescollection)
     {
          return GetSeriesCollection((SeriesHandle*)((byte*)seriescollection + 4)).Count;
     }

     /// <summary>
     /// Unpacks value with red in the low byte, then green, then blue; for example, 0x00FF8000
     /// gives R 0x00, G 0x80, B 0xFF. A line series gets its line colour and a bar series its fill,
     /// and any other series type is left unchanged.
     /// </summary>
     internal static unsafe void SetSeriesColor(CWPFSeriesCollection* seriescollection, int index, uint value)
     {
          ElementCollection<Series> series = GetSeriesCollection((SeriesHandle*)((byte*)seriescollection + 4));
          if (series[index] is LineSeries lineseries)
          {
               var color = OxyColor.FromRgb((byte)value, (byte)(value >> 8), (byte)(value >> 16));
               lineseries.Color = color;
          }
          else if (series[index] is BarSeries barseries)
          {
               var color = OxyColor.FromRgb((byte)value, (byte)(value >> 8), (byte)(value >> 16));
               barseries.FillColor = color;
          }
     }

     /// <summary>
     /// The value is cast straight to OxyPlot's MarkerType, so both enums must share numbering. The
     /// marker fill copies the line colour at this moment, so a later SetSeriesColor changes the
     /// line but not the markers.
     /// </summary>
     internal static unsafe void SetSeriesMarkerType(CWPFSeriesCollection* seriescollection, int index, CGMarkerType.e value)
     {
          if (GetSeriesCollection((SeriesHandle*)((byte*)seriescollection + 4))[index] is LineSeries lineseries)
          {
               lineseries.MarkerType = (MarkerType)value;
               lineseries.MarkerFill = lineseries.Color;
          }
     }

     /// <summary>
     /// Only line series have markers here, so any other series type at index is left unchanged.
     /// </summary>
     internal static unsafe void SetSeriesMarkerSize(CWPFSeriesCollection* seriescollection, int index, double value)
     {
          if (GetSeriesCollection((SeriesHandle*)((byte*)seriescollection + 4))[index] is LineSeries lineseries)
          {
               lineseries.MarkerSize = value;
          }
     }

     /// <summary>
     /// Stores wnd at offset 36, creates a new CGPlot as the control at offset 28, names it from
     /// the string at offset 24, and sets the byte at offset 40 to 1. The PlotControlHandle methods
     /// in this file read the control back from offset 28, so this call must come first. WPF throws
     /// if the name is not a valid element name; otherwise the method returns true.
     /// </summary>
     internal static unsafe bool InitializePlot(PlotControlHandle* handle, CWPFWndBase* wnd)
     {
          *(CWPFWndBase**)((byte*)handle + 36) = wnd;
          NativeControlRef* element = (NativeControlRef*)((byte*)handle + 28);
          netFrameworkElement_set(element, new CGPlot());

          FrameworkElement framework = netFrameworkElement_get(element);
          string plotName = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)handle + 24))));
          framework.Name = plotName;

          *((sbyte*)handle + 40) = 1;

          return true;
     }

     /// <summary>
     /// Builds a pie series from a slice vector with its begin at offset 0 and its end at offset 4.
     /// Each 24-byte slice gives a label, a value at offset 8 and a colour code at offset 16.
     /// Unless that code equals 510, the code is mapped to a brush by CGHelper and converted to an
     /// OxyColor. The converter is created only for the first coloured slice. If EnsurePlotModel
     /// fails, the built series is dropped.
     /// </summary>
     internal static unsafe void AddPieSeries(PlotControlHandle* handle, NativeString* title, ValueRange* values, bool ring, bool labeloutside)
     {
          var pieSeries = new PieSeries();
          pieSeries.Title = GetCachedString(new string(GetNativeStringChars((NativeString2*)title)));
          OxyPlot.Wpf.OxyColorConverter? colorConverter = null;
          CWPFPieSlice* slices = *(CWPFPieSlice**)values;
          uint count = (uint)(*(CWPFPieSlice**)((byte*)values + 4) - slices);
          for (uint index = 0u; index < count; index++)
          {
               CWPFPieSlice* slice = slices + index;
               var pieslice = new OxyPlot.Series.PieSlice(GetCachedString(new string(GetNativeStringChars((NativeString2*)slice))), *(double*)((byte*)slice + 8));
               int sliceColor = *(int*)((byte*)slice + 16);
               if (sliceColor != 510)
               {
                    if (colorConverter is null)
                    {
                         colorConverter = new OxyPlot.Wpf.OxyColorConverter();
                    }

                    Brush brush = CGHelper.GetCGColor((allebex.CGColor)sliceColor);
                    pieslice.Fill = (OxyColor)colorConverter.ConvertBack(brush, typeof(OxyColor), null, null);
               }
               pieSeries.Slices.Add(pieslice);
          }

          if (EnsurePlotModel(handle, false))
          {
               CGPlot? plot = netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot;
               ApplyCachedFontSettings(plot, pieSeries);
               // Font settings and label placement are applied only once a model exists, just
               // before the series is added.
               pieSeries.InsideLabelPosition = 0.8;
               if (labeloutside)
               {
                    // Moving the format to the outside slot and clearing the inside slot shows
                    // each label once, outside its slice.
                    pieSeries.OutsideLabelFormat = pieSeries.InsideLabelFormat;
                    pieSeries.InsideLabelFormat = null;
               }

               if (ring)
               {
                    // An inner diameter of two thirds hollows the pie into a ring.
                    pieSeries.InnerDiameter = 2.0 / 3.0;
               }

               plot.Model.Series.Add(pieSeries);
          }
     }

     /// <summary>
     /// Passing true makes OxyPlot re-read the series data before redrawing, so series added or
     /// changed since the last draw appear.
     /// </summary>
     internal static unsafe void RefreshPlot(PlotControlHandle* handle)
     {
          CGPlot? plot = netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot;
          plot.InvalidatePlot(true);
     }

     /// <summary>
     /// Before EnsurePlotModel has created a model there is nothing to clear, so this does nothing.
     /// </summary>
     internal static unsafe void ClearPlotAxes(PlotControlHandle* handle)
     {
          CGPlot? plot = netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot;
          if (plot.Model is not null)
          {
               plot.Model.Axes.Clear();
          }
     }

     internal static unsafe void ClearPlotSeries(PlotControlHandle* handle)
     {
          CGPlot? plot = netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot;
          if (plot.Model is not null)
          {
               plot.Model.Series.Clear();
          }
     }

     /// <summary>
     /// Removes axes, then series; each step does nothing while the control has no model.
     /// </summary>
     internal static unsafe void ClearPlot(PlotControlHandle* handle)
     {
          ClearPlotAxes(handle);
          ClearPlotSeries(handle);
     }

     /// <summary>
     /// Creates the model first if needed, so a title can be set before any series is added. The
     /// text is passed through GetCachedString.
     /// </summary>
     internal static unsafe void SetPlotTitle(PlotControlHandle* handle, NativeString* value)
     {
          if (EnsurePlotModel(handle, false))
          {
               var plotModel = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model;
               plotModel.Title = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
          }
     }

     internal static unsafe void SetPlotSubtitle(PlotControlHandle* handle, NativeString* value)
     {
          if (EnsurePlotModel(handle, false))
          {
               var plotModel = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model;
               plotModel.Subtitle = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
          }
     }

     /// <summary>
     /// Reads the model without calling EnsurePlotModel, so a model must already exist.
     /// </summary>
     internal static unsafe bool GetLegendVisible(PlotControlHandle* handle)
     {
          var plotModel = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model;
          var showlegend = plotModel.IsLegendVisible;
          return showlegend;
     }

     internal static unsafe void SetLegendVisible(PlotControlHandle* handle, bool value)
     {
          if (EnsurePlotModel(handle, false))
          {
               var plotModel = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model;
               plotModel.IsLegendVisible = value;
          }
     }

     /// <summary>
     /// Casts the value straight to OxyPlot's LegendPosition, so both enums must share numbering.
     /// It applies to every legend in the model; EnsurePlotModel adds one legend when it creates a
     /// model that has none.
     /// </summary>
     internal static unsafe void SetLegendPosition(PlotControlHandle* handle, CGLegendPosition.e value)
     {
          if (EnsurePlotModel(handle, false))
          {
               var legends = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model.Legends;
               foreach (var legend in legends)
               {
                    legend.LegendPosition = (LegendPosition)value;
               }
          }
     }

     /// <summary>
     /// Indexes the model's axis list directly and does not create a model first, so the model and
     /// an axis at index must already exist. SetAxisMinimum and SetAxisMaximum have the same
     /// requirement.
     /// </summary>
     internal static unsafe void SetAxisTitle(PlotControlHandle* handle, int index, NativeString* value)
     {
          var axis = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model.Axes[index];
          axis.Title = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
     }

     internal static unsafe void SetAxisMinimum(PlotControlHandle* handle, int index, double value)
     {
          var axis = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model.Axes[index];
          axis.Minimum = value;
     }

     internal static unsafe void SetAxisMaximum(PlotControlHandle* handle, int index, double value)
     {
          var axis = (netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot).Model.Axes[index];
          axis.Maximum = value;
     }

     /// <summary>
     /// Returns false when the control at offset 28 is missing or is not a CGPlot, and true
     /// otherwise. Only when the control has no model does it create one, polar with a zero border
     /// if requested, and copy onto it the control's border, margins, title, legend settings and
     /// font resources. Later calls find the model and change nothing, so polar matters only on the
     /// first call.
     /// </summary>
     internal static unsafe bool EnsurePlotModel(PlotControlHandle* handle, bool polar)
     {
          CGPlot? plot = netFrameworkElement_get((NativeControlRef*)((byte*)handle + 28)) as CGPlot;
          if (plot is null)
          {
               return false;
          }

          if (plot.Model is null)
          {
               plot.Background = System.Windows.Media.Brushes.Transparent;
               plot.Model = new PlotModel();

               var model = plot.Model;

               if (polar)
               {
                    model.PlotType = PlotType.Polar;
                    model.PlotAreaBorderThickness = new OxyThickness(0.0);
               }

               // as we are simply replacing the empty model, we do need to set the properties
               // even if they are already set in the CGPlot.

               Thickness currentPlotAreaBorderThickness = plot.PlotAreaBorderThickness;
               // Each side set on the control replaces the model's side, and a NaN side keeps the
               // model's value. For a polar plot, this means a set control border overrides the
               // zero assigned just above.
               model.PlotAreaBorderThickness = MergeThickness(model.PlotAreaBorderThickness, currentPlotAreaBorderThickness);

               Thickness currentPlotMargins = plot.PlotMargins;
               model.PlotMargins = MergeThickness(model.PlotMargins, currentPlotMargins);

               model.Title = plot.Title;
               // Only an explicit false on the control hides the legend.
               model.IsLegendVisible = plot.IsLegendVisible != false;
               var legends = model.Legends;

               // A new model may have no legend, so one is added to receive the placement,
               // position, orientation and fonts set below.
               if (legends.Count == 0)
               {
                    legends.Add(new Legend());
               }

               foreach (var legend in legends)
               {
                    legend.LegendPlacement = plot.LegendPlacement;
                    legend.LegendPosition = plot.LegendPosition;
                    legend.LegendOrientation = plot.LegendOrientation;
               }
               // The same three resources that ApplyCachedFontSettings reads are applied here to
               // the title, the subtitle and every legend, each only when it is found.
               FontFamily? fontFamily = (FontFamily)plot.TryFindResource("CGFontFamily");
               if (fontFamily != null)
               {
                    string fontname = fontFamily.ToString();
                    model.TitleFont = fontname;
                    model.SubtitleFont = fontname;

                    foreach (var legend in legends)
                    {
                         legend.LegendFont = fontname;
                         legend.LegendTitleFont = fontname;
                    }
               }

               object? resource = plot.TryFindResource("CGFontWeight");
               if (resource is not null)
               {
                    FontWeight fontWeight = (FontWeight)resource;
                    double weight = fontWeight.ToOpenTypeWeight();
                    model.TitleFontWeight = weight;
                    model.SubtitleFontWeight = weight;

                    foreach (var legend in legends)
                    {
                         legend.LegendFontWeight = weight;
                         legend.LegendTitleFontWeight = weight;
                    }
               }

               resource = plot.TryFindResource("CGFontSizeSmall");
               if (resource is not null)
               {
                    double fontSize = (double)resource;
                    model.TitleFontSize = fontSize;
                    model.SubtitleFontSize = fontSize;

                    foreach (var legend in legends)
                    {
                         legend.LegendFontSize = fontSize;
                         legend.LegendTitleFontSize = fontSize;
                    }
               }
          }

          return true;
     }

     /// <summary>
     /// Calls the row comparison: the std::function's callable (impl pointer at 36) through the call
     /// entry of its vtable (slot 2), with pointers to the two rows.
     /// </summary>
     internal static unsafe bool InvokeLess(LessPredicate predicate, NativeString** left, NativeString** right)
     {
          void* impl = *(void**)((byte*)predicate.m_Fn + 36);
          // Any nonzero byte returned by the call counts as true.
          return ((delegate* unmanaged[Thiscall]<void*, NativeString**, NativeString**, byte>)(*(void***)impl)[2])(impl, left, right) != 0;
     }

     /// <summary>
     /// Only the pointers are exchanged, and the rows they point at stay where they are in memory.
     /// </summary>
     internal static unsafe void SwapRows(NativeString** left, NativeString** right)
     {
          NativeString* row = *left;
          *left = *right;
          *right = row;
     }

     /// <summary>
     /// Insertion sort; returns last.
     /// </summary>
     internal static unsafe NativeString** InsertionSort(NativeString** first, NativeString** last, LessPredicate predicate)
     {
          // Each row is lifted out, and earlier rows shift right while the lifted row is strictly
          // less than them. Equal rows stop the shift, so their order is kept and the sort is
          // stable. With fewer than two rows the loop does not run.
          for (NativeString** next = first + 1; next < last; next++)
          {
               NativeString* row = *next;
               NativeString** hole = next;
               for (; hole != first && InvokeLess(predicate, &row, hole - 1); hole--)
               {
                    *hole = *(hole - 1);
               }
               *hole = row;
          }
          return last;
     }

     /// <summary>
     /// Sorts count rows that fit the buffer: runs of 32 by insertion, then merged in pairs into
     /// the buffer and back until one run is left in place.
     /// </summary>
     internal static unsafe void MergeSortWithBuffer(NativeString** first, NativeString** last, int count, NativeString** tempBuffer, LessPredicate predicate)
     {
          // The buffer must hold count rows. With 32 rows or fewer, the insertion pass is the
          // whole sort.
          InsertionSortChunks(first, last, count, predicate);
          if (count > 32)
          {
               MergeChunks(first, tempBuffer, 32, count, predicate);
               // Each loop pass merges twice, once into the buffer and once back, so the chunk
               // width grows four times per pass. For count 200: runs of 32 merge into runs of 64
               // in the buffer, 128 back in place, and 256 in the buffer. A final pass at 256 then
               // copies the single run back, and 200 ≤ 512 returns. Every return follows a pass
               // into first, so the result always ends in place.
               for (int chunk = 64; ; chunk <<= 2)
               {
                    MergeChunks(tempBuffer, first, chunk, count, predicate);
                    if (count <= chunk << 1)
                    {
                         return;
                    }
                    MergeChunks(first, tempBuffer, chunk << 1, count, predicate);
               }
          }
     }

     /// <summary>
     /// Merges each pair of neighbouring runs of chunk rows from source into destination. On equal
     /// rows the left run goes first.
     /// </summary>
     internal static unsafe void MergeChunks(NativeString** source, NativeString** destination, int chunk, int count, LessPredicate predicate)
     {
          // mid and end are clamped to count, so a short last run, or one with no partner, is
          // still copied across. For example, count 200 with chunk 128 merges [0, 128) with [128,
          // 200).
          for (int start = 0; start < count; start += chunk << 1)
          {
               NativeString** left = source + start;
               NativeString** mid = source + Math.Min(start + chunk, count);
               NativeString** right = mid;
               NativeString** end = source + Math.Min(start + (chunk << 1), count);
               while (left != mid || right != end)
               {
                    *destination++ = right != end && (left == mid || InvokeLess(predicate, right, left)) ? *right++ : *left++;
               }
          }
     }

     /// <summary>
     /// Merges two sorted runs in place. Rows already in place at the front of the left run and at
     /// the back of the right run are left out, a run of one row is rotated into place, and the rest
     /// goes to MergeWithBuffer.
     /// </summary>
     internal static unsafe void MergeSortedRuns(NativeString** first, NativeString** mid, NativeString** last, int count1, int count2, NativeString** tempBuffer, int capacity, LessPredicate predicate)
     {
          // An empty right run leaves nothing to merge.
          if (mid == last)
          {
               return;
          }
          // Left rows that are not greater than the first right row are already in place and are
          // skipped. If the whole left run is skipped, the two runs are already in order.
          for (; ; first++, count1--)
          {
               if (first == mid)
               {
                    return;
               }
               if (InvokeLess(predicate, mid, first))
               {
                    break;
               }
          }
          // highest is the last left row; right rows at the back that are not less than it are
          // already in place.
          NativeString** highest = mid - 1;
          do
          {
               last--;
               count2--;
               if (mid == last)
               {
                    // Only the first right row is still out of place, so one rotation moves it in
                    // front of the remaining left rows.
                    RotateRanges(first, mid, last + 1);
                    return;
               }
          } while (!InvokeLess(predicate, last, highest));
          // Steps back over the last row checked, which is less than highest and so still needs
          // merging.
          last++;
          count2++;
          // A single left row needs only a rotation past the right rows that must come before it.
          if (count1 == 1)
          {
               RotateRanges(first, mid, last);
               return;
          }
          MergeWithBuffer(first, mid, last, count1, count2, tempBuffer, capacity, predicate);
     }

     /// <summary>
     /// Median of three: orders the rows at first, mid and last.
     /// </summary>
     internal static unsafe void MedianOfThree(NativeString** first, NativeString** mid, NativeString** last, LessPredicate predicate)
     {
          if (InvokeLess(predicate, mid, first))
          {
               SwapRows(mid, first);
          }
          // After the first test, *first is not greater than *mid. If last is smaller than mid,
          // swapping it in and rechecking against first leaves all three rows ordered after at
          // most three comparisons.
          if (InvokeLess(predicate, last, mid))
          {
               SwapRows(last, mid);
               if (InvokeLess(predicate, mid, first))
               {
                    SwapRows(mid, first);
               }
          }
     }

     /// <summary>
     /// Merges with the left run moved to the buffer.
     /// </summary>
     internal static unsafe void MergeForwardWithBuffer(NativeString** first, NativeString** mid, NativeString** last, NativeString** tempBuffer, LessPredicate predicate)
     {
          // The buffer must hold the left run. A right row is taken only when it is strictly less,
          // so ties keep the left row first. Once the buffer is empty, any right rows left over
          // are already in their final place.
          NativeString** left = tempBuffer;
          NativeString** leftEnd = tempBuffer;
          for (NativeString** row = first; row != mid; row++)
          {
               *leftEnd++ = *row;
          }
          while (left != leftEnd)
          {
               *first++ = mid != last && InvokeLess(predicate, mid, left) ? *mid++ : *left++;
          }
     }

     /// <summary>
     /// Merges from the back with the right run moved to the buffer.
     /// </summary>
     internal static unsafe void MergeBackwardWithBuffer(NativeString** first, NativeString** mid, NativeString** last, NativeString** tempBuffer, LessPredicate predicate)
     {
          // The buffer must hold the right run, which is filled into place from last downward. A
          // left row goes to the back only when the right row is strictly less than it, so ties
          // put the right row later and keep the merge stable. Once the buffer is empty, the
          // remaining left rows are already in place.
          NativeString** rightEnd = tempBuffer;
          for (NativeString** row = mid; row != last; row++)
          {
               *rightEnd++ = *row;
          }
          while (rightEnd != tempBuffer)
          {
               *--last = mid != first && InvokeLess(predicate, rightEnd - 1, mid - 1) ? *--mid : *--rightEnd;
          }
     }

     /// <summary>
     /// The first row in [first, last) that is not less than *value.
     /// </summary>
     internal static unsafe NativeString** LowerBound(NativeString** first, NativeString** last, NativeString** value, LessPredicate predicate)
     {
          // Halves the remaining count on each probe; for example, 7 rows probe index 3 and leave
          // 3 rows on whichever side remains. If every row is less than *value, the result is
          // last.
          for (int count = (int)(last - first); count > 0; )
          {
               int half = count >> 1;
               if (InvokeLess(predicate, first + half, value))
               {
                    first += half + 1;
                    count -= half + 1;
               }
               else
               {
                    count = half;
               }
          }
          return first;
     }

     /// <summary>
     /// The first row in [first, last) that *value is less than.
     /// </summary>
     internal static unsafe NativeString** UpperBound(NativeString** first, NativeString** last, NativeString** value, LessPredicate predicate)
     {
          // Returns first when *value is less than every row, and last when no row is greater than
          // it.
          for (int count = (int)(last - first); count > 0; )
          {
               int half = count >> 1;
               if (!InvokeLess(predicate, value, first + half))
               {
                    first += half + 1;
                    count -= half + 1;
               }
               else
               {
                    count = half;
               }
          }
          return first;
     }

     /// <summary>
     /// Rotates [first, last) at mid through the buffer when one side fits it; returns the new
     /// place of the row that was at first.
     /// </summary>
     internal static unsafe NativeString** RotateWithBuffer(NativeString** first, NativeString** mid, NativeString** last, int count1, int count2, NativeString** tempBuffer, int capacity)
     {
          if (count1 == 0)
          {
               return last;
          }
          if (count2 == 0)
          {
               return first;
          }
          // The left piece goes to the buffer, the right piece slides down to first, and the
          // buffer is copied in after it. For example, counts 2 and 5 return first + 5.
          if (count1 <= count2 && count1 <= capacity)
          {
               NativeString** bufferEnd = CopyRangeForward(first, mid, tempBuffer);
               NativeString** newMid = CopyRangeForward(mid, last, first);
               CopyRangeForward(tempBuffer, bufferEnd, newMid);
               return newMid;
          }
          // The right piece goes to the buffer, MoveRangeBackward shifts the left piece to the
          // end, and the buffer is copied to first. The returned end, first + count2, is the same
          // place the other branch returns.
          if (count2 <= capacity)
          {
               NativeString** bufferEnd = CopyRangeForward(mid, last, tempBuffer);
               MoveRangeBackward(first, mid, last);
               return CopyRangeForward(tempBuffer, bufferEnd, first);
          }
          // Neither side fits the buffer, so the three-reversal rotation, which needs no buffer,
          // does the work.
          return RotateRanges(first, mid, last);
     }

     /// <summary>
     /// The control's thickness, where it is set (not NaN), replaces the model's.
     /// </summary>
     internal static OxyThickness MergeThickness(OxyThickness current, Thickness value)
     {
          // For example, current (1, 1, 1, 1) and value (NaN, 2, NaN, 0) give (1, 2, 1, 0).
          return new OxyThickness(double.IsNaN(value.Left) ? current.Left : value.Left, double.IsNaN(value.Top) ? current.Top : value.Top, double.IsNaN(value.Right) ? current.Right : value.Right, double.IsNaN(value.Bottom) ? current.Bottom : value.Bottom);
     }
}
