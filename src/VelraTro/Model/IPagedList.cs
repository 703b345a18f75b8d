using System.Collections.Generic;

namespace VelraTro.Model
{
    /// <summary>
    /// One page of items, with the counts that place it among the others.
    /// </summary>
    public interface IPagedList<T>
    {
        IEnumerable<T> Items { get; }

        int TotalItemCount { get; }

        int PageSize { get; }

        int CurrentPageIndex { get; }
    }
}
