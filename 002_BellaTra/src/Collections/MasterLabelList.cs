using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BellaTra.Model;
using BellaTra.Controllers;

namespace BellaTra.Collections
{
    /// <summary>
    /// Keyed by label id, so a label held here is always the latest copy the server sent for that
    /// id.
    /// </summary>
    [Serializable]
    public class MasterLabelList : Dictionary<long, Label>
    {
        public MasterLabelList() { }
        protected MasterLabelList(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Updates the label list based on the status of the user in
        /// welrevo.com (user may have created new labels, closed them or
        /// deleted them)
        /// </summary>
        public void SyncWith(LabelList LabelList)
        {
            foreach (var label in LabelList)
            {
                // Deleted labels are dropped rather than stored, and a deleted id that was never
                // held is skipped without error.
                if (label.Deleted)
                {
                    if (ContainsKey(label.id))
                        Remove(label.id);
                    continue;
                }

                // An existing id is overwritten in place, so a later entry in the same list wins
                // over an earlier one.
                if (ContainsKey(label.id))
                    this[label.id] = label;
                else
                    Add(label.id, label);
            }

            // The main window may not exist yet or may already be closed when a sync arrives; only
            // a live window is asked to redraw.
            if (Program.MainWindow != null && !Program.MainWindow.IsDisposed)
            {
                Program.MainWindow.InvalidateViewLabel();
            }
        }

        /// <summary>
        /// Updates the label list based on the status of the user in
        /// welrevo.com (user may have created new labels, closed them or
        /// deleted them)
        /// </summary>
        public void SyncWith(Label Label)
        {
            // Wraps the single label so deletion, replace and view refresh follow the same path as
            // a full sync.
            var labelList = new LabelList();
            labelList.Add(Label);
            SyncWith(labelList);
        }

        /// <summary>
        /// Creates a new label through the label controller
        /// </summary>
        public bool CreateLabel(Label Label)
        {
            return LabelController.CreateLabel(Label);
        }

    }
}
