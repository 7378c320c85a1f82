/*
 * Groups a layer info item, an entity type name and a size in internal fields.
 */
using Solar.Core;

namespace SolarRooftop.Commands {

	public struct RoadAttributes {
		internal LayerInfoItem _infoItem;
		internal string _civilEntityType;
		internal int _drawingSize;
	}
}
