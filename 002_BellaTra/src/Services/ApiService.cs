using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using BellaTra.Model.Base;
using BellaTra.Model;
using BellaTra.Collections;
using BellaTra.Exceptions;
using BellaTra.Transport;

namespace BellaTra.Services
{
  public class ApiService
  {
    #region API Methods
	  public ApiDateTime Misc_Time(ITransport transport, string Token)
    {
      return ApiDateTime.FromJSON(transport.DoRequest("time", CreateBasicParamsList(Token)));
    }
		public UserList Tasks_Access(ITransport transport, string Token, long idTask)
		{
			if (idTask < 0)
				throw new InternalException ("Provided id for task must be greater than or equal to 0");
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return UserList.FromJSON(transport.DoRequest("tasks/access", list));
		}
		public ITask Tasks_View(ITransport transport, string Token, long idTask)
		{
			if (idTask < 0)
				throw new InternalException ("Provided id for task must be greater than or equal to 0");
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return Task.FromJSON(transport.DoRequest("tasks/view", list));
		}
		public TaskList Tasks_Showlist(ITransport transport, string Token,DateTime Since, int Page = -1)
		{
			if (Page == -1)
			{
				TaskList result = new TaskList();
				TaskList pageTasks;
				int pageNumber = 1;
				do
				{
					pageTasks = Tasks_Showlist (transport, Token, Since, pageNumber);
					if (pageTasks!=null) { result.AddRange (pageTasks); }
					pageNumber++;
				}
				while (pageTasks != null && pageTasks.Count >= 100);
				return result;
			}
			ParamList list = CreateBasicParamsList(Token);
			list.Add("page", Page.ToString ());
			if (Since != DateTime.MinValue) list.Add("since", Since.ToString () );
			return TaskList.FromJSON(transport.DoRequest("tasks/show_list", list));
		}
		public ITask Tasks_Create(ITransport transport, 
		                          string Token,
		                          string Title, 
		                          ApiDateTime Deadline,
		                          long idResponsible = -1,
		                          long idDashboard = -1,
		                          TaskReminderValue Reminder = TaskReminderValue.None, 
		                          TaskStatusValue Status = TaskStatusValue.Undone,
		                          float Star = 0f, 
		                          TaskRepeatingIntervalValue RepeatingInterval = TaskRepeatingIntervalValue.NULL, 
		                          long RepeatingValue = -1,
		                          long[] Labels = null)
		{
			if ((string.IsNullOrEmpty(Title)) || (Title.Trim() == ""))
				throw new BellaTra.Exceptions.UserException("Attempting to create a task with empty title");
			ParamList list = CreateBasicParamsList(Token);
			
			//Mandatory parameters	
			list.Add("title", Title.Trim());
			
			//Optional parameters
			if (Star != 0) list.Add("star", Star.ToString());
			if (idResponsible != -1) list.Add("id_responsible", idResponsible.ToString());
			if (idDashboard != -1) list.Add("id_dashboard", idDashboard.ToString());
			if (Deadline.Valid)
			{
				list.Add("deadline", Deadline.ToString());
			}
			list.Add("all_day", (Deadline.AllDay ? "1" : "0"));
			if (Reminder != TaskReminderValue.NULL) list.Add("reminder", ((int)Reminder).ToString());
			if (Status != TaskStatusValue.NULL) list.Add("status", ((int)Status).ToString());
			if (RepeatingInterval != TaskRepeatingIntervalValue.NULL)
			{ 
				list.Add("repeating_interval", ((int)RepeatingInterval));
			}
			if (RepeatingValue != -1) list.Add("repeating_value", RepeatingValue);
			if ((Labels != null)&&(Labels.Count() > 0))
			{
				for (int i = 0; i < Labels.Count(); i++)
				{
					list.Add("id_label[]", Labels[i].ToString());
				}
			}
			
			return Task.FromJSON(transport.DoRequest("tasks/create", list));
		}
		public IStatsResult Tasks_Delete(ITransport transport, string Token, long idTask)
		{ 
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return StatsResult.FromJSON(transport.DoRequest("tasks/delete", list));
		}
		public ITask Tasks_SetTitle(ITransport transport, string Token, long idTask, string Title)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("title", Title);
			return Task.FromJSON(transport.DoRequest("tasks/set_title", list));
		}
		public ITask Tasks_UnsetDeadline(ITransport transport, string Token, long idTask)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return Task.FromJSON(transport.DoRequest("tasks/unset_deadline", list));
		}
		public ITask Tasks_SetDeadline(ITransport transport, string Token, long idTask, ApiDateTime Deadline)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("deadline", Deadline.ToApiString());
			list.Add("all_day", (Deadline.AllDay ? "1" : "0"));
			return Task.FromJSON(transport.DoRequest("tasks/set_deadline", list));
		}
		public IStatsResult Tasks_NoteDelete(ITransport transport, string Token, long idNote)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_note", idNote);
			return StatsResult.FromJSON(transport.DoRequest("tasks/note_delete", list));
		}
		public INote Tasks_NoteCreate(ITransport transport, string Token, long idTask, string Message)
		{ 
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("message", Message);
			return Note.FromJSON(transport.DoRequest("tasks/note_create", list));
		}
		public INote Tasks_NoteCreate(ITransport transport, string Token, long idTask, string Message, string FileName, Stream FileStream)
		{ 
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("message", Message);
			list.Add(FileName, FileStream);
			return Note.FromJSON(transport.DoRequest("tasks/note_create", list));
		}
		public INote Tasks_NoteView(ITransport transport, string Token, long idNote)
		{ 
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_note", idNote);
			return Note.FromJSON(transport.DoRequest("tasks/note_view", list));
		}
		public ITask Tasks_UnsetRepeating(ITransport transport, string Token, long idTask)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return Task.FromJSON(transport.DoRequest("tasks/unset_repeating", list));
		}
		public ITask Tasks_SetRepeating(ITransport transport, string Token, long idTask, 
		                                TaskRepeatingIntervalValue RepeatingInterval, long RepeatingValue)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("repeating_interval", RepeatingInterval.ToString().ToLower());
			list.Add("repeating_value", RepeatingValue);
			return Task.FromJSON(transport.DoRequest("tasks/set_repeating", list));
		}
		public ITask Tasks_SetWorkspace(ITransport transport, string Token, long idTask, long idDashboard)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("id_dashboard", idDashboard);
			return Task.FromJSON(transport.DoRequest("tasks/set_workspace", list));
		}
		public ITask Tasks_SetStatus(ITransport transport, string Token, long idTask, TaskStatusValue Status)
		{
			if (Status == TaskStatusValue.NULL) throw new UserException("Attempting to set task status to a null value");
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("status", (int)Status);
			return Task.FromJSON(transport.DoRequest("tasks/set_status", list));
		}
		public ITask Tasks_SetReminder(ITransport transport, string Token, long idTask, TaskReminderValue Reminder)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("reminder", (int)Reminder);
			return Task.FromJSON(transport.DoRequest("tasks/set_reminder", list));
		}
		public ITask Tasks_SetStar(ITransport transport, string Token, long idTask, float Star)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("star", Star);
			return Task.FromJSON(transport.DoRequest("tasks/set_star", list));
		}
		public ITask Tasks_ChangeLabels(ITransport transport, string Token, long idTask, long[] idLabel)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			foreach (long l in idLabel)
				list.Add("id_label[]", l);
			return Task.FromJSON(transport.DoRequest("tasks/change_labels", list));
		}
		public ITask Tasks_UnsetResponsible(ITransport transport, string Token, long idTask)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return Task.FromJSON(transport.DoRequest("tasks/unset_responsible", list));
		}
		public ITask Tasks_SetResponsible(ITransport transport, string Token, long idTask, long idResponsible)
		{
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			list.Add("id_responsible", idResponsible);
			return Task.FromJSON(transport.DoRequest("tasks/set_responsible", list));
		}
