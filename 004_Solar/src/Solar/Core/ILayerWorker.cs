/*
 * Layer operations addressed by layer name: visibility, freezing, the frozen check, the handle id
 * and existence.
 */
namespace Solar.Core;

public interface ILayerWorker
{
    void ChangeVisibleState(string layerName, bool isOff);
    void ChangeFrozenState(string layerName, bool isFrozen);
    bool IsFrozen(string layerName);
    long GetHandleId(string layerName);
    bool LayerExists(string layerName);
}
