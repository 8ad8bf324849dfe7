// Stand-in for the Navisworks TimeLiner API: only the members that NaviSetPull calls.
using System;
using Autodesk.Navisworks.Api;

namespace Autodesk.Navisworks.Api.Timeliner
{
    public static class TimelinerDocumentExtensions
    {
        public static DocumentTimeliner GetTimeliner(this Document document) => document.Timeliner;
    }

    public class DocumentTimeliner
    {
        public SavedItemCollection Tasks { get; } = new SavedItemCollection();
    }

    public class TimelinerTask : SavedItem
    {
        public TimelinerTask(ModelItemCollection selected) { Selection = new TimelinerSelection(selected); }
        public string SimulationTaskTypeName { get; set; }
        public DateTime? PlannedStartDate { get; set; }
        public DateTime? PlannedEndDate { get; set; }
        public DateTime? ActualStartDate { get; set; }
        public DateTime? ActualEndDate { get; set; }
        public SavedItemCollection Children { get; } = new SavedItemCollection();
        public TimelinerSelection Selection { get; }
    }

    public class TimelinerSelection
    {
        readonly ModelItemCollection items;
        public TimelinerSelection(ModelItemCollection items) { this.items = items; }
        /// <summary>
        /// The document is ignored in this stub, while Navisworks resolves the task's attached
        /// selection against the document passed in.
        /// </summary>
        public ModelItemCollection GetSelectedItems(Document document) => items;
    }
}
