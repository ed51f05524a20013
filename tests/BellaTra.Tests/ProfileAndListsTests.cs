/*
 * Tests for saving and reloading an account's profile file, and for how the master task and user
 * lists merge incoming syncs and answer filters. Each test works on the shared static profile
 * `Program.p`. The constructor clears that profile so that one test's data never reaches the next,
 * because xUnit builds a new instance for every test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BellaTra.Collections;
using BellaTra.Model;
using BellaTra.Model.Filters;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// The profile file of an account, and the master lists that syncs merge into.
    /// </summary>
    public class ProfileAndListsTests
    {
        public ProfileAndListsTests()
        {
            // xUnit runs this before every test, so every test starts from an empty `Program.p`.
            Program.ClearProfile();
        }

        [Fact]
        public void ProfileIsSavedAndLoadedBackForItsEmail()
        {
            // A new GUID makes every run use a fresh profile file. The mixed case lets the later
            // checks look the file up with the email in other cases.
            string email = "Profile." + Guid.NewGuid().ToString("N") + "@Example.com";
            Profile p = Program.p;
            var me = new User { id = 7, Firstname = "Ann", Email = email };
            p.Email = email;
            p.Self = me;
            p.Users[7] = me;
            p.Dashboards[3] = new Dashboard { id = 3, Title = "Home", AccessList = new UserList { me } };
            p.Labels[4] = new Label("urgent", Color.Red, 3) { id = 4 };
            p.Tasks[11] = new Task { id = 11, Title = "Write report", idDashboard = 3, idLabels = { 4 } };
            p.Activities.Add(new Activity("Ann created a task") { id = 21, idTask = 11 });
            // The `finally` block deletes the profile file even when an assertion fails.
            try
            {
                Program.SaveProfile();
                // The file is named after the email whatever its case.
                Assert.True(Program.CheckForProfile(email.ToUpperInvariant()));

                // Clearing first means that every value checked below must have come from the file
                // rather than from memory.
                Program.ClearProfile();
                // This is set after the clear and before the load, so the check on the token at
                // the end can prove that loading did not overwrite it.
                p.Token = "current-token";
                // Loading by the lower-case email must find the file saved under the mixed-case
                // email.
                Program.LoadProfile(email.ToLowerInvariant());

                Assert.Equal(email, p.Email);
                Assert.Equal("Ann", p.Self.Firstname);
                Assert.Equal("Ann", p.Users[7].Firstname);
                Assert.Equal("Home", p.Dashboards[3].Title);
                // The dashboard's access list must come back holding user 7.
                Assert.Equal(7, p.Dashboards[3].AccessList.Single().id);
                Assert.Equal("urgent", p.Labels[4].Title);
                // The colours are compared by their ARGB values. A named `Color` and one rebuilt
                // from stored numbers are not equal under `Color`'s own equality even when they
                // show the same colour.
                Assert.Equal(Color.Red.ToArgb(), p.Labels[4].Color.ToArgb());
                Assert.Equal("Write report", p.Tasks[11].Title);
                // Label ids stored on the task come back as a plain list of longs.
                Assert.Equal(new long[] { 4 }, p.Tasks[11].idLabels);
                Assert.Equal("Ann created a task", p.Activities.Single().Message);
                // Loading keeps the token of the login in progress.
                Assert.Equal("current-token", p.Token);
            }
            finally
            {
                File.Delete(Program.GetProfileName(email));
            }
        }

        [Fact]
        public void TaskListSyncDropsDeletedReplacesAndAddsThenFilters()
        {
            MasterTaskList tasks = Program.p.Tasks;
            // The first sync seeds tasks 1 and 2.
            tasks.SyncWith(new TaskList
            {
                new Task { id = 1, Title = "Old", idDashboard = 5 },
                new Task { id = 2, Title = "Buy milk", idDashboard = 5 },
            });

            // In the second sync, task 1 comes back marked `Deleted`, task 2 comes back changed,
            // and tasks 3 and 4 are new.
            tasks.SyncWith(new TaskList
            {
                new Task { id = 1, Deleted = true },
                new Task { id = 2, Title = "Buy oat milk", idDashboard = 5 },
                new Task { id = 3, Title = "Buy bread", idDashboard = 6 },
                new Task { id = 4, Title = "Call Bob", idDashboard = 5 },
            });

            // Traced: task 1 is dropped, task 2 is replaced, and tasks 3 and 4 are added. That
            // leaves keys 2, 3 and 4.
            Assert.Equal(new long[] { 2, 3, 4 }, tasks.Keys.OrderBy(k => k));
            Assert.Equal("Buy oat milk", tasks[2].Title);

            // The text is "BUY " in capitals, so a match must ignore case. Task 3 matches the text
            // but sits on dashboard 6, and task 4 ("Call Bob") does not match the text, so only
            // task 2 is left.
            TaskList found = tasks.GetTasks(new TaskFilter("BUY ") { idCurrentDashboard = 5 });
            Assert.Equal(new long[] { 2 }, found.Select(t => t.id));
        }

        [Fact]
        public void CompleteUserSyncDropsMissingUsersAndDashboardListsItsAccessList()
        {
            MasterUserList users = Program.p.Users;
            // The `false` flag merges without removing anything, so users 1, 2 and 3 are all
            // present afterwards.
            users.SyncWith(new UserList { new User { id = 1 }, new User { id = 2 }, new User { id = 3 } }, false);

            // The `true` flag marks a complete list: user 2 is missing from it and is dropped, and
            // user 3's new first name replaces the old one.
            users.SyncWith(new UserList { new User { id = 1 }, new User { id = 3, Firstname = "New" } }, true);

            Assert.Equal(new long[] { 1, 3 }, users.Keys.OrderBy(k => k));
            Assert.Equal("New", users[3].Firstname);

            var dashboard = new Dashboard { id = 9, AccessList = new UserList { new User { id = 3 }, new User { id = 8 } } };
            // The access list names users 3 and 8, but only user 3 is in the master list, so only
            // user 3 is returned.
            Assert.Equal(new long[] { 3 }, users.GetList(dashboard).Select(u => u.id));
            // A null dashboard returns every user in the master list. The ids are sorted because
            // the list's order is not fixed.
            Assert.Equal(new long[] { 1, 3 }, users.GetList(null).Select(u => u.id).OrderBy(i => i));
        }
    }
}
