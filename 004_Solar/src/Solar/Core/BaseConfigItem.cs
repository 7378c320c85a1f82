using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Solar.Standalone.Utilities;

namespace Solar.Core
{
    /// <summary>
    /// An item of a drawing's system configuration, with the items below it: transformer, LV
    /// cabinet, inverter, MPP tracker, MPP input or Y-connector, string. An item made as a copy of
    /// another keeps the other's id as its DuplicationId, and items of one kind joined by such
    /// links are alike. Number is the item's place among its parent's items of its kind, from 1.
    /// </summary>
    public abstract class BaseConfigItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; } = GuidTool.GenGuid();

        public string DuplicationId { get; set; } = string.Empty;

        public int Number { get; set; }

        public string GroupName { get; set; } = string.Empty;

        /// <summary>
        /// The handle of what stands for the item in the drawing, null while it is not placed.
        /// </summary>
        public string PlacedHandle { get; set; }

        [JsonIgnore]
        public bool IsPlacedToDrawing => !string.IsNullOrEmpty(PlacedHandle);

        [JsonIgnore]
        public BaseConfigItem Parent { get; internal set; }

        /// <summary>
        /// The tree shows the item opened.
        /// </summary>
        [JsonIgnore]
        public bool ForceShow { get; set; }

        [JsonIgnore]
        public string DisplayName => Kind + " " + Number + (string.IsNullOrEmpty(GroupName) ? "" : " [" + GroupName + "]");

        /// <summary>
        /// The strings at and below the item.
        /// </summary>
        [JsonIgnore]
        public int StringsCount => GetAllChildren().Prepend(this).OfType<StringConfigItem>().Count();

        [JsonIgnore]
        public abstract IEnumerable<BaseConfigItem> Children { get; }

        [JsonIgnore]
        protected abstract string Kind { get; }

        public List<BaseConfigItem> GetAllChildren()
        {
            return Children.SelectMany(c => c.GetAllChildren().Prepend(c)).ToList();
        }

        /// <summary>
        /// A copy of the item and all below it, with the same ids, in no parent and placed
        /// nowhere.
        /// </summary>
        public BaseConfigItem Clone()
        {
            var copy = (BaseConfigItem)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(this), GetType());
            foreach (var item in copy.GetAllChildren().Prepend(copy))
            {
                item.PlacedHandle = null;
            }

            copy.LinkChildren();
            return copy;
        }

        /// <summary>
        /// New ids for the item and all below it; links of copies inside it are the caller's.
        /// </summary>
        public void UpdateIds()
        {
            UpdateId();
            foreach (var child in Children)
            {
                child.UpdateIds();
            }
        }

        public void UpdateId()
        {
            Id = GuidTool.GenGuid();
        }

        /// <summary>
        /// The item and its alike items are in the group from now on.
        /// </summary>
        public void SetGroupName(string groupName, SystemConfig config)
        {
            foreach (var item in config.GetAlike(this).Append(this).Distinct())
            {
                item.GroupName = groupName;
                item.UpdateDisplay();
            }
        }

        public void RefreshCount()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StringsCount)));
        }

        public void UpdateDisplay()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DisplayName)));
        }

        internal void LinkChildren()
        {
            foreach (var child in Children)
            {
                child.Parent = this;
                child.LinkChildren();
            }
        }

        /// <summary>
        /// Takes the item out of this item's lists.
        /// </summary>
        internal abstract void RemoveChild(BaseConfigItem item);

        /// <summary>
        /// Numbers the items below this one anew, each list from 1.
        /// </summary>
        internal abstract void Renumber();

        /// <summary>
        /// Adds the item at the end of the list, below this item, numbered after the others.
        /// </summary>
        protected void Add<T>(List<T> items, T item) where T : BaseConfigItem
        {
            items.Add(item);
            item.Parent = this;
            item.LinkChildren();
            item.Number = items.Count;
        }

        protected static void Renumber<T>(List<T> items) where T : BaseConfigItem
        {
            for (var i = 0; i < items.Count; i++)
            {
                items[i].Number = i + 1;
            }
        }
    }
}
