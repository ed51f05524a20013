using System;
using Newtonsoft.Json.Linq;

namespace BellaTra.Model.Base {
    /// <summary>
    /// Describes the different states a dashboard invite can have
    /// </summary>
    public enum DashboardStatusValue {
        /// <summary>
        /// Refused is negative so the three states stay distinct from the zero default of Pending.
        /// </summary>
        Refused = -1,
        Pending = 0,
        Accepted = 1
    }

    /// <summary>
    /// IDataObject - Defines all of the fields one needs to comply with 
    /// when creating / cloning javascript objects to utilize with the API
    /// </summary>
    public interface IDataObject {
        /// <summary>
        /// Represents the ID of the item in question
        /// </summary>
        Int64 id { get; set; }

        /// <summary>
        /// Determines whether or not the stored object has been deleted
        /// </summary>
        Boolean Deleted { get; set; }
    }

    /// <summary>
    /// IApiError - Defines all of the fields one needs to define when 
    /// work with error objects
    /// </summary>
    public interface IApiError {
        /// <summary>
        /// Implementers pair a flag with the message describing the failure.
        /// </summary>
        Boolean ErrorExists { get; set; }
        String ErrorMessage { get; set; }
    }
}

namespace BellaTra.Model.Base {
    /// <summary>
    /// INote - Defines all of the fields one needs to comply with 
    /// when creating / cloning javascript objects to utilize with the API
    /// </summary>
    public interface INote : IDataObject {
        Int64 idCreator { get; set; }
        Int64 idTaskExt { get; set; }
        String Message { get; set; }
        String FileURL { get; set; }
        String FileName { get; set; }
        /// <summary>
        /// Timestamps use the app's ApiDateTime type rather than DateTime.
        /// </summary>
        ApiDateTime TimeCreate { get; set; }
        ApiDateTime TimeLastChange { get; set; }
    }

    /// <summary>
    /// IDashboard - Defines all of the fields one needs to comply with 
    /// when creating / cloning javascript objects to utilize with the API
    /// </summary>
    public interface IDashboard : IDataObject {
        Int64 idCreator { get; set; }
        String Title { get; set; }
        Boolean WriteOK { get; set; }
        ApiDateTime TimeLastChange { get; set; }
        Collections.UserList AccessList { get; set; }
        Boolean SmartLabels { get; set; }
        Boolean NeedsUpgrade { get; set; }
        DashboardStatusValue Status { get; set; }
        /// <summary>
        /// Ids of related users are 64-bit to match the id of IDataObject.
        /// </summary>
        Int64 idUserDelegate { get; set; }
        Int64 idInviteUser { get; set; }
        String InviteUserEmail { get; set; }
    }

    /// <summary>
    /// ILabel - Defines all of the fields one needs to comply with 
    /// when creating / cloning javascript objects to utilize with the API
    /// </summary>
    public interface ILabel : IDataObject {
        Int64 idCreator { get; set; }
        Int64 idDashboard { get; set; }
        String Title { get; set; }
        System.Drawing.Color Color { get; set; }
        ApiDateTime TimeCreate { get; set; }
        /// <summary>
        /// The member name differs in casing from TimeLastChange on the other interfaces and must
        /// be used exactly as written.
        /// </summary>
        ApiDateTime TimeLastchange { get; set; }
        /// <summary>
        /// Position of the label within its dashboard ordering.
        /// </summary>
        Int32 OrderPosition { get; set; }
    }

    /// <summary>
    /// IActiviy - Defines all of the fields one needs to comply with 
    /// when creating / cloning javascript objects to utilize with the API
    /// </summary>
    public interface IActivity : IDataObject {
        Int64 idCreator { get; set; }
        Int64 idTask { get; set; }
        Int64 idDashboard { get; set; }
        ApiDateTime TimeCreate { get; set; }
        String Message { get; set; }
        Int32 Type { get; set; }
        Boolean Read { get; set; }
        Boolean IsNotification { get; set; }
        /// <summary>
        /// Integer type code of the activity, kept alongside the id it starts from.
        /// </summary>
        Int64 idSince { get; set; }
    }
}
