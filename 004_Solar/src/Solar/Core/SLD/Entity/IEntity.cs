using System.Collections.Generic;

namespace Solar.Core.SLD.Entity {
    /// <summary>
    /// Base class for entities
    /// </summary>
    public interface IEntity {
        /// <summary>
        /// The extends for the entity
        /// </summary>
        public BlockExtends Extends { get; }
        /// <summary>
        /// Extended attribute key to value pairs attached to the entity.
        /// </summary>
        public IReadOnlyDictionary<string,string> XAttributes { get; }
    }
}
