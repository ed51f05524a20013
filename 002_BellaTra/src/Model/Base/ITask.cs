using System.Collections.Generic;
namespace BellaTra.Model.Base
{
  /// <summary>
  /// Represents a task in Welrevo. A task may represent an event, a note, or a have subtasks.
  /// </summary>
  public interface ITask : IDataObject
  {
    /// <summary>
    /// Unique Welrevo ID representing the database index for the dashboard that this task is located inside.
    /// </summary>
    long idDashboard { get; set; }

    /// <summary>
    /// Unique Welrevo ID representing the database index for the user who created this task.
    /// </summary>
    long idCreator { get; set; }

    /// <summary>
    /// Unique Welrevo ID representing the database index for the user this task is assigned to.
    /// </summary>
    long idResponsible { get; set; }

    /// <summary>
    /// Unique Welrevo ID representing the database index for the user who last changed the status on this task.
    /// </summary>
    long idLastChange { get; set; }

    /// <summary>
    /// The time this task was created.
    /// </summary>
    ApiDateTime TimeCreated { get; set; }

    /// <summary>
    /// The deadline of this task.
    /// </summary>
    ApiDateTime Deadline { get; set; }

    /// <summary>
    /// The last time the status of this task was changed.
    /// </summary>
    ApiDateTime TimeLastChange { get; set; }

    /// <summary>
    /// The title of this task.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Indicates if this task has been "Starred" or flagged by the user that last changed the status on this task.
    /// </summary>
    int Star { get; set; }

    /// <summary>
    /// The current status of this task.
    /// </summary>
    TaskStatusValue Status { get; set; }

    /// <summary>
    /// The reminder configuration for this task.
    /// </summary>
    TaskReminderValue Reminder { get; set; }

    /// <summary>
    /// The repeating behaviour for this task.
    /// </summary>
    TaskRepeatingIntervalValue RepeatingInterval { get; set; }

    /// <summary>
    /// Additional value for the repeating behaviour for this task.
    /// </summary>
    long RepeatingValue { get; set; }

    /// <summary>
    /// Indicates if this task has been marked as a "HOT" or "High Priority" task.
    /// </summary>
    bool Hot { get; set; }

    /// <summary>
    /// Indicates if this task is to be publically visable to somebody using the web interface.
    /// </summary>
    bool Public { get; set; }

    /// <summary>
    /// API enum value representing the type of data for this task. 
    /// 0 = Task
    /// 1 = Email
    /// 2 = FB
    /// 3 = IPhone
    /// 4 = Twitter
    /// </summary>
    int From { get; set; }

    /// <summary>
    /// ID List representing the tags applied on this task, if any.
    /// </summary>
    List<long> idLabels { get; set; }

    /// <summary>
    /// List of notes.
    /// </summary>
    List<Note> Notes { get; set; }

    /// <summary>
    /// Users attached to this task under the name Privacy. Unlike idLabels, which holds ids, this
    /// list holds full User objects. Being a settable reference, it can be null as well as empty,
    /// so callers should check for both before iterating.
    /// </summary>
    List<User> Privacy { get; set; }

    /// <summary>
    /// True if the 'task is overdue' notification has already been shown.
    /// </summary>
    bool OverdueNotified { get; set; }

    /// <summary>
    /// True if the reminder notification has already been shown.
    /// </summary>
    bool ReminderNotified { get; set; }

  }

  /// <summary>
  /// Enum representing the various status types a task can have.
  /// </summary>
  public enum TaskStatusValue
  {
    /// <summary>
    /// NULL VALUE - PLACEHOLDER
    /// </summary>
    NULL = -1,

    /// <summary>
    /// Task is currently in a 'not completed' status.
    /// </summary>
    Undone = 1,

    /// <summary>
    /// Task is currently in a 'completed' status.
    /// </summary>
    Done = 2,
  }

  /// <summary>
  /// Enum representing the various reminder times a task can have.
  /// </summary>
  public enum TaskReminderValue
  {
    /// <summary>
    /// NULL VALUE - PLACEHOLDER
    /// </summary>
    NULL = -1,

