/*
 * Contract that exposes layer manager items in an ObservableCollection, with lookup by long id or
 * by name, record updates and turning visibility off.
 */
using System.Collections.ObjectModel;

namespace Solar.Core.Classes.LayerManager;

public interface ILayerManagerTree
{
    ObservableCollection<ObservableLayerManagerItem> ObservableCollection { get; }
    ObservableLayerManagerItem GetLayerManagerItemById(long id);
    ObservableLayerManagerItem GetUninitializedLayerByNameFromCollection(string name);
    void UpdateRecord(long id, string name, bool isFrozen);
    void TurnVisibilityOff(long id);
}
