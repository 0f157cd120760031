/*
 * Presents a CWPFMatrixRef as a non-generic IList. Count is set from outside rather than taken
 * from the matrix, so a list control can see the full row count while rows are fetched only when
 * an index is read. List operations go straight to the matrix, and values that are not
 * CWPFMatrixRowRef are passed on as null.
 */
using System;
using System.Collections;

public partial class CWPFVirtualMatrixRef : System.Collections.IList
{
    /// <summary>
    /// Row count reported to list consumers. It is set through Count, may exceed the rows the
    /// matrix holds, and is reset to 0 by Clear.
    /// </summary>
    private int m_Count;
    private global::CWPFMatrixRef m_Matrix;

    public CWPFVirtualMatrixRef(global::CWPFMatrixRef matrix)
    {
        m_Matrix = matrix;
    }

    public virtual int Count
    {
        get
        {
            return m_Count;
        }

        set
        {
            m_Count = value;
        }
    }

    public virtual bool IsFixedSize
    {
        get
        {
            return false;
        }
    }

    public virtual bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public virtual bool IsSynchronized
    {
        get
        {
            return false;
        }
    }

    public virtual System.Object this[int index]
    {
        get
        {
            // Indexes outside 0 to Count - 1 give null instead of throwing. For an index past the
            // rows already held, the matrix requests rows first: with Count 1000 and 200 rows
            // loaded, index 450 calls RequestRows(450) and then reads m_Matrix[450].
            if (index >= 0 && index < Count)
            {
                if (index >= m_Matrix.Count)
                {
                    m_Matrix.RequestRows(index);
                }
                return m_Matrix[index];
            }
            return null;
        }
        set
        {
            throw new System.NotSupportedException();
        }
    }

    public virtual System.Object SyncRoot
    {
        get
        {
            return null;
        }
    }

    public virtual System.Int32 Add(System.Object value)
    {
        m_Matrix.Add(value as global::CWPFMatrixRowRef);
        // The position is looked up after adding, because IList.Add returns the index of the new
        // item.
        return this.IndexOf(value);
    }

    public virtual void Clear()
    {
        m_Matrix.Clear();
        Count = 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public virtual bool Contains(System.Object value)
    {
        return m_Matrix.Contains(value as global::CWPFMatrixRowRef);
    }

    public virtual void CopyTo(System.Array array, System.Int32 index)
    {
        throw new System.NotSupportedException();
    }

    public virtual System.Collections.IEnumerator GetEnumerator()
    {
        return m_Matrix.GetEnumerator();
    }

    public virtual System.Int32 IndexOf(System.Object value)
    {
        return m_Matrix.IndexOf(value as global::CWPFMatrixRowRef);
    }

    public virtual void Insert(System.Int32 index, System.Object value)
    {
        m_Matrix.Insert(index, value as global::CWPFMatrixRowRef);
    }

    public virtual void Remove(System.Object value)
    {
        m_Matrix.Remove(value as global::CWPFMatrixRowRef);
    }

    public virtual void RemoveAt(System.Int32 index)
    {
        m_Matrix.RemoveAt(index);
    }
}
