/*
 * A block reference that also exposes the definition of the block it refers to.
 */
namespace Solar.Core.SLD.Entity {
    interface ICustomBlockReference : IBlockReference {
        public IBlockDefinition BlockDefinition { get; }
    }
}
