/*
 * Registers UserProfile with the service container, then shows the conversion helpers turning
 * users into DTOs and back, singly, as a list and as a page. User records each property
 * assignment, so the printed count shows whether conversion cleared tracking.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using VelraTro.AutoMapper;
using VelraTro.Model;

var provider = new ServiceCollection().AddAutoMapperProfile<UserProfile>().ConfigureAutoMapper().BuildServiceProvider();
var mapper = provider.GetRequiredService<IMapper>();
Console.WriteLine($"container holds the shared mapper: {mapper == AutoMapperConfigurationExtensions.GetMapper()}");

var dto = new User { Name = "Ann", Age = 30 }.Convert<UserDto>();
Console.WriteLine($"entity to dto: {dto.Name}, {dto.Age}");

// Mapping sets Name and Age, adding two entries unless Convert then calls Clear, as the tests
// expect it to.
var user = new UserDto { Name = "Bob", Age = 41 }.Convert<UserDto, User>();
Console.WriteLine($"dto to entity: {user.Name}, {user.Age}, changes tracked: {user.Changes.Count}");

var dtos = new[] { new UserDto { Name = "Cy", Age = 5 }, new UserDto { Name = "Di", Age = 7 } };
foreach (var item in dtos.ConvertAll<UserDto, User>())
    Console.WriteLine($"list item: {item.Name}, {item.Age}");

// The arguments give a total of 10, a page size of 2 and index 4, so the converted page prints
// page 4 of size 2, 10 in all.
var page = new PagedList<UserDto>(dtos, 10, 2, 4).Convert<UserDto, User>();
Console.WriteLine($"page {page.CurrentPageIndex} of size {page.PageSize}, {page.TotalItemCount} in all: {string.Join(", ", page.Items.Select(u => u.Name))}");

public class User : IDataEntity
{
    private string _name;
    private int _age;

    public List<string> Changes { get; } = new List<string>();

    /// <summary>
    /// Every assignment appends, so setting Name twice records it twice.
    /// </summary>
    public string Name { get => _name; set { _name = value; Changes.Add(nameof(Name)); } }

    public int Age { get => _age; set { _age = value; Changes.Add(nameof(Age)); } }

    public void Clear() => Changes.Clear();
}

public class UserDto
{
    public string Name { get; set; }

    public int Age { get; set; }
}

public class UserProfile : AutoMapperConfiguration
{
    public override void Configure()
    {
        CreateMap<User, UserDto>();
        CreateMap<UserDto, User>();
    }
}
