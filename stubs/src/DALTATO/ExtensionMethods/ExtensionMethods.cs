// Stands in for the maker's framework: DALTATO.ExtensionMethods (query and collection helpers).
using System.Linq.Expressions;

namespace DALTATO.ExtensionMethods
{
    public static class QueryableExtensions
    {
        /// <summary>Adds the predicate only when the condition holds.</summary>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> source, bool condition, Expression<Func<T, bool>> predicate)
            => condition ? source.Where(predicate) : source;

        /// <summary>Highest value of the list; 0 (the default) when it is empty.</summary>
        public static T GetMaxOfCollection<T>(this List<T> list) => list.Count == 0 ? default : list.Max();
    }
}
