using NetTopologySuite.Mathematics;
using System.Collections.Generic;

namespace Solar.Core.SLD.Entity {
    /// <summary>
    /// An entity within a block
    /// </summary>
    interface IBlockReference : IEntity {
        /// <summary>
        /// The name for the block an entity belongs to
        /// </summary>
		public string BlockName { get; }
        /// <summary>
        /// The insertion point of the block
        /// </summary>
        public Vector2D InsertionPoint { get; }
        /// <summary>
        /// Attribute tag to value pairs carried by this block reference.
        /// </summary>
        public IReadOnlyDictionary<string, string> Attributes { get; }
    }
}
