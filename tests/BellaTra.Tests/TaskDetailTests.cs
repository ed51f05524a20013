/*
 * Tests of what the task detail view `ctlTaskView` does to a task, checked against the `StandIn`
 * service's stored state. The test signs up, creates a task on the service, logs in and fully
 * syncs, and then opens the task in the view. It adds a note with a small file and then deletes
 * it, sets and clears a weekly repeat, and reads the task's access list. Each step goes through
 * the action queue and is checked both in the service's state and in the local profile. A main
 * window is built for every test and closed in `Dispose` with `StandIn.CloseMainWindow`.
 */
using System;
using System.IO;
using System.Linq;
using BellaTra.Controllers;
using BellaTra.Model;
using BellaTra.Model.Base;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BellaTra.Tests
{
    /// <summary>
    /// What the task detail (ctlTaskView) does to its task: notes with files, repeats, and who can
    /// see the task.
    /// </summary>
    [Collection("StandIn")]
    public class TaskDetailTests : IDisposable
    {
        private readonly StandIn service;
        private readonly string file = Path.Combine(Path.GetTempPath(), "invoice-" + Guid.NewGuid().ToString("N") + ".txt");

        public TaskDetailTests(StandIn service)
        {
            this.service = service;
            service.PointAppHere();
            Program.ClearProfile();
            // The view and the controller calls below run with a main window in place.
            Program.MainWindow = new frmMain();
        }

        public void Dispose()
        {
            // `Dispose` runs after every test. It closes the window and removes the temporary file
            // the test writes.
            StandIn.CloseMainWindow();
            File.Delete(file);
        }

        /// <summary>
        /// Wraps a queue job that returns `bool`: the job must return true, and the test waits
        /// until the queue is done.
        /// </summary>
        private static void Run(Func<bool> job) => StandIn.RunQueue(() => Assert.True(job()));

        [Fact]
        public void ANoteWithAFileComesAndGoesARepeatIsSetAndClearedAndTheOwnerCanSeeTheTask()
        {
            string email = StandIn.NewEmail();
            string token = service.SignUp(email, "pw", "Ann");
            long id = (long)service.Post("tasks/create", "token", token, "title", "Pay rent")["task"]["id_task"];
            Program.p.Queue.Login(email, "pw");
            StandIn.RunQueue(() => SyncController.FullSynchronize());
            var view = new ctlTaskView();
            view.OpenTask(id);
            Assert.Equal(id, view.idCurrent);
            // Seven bytes make the expected `file_size` of 7 easy to check.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4, 5, 6, 7 });

            // As the view's Add Note button does: the note, then a reload of the task. The task's
            // note is the service's once it is created, before the reload.
            Task task = Program.p.Tasks[id];
            StandIn.RunQueue(() => Assert.True(task.CreateNote(new Note("Invoice attached", file))));
            // The service stores notes keyed by id, so its values are searched for the one note on
            // this task.
            JToken stored = service.State()["notes"].Values().Single(n => (long)n["id_task"] == id);
            Assert.Equal(Path.GetFileName(file), (string)stored["file_name"]);
            Assert.Equal(7, (int)stored["file_size"]);
            Assert.Equal("Invoice attached", (string)stored["message"]);
            // The note on the local task already carries the service's id before any refresh.
            Assert.Equal((long)stored["id"], Assert.Single(task.Notes).id);
            Run(() => task.Refresh());
            Note note = Assert.Single(Program.p.Tasks[id].Notes);
            Assert.Equal((long)stored["id"], note.id);
            Assert.EndsWith("/files/" + note.id + "/" + Path.GetFileName(file), note.FileURL);

            Run(() => TaskController.DeleteNote(note));
            // The service keeps the note but flags it as deleted, while the local task's note list
            // becomes empty.
            Assert.True((bool)service.State()["notes"][note.id.ToString()]["deleted"]);
            Assert.Empty(Program.p.Tasks[id].Notes);

            (string, int) Repeat() { JToken t = service.State()["tasks"][id.ToString()]; return ((string)t["repeating_interval"], (int)t["repeating_value"]); }
            // The task is read again from the master list, so the repeat is set on the task as it
            // stands after the refresh and the deletion.
            task = Program.p.Tasks[id];
            Run(() => task.SetRepeating(TaskRepeatingIntervalValue.Week, 2));
            // A repeat of every second week is stored on the service as ("week", 2).
            Assert.Equal(("week", 2), Repeat());
            Run(() => task.UnsetRepeating());
            // Clearing the repeat leaves an empty interval and a value of 0.
            Assert.Equal(("", 0), Repeat());

            // The list the privacy window shows.
            var access = Program.Api.Tasks_Access(Program.Transport, Program.p.Token, id);
            // The access list holds only the owner's email.
            Assert.Equal(new[] { email }, access.Select(u => u.Email));
        }
    }
}
