/*
 * Builder contract for a layer manager tree: build it, fetch the result, and attach extra child
 * items under a given parent.
 */
using System.Collections.Generic;

namespace Solar.Core.Classes.LayerManager
{
    public interface ILayerManagerTreeBuilder
    {
        void BuildTree();
        LayerManagerTree GetResult(); 

        void SetupAdditionalItems(ObservableLayerManagerItem parent, IEnumerable<ObservableLayerManagerItem> additionalItems);
    }
}
