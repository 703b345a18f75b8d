/*
 * Profile base whose constructor calls Configure, where subclasses declare their maps.
 */
using AutoMapper;

namespace VelraTro.AutoMapper
{
    public abstract class AutoMapperConfiguration : Profile
    {
        public AutoMapperConfiguration()
            => Configure();

        public abstract void Configure();
    }
}
