using System.Collections.Generic;

namespace Solar.Core.SLD.Entity {
    /// <summary>
    /// Definition of a block: its name, extents, member entities and extended attributes.
    /// </summary>
    interface IBlockDefinition {
        /// <summary>
        /// The name for the block an entity belongs to
        /// </summary>
        public string BlockName { get; }
        /// <summary>
        /// The extends for the entity
        /// </summary>
        public BlockExtends Extends { get; }
        /// <summary>
        /// Entities that make up the block definition.
        /// </summary>
        public IReadOnlyCollection<IEntity> Entities { get; }
        public IReadOnlyDictionary<string, string> XAttributes { get; }
    }
}
