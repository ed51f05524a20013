/*
 * Holds one dashboard as read from the API and keeps the program's shared collections consistent
 * when its id changes. FromJSON reads every field from the "dashboard" object and turns any
 * failure into a ParseException. SetId rekeys this dashboard in Program.p.Dashboards and rewrites
 * the dashboard id on every task, label, user default and activity that points at the old id, plus
 * the current filter. The remaining methods only pass this dashboard or its id on to
 * DashboardController or UserController and return their result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using BellaTra.Model.Base;
using BellaTra.Collections;
using BellaTra.Exceptions;
using BellaTra.Controllers;

namespace BellaTra.Model
{
	[Serializable]
	public class Dashboard : IDashboard, IDataObject
	{
		public long id { get; set; }
		public bool Deleted { get; set; }

		public long idCreator { get; set; }
		public string Title { get; set; }
		public bool WriteOK { get; set; }
		public ApiDateTime TimeLastChange { get { return _TimeLastChange; } set { _TimeLastChange = value; } }
		private ApiDateTime _TimeLastChange = new ApiDateTime();
		public UserList AccessList { get { return _AccessList; } set { _AccessList = value; } }
		private UserList _AccessList = new UserList();
		public bool SmartLabels { get; set; }
		public bool NeedsUpgrade { get; set; }
		public DashboardStatusValue Status { get; set; }

		public long idUserDelegate { get; set; }
		public long idInviteUser { get; set; }
		public string InviteUserEmail { get; set; }


	    public static Dashboard FromJSON(string JSONString)
		{
			try
			{
				JObject BaseJSON = JObject.Parse(JSONString);

				// The access list is parsed from the text of the whole "dashboard" object; if that
				// object is absent, SelectToken yields null, ToString throws, and the catch below
				// reports it as a ParseException.
				Dashboard newDashboard = new Dashboard
				{
					id = ApiHelper.IdFromToken(BaseJSON.SelectToken("dashboard.id_dashboard")),
					idCreator = ApiHelper.IdFromToken(BaseJSON.SelectToken("dashboard.id_creator")),
					Title = ApiHelper.StringFromToken(BaseJSON.SelectToken("dashboard.title")),
					WriteOK = ApiHelper.FlagFromToken(BaseJSON.SelectToken("dashboard.write_ok")),
					TimeLastChange = ApiHelper.DateFromToken(BaseJSON.SelectToken("dashboard.time_lastchange")),
					Status = ApiHelper.DashboardStatusFromToken(BaseJSON.SelectToken("dashboard.status")),
					Deleted = ApiHelper.FlagFromToken(BaseJSON.SelectToken("dashboard.deleted")),
					SmartLabels = ApiHelper.FlagFromToken(BaseJSON.SelectToken("dashboard.smart_labels")),
					NeedsUpgrade = ApiHelper.FlagFromToken(BaseJSON.SelectToken("dashboard.needs_upgrade")),
					AccessList = UserList.FromJSON(BaseJSON.SelectToken("dashboard").ToString())
				};


				return newDashboard;
			}
			catch(Exception e)
			{
				// The original exception is kept as the inner exception, and its message is
				// appended to this one.
				throw new ParseException("Cannot Parse Dashboard from JSON -- " + e.Message, e);
			}
		}

		//Handles the case where the id could be fail or could be a new successful ID
		public void SetId(long NewId)
		{
			// Captured before anything changes, because every loop below matches against the old
			// id and id itself is only replaced at the end.
			long OldId = id;

			//Replace this dashboard
			if (Program.p.Dashboards.ContainsKey(OldId))
				Program.p.Dashboards.Remove(OldId);

			// Removing before adding lets NewId equal OldId: the entry is removed and put back
			// under the same key.
			Program.p.Dashboards.Add(NewId, this);

			//Replace any tasks
			foreach(KeyValuePair<long, Task> IterTask in Program.p.Tasks)
			{
				// Only the values' properties change, never the collection itself, so the foreach
				// enumeration stays valid.
				if (IterTask.Value.idDashboard == OldId)
					IterTask.Value.idDashboard = NewId;
			}

			//Replace any labels
			foreach (KeyValuePair<long, Label> IterLabel in Program.p.Labels)
			{
				if (IterLabel.Value.idDashboard == OldId)
					IterLabel.Value.idDashboard = NewId;
			}

			//Replace any user's default dashboards
			foreach (KeyValuePair<long, User> IterUser in Program.p.Users)
			{
				if(IterUser.Value.idDefaultDashboard == OldId)
				    IterUser.Value.idDefaultDashboard = NewId;
			}

			//Replace any activities
			foreach(Activity IterActivity in Program.p.Activities)
			{
				if(IterActivity.idDashboard == OldId)
					IterActivity.idDashboard = NewId;
			}
			
			// The workspace shown follows its new id.
			if (Program.CurrentFilter.idCurrentDashboard == OldId)
				Program.CurrentFilter.idCurrentDashboard = NewId;

			// Set last, after every reference holding OldId has been moved to NewId.
			id = NewId;

		}

		#region Dashboard API options

		public bool Delete()
		{
            return DashboardController.DeleteDashboard(this);
		}

		public bool Leave()
		{
			return DashboardController.LeaveDashboard(this);
		}

		public bool Leave(long idDelegate)
		{
			return DashboardController.LeaveDashboard(this, idDelegate);
		}

		public bool SetTitle(string Title)
		{
			return DashboardController.SetDashboardTitle(this, Title);
		}

		public bool SetAsDefault()
		{
			// Only the id is passed, so the default is set by id rather than by this object.
			return UserController.SetDefaultDashboard(id);
		}

		#endregion

		#region Dashboard Access API options

		public long InviteUser(string Email)
		{
			return DashboardController.InviteUser(this, Email);
		}

		public long InviteUser(long idUser)
		{
			return DashboardController.InviteUser(this, idUser);
		}

		//Checks to see if we have Read/Write access
		public bool HasPermissions()
		{
			// Asks the controller by id; the WriteOK flag read from JSON is not consulted here.
			return DashboardController.HasPermissions(id);
		}

		#endregion



	}
}
