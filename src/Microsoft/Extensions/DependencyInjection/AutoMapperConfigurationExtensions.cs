/*
 * Collects AutoMapper profile types in a static list and builds one shared mapper from them when
 * it is first requested. Both the DI registration and direct callers of GetMapper receive that
 * same instance.
 */
using VelraTro.AutoMapper;
using System;
using System.Collections.Generic;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AutoMapperConfigurationExtensions
    {
        private static AutoMapper.IMapper _mapper;
        private static readonly List<Type> _profiles = new List<Type>();

        /// <summary>
        /// Records only the profile type and returns services unchanged so calls can be chained.
        /// </summary>
        public static IServiceCollection AddAutoMapperProfile<TProfile>(this IServiceCollection services) where TProfile : AutoMapperConfiguration, new()
        {
            _profiles.Add(typeof(TProfile));

            return services;
        }

        public static IServiceCollection ConfigureAutoMapper(this IServiceCollection services)
        {
            services.AddSingleton(sp => GetMapper());

            return services;
        }

        /// <summary>
        /// The mapper is built once, so profiles registered after the first call are never added to
        /// it.
        /// </summary>
        public static AutoMapper.IMapper GetMapper()
            => _mapper ??= new AutoMapper.MapperConfiguration(cfg =>
            {
                foreach (var type in _profiles)
                {
                    cfg.AddProfile(type);
                }
            }).CreateMapper();
    }
}
