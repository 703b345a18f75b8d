/*
 * Map extension methods over single objects and sequences forward to the shared mapper, with null
 * guards around each call. A null source yields default, and a null or empty sequence yields null.
 * This holds even when a destination was passed, and that destination is then left as it was.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Linq;

namespace VelraTro.AutoMapper
{
    /// <summary>
    /// Every call goes through GetMapper, so the first use here also builds the mapper from
    /// whatever profiles are registered at that moment.
    /// </summary>
    public static class MapperExtensions
    {
        /// <summary>
        /// 默认单个实例的映射规则
        /// </summary>
        /// <param name="source">数据源</param>
        /// <returns>返回转换后的数据</returns>
        public static TDesc Map<TSource, TDesc>(this TSource source)
            => source == null ? default : AutoMapperConfigurationExtensions.GetMapper().Map<TSource, TDesc>(source);

        /// <summary>
        /// 默认单个实例的转换方式，并将替换输出，而不是每次都构建新的输出
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="desc">输出的目标</param>
        /// <returns>返回转换后的数据</returns>
        public static TDesc Map<TSource, TDesc>(this TSource source, TDesc desc)
            => source == null ? default : AutoMapperConfigurationExtensions.GetMapper().Map<TSource, TDesc>(source, desc);

        /// <summary>
        /// 默认集合实例的映射规则
        /// </summary>
        public static IEnumerable<TDesc> Map<TSource, TDesc>(this IEnumerable<TSource> sources)
            => sources != null && sources.Any() ? AutoMapperConfigurationExtensions.GetMapper().Map<IEnumerable<TSource>, IEnumerable<TDesc>>(sources) : null;

        /// <summary>
        /// 默认集合实例的转换方式，并将替换输出，而不是每次都构建新的输出
        /// </summary>
        /// <param name="sources">源</param>
        /// <param name="desc">输出的目标</param>
        /// <returns>返回转换后的数据</returns>
        public static IEnumerable<TDesc> Map<TSource, TDesc>(this IEnumerable<TSource> sources, IEnumerable<TDesc> desc)
            => sources != null && sources.Any() ? AutoMapperConfigurationExtensions.GetMapper().Map<IEnumerable<TSource>, IEnumerable<TDesc>>(sources, desc) : null;
    }
}
