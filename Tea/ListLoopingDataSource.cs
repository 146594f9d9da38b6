using System.Collections.Generic;

/// <summary>
/// Looping data source over a list: the item after the last one is the first, and the item before
/// the first one is the last.
/// </summary>
public class ListLoopingDataSource<T> : LoopingDataSourceBase
{
    private List<T> m_items;

    public List<T> Items
    {
        get
        {
            return m_items;
        }
        set
        {
            m_items = value;
        }
    }

    public override object GetNext(object relativeTo)
    {
        int index = m_items.IndexOf((T)relativeTo);
        return m_items[(index + 1) % m_items.Count];
    }

    public override object GetPrevious(object relativeTo)
    {
        int index = m_items.IndexOf((T)relativeTo);
        return m_items[index <= 0 ? m_items.Count - 1 : index - 1];
    }
}
