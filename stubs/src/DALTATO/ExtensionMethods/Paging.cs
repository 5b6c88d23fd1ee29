// Stands in for the maker's framework: DALTATO.ExtensionMethods.Paging (page/sort request and paged result).
using System.Linq.Expressions;
using System.Reflection;

namespace DALTATO.ExtensionMethods.Paging
{
    public enum SortDirection { Ascending = 0, asc = 0, Descending = 1, desc = 1 }

    /// <summary>Page request: 1-based PageNumber, PageSize (0 or less = all rows), sort column (property name) and direction.</summary>
    public class PagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; }
        public string SortColumn { get; set; }
        public SortDirection SortDirection { get; set; }
    }

    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new();
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public static class PagingExtensions
    {
        /// <summary>Counts the rows, sorts by the request's column and cuts out the requested page; a null request returns all rows unsorted.</summary>
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest request)
        {
            if (request == null)
            {
                var all = query.ToList();
                return new PagingResult<T> { Items = all, TotalCount = all.Count, PageNumber = 1, PageSize = all.Count };
            }
            var total = query.Count();
            var property = string.IsNullOrEmpty(request.SortColumn) ? null
                : typeof(T).GetProperty(request.SortColumn, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property != null)
            {
                var p = Expression.Parameter(typeof(T), "p");
                var method = request.SortDirection == SortDirection.Descending ? "OrderByDescending" : "OrderBy";
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, new[] { typeof(T), property.PropertyType },
                    query.Expression, Expression.Quote(Expression.Lambda(Expression.Property(p, property), p))));
            }
            var page = Math.Max(request.PageNumber, 1);
            if (request.PageSize > 0)
                query = query.Skip((page - 1) * request.PageSize).Take(request.PageSize);
            return new PagingResult<T> { Items = query.ToList(), TotalCount = total, PageNumber = page, PageSize = request.PageSize };
        }
    }
}
