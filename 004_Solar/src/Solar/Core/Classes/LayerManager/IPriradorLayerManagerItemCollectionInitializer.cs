/*
 * Declares one read-only property that exposes a layer manager item.
 */
namespace Solar.Core.Classes.LayerManager
{
    public interface IPriradorLayerManagerItemCollectionInitializer
    {
        ObservableLayerManagerItem LayerManagerItem { get; }
    }
}
