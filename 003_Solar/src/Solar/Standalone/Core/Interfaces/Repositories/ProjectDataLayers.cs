namespace Solar.Standalone.Core.Interfaces.Repositories
{
    /// <summary>
    /// Layers that hold the project's own data rather than drawn parts of the system.
    /// </summary>
    public static class ProjectDataLayers
    {
        public const string CONSTRUCTION = "Syrarel_Construction";
    }
}
