using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Solar.Core
{
    public static class AcadUtility
    {
        /// <summary>
        /// The document the user works in, or null when no drawing is open.
        /// </summary>
        public static Document ActiveDocument => AcadApplication.DocumentManager.MdiActiveDocument;

        /// <summary>
        /// The CAD program has finished starting once it has opened a drawing.
        /// </summary>
        public static bool Loaded => ActiveDocument != null;

        public static ObjectId[] SelectSolarObjects(Document doc, string message, Type[] classes, SolarEntityType solarEntityType)
        {
            return SelectSolarObjects(doc, message, classes, new List<SolarEntityType> { solarEntityType });
        }

        /// <summary>
        /// Asks for entities one by one until the user presses Enter. Only entities of the given
        /// classes that carry one of the given solar types are taken. Returns null when the user
        /// cancels.
        /// </summary>
        public static ObjectId[] SelectSolarObjects(Document doc, string message, Type[] classes, List<SolarEntityType> solarEntityTypes)
        {
            var options = new PromptEntityOptions(message) { AllowNone = true };
            options.SetRejectMessage(ErrorMessages.NoSelection);
            foreach (var type in classes)
            {
                options.AddAllowedClass(type, false);
            }

            var ids = new List<ObjectId>();
            while (true)
            {
                var result = doc.Editor.GetEntity(options);
                if (result.Status == PromptStatus.Cancel)
                {
                    return null;
                }

                if (result.Status != PromptStatus.OK)
                {
                    return ids.ToArray();
                }

                using (var tr = doc.TransactionManager.StartTransaction())
                {
                    var type = new AcadEntity(result.ObjectId, doc.Database, tr).SolarEntityType;
                    if (solarEntityTypes.Any(t => t == type) && !ids.Contains(result.ObjectId))
                    {
                        ids.Add(result.ObjectId);
                    }
                    else
                    {
                        Logger.Error(ErrorMessages.NoSelection);
                    }
                }
            }
        }

        /// <summary>
        /// Sends two escapes to the command line, which ends whatever command is running.
        /// </summary>
        public static void CancelCommand(Document doc, bool echo)
        {
            (doc ?? ActiveDocument)?.SendStringToExecute("\x03\x03", true, false, echo);
        }

        /// <summary>
        /// Appends the entity to model space and to the transaction.
        /// </summary>
        public static ObjectId AddToDatabase(this Entity entity, Database db, Transaction tr)
        {
            var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
            var modelSpace = (BlockTableRecord)tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
            var id = modelSpace.AppendEntity(entity);
            tr.AddNewlyCreatedDBObject(entity, true);
            return id;
        }

        /// <summary>
        /// True when the line type is in the drawing, loading it from the standard line type
        /// file first when it is not.
        /// </summary>
        public static bool LoadLineType(this string lineTypeName, Database db, Transaction tr)
        {
            var lineTypes = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);
            if (lineTypes.Has(lineTypeName))
            {
                return true;
            }

            try
            {
                db.LoadLineTypeFile(lineTypeName, "acad.lin");
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                return false;
            }

            return lineTypes.Has(lineTypeName);
        }
    }
}
