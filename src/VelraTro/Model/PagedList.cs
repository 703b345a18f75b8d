/*
 * Stores one page of items with its total count, page size and page index, exactly as passed to
 * the constructor, checking no ranges or consistency.
 */
using System.Collections.Generic;

namespace VelraTro.Model
{
    public class PagedList<T> : IPagedList<T>
    {
        public PagedList(IEnumerable<T> items, int totalItemCount, int pageSize, int currentPageIndex)
        {
            Items = items;
            TotalItemCount = totalItemCount;
            PageSize = pageSize;
            CurrentPageIndex = currentPageIndex;
        }

        public IEnumerable<T> Items { get; }

        public int TotalItemCount { get; }

        public int PageSize { get; }

        public int CurrentPageIndex { get; }
    }
}
