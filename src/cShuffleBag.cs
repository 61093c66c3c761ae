/*
 * Hands out stored elements in random order without repeats until each has been returned once.
 * GetNext swaps a random pick from the unvisited front part to the cursor and moves the cursor
 * down.
 */
using System;
using System.Collections.Generic;

public class cShuffleBag<T>
{
    public cShuffleBag()
    {
        System.DateTime systemDate = System.DateTime.Now;
        string systemDateStr = systemDate.ToString();
        int hash = systemDateStr.GetHashCode();

        m_Random = new System.Random(hash);
    }

    public void Add(T value)
    {
        m_Elements.Add(value);
        // Every Add resets the cursor to the last index, which restarts the pass over all
        // elements.
        m_Cursor = m_Elements.Count - 1;
    }

    public void Add(T value, int count)
    {
        while (count-- > 0)
        {
            m_Elements.Add(value);
        }

        m_Cursor = m_Elements.Count - 1;
    }

    public T GetNext()
    {
        if (m_Elements.Count == 0)
        {
            // An empty bag returns the default value and leaves the finished flag unset.
            return default(T);
        }
        else if (m_Cursor < 1)
        {
            // With 3 elements the picks come from 0..2, then from 0..1, and then only slot 0 is
            // left. It is returned here, and the cursor resets so the next call begins a new pass.
            m_bFinished = true;
            m_Cursor = m_Elements.Count - 1;
            return  m_Elements[0];
        }

        // Next excludes its upper bound, so the cursor is included by adding one.
        int rnd = m_Random.Next(0, m_Cursor + 1);
                
        T result = m_Elements[rnd];
        m_Elements[rnd] = m_Elements[m_Cursor];
        m_Elements[m_Cursor] = result;

        m_Cursor--;

        return result;
    }

    public void Clear()
    {
        m_Elements.Clear();
        m_Cursor = 0;
        m_bFinished = false;
    }

    public bool HasFinished()
    {
        return m_bFinished;
    }

    public int GetNumberOfElements()
    {
        return m_Elements.Count;
    }

    private List<T> m_Elements = new List<T>();
    private int m_Cursor;
    private System.Random m_Random;
    private bool m_bFinished;
}
