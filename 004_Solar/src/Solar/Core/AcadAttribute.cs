namespace Solar.Core
{
    /// <summary>
    /// A named value kept on an entity in the drawing.
    /// </summary>
    public class AcadAttribute
    {
        public AcadAttribute(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public string Value { get; }
    }

    /// <summary>
    /// Keys of the values kept on module blocks.
    /// </summary>
    public static class ESolarAttrKeys
    {
        public const string EntityType = AttributeNames.SolarEntityType;
        public const string ModuleId = AttributeNames.SolarModuleId;
        public const string Angle = "Angle";
        public const string SolutionType = AttributeNames.SolutionType;
        public const string ContainerName = "ContainerName";
        public const string Guid = "Guid";
    }
}
