/*
 * Extension methods map objects, sequences and paged lists through the shared mapper, then call
 * Clear on each result that is an IDataEntity. Single-object overloads use either the source's
 * runtime type or the generic types, and can fill an existing destination. Sequence overloads
 * clear every mapped item before returning.
 */
using VelraTro.Model;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Linq;

namespace System
{
    public static class ConvertHelper
    {
        /// <summary>
        /// A null source gives null. Only the items are mapped and cleared, while total count, page
        /// size and page index are copied unchanged.
        /// </summary>
        public static PagedList<TResultItem> Convert<TInItem, TResultItem>(this IPagedList<TInItem> source)
            => source == null
            ? null
            : new PagedList<TResultItem>(ClearAll(Mapper.Map<IEnumerable<TResultItem>>(source.Items)),
                                         source.TotalItemCount,
                                         source.PageSize,
                                         source.CurrentPageIndex);

        public static TDestination Convert<TDestination>(this object source)
        {
            if (source == null) return default;

            // Uses source.GetType(), so the mapping for the runtime type is chosen rather than one
            // for the declared object type.
            var result = (TDestination)Mapper.Map(source, source.GetType(), typeof(TDestination));

            if (result is IDataEntity entity)
            {
                entity.Clear();
            }

            return result;
        }

        public static TDestination Convert<TDestination>(this object source, TDestination destination)
        {
            // There is no null guard here, and source.GetType() needs a non-null source.
            var result = (TDestination)Mapper.Map(source, destination, source.GetType(), typeof(TDestination));

            if (result is IDataEntity entity)
            {
                entity.Clear();
            }

            return result;
        }

        public static TDestination Convert<TSource, TDestination>(this TSource source)
        {
            var result = Mapper.Map<TSource, TDestination>(source);

            if (result is IDataEntity entity)
            {
                entity.Clear();
            }

            return result;
        }

        public static TDestination Convert<TSource, TDestination>(this TSource source, TDestination destination)
        {
            var result = Mapper.Map<TSource, TDestination>(source, destination);

            if (result is IDataEntity entity)
            {
                entity.Clear();
            }

            return result;
        }

        /// <summary>
        /// Null or empty input gives null, not an empty sequence.
        /// </summary>
        public static IEnumerable<TDestination> ConvertAll<TSource, TDestination>(this IEnumerable<TSource> source)
            => source == null || source.Count() == 0 ? null : ClearAll(Mapper.Map<IEnumerable<TSource>, IEnumerable<TDestination>>(source));

        /// <summary>
        /// Returns the same reference it was given, including null.
        /// </summary>
        private static IEnumerable<T> ClearAll<T>(IEnumerable<T> items)
        {
            foreach (var item in items ?? Enumerable.Empty<T>())
            {
                if (item is IDataEntity entity)
                {
                    entity.Clear();
                }
            }

            return items;
        }

        /// <summary>
        /// Each access goes through GetMapper.
        /// </summary>
        private static AutoMapper.IMapper Mapper => AutoMapperConfigurationExtensions.GetMapper();
    }
}
