/*
 * Tests the conversion helpers against a two-way Dto and Entity map registered once for the class.
 * Entity flips Changed on every Name assignment and resets it in Clear, so each test can tell
 * whether a helper cleared tracking after mapping: the Convert family is expected to, Map is not.
 * Null input, and for sequences empty input, is expected to give null.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using VelraTro.AutoMapper;
using VelraTro.Model;
using Xunit;

namespace VelraTro.Tests
{
    public class Dto
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Has no map of its own in TestProfile, so converting one relies on the Dto map being found
    /// from the runtime type.
    /// </summary>
    public class SubDto : Dto
    {
    }

    public class Entity : IDataEntity
    {
        private string _name;

        public bool Changed;

        public string Name { get => _name; set { _name = value; Changed = true; } }

        public void Clear() => Changed = false;
    }

    public class TestProfile : AutoMapperConfiguration
    {
        public override void Configure()
        {
            CreateMap<Dto, Entity>();
            CreateMap<Entity, Dto>();
        }
    }

    public class ConvertTests
    {
        // The mapper is cached on first use, so the profile is registered before any test runs.
        private static readonly IServiceCollection Services;

        /// <summary>
        /// Runs once before the first test touches the class, so every test sees the same
        /// registration.
        /// </summary>
        static ConvertTests()
            => Services = new ServiceCollection().AddAutoMapperProfile<TestProfile>().ConfigureAutoMapper();

        /// <summary>
        /// Returns a fresh array on each read, so Map flipping Changed in one assertion never leaks
        /// into another.
        /// </summary>
        private static Dto[] Dtos => new[] { new Dto { Name = "a" }, new Dto { Name = "b" } };

        [Fact]
        public void ContainerSharesTheMapperBuiltFromRegisteredProfiles()
        {
            var mapper = Services.BuildServiceProvider().GetRequiredService<IMapper>();

            // The container and the static accessor must hand out the very same mapper instance.
            Assert.Same(AutoMapperConfigurationExtensions.GetMapper(), mapper);
            Assert.Equal("a", mapper.Map<Entity>(new Dto { Name = "a" }).Name);
        }

        [Fact]
        public void ConvertObjectUsesRuntimeTypeAndClears()
        {
            object source = new SubDto { Name = "a" };
            var entity = source.Convert<Entity>();

            Assert.Equal("a", entity.Name);
            // Mapping set Name, which sets Changed, so false here shows Convert called Clear
            // afterwards.
            Assert.False(entity.Changed);
            Assert.Null(((object)null).Convert<Entity>());
        }

        [Fact]
        public void ConvertObjectIntoDestinationFillsAndClears()
        {
            var destination = new Entity();
            var entity = ((object)new Dto { Name = "a" }).Convert(destination);

            Assert.Same(destination, entity);
            Assert.Equal("a", entity.Name);
            Assert.False(entity.Changed);
        }

        [Fact]
        public void ConvertTypedMapsAndClears()
        {
            var entity = new Dto { Name = "a" }.Convert<Dto, Entity>();
            var destination = new Entity();
            // Converting into an existing destination is expected to return that same instance,
            // filled and cleared.
            var filled = new Dto { Name = "b" }.Convert<Dto, Entity>(destination);

            Assert.Equal("a", entity.Name);
            Assert.False(entity.Changed);
            Assert.Same(destination, filled);
            Assert.Equal("b", filled.Name);
            Assert.False(filled.Changed);
        }

        [Fact]
        public void ConvertAllMapsEveryItemAndGivesNullForNoItems()
        {
            var entities = Dtos.ConvertAll<Dto, Entity>();

            Assert.Equal(new[] { "a", "b" }, entities.Select(e => e.Name));
            Assert.All(entities, e => Assert.False(e.Changed));
            Assert.Null(((IEnumerable<Dto>)null).ConvertAll<Dto, Entity>());
            // An empty sequence gives null too, not an empty result.
            Assert.Null(new Dto[0].ConvertAll<Dto, Entity>());
        }

        [Fact]
        public void ConvertPagedListMapsItemsAndKeepsCounts()
        {
            var page = new PagedList<Dto>(Dtos, 12, 2, 3).Convert<Dto, Entity>();

            Assert.Equal(new[] { "a", "b" }, page.Items.Select(e => e.Name));
            Assert.All(page.Items, e => Assert.False(e.Changed));
            // Counts 12, 2 and 3 must pass through unchanged; only the items are mapped.
            Assert.Equal((12, 2, 3), (page.TotalItemCount, page.PageSize, page.CurrentPageIndex));
            Assert.Null(((IPagedList<Dto>)null).Convert<Dto, Entity>());
        }

        [Fact]
        public void MapKeepsTrackingState()
        {
            var entity = new Dto { Name = "a" }.Map<Dto, Entity>();
            var destination = new Entity();
            var entities = Dtos.Map<Dto, Entity>();
            var list = new List<Entity>();

            // Unlike Convert, Map is expected to leave Changed true, keeping the tracking state
            // that mapping produced.
            Assert.True(entity.Changed);
            Assert.Same(destination, new Dto { Name = "b" }.Map(destination));
            Assert.True(destination.Changed);
            Assert.All(entities, e => Assert.True(e.Changed));
            Assert.Equal(new[] { "a", "b" }, Dtos.Map<Dto, Entity>(list).Select(e => e.Name));
            Assert.Null(((Dto)null).Map<Dto, Entity>());
            Assert.Null(new Dto[0].Map<Dto, Entity>());
        }
    }
}
