/*
 * Defines, once for the whole program, every layer the plug-in draws on: civil works, roads,
 * trays, cable counts, mappings, devices, roofs, modules, piles, terrain and ballast. Each layer
 * is a LayerInfoItem made of a name, a colour and, for some, a line type or a line weight. The
 * tray layers can also be reached by their display names through a dictionary that wraps the same
 * values as the properties.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Standalone.GlobalTypes.Colors;
using LineTypes = Solar.Core.Constants.LineTypes;

namespace Solar.Core
{
    /// <summary>
    /// The layers the plug-in draws on, with the colour, line type and weight each is made with.
    /// </summary>
    public class LayersInformation
    {
        /// <summary>
        /// The single shared instance; the private constructor allows no other.
        /// </summary>
        public static readonly LayersInformation Instance = new LayersInformation();

        /// <summary>
        /// Builds the display-name dictionary, which is the only work done beyond the property
        /// initializers.
        /// </summary>
        private LayersInformation()
        {
            // Auto-property initializers run before the constructor body, so the tray items used
            // here are already set; a repeated key would throw when Instance is first created.
            TrenchTrayLayerInfoItemByDisplayName = new Dictionary<string, TrenchTrayLayerInfoItem>
            {
                { CableTypesKeyword.TrayLVIDC, new TrenchTrayLayerInfoItem(TrayLVIDC) },
                { CableTypesKeyword.TrayLVODC, new TrenchTrayLayerInfoItem(TrayLVODC) },
                { CableTypesKeyword.TrayLVAC, new TrenchTrayLayerInfoItem(TrayLVAC) },
                { CableTypesKeyword.TrayHVAC, new TrenchTrayLayerInfoItem(TrayHVAC) },
                { CableTypesKeyword.TrayCCTV, new TrenchTrayLayerInfoItem(TrayCCTV) },
                { CableTypesKeyword.TrayLVCOMM, new TrenchTrayLayerInfoItem(TrayLVCOMM) }
            };
        }

        /// <summary>
        /// Only the fence, tree, siltfence and keep-out layers name a line type; the other civil
        /// layers take only a colour.
        /// </summary>
        public LayerInfoItem CivilFence { get; } = new LayerInfoItem("Syrarel_Civil_Fence", IndexableColor.FromIndex(Aci.Gray), LineTypes.Dashed);
        public LayerInfoItem CivilLoamRemoval { get; } = new LayerInfoItem("Syrarel_Civil_Loam_Removal", IndexableColor.FromIndex(Aci.DarkBrown));
        public LayerInfoItem CivilVegetationRemoval { get; } = new LayerInfoItem("Syrarel_Civil_Vegetation_Removal", IndexableColor.FromIndex(Aci.Limeade));
        /// <summary>
        /// Existing, proposed and cut trees use tree line types: the cut layer uses TreeLineL,
        /// while the other two use TreeLineR.
        /// </summary>
        public LayerInfoItem CivilTreeExisting { get; } = new LayerInfoItem("Syrarel_Civil_Tree_Existing", IndexableColor.FromIndex(Aci.Green), LineTypes.TreeLineR);
        public LayerInfoItem CivilTreeProposed { get; } = new LayerInfoItem("Syrarel_Civil_Tree_Proposed", IndexableColor.FromIndex(Aci.LightGreen), LineTypes.TreeLineR);
        public LayerInfoItem CivilTreeStumpRemoval { get; } = new LayerInfoItem("Syrarel_Civil_Tree_Stump_Removal", IndexableColor.FromIndex(Aci.CedarWood));
        public LayerInfoItem CivilTreeRemoval { get; } = new LayerInfoItem("Syrarel_Civil_Tree_Removal", IndexableColor.FromIndex(Aci.Red));
        public LayerInfoItem CivilTreeCut { get; } = new LayerInfoItem("Syrarel_Civil_Tree_Cut", IndexableColor.FromIndex(Aci.Orange), LineTypes.TreeLineL);
        /// <summary>
        /// Culvert and basin are both cyan, so only their layer names tell them apart.
        /// </summary>
        public LayerInfoItem CivilWetlandCulvert { get; } = new LayerInfoItem("Syrarel_Civil_Wetland_Culvert", IndexableColor.FromIndex(Aci.Cyan));
        public LayerInfoItem CivilWetlandSwales { get; } = new LayerInfoItem("Syrarel_Civil_Wetland_Swales", IndexableColor.FromIndex(Aci.Blue));
        public LayerInfoItem CivilWetlandAprons { get; } = new LayerInfoItem("Syrarel_Civil_Wetland_Aprons", IndexableColor.FromIndex(Aci.MoroccoBrown));
        public LayerInfoItem CivilWetlandBasin { get; } = new LayerInfoItem("Syrarel_Civil_Wetland_Basin", IndexableColor.FromIndex(Aci.Cyan));
        public LayerInfoItem CivilWetlandSiltfence { get; } = new LayerInfoItem("Syrarel_Civil_Wetland_Siltfence", IndexableColor.FromIndex(Aci.Sandle), LineTypes.Border);
        public LayerInfoItem CivilBollards { get; } = new LayerInfoItem("Syrarel_Civil_Bollards", IndexableColor.FromIndex(Aci.Yellow));
        public LayerInfoItem CivilUtilityPoles { get; } = new LayerInfoItem("Syrarel_Civil_Utility_Poles", IndexableColor.FromIndex(Aci.Gold));
        /// <summary>
        /// The man and vehicle gates are both yellow-orange and differ only by layer name.
        /// </summary>
        public LayerInfoItem CivilGateMan { get; } = new LayerInfoItem("Syrarel_Civil_Gate_Man", IndexableColor.FromIndex(Aci.YellowOrange));
        public LayerInfoItem CivilGateVehicle { get; } = new LayerInfoItem("Syrarel_Civil_Gate_Vehicle", IndexableColor.FromIndex(Aci.YellowOrange));

        /// <summary>
        /// One layer for each of the three road surfaces that AppConstants names.
        /// </summary>
        public LayerInfoItem CivilRoadAsphalt { get; } = new LayerInfoItem("Syrarel_Civil_Road_Asphalt", IndexableColor.FromIndex(Aci.Gray));
        public LayerInfoItem CivilRoadGravel { get; } = new LayerInfoItem("Syrarel_Civil_Road_Gravel", IndexableColor.FromIndex(Aci.LightGray));
        public LayerInfoItem CivilRoadConcrete { get; } = new LayerInfoItem("Syrarel_Civil_Road_Concrete", IndexableColor.FromIndex(Aci.WhiteBlack));

        /// <summary>
        /// All six tray layers have a line weight of 0.50 mm and each has its own colour; the
        /// dictionary built in the constructor wraps them.
        /// </summary>
        public LayerInfoItem TrayLVIDC { get; } = new LayerInfoItem("Syrarel_Tray_LV_IDC", IndexableColor.FromIndex(Aci.Red), LineWeight.LineWeight050);
        public LayerInfoItem TrayLVODC { get; } = new LayerInfoItem("Syrarel_Tray_LV_ODC", IndexableColor.FromIndex(Aci.Magenta), LineWeight.LineWeight050);
        public LayerInfoItem TrayLVAC { get; } = new LayerInfoItem("Syrarel_Tray_LV_AC", IndexableColor.FromIndex(Aci.Blue), LineWeight.LineWeight050);
        public LayerInfoItem TrayHVAC { get; } = new LayerInfoItem("Syrarel_Tray_HV_AC", IndexableColor.FromIndex(Aci.Yellow), LineWeight.LineWeight050);
        public LayerInfoItem TrayCCTV { get; } = new LayerInfoItem("Syrarel_Tray_CCTV", IndexableColor.FromIndex(Aci.Green), LineWeight.LineWeight050);
        public LayerInfoItem TrayLVCOMM { get; } = new LayerInfoItem("Syrarel_Tray_LV_COMM", IndexableColor.FromIndex(Aci.Cyan), LineWeight.LineWeight050);
        /// <summary>
        /// The cable count layer uses IndexableColor.WhiteBlack directly, while the concrete road
        /// uses WhiteBlack as an index colour.
        /// </summary>
        public LayerInfoItem CableCount { get; } = new LayerInfoItem("Syrarel_Cable_Count", IndexableColor.WhiteBlack);
        public LayerInfoItem StringMapping { get; } = new LayerInfoItem("Syrarel_String_Mapping", IndexableColor.FromIndex(Aci.Magenta));
        public LayerInfoItem ElectricalDevices { get; } = new LayerInfoItem("Syrarel_Electrical_Devices", IndexableColor.FromIndex(Aci.Orange));

        /// <summary>
        /// The roof surface, wall and obstacle layers use grays and dark brown, the same dark brown
        /// as loam removal.
        /// </summary>
        public LayerInfoItem RoofSurface { get; } = new LayerInfoItem("Syrarel_Roof_Surface", IndexableColor.FromIndex(Aci.LightGray));
        public LayerInfoItem RoofWall { get; } = new LayerInfoItem("Syrarel_Roof_Wall", IndexableColor.FromIndex(Aci.Gray));
        public LayerInfoItem RoofObstacle { get; } = new LayerInfoItem("Syrarel_Roof_Obstacle", IndexableColor.FromIndex(Aci.DarkBrown));
        /// <summary>
        /// Module layers differ by facing, with south blue, east cyan and west magenta, so each
        /// facing shows in its own colour.
        /// </summary>
        public LayerInfoItem SolarModulesSouth { get; } = new LayerInfoItem("Syrarel_Solar_Modules_South", IndexableColor.FromIndex(Aci.Blue));
        public LayerInfoItem SolarModulesEast { get; } = new LayerInfoItem("Syrarel_Solar_Modules_East", IndexableColor.FromIndex(Aci.Cyan));
        public LayerInfoItem SolarModulesWest { get; } = new LayerInfoItem("Syrarel_Solar_Modules_West", IndexableColor.FromIndex(Aci.Magenta));
        /// <summary>
        /// Piles are gray, like the fence, asphalt road and roof wall layers.
        /// </summary>
        public LayerInfoItem SolarPiles { get; } = new LayerInfoItem("Syrarel_Solar_Piles", IndexableColor.FromIndex(Aci.Gray));

        /// <summary>
        /// The ground the racks stand on, as 3D faces.
        /// </summary>
        public LayerInfoItem Terrain { get; } = new LayerInfoItem("Syrarel_Terrain", IndexableColor.FromIndex(Aci.DarkOliveGreen));

        /// <summary>
        /// Sunbeam ballast and its tray use gray and light gray, and ESG ballast is gray as well.
        /// </summary>
        public LayerInfoItem SunbeamBallast { get; } = new LayerInfoItem("Syrarel_Sunbeam_Ballast", IndexableColor.FromIndex(Aci.Gray));
        public LayerInfoItem SunbeamBallastTray { get; } = new LayerInfoItem("Syrarel_Sunbeam_Ballast_Tray", IndexableColor.FromIndex(Aci.LightGray));
        /// <summary>
        /// Both keep-out zones are red and dashed; the Sunbeam one has a layer of its own.
        /// </summary>
        public LayerInfoItem SunbeamKeepOutZone { get; } = new LayerInfoItem("Syrarel_Sunbeam_Keep_Out_Zone", IndexableColor.FromIndex(Aci.Red), LineTypes.Dashed);
        public LayerInfoItem SunbeamRoofZone { get; } = new LayerInfoItem("Syrarel_Sunbeam_Roof_Zone", IndexableColor.FromIndex(Aci.Orange));
        public LayerInfoItem KeepOutZone { get; } = new LayerInfoItem("Syrarel_Keep_Out_Zone", IndexableColor.FromIndex(Aci.Red), LineTypes.Dashed);
        public LayerInfoItem ESGBallast { get; } = new LayerInfoItem("Syrarel_ESG_Ballast", IndexableColor.FromIndex(Aci.Gray));

        /// <summary>
        /// What the cable type list shows while no roof tray is chosen.
        /// </summary>
        public string TrayNameRoofNotSelectedForDisplay => "-";

        /// <summary>
        /// The tray layers by the names the cable type list shows.
        /// </summary>
        public Dictionary<string, TrenchTrayLayerInfoItem> TrenchTrayLayerInfoItemByDisplayName { get; }
    }

    /// <summary>
    /// Wraps a tray layer for the display-name dictionary, holding the layer it is given.
    /// </summary>
    public class TrenchTrayLayerInfoItem
    {
        public TrenchTrayLayerInfoItem(LayerInfoItem trayInfo)
        {
            TrayInfo = trayInfo;
        }

        public LayerInfoItem TrayInfo { get; }
    }
}
