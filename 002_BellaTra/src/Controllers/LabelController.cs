/*
 * Handles label create, delete, rename and refresh requests from the UI. Each change is applied to
 * the label object in memory first. A matching action is then queued on Program.p.Queue, and most
 * changes also make the main window redraw its label view. Delete and rename go ahead only when
 * HasPermissions passes, meaning the current user created the label or has permissions on its
 * dashboard. Create and refresh skip that check.
 */
using System.Collections.Generic;
using BellaTra.Model.Base;
using BellaTra.Queue.Actions;

namespace BellaTra.Controllers
{
    public static class LabelController
    {
        public static bool CreateLabel(ILabel Label)
        {
            // The id comes back from Queue.Add. It has to be stored on the label before
            // Labels.Add, because that table is keyed by the id.
            long idLabel = Program.p.Queue.Add(new LabelCreateAction(Label));
            Label.id = idLabel;
            Program.p.Labels.Add(Label.id, (BellaTra.Model.Label)(Label));
            Program.MainWindow.InvalidateViewLabel();
            return true;
        }
        public static bool DeleteLabel(long idLabel)
        {
            return DeleteLabel(Program.p.Labels[idLabel]);
        }
        public static bool DeleteLabel(ILabel Label)
        {
            if (HasPermissions(Label))
            {
                // The label is flagged as deleted rather than removed, so it keeps its entry in
                // Program.p.Labels under the same id.
                Label.Deleted = true;
                Program.p.Queue.Add(new LabelDeleteAction(Label));
                Program.MainWindow.InvalidateViewLabel();
                return true;
            }
            else
                return false;
        }
        public static bool SetLabelTitle(ILabel Label, string Title)
        {
            if (HasPermissions(Label))
            {
                Label.Title = Title;
                Program.p.Queue.Add(new LabelSetTitleAction(Label));
                Program.MainWindow.InvalidateViewLabel();
                return true;
            }
            else
                return false;
        }
        public static bool Refresh(ILabel Label)
        {
            Program.p.Queue.Add(new LabelRefreshAction(Label));
            return true;
        }
        public static bool HasPermissions(ILabel Label)
        {
            // Rejects null and unknown labels here, because the id overload below reads
            // Program.p.Labels[idLabel] directly with no membership check.
            if (Label == null || !Program.p.Labels.ContainsKey(Label.id))
                return false;
            return HasPermissions(Label.id);
        }
        public static bool HasPermissions(long idLabel)
        {
            var label = Program.p.Labels[idLabel];
            if (label == null) return false;
            // The creator always passes. Anyone else needs permissions on the label's dashboard.
            if (label.idCreator == Program.p.Self.id)
                return true;
            return DashboardController.HasPermissions(label.idDashboard);
        }
    }
}
