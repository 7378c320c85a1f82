/*
 * Checks a drawing's mapping strings for module instances that are already assigned. One method
 * collects every mapped instance id, and two overloads report whether none of a given set of
 * modules is mapped yet. Each method opens its own transaction, reads the strings with
 * MappingString.GetFromDrawing, and compares identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
namespace SolarRooftop.StringMapping
{
    internal class MappedInstancesChecker
    {
        public MappedInstancesChecker()
        {
        }

        /// <summary>
        /// Ids come back in string order. An id is repeated if it appears in several strings, and
        /// the list is empty when the drawing has no strings.
        /// </summary>
        public static List<string> GetMappedModules(Database db)
        {
            var result = new List<string> ();
            using (var t = db.TransactionManager.StartTransaction())
            {
                var strings = MappingString.GetFromDrawing(db, t);
                foreach(var str in strings)
                {
                    foreach(var m in str.ModuleInstanceIds)
                    {
                        result.Add(m);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Stops at the first mapped instance id that matches one built from moduleIds and returns
        /// false. Otherwise it returns true, which also happens when moduleIds is empty.
        /// </summary>
        public static bool CheckMappedModules(List<ObjectId> moduleIds, Database db)
        {
            using (var t = db.TransactionManager.StartTransaction())
            {
                var ids = new List<string>();
                foreach (var id in moduleIds)
                {
                    
                    // Each entity is read inside the same transaction so its InstanceId can be
                    // compared with the ids stored on the strings.
                    var moduleInstance = ModuleInstance.CreateFromEntity(id, t);
                    ids.Add(moduleInstance.InstanceId);
                }
                var strings = MappingString.GetFromDrawing(db, t);
                foreach (var str in strings)
                {
                    foreach (var m in str.ModuleInstanceIds)
                    {
                        if (ids.Contains(m)) 
                        {
                            return false;
                        }
                    }
                }

            }
            return true;
        }
        /// <summary>
        /// Matches rack modules by UniqueKey on both sides rather than by instance id, with the
        /// same early false result.
        /// </summary>
        internal static bool CheckMappedModules(List<RackModule> rackModules, Database db)
        {
            using (var t = db.TransactionManager.StartTransaction())
            {
                var ids = new List<string>();
                foreach (var rackModule in rackModules)
                {
                    ids.Add(rackModule.UniqueKey());
                }
                var strings = MappingString.GetFromDrawing(db, t);
                foreach (var str in strings)
                {
                    foreach (var m in str.RackModules)
                    {
                        if (ids.Contains(m.UniqueKey()))
                        {
                            return false;
                        }
                    }
                }

            }
            return true;
        }
    }
}
