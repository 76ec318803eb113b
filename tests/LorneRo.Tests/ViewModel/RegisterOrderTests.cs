/*
 * Checks the order of the punch-list register. Items added to the sorted collection from
 * CreateItemsContainer come out newest first by ClientCreatedAt, whatever order they were added
 * in.
 */
using System;
using System.Linq;
using LorneRo.Shared.ViewModel;
using VelteVik.Common;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Xunit;

namespace LorneRo.Tests.ViewModel
{
    public class RegisterOrderTests
    {
        // The punch-list register, with its item list opened up to the test.
        private class PunchListRegister : ProjectPunchListsViewModel
        {
            public PunchListRegister(IProjectStateContainer project) : base(null, project) { }
            /// <summary>
            /// Gives the test the register's own items container.
            /// </summary>
            public SortedObservableCollection<ProjectPunchListViewModel> NewItems() => CreateItemsContainer();
        }

        [Fact]
        public void PunchListsAreListedNewestFirst()
        {
            var project = ProjectBed.Create();
            var register = new PunchListRegister(project);
            var items = register.NewItems();

            // Each item is dated on the given day of March 2024 at 08:00 UTC.
            ProjectPunchListViewModel Add(int id, int day)
            {
                var item = new ProjectPunchListViewModel(null, project, new PunchList
                {
                    Id = id,
                    Name = "Level " + id,
                    ClientCreatedAt = new DateTimeOffset(2024, 3, day, 8, 0, 0, TimeSpan.Zero)
                });
                items.Add(item);
                return item;
            }

            Add(1, 4);
            Add(2, 9);
            Add(3, 4);
            Add(4, 1);

            // Day 9 comes first, then the two made on the 4th as 3 before 1, then day 1.
            Assert.Equal(new[] { 2, 3, 1, 4 }, items.Select(item => item.Id).ToArray());
        }
    }
}