#pragma warning disable 1591
		public UserList Tasks_Privacy(ITransport transport, string Token, long idTask)
		{ 
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_task", idTask);
			return UserList.FromJSON(transport.DoRequest("tasks/privacy", list));
		}
#pragma warning restore 1591


    public LabelList Labels_Showlist(ITransport transport, string Token, long idDashboard, DateTime Since)
    {
      ParamList list = CreateBasicParamsList(Token);
      if (idDashboard > -1) list.Add("id_dashboard", idDashboard);
      if (Since != DateTime.MinValue) list.Add("since", Since.ToString());
      return LabelList.FromJSON(transport.DoRequest("labels/show_list", list));
    }
    public ILabel Labels_View(ITransport transport, string Token, long idLabel)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_label", idLabel);
      return Label.FromJSON(transport.DoRequest("labels/view", list));
    }
    public IStatsResult Labels_Delete(ITransport transport, string Token, long idLabel)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_label", idLabel);
      return StatsResult.FromJSON(transport.DoRequest("labels/delete", list));
    }
    public ILabel Labels_SetTitle(ITransport transport, string Token, long idLabel, string Title)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_label", idLabel);
      list.Add("title", Title);
			return Label.FromJSON(transport.DoRequest("labels/set_title", list));
    }
    public ILabel Labels_Create(ITransport transport, string Token, long idDashboard, string Title)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      list.Add("title", Title);
			return Label.FromJSON(transport.DoRequest("labels/create", list));
    }

		public DashboardList Dashboards_Showlist(ITransport transport, string Token)
    {
      ParamList list = CreateBasicParamsList(Token);
      return DashboardList.FromJSON(transport.DoRequest("dashboards/show_list", list));
    }
    public UserList Dashboards_Access (ITransport transport, string Token, long idDashboard)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      return UserList.FromJSON (transport.DoRequest("dashboards/access", list));
    }
    public IStatsResult Dashboards_Delete(ITransport transport, string Token, long idDashboard)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      return StatsResult.FromJSON(transport.DoRequest("dashboards/delete",list));
    }
    public IStatsResult Dashboards_Leave(ITransport transport, string Token, long idDashboard, long idUser = -1, long idUserDelegate = -1)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      if (idUser != -1) list.Add("id_user", idUser);
      if (idUserDelegate != -1) list.Add("id_user_delegate", idUserDelegate);
      return StatsResult.FromJSON(transport.DoRequest("dashboards/leave", list));
    }
    public IStatsResult Dashboards_Refuse(ITransport transport, string Token, long idDashboard)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      return StatsResult.FromJSON(transport.DoRequest("dashboards/refuse", list));
    }
    public IDashboard Dashboards_SetTitle(ITransport transport, string Token, long idDashboard, string Title)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      list.Add("title", Title);
      return Dashboard.FromJSON(transport.DoRequest("dashboards/set_title", list));
    }
    public IDashboard Dashboards_Create(ITransport transport, string Token, string Title)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("title", Title);
      return Dashboard.FromJSON(transport.DoRequest("dashboards/create", list));
    }
    public IDashboard Dashboards_Confirm(ITransport transport, string Token, long idDashboard)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      return Dashboard.FromJSON(transport.DoRequest("dashboards/confirm", list));
    }
    public IDashboard Dashboards_InviteUserById(ITransport transport, string Token, long idDashboard, long idUserTo)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      list.Add("id_user_to", idUserTo);
      return Dashboard.FromJSON(transport.DoRequest("dashboards/invite_user_by_id", list));
    }
    public IDashboard Dashboards_InviteUserByEmail(ITransport transport, string Token, long idDashboard, string Email)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      list.Add("email", Email);
      return Dashboard.FromJSON(transport.DoRequest("dashboards/invite_user_by_email", list));
    }
    public IDashboard Dashboards_SetSmartLabels(ITransport transport, string Token, long idDashboard, bool Activated)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      list.Add("value", (Activated ? "1" : "0"));
      return Dashboard.FromJSON(transport.DoRequest("dashboards/set_smart_labels", list));
    }
    public IDashboard Dashboards_View(ITransport transport, string Token, long idDashboard)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      return Dashboard.FromJSON(transport.DoRequest("dashboards/view", list));
    }

    public UserList Users_Colleagues(ITransport transport, string Token)
    {
      return UserList.FromJSON(transport.DoRequest("users/colleagues", CreateBasicParamsList(Token)));
    }

		public UserLogin Users_Login(ITransport transport, string Username, string Password)
    {
			#if DEBUG
			Debug.WriteLine("Logging in " + Username + " ...");
			#endif
			ParamList list = new ParamList();
      list.Add("email",Username);
      list.Add("password", Password);
			return UserLogin.FromJSON(transport.DoRequest("users/login", list));
    }
    public UserLogin Users_FBLogin(ITransport transport, long FBUID, string FBAccessToken)
    {
			#if DEBUG
			Debug.WriteLine("Logging in...");
			#endif
			ParamList list = new ParamList();
      list.Add("fb_uid", FBUID);
      list.Add("fb_access_token", FBAccessToken);
			return UserLogin.FromJSON(transport.DoRequest("users/login", list));
    }
    public IUser Users_Signup(ITransport transport, string Email, string Firstname, string Lastname, string Password, string Timezone, long FBUID = -1)
    {
      ParamList list = new ParamList();
      list.Add("email",Email);
      list.Add("firstname",Firstname);
      list.Add("lastname", Lastname);
      list.Add("password", Password);
      list.Add("timezone", Timezone);
      if (-1 != FBUID) list.Add("fbuid", FBUID);
			return User.FromJSON(transport.DoRequest("users/signup", list));
    }
    public IUser Users_View(ITransport transport, string Token, long idColleague)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_colleague", idColleague);
      return User.FromJSON(transport.DoRequest("users/view", list));
    }
    public IUser Users_View(ITransport transport, string Token)
    {
      return User.FromJSON(transport.DoRequest("users/view", CreateBasicParamsList(Token)));
    }
    public IUser Users_AttachFacebookId(ITransport transport, string Token, long FBUID = -1)
    {
      ParamList list = CreateBasicParamsList(Token);
      if (FBUID != -1) list.Add("fb_uid", FBUID);
      return User.FromJSON(transport.DoRequest("users/attach_facebook_id", list));
    }
    public IUser Users_DetachFacebookId(ITransport transport, string Token, long FBUID = -1)
    {
      ParamList list = CreateBasicParamsList(Token);
      if (FBUID != -1) list.Add("fb_uid", FBUID);
      return User.FromJSON (transport.DoRequest("users/detach_facebook_id", list));
    }
    public IUser Users_SetTimezone(ITransport transport, string Token, string Timezone)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("timezone", Timezone);
			return User.FromJSON (transport.DoRequest("users/set_timezone", list));
    }
		public IUser Users_SetDefaultDashboard(ITransport transport, string Token, long idDashboard)
		{
			Console.WriteLine("Making default workspace " + idDashboard.ToString() + "." + 
			                    Program.p.Dashboards[idDashboard].Title);
			ParamList list = CreateBasicParamsList(Token);
			list.Add("id_dashboard", idDashboard);
			return User.FromJSON(transport.DoRequest("users/set_default_dashboard", list));
		}

    public ActivityList Activities_ShowActivities(ITransport transport, string Token, long idDashboard = -1, long LastId = -1)
    {
      ParamList list = CreateBasicParamsList(Token);
      if (idDashboard != -1) list.Add("id_dashboard", idDashboard);
      if (LastId != -1) list.Add("last_id", LastId);
			return ActivityList.FromJSON (transport.DoRequest("activities/show_activities", list));
    }
    public ActivityList Activities_ShowNotifications(ITransport transport, string Token, long idDashboard = -1, long LastId = -1)
    {
      ParamList list = CreateBasicParamsList(Token);
      if (idDashboard != -1) list.Add("id_dashboard", idDashboard);
      if (LastId != -1) list.Add("last_id", LastId);
			return ActivityList.FromJSON(transport.DoRequest("activities/show_notifications", list));
    }
    public ActivityList Activities_NotificationsSetRead(ITransport transport, string Token, long idDashboard, long LastId)
    {
      ParamList list = CreateBasicParamsList(Token);
      list.Add("id_dashboard", idDashboard);
      list.Add("last_id", LastId);
			return ActivityList.FromJSON(transport.DoRequest("activities/notifications_set_read", list));
    }

    #endregion

    #region Static methods

    /// <summary>
    /// Builds a ParamList that contains the provided ApiToken
    /// </summary>
    /// <param name="Token">a valid API Token</param>
    /// <returns></returns>
    private ParamList CreateBasicParamsList(string Token)
    {
      return new BellaTra.Collections.ParamList() { {"token", Token } };
    }
   #endregion
  }
}
