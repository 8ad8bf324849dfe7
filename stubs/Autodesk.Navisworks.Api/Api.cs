// Stand-in for the Navisworks API (Autodesk.Navisworks.Api): the host program can't be had here, so
// this holds only the members that NaviSetPull calls. Document.TryOpenFile fills the one document from
// the stand-in's own XML model file (see README.md).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Navisworks.Api.Timeliner;

namespace Autodesk.Navisworks.Api
{
    public static class Application
    {
        public static Document ActiveDocument { get; } = new Document();
        public static Document MainDocument => ActiveDocument;
        public static ApplicationGui Gui { get; } = new ApplicationGui();
    }

    public class ApplicationGui
    {
        // No host window here: message boxes get no owner.
        public IWin32Window MainWindow => null;
    }

    public class Document
    {
        public DocumentSelectionSets SelectionSets { get; private set; } = new DocumentSelectionSets();
        public Selection CurrentSelection { get; private set; } = new Selection();
        internal DocumentTimeliner Timeliner { get; private set; } = new DocumentTimeliner();

        /// <summary>Replaces the document's content with the model file's; false if it can't be read.</summary>
        public bool TryOpenFile(string fileName)
        {
            try
            {
                XElement root = XDocument.Load(fileName).Root;
                var items = new Dictionary<string, ModelItem>();
                foreach (XElement e in root.Elements("item"))
                    ReadItem(e, null, items);
                List<SavedItem> saved = ReadSavedItems(root, items).ToList();
                SelectionSets = new DocumentSelectionSets();
                SelectionSets.Value.AddRange(saved.Where(i => !(i is TimelinerTask)));
                Timeliner = new DocumentTimeliner();
                Timeliner.Tasks.AddRange(saved.OfType<TimelinerTask>());
                CurrentSelection = new Selection();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        static ModelItem ReadItem(XElement e, ModelItem parent, Dictionary<string, ModelItem> items)
        {
            var item = new ModelItem { Parent = parent };
            foreach (XElement c in e.Elements("category"))
                item.PropertyCategories.Add(new PropertyCategory((string)c.Attribute("name"),
                    c.Elements("property").Select(p => new DataProperty((string)p.Attribute("name"), p.Value))));
            if (e.Attribute("key") != null)
                items[(string)e.Attribute("key")] = item;
            foreach (XElement c in e.Elements("item"))
                item.Children.Add(ReadItem(c, item, items));
            return item;
        }

        static System.DateTime? ReadDate(XElement e, string name)
        {
            string text = (string)e.Attribute(name);
            if (text == null)
                return null;
            return System.DateTime.ParseExact(text, new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
        }

        static IEnumerable<SavedItem> ReadSavedItems(XElement parent, Dictionary<string, ModelItem> items)
        {
            foreach (XElement e in parent.Elements())
            {
                string name = (string)e.Attribute("name");
                var selected = new ModelItemCollection();
                selected.AddRange(e.Elements("select").Select(s => items[(string)s.Attribute("key")]));
                switch (e.Name.LocalName)
                {
                    case "folder":
                        var folder = new FolderItem { DisplayName = name };
                        folder.Children.AddRange(ReadSavedItems(e, items));
                        yield return folder;
                        break;
                    case "selectionset":
                        yield return new SelectionSet(selected) { DisplayName = name };
                        break;
                    case "task":
                        var task = new TimelinerTask(selected)
                        {
                            DisplayName = name,
                            SimulationTaskTypeName = (string)e.Attribute("type"),
                            PlannedStartDate = ReadDate(e, "plannedStart"),
                            PlannedEndDate = ReadDate(e, "plannedEnd"),
                            ActualStartDate = ReadDate(e, "actualStart"),
                            ActualEndDate = ReadDate(e, "actualEnd"),
                        };
                        task.Children.AddRange(ReadSavedItems(e, items));
                        yield return task;
                        break;
                }
            }
        }
    }

    public class DocumentSelectionSets
    {
        public SavedItemCollection Value { get; } = new SavedItemCollection();
        public SavedItemCollection ToSavedItemCollection() => Value;
    }

    public class Selection
    {
        public ModelItemCollection SelectedItems { get; } = new ModelItemCollection();
        public void Clear() => SelectedItems.Clear();
        public void AddRange(IEnumerable<ModelItem> items) => SelectedItems.AddRange(items);
    }

    public class SavedItem
    {
        public string DisplayName { get; set; }
        public virtual bool IsGroup => false;
    }

    public class SavedItemCollection : List<SavedItem> { }

    public class FolderItem : SavedItem
    {
        public SavedItemCollection Children { get; } = new SavedItemCollection();
        public override bool IsGroup => true;
    }

    public class SelectionSet : SavedItem
    {
        readonly ModelItemCollection items;
        public SelectionSet(ModelItemCollection items) { this.items = items; }
        /// <summary>
        /// This stub returns the items fixed at load as they are, while Navisworks evaluates a
        /// search set's search when its items are asked for.
        /// </summary>
        public ModelItemCollection GetSelectedItems() => items;
    }

    public class ModelItem
    {
        public ModelItem Parent { get; internal set; }
        public ModelItemCollection Children { get; } = new ModelItemCollection();
        public PropertyCategoryCollection PropertyCategories { get; } = new PropertyCategoryCollection();
    }

    public class ModelItemCollection : List<ModelItem>
    {
        public bool IsEmpty => Count == 0;
        public ModelItem First => IsEmpty ? null : this[0];
    }

    public class PropertyCategoryCollection : List<PropertyCategory>
    {
        public PropertyCategory FindCategoryByDisplayName(string displayName) => Find(c => c.DisplayName == displayName);
    }

    public class PropertyCategory
    {
        public PropertyCategory(string displayName, IEnumerable<DataProperty> properties)
        {
            DisplayName = displayName;
            Properties.AddRange(properties);
        }
        public string DisplayName { get; }
        public DataPropertyCollection Properties { get; } = new DataPropertyCollection();
    }

    public class DataPropertyCollection : List<DataProperty>
    {
        public DataProperty FindPropertyByDisplayName(string displayName) => Find(p => p.DisplayName == displayName);
    }

    public class DataProperty
    {
        public DataProperty(string displayName, string value)
        {
            DisplayName = displayName;
            Value = new VariantData(value);
        }
        public string DisplayName { get; }
        public VariantData Value { get; }
    }

    public class VariantData
    {
        readonly string text;
        /// <summary>
        /// Every value is held as text in this stub, while Navisworks's VariantData also holds
        /// typed values such as doubles, integers and dates.
        /// </summary>
        public VariantData(string text) { this.text = text; }
        // The host prints a property's value as a display string.
        public override string ToString() => "DisplayString:" + text;
    }
}
