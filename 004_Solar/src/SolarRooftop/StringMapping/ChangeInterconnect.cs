using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// Swaps the interconnection of mapping strings: the polarity line of each goes to the other
    /// side of its modules. Ground-mount strings have none, so they are refused.
    /// </summary>
    public class ChangeInterconnect
    {
        private readonly Document _doc;

        public ChangeInterconnect(Document doc)
        {
            _doc = doc;
        }

        /// <param name="ids">mapping strings or their polarity lines; each string swaps once</param>
        public Task Execute(List<ObjectId> ids, bool isGround)
        {
            if (isGround)
            {
                Logger.Error(ErrorMessages.InterconnectionRoofOnly);
                return Task.CompletedTask;
            }

            var db = _doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var mapping in ids.Select(id => MappingString.CreateFromEntity(id, db, tr)).Where(m => m != null).GroupBy(m => m.Id).Select(g => g.First()))
                {
                    mapping.SwapInterconnection(db, tr);
                }

                tr.Commit();
            }

            return Task.CompletedTask;
        }
    }
}