    /// <summary>
    /// Task will not generate any sort of reminder.
    /// </summary>
    None = 0,

    /// <summary>
    /// Alarm is scheduled 5 minutes before the deadline of the task.
    /// </summary>
    FiveMinutesBefore = 1,

    /// <summary>
    /// Alarm is scheduled 15 minutes before the deadline of the task.
    /// </summary>
    FifteenMinutesBefore = 2,

    /// <summary>
    /// Alarm is scheduled 30 minutes before the deadline of the task.
    /// </summary>
    ThirtyMinutesBefore = 3,

    /// <summary>
    /// Alarm is scheduled 1 hour before the deadline of the task.
    /// </summary>
    OneHourBefore = 4,

    /// <summary>
    /// Alarm is scheduled 2 hours before the deadline of the task.
    /// </summary>
    TwoHoursBefore = 5,

    /// <summary>
    /// Alarm is scheduled 1 day before the deadline of the task.
    /// </summary>
    OneDayBefore = 6,

    /// <summary>
    /// Alarm is scheduled 2 days before the deadline of the task.
    /// </summary>
    TwoDaysBefore = 7,

    /// <summary>
    /// Alarm is scheduled as the deadline of the task.
    /// </summary>
    OnDateOfEvent = 8,
  }

  /// <summary>
  /// Enum representing the possible repeat behaviours a task can have.
  /// </summary>
  public enum TaskRepeatingIntervalValue
  {
    /// <summary>
    /// NULL VALUE - PLACEHOLDER
    /// </summary>
    NULL = -1,

    /// <summary>
    /// Task is set to repeat daily.
    /// </summary>
    Day = 0,

    /// <summary>
    /// Task is set to repeat weekly.
    /// </summary>
    Week = 1,

    /// <summary>
    /// Task is set to repeat monthly.
    /// </summary>
    Month = 2,

    /// <summary>
    /// Task is set to repeat yearly.
    /// </summary>
    Year = 3,

    /// <summary>
    /// Task is set to repeat on every weekday.
    /// </summary>
    Weekday = 4,

    /// <summary>
    /// Task is set to repeat every Sunday.
    /// </summary>
    Sunday = 5,

    /// <summary>
    /// Task is set to repeat every Monday.
    /// </summary>
    Monday = 6,

    /// <summary>
    /// Task is set to repeat every Tuesday.
    /// </summary>
    Tuesday = 7,

    /// <summary>
    /// Task is set to repeat every Wednesday.
    /// </summary>
    Wednesday = 8,

    /// <summary>
    /// Task is set to repeat every Thursday.
    /// </summary>
    Thursday = 9,

    /// <summary>
    /// Task is set to repeat every Friday.
    /// </summary>
    Friday = 10,

    /// <summary>
    /// Task is set to repeat every Saturday.
    /// </summary>
    Saturday = 11,

    /// <summary>
    /// Task is set to repeat every January.
    /// </summary>
    January = 12,

    /// <summary>
    /// Task is set to repeat every February.
    /// </summary>
    February = 13,

    /// <summary>
    /// Task is set to repeat every March.
    /// </summary>
    March = 14,

    /// <summary>
    /// Task is set to repeat every April.
    /// </summary>
    April = 15,

    /// <summary>
    /// Task is set to repeat every May.
    /// </summary>
    May = 16,

    /// <summary>
    /// Task is set to repeat every June.
    /// </summary>
    June = 17,

    /// <summary>
    /// Task is set to repeat every July.
    /// </summary>
    July = 18,

    /// <summary>
    /// Task is set to repeat every August.
    /// </summary>
    August = 19,

    /// <summary>
    /// Task is set to repeat every September.
    /// </summary>
    September = 20,

    /// <summary>
    /// Task is set to repeat every October.
    /// </summary>
    October = 21,

    /// <summary>
    /// Task is set to repeat every November
    /// </summary>
    November = 22,

    /// <summary>
    /// Task is set to repeat every December.
    /// </summary>
    December = 23,
  }
}
