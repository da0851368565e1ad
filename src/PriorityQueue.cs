/// <summary>
/// Array-backed binary heap ordered by the supplied comparer, with Top reading slot 0. Each
/// placement writes the element's slot into its nHeapIndex. A caller that lowers an element's
/// priority can then pass that index back to Up. AStarLogic uses it as its open list.
/// </summary>
public class PriorityQueue<T>
    where T : HeapIndex
{
    //声明一个堆   
    public T[] heap; //数组用来实现二叉堆P  
    int capacity; //堆的开辟空间  
    /// <summary>
    /// 堆比较器
    /// </summary>
    System.Collections.Generic.IComparer<T> comparer;

    /// <summary>
    /// 堆的大小
    /// </summary>
    /// <returns></returns>
    public int Count { get; private set; }

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="capacity"></param>
    /// <param name="comparer"></param>
    public PriorityQueue(int capacity, System.Collections.Generic.IComparer<T> comparer)
    {
        this.capacity = capacity;
        this.comparer = comparer;
        this.heap = new T[capacity];
    }

    //推入操作  
    public void Push(T v)
    {
        // When full, the array grows to twice the current count. For example, 65535 slots become
        // 131070.
        if (Count >= heap.Length)
        {
            capacity = Count << 1;
            System.Array.Resize(ref heap, capacity);
        }
        heap[Count] = v;
        Up(Count++);
    }

    //弹出元素  
    public T Pop()
    {
        var v = Top();
        // Top throws InvalidOperationException on an empty queue, and so does Pop. Otherwise the
        // last element moves to the root and is sifted down.
        heap[0] = heap[--Count];
        if (Count > 0)
        {
            Down(0);
        }

        return v;
    }

    //获取堆顶元素  
    public T Top()
    {
        if (Count > 0)
        {
            return heap[0];
        }

        throw new System.InvalidOperationException("PriorityQueue null");
    }

    public void Up(int n)
    {
        int p = n >> 1; //n的父亲结点为n/2.位操作加快速度  
        T key = heap[n];
        while ((n > 0) && (comparer.Compare(key, heap[p]) < 0))
        {
            heap[n] = heap[p];
            heap[n].nHeapIndex = n;
            n = p;
            p = p >> 1;
        }
        heap[n] = key;
        heap[n].nHeapIndex = n;
    }

    public void Down(int n)
    {
        var key = heap[n];
        int m = n << 1; //n<<1等价于n*2  
        while (m < Count)
        {
            if (m + 1 < Count && comparer.Compare(heap[m + 1], heap[m]) < 0)
            {
                m++;
            }

            if (comparer.Compare(key, heap[m]) <= 0)
            {
                break;
            }

            heap[n] = heap[m];
            heap[n].nHeapIndex = n;
            n = m;
            m <<= 1;
        }

        heap[n] = key;
        heap[n].nHeapIndex = n;
    }

    /// <summary>
    /// 清理队列
    /// </summary>
    public void Clear()
    {
        // Nulls only the used slots, so the array keeps no references to removed elements.
        System.Array.Clear(heap, 0, Count);
        Count = 0;
    }
}
