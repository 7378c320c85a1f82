using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.UI
{
    /// <summary>
    /// The check state is raised through INotifyPropertyChanged.
    /// </summary>
    [SuppressMessage("Naming", "CA1720:Identifier contains type name")]
    [SuppressMessage("Naming", "CA1715:Identifiers should have correct prefix")]
    public interface ICheckItem : INotifyPropertyChanged
    {
        public bool IsChecked { get; set; }
        public bool IsEnabled { get; }
        /// <summary>
        /// The display name for the text view etc.
        /// </summary>
        public string DisplayName { get; }
        /// <summary>
        /// The underlying object this check entry stands for.
        /// </summary>
        public object Item { get; }

    }
}
