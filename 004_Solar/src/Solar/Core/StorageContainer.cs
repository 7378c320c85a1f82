using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Solar.Core.Constants;

namespace Solar.Core
{
    /// <summary>
    /// The device catalogue kept on disk: the modules, racks and devices the user chooses from.
    /// It is one JSON file in the Data folder beside the plug-in; sizes are written in
    /// millimetres whatever units they are read in.
    /// </summary>
    public class StorageContainer : IUnitsSupport
    {
        /// <summary>
        /// The folder the catalogue file is kept in.
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(Path.GetDirectoryName(typeof(StorageContainer).Assembly.Location), FolderNames.Data);

        private static string FilePath => Path.Combine(Folder, FileNames.Database);

        /// <summary>
        /// The units the catalogue's modules are read in.
        /// </summary>
        [JsonIgnore]
        public UnitsSettings UnitsSettings { get; } = new UnitsSettings();

        public List<Module> Modules { get; set; } = new List<Module>();

        public List<Rack> Racks { get; set; } = new List<Rack>();

        public List<Transformer> Transformers { get; set; } = new List<Transformer>();

        public List<LVCabinet> LVCabinets { get; set; } = new List<LVCabinet>();

        public List<Inverter> Inverters { get; set; } = new List<Inverter>();

        public List<StringCombinerBox> StringCombinerBoxes { get; set; } = new List<StringCombinerBox>();

        public List<YConnector> YConnectors { get; set; } = new List<YConnector>();

        /// <summary>
        /// A first load, before anything was saved, gives an empty catalogue. Each rack gets the
        /// module its ModuleId names, when the catalogue still has it.
        /// </summary>
        public static StorageContainer Load()
        {
            var storage = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<StorageContainer>(File.ReadAllText(FilePath))
                : new StorageContainer();
            foreach (var module in storage.Modules)
            {
                module.UnitsSettings = storage.UnitsSettings;
            }

            foreach (var rack in storage.Racks)
            {
                var module = storage.Modules.FirstOrDefault(m => m.DatabaseId == rack.ModuleId);
                if (module != null)
                {
                    rack.Module = module;
                }
            }

            return storage;
        }

        public void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        /// <summary>
        /// Keeps the racks the rack settings dialog gave back. Returns false, saving nothing, when
        /// two racks shared a name; they are renamed then, so the dialog can show them again.
        /// </summary>
        public bool SaveRacks(List<Rack> racks)
        {
            foreach (var rack in racks)
            {
                // A spacing of zero is stored as -1, the marker for "not set".
                if (rack.ModuleBetweenDistance == 0)
                    rack.ModuleBetweenDistance = -1;
            }

            if (!Audit.CheckAndRenameDuplicates(racks, true))
            {
                return false;
            }

            Racks = racks;
            Save();
            return true;
        }
    }
}
