using System;
using System.Linq;
using BellaTra.Model;
using BellaTra.Model.Base;

namespace BellaTra
{
    /// <summary>
    /// Pops up a box for each open task that is late or whose reminder time has come, once per
    /// task (Task.OverdueNotified, Task.ReminderNotified). Runs on the window thread.
    /// </summary>
    public static class ReminderNotifications
    {
        private static NotificationsQueue Boxes = new NotificationsQueue();

        public static void SweepTasks()
        {
            foreach (Task task in Program.p.Tasks.Values.ToList())
            {
                if (task.Status == TaskStatusValue.Done || !task.Deadline.Valid)
                    continue;

                if (task.Deadline.IsLate())
                {
                    if (task.OverdueNotified)
                        continue;
                    // A late task needs no reminder any more.
                    task.OverdueNotified = true;
                    task.ReminderNotified = true;
                    Show(task, NotificationBoxType.Late);
                }
                else if (!task.ReminderNotified && ReminderTime(task) <= DateTime.Now)
                {
                    task.ReminderNotified = true;
                    Show(task, NotificationBoxType.Reminder);
                }
            }
        }

        /// <summary>
        /// The time the task's reminder is due; DateTime.MaxValue when it has none.
        /// </summary>
        private static DateTime ReminderTime(Task Task)
        {
            DateTime deadline = Task.Deadline.Value;
            switch (Task.Reminder)
            {
                case TaskReminderValue.FiveMinutesBefore: return deadline.AddMinutes(-5);
                case TaskReminderValue.FifteenMinutesBefore: return deadline.AddMinutes(-15);
                case TaskReminderValue.ThirtyMinutesBefore: return deadline.AddMinutes(-30);
                case TaskReminderValue.OneHourBefore: return deadline.AddHours(-1);
                case TaskReminderValue.TwoHoursBefore: return deadline.AddHours(-2);
                case TaskReminderValue.OneDayBefore: return deadline.AddDays(-1);
                case TaskReminderValue.TwoDaysBefore: return deadline.AddDays(-2);
                case TaskReminderValue.OnDateOfEvent: return deadline;
                default: return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// A click on the box opens the task; its button marks the task, as the program holds it
        /// then, complete.
        /// </summary>
        private static void Show(Task Task, NotificationBoxType Type)
        {
            Boxes.Add(Task.Title, Type,
                () => { if (Program.MainWindow != null && !Program.MainWindow.IsDisposed) Program.MainWindow.taskView.OpenTask(Task.id); },
                () => { if (Program.p.Tasks.ContainsKey(Task.id)) Program.p.Tasks[Task.id].SetStatus(TaskStatusValue.Done); });
        }
    }
}
