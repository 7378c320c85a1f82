using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;

namespace SolarRooftop
{
    /// <summary>
    /// Composes the labels of the layout's racks from their values, the work of the label tag
    /// composer: the fields the user picks, in the order picked, joined by the separator.
    /// </summary>
    public class LabelTagWorker
    {
        /// <summary>
        /// The values a label can show: the rack's name and text, its module, how many modules it
        /// holds, their power in kWp, the modules' tilt and the rack's number.
        /// </summary>
        public static readonly Dictionary<string, Func<RackInstance, string>> Fields = new Dictionary<string, Func<RackInstance, string>>
        {
            { "Name", r => r.Rack.Name },
            { "Text", r => r.Rack.TextParameter },
            { "Module", r => r.Rack.Module.Brand + " " + r.Rack.Module.ModuleType },
            { "Modules", r => r.Modules.Count.ToString(CultureInfo.InvariantCulture) },
            { "Power", r => (r.Modules.Count * r.Rack.Module.Power / 1000).ToString("0.###", CultureInfo.InvariantCulture) },
            { "Tilt", r => r.Pitch.ToString("0.#", CultureInfo.InvariantCulture) },
            { "Number", r => r.Number },
        };

        private readonly Document _doc;

        public LabelTagWorker(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Values the rack lacks are left out.
        /// </summary>
        public static string Compose(RackInstance rack, IEnumerable<string> fields, string separator)
        {
            return string.Join(separator, fields.Select(f => Fields[f](rack)).Where(v => !string.IsNullOrEmpty(v)));
        }

        /// <summary>
        /// Writes the composed label onto every rack of the drawing.
        /// </summary>
        public void Write(IEnumerable<string> fields, string separator)
        {
            var chosen = fields.ToList();
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var rack in RackInstance.GetFromDrawing(db, tr, false))
                {
                    rack.SetLabel(Compose(rack, chosen, separator), db, tr);
                }

                tr.Commit();
            }
        }
    }
}
