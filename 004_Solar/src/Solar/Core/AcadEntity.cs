using Autodesk.AutoCAD.DatabaseServices;

namespace Solar.Core
{
    /// <summary>
    /// An entity of the drawing seen through the values the plug-in keeps on it.
    /// </summary>
    public class AcadEntity
    {
        private readonly ObjectId _id;
        private readonly Transaction _trans;

        public AcadEntity(ObjectId id, Database database, Transaction trans)
        {
            _id = id;
            _trans = trans;
        }

        public string SolarEntityType
        {
            get { return AcadAttributesWorker.GetValue(_id, AttributeNames.SolarEntityType, _trans); }
            set { AcadAttributesWorker.AddValue(_id, new AcadAttribute(AttributeNames.SolarEntityType, value), _trans); }
        }
    }
}
