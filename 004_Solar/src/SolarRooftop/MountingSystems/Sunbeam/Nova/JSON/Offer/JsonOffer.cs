/*
 * Turns parsed Item records into offer objects and defines the shape of an offer payload for
 * Newtonsoft.Json serialization. SunbeamBomItem and SunbeamComponent each copy an Item field by
 * field in their constructors, formatting non-text values as strings with the invariant culture;
 * the BOM item also adds derived quantity, price and checkbox values. SunbeamData gathers a
 * project, roofs, areas, a list of BOM items and a price into one object. SunbeamFrameInfo holds
 * frame settings, all as strings. Every member is marked DefaultValueHandling.Ignore, so null
 * strings, null lists and false booleans are left out of the JSON rather than written as null or
 * false.
 */
using Newtonsoft.Json;
using SolarRooftop.MountingSystems.Sunbeam.Nova.JSON.Response;
using System.Collections.Generic;
using System.Globalization;

namespace SolarRooftop.MountingSystems.Sunbeam.Nova.JSON.Offer
{
    /// <summary>
    /// One bill-of-materials line in an offer. It carries the Item's fields under keys prefixed
    /// with "o_", plus the unprefixed keys calculated, input, price, grossPrice and checkBox, and
    /// the constructor fills all of them.
    /// </summary>
    public class SunbeamBomItem
    {
        /// <summary>
        /// Builds the whole line from one Item in a single pass. The item must not be null, because
        /// the first member access would throw a NullReferenceException before any field is set.
        /// </summary>
        public SunbeamBomItem(Item item)
        {
            // Each value sent through ToString uses the invariant culture, so the JSON text does
            // not depend on the regional settings of the machine that runs it.
            ItemLineNr = item.ItemLineNr.ToString(CultureInfo.InvariantCulture);
            // Text members are assigned as they are, with no trimming or checks. A null here stays
            // null, and its key is then dropped from the serialized JSON.
            ItemId = item.ItemId;
            ItemNameNl = item.ItemNameNl;
            ItemNameEn = item.ItemNameEn;
            ItemDescriptionNl = item.ItemDescriptionNl;
            ItemDescriptionEn = item.ItemDescriptionEn;
            ItemCode = item.ItemCode;
            // The invariant culture always writes a dot as the decimal separator. A price of 2.5
            // becomes "2.5" even on a machine set to a culture that would write "2,5".
            ItemSalesPriceProject = item.ItemSalesPriceProject.ToString(CultureInfo.InvariantCulture);
            ItemWeight = item.ItemWeight;
            ItemImageUrl = item.ItemImageUrl;
            ItemGroup = item.ItemGroup;
            ItemRecommended = item.ItemRecommended.ToString(CultureInfo.InvariantCulture);
            ItemQtyPercentageExtra = item.ItemQtyPercentageExtra.ToString(CultureInfo.InvariantCulture);
            ItemQtyAuto = item.ItemQtyAuto.ToString(CultureInfo.InvariantCulture);
            ItemQtyFinal = item.ItemQtyFinal.ToString(CultureInfo.InvariantCulture);

            // Calculated and Input both start from the final quantity, the same value held in
            // ItemQtyFinal. The three keys carry identical text until a caller changes one of them
            // through its setter.
            Calculated = item.ItemQtyFinal.ToString(CultureInfo.InvariantCulture);
            Input = item.ItemQtyFinal.ToString(CultureInfo.InvariantCulture);
            // Price repeats the unit sales price already stored in ItemSalesPriceProject, under a
            // second key.
            Price = item.ItemSalesPriceProject.ToString(CultureInfo.InvariantCulture);
            // Multiplies before formatting, using the Item's own numeric values, so no string is
            // parsed back. For example, a unit price of 2.5 and a final quantity of 4 give a gross
            // price of 10.
            GrossPrice = (item.ItemSalesPriceProject * item.ItemQtyFinal).ToString(CultureInfo.InvariantCulture);
            // Set to true so the key is written. Under DefaultValueHandling.Ignore, false is the
            // default for bool and would drop the key entirely.
            CheckBox = true;
        }


        /// <summary>
        /// Backing fields for the properties below. Each property only reads and writes its own
        /// field, with no validation or conversion.
        /// </summary>
        private string itemLineNr;
        private string itemId;
        private string itemNameNl;
        private string itemNameEn;
        private string itemDescriptionNl;
        private string itemDescriptionEn;
        private string itemCode;
        private string itemSalesPriceProject;
        private string itemWeight;
        private string itemImageUrl;
        private string itemGroup;
        private string itemRecommended;
        private string itemQtyPercentageExtra;
        private string itemQtyAuto;
        private string itemQtyFinal;
        private string calculated;
        private string input;
        private string price;
        private string grossPrice;
        /// <summary>
        /// The only non-string member of the class. It starts false until the constructor sets it.
        /// </summary>
        private bool checkBox;



        /// <summary>
        /// The JSON key is set explicitly and differs from the property name. Ignore drops this key
        /// whenever the value is null.
        /// </summary>
        [JsonProperty("o_ItemLineNr", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemLineNr { get => itemLineNr; set => itemLineNr = value; }

        [JsonProperty("o_ItemId", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemId { get => itemId; set => itemId = value; }

        [JsonProperty("o_ItemNameNl", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemNameNl { get => itemNameNl; set => itemNameNl = value; }

        [JsonProperty("o_ItemNameEn", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemNameEn { get => itemNameEn; set => itemNameEn = value; }

        [JsonProperty("o_ItemDescriptionNl", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemDescriptionNl { get => itemDescriptionNl; set => itemDescriptionNl = value; }

        [JsonProperty("o_ItemDescriptionEn", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemDescriptionEn { get => itemDescriptionEn; set => itemDescriptionEn = value; }

        [JsonProperty("o_ItemCode", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemCode { get => itemCode; set => itemCode = value; }

        [JsonProperty("o_ItemSalesPriceProject", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemSalesPriceProject { get => itemSalesPriceProject; set => itemSalesPriceProject = value; }

        [JsonProperty("o_ItemWeight", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemWeight { get => itemWeight; set => itemWeight = value; }

        [JsonProperty("o_ItemImageUrl", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemImageUrl { get => itemImageUrl; set => itemImageUrl = value; }

        [JsonProperty("o_ItemGroup", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemGroup { get => itemGroup; set => itemGroup = value; }

        [JsonProperty("o_ItemRecommended", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemRecommended { get => itemRecommended; set => itemRecommended = value; }

        [JsonProperty("o_ItemQtyPercentageExtra", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemQtyPercentageExtra { get => itemQtyPercentageExtra; set => itemQtyPercentageExtra = value; }

        [JsonProperty("o_ItemQtyAuto", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemQtyAuto { get => itemQtyAuto; set => itemQtyAuto = value; }

        [JsonProperty("o_ItemQtyFinal", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemQtyFinal { get => itemQtyFinal; set => itemQtyFinal = value; }

        /// <summary>
        /// From here on the keys have no "o_" prefix. Their values are derived in the constructor
        /// rather than copied one for one from a same-named Item member.
        /// </summary>
        [JsonProperty("calculated", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Calculated { get => calculated; set => calculated = value; }

        [JsonProperty("input", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Input { get => input; set => input = value; }

        [JsonProperty("price", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Price { get => price; set => price = value; }

        [JsonProperty("grossPrice", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string GrossPrice { get => grossPrice; set => grossPrice = value; }

        /// <summary>
        /// A consumer of the JSON sees either true or no checkBox key at all, because a false value
        /// is omitted.
        /// </summary>
        [JsonProperty("checkBox", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool CheckBox { get => checkBox; set => checkBox = value; }
    }

    /// <summary>
    /// A component line in an offer. It has the same fifteen Item fields under the same "o_" keys
    /// as SunbeamBomItem, but none of the derived quantity, price or checkbox values.
    /// </summary>
    public class SunbeamComponent
    {
        /// <summary>
        /// Uses the same conversions as the BOM item constructor. A null item throws on the first
        /// member access.
        /// </summary>
        public SunbeamComponent(Item item)
        {
            ItemLineNr = item.ItemLineNr.ToString(CultureInfo.InvariantCulture);
            ItemId = item.ItemId;
            ItemNameNl = item.ItemNameNl;
            ItemNameEn = item.ItemNameEn;
            ItemDescriptionNl = item.ItemDescriptionNl;
            ItemDescriptionEn = item.ItemDescriptionEn;
            ItemCode = item.ItemCode;
            ItemSalesPriceProject = item.ItemSalesPriceProject.ToString(CultureInfo.InvariantCulture);
            ItemWeight = item.ItemWeight;
            ItemImageUrl = item.ItemImageUrl;
            ItemGroup = item.ItemGroup;
            ItemRecommended = item.ItemRecommended.ToString(CultureInfo.InvariantCulture);
            ItemQtyPercentageExtra = item.ItemQtyPercentageExtra.ToString(CultureInfo.InvariantCulture);
            ItemQtyAuto = item.ItemQtyAuto.ToString(CultureInfo.InvariantCulture);
            ItemQtyFinal = item.ItemQtyFinal.ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Plain backing fields. A null value leaves its "o_" key out of the output.
        /// </summary>
        private string itemLineNr;
        private string itemId;
        private string itemNameNl;
        private string itemNameEn;
        private string itemDescriptionNl;
        private string itemDescriptionEn;
        private string itemCode;
        private string itemSalesPriceProject;
        private string itemWeight;
        private string itemImageUrl;
        private string itemGroup;
        private string itemRecommended;
        private string itemQtyPercentageExtra;
        private string itemQtyAuto;
        private string itemQtyFinal;


        [JsonProperty("o_ItemLineNr", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemLineNr { get => itemLineNr; set => itemLineNr = value; }

        [JsonProperty("o_ItemId", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemId { get => itemId; set => itemId = value; }

        [JsonProperty("o_ItemNameNl", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemNameNl { get => itemNameNl; set => itemNameNl = value; }

        [JsonProperty("o_ItemNameEn", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemNameEn { get => itemNameEn; set => itemNameEn = value; }

        [JsonProperty("o_ItemDescriptionNl", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemDescriptionNl { get => itemDescriptionNl; set => itemDescriptionNl = value; }

        [JsonProperty("o_ItemDescriptionEn", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemDescriptionEn { get => itemDescriptionEn; set => itemDescriptionEn = value; }

        [JsonProperty("o_ItemCode", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemCode { get => itemCode; set => itemCode = value; }

        [JsonProperty("o_ItemSalesPriceProject", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemSalesPriceProject { get => itemSalesPriceProject; set => itemSalesPriceProject = value; }

        [JsonProperty("o_ItemWeight", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemWeight { get => itemWeight; set => itemWeight = value; }

        [JsonProperty("o_ItemImageUrl", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemImageUrl { get => itemImageUrl; set => itemImageUrl = value; }

        [JsonProperty("o_ItemGroup", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemGroup { get => itemGroup; set => itemGroup = value; }

        [JsonProperty("o_ItemRecommended", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemRecommended { get => itemRecommended; set => itemRecommended = value; }

        [JsonProperty("o_ItemQtyPercentageExtra", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemQtyPercentageExtra { get => itemQtyPercentageExtra; set => itemQtyPercentageExtra = value; }

        [JsonProperty("o_ItemQtyAuto", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemQtyAuto { get => itemQtyAuto; set => itemQtyAuto = value; }

        [JsonProperty("o_ItemQtyFinal", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ItemQtyFinal { get => itemQtyFinal; set => itemQtyFinal = value; }
    }

    /// <summary>
    /// Top-level offer object. It groups the project, roof and area lists, the BOM lines and the
    /// overall price, each serialized under its own lower-case key.
    /// </summary>
    public class SunbeamData
    {
        /// <summary>
        /// Does no initialization. Every section starts null and is omitted from the JSON until it
        /// is assigned.
        /// </summary>
        public SunbeamData()
        {
        }

        [JsonProperty("project", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public SunbeamProject Project { get => project; set => project = value; }

        /// <summary>
        /// A null list omits the "roofs" key. An empty list is not null, so it is still written as
        /// an empty array.
        /// </summary>
        [JsonProperty("roofs", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<SunbeamRoof> Roofs { get => roofs; set => roofs = value; }

        [JsonProperty("areas", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<SunbeamArea> Areas { get => areas; set => areas = value; }

        /// <summary>
        /// Holds SunbeamBomItem objects. Each entry serializes with the "o_" keys and the derived
        /// keys set by that class's constructor.
        /// </summary>
        [JsonProperty("bom", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<SunbeamBomItem> Bom { get => bom; set => bom = value; }
        /// <summary>
        /// This top-level "price" key is separate from the per-line "price" key inside each BOM
        /// item.
        /// </summary>
        [JsonProperty("price", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public SunbeamPrice Price { get => price; set => price = value; }

        /// <summary>
        /// The backing fields are declared after the properties. C# does not depend on member
        /// order, so the properties can use them anyway.
        /// </summary>
        private SunbeamProject project;
        private List<SunbeamRoof> roofs;
        private List<SunbeamArea> areas;
        private List<SunbeamBomItem> bom;
        private SunbeamPrice price;

    }

    /// <summary>
    /// Frame settings in which every value is typed as string, including the ones named as heights,
    /// widths, lengths and offsets. Numbers therefore pass through as JSON strings, with no parsing
    /// or unit handling here.
    /// </summary>
    public class SunbeamFrameInfo
    {
        /// <summary>
        /// An empty constructor. All settings stay null, and so are left out of the JSON, until a
        /// caller sets them.
        /// </summary>
        public SunbeamFrameInfo()
        {

        }

        /// <summary>
        /// Most keys here are snake_case, while readonly, isEw and objectId are not. Each key is
        /// given explicitly, so renaming a property does not change the JSON.
        /// </summary>
        [JsonProperty("id", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Id { get => id; set => id = value; }

        [JsonProperty("basic_height", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string BasicHeight { get => basicHeight; set => basicHeight = value; }

        [JsonProperty("basic_width", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string BasicWidth { get => basicWidth; set => basicWidth = value; }

        /// <summary>
        /// The property fLane is backed by the field fLane1 and maps to the key "f_lane".
        /// </summary>
        [JsonProperty("f_lane", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string fLane { get => fLane1; set => fLane1 = value; }

        [JsonProperty("foot_height", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FootHeight { get => footHeight; set => footHeight = value; }

        [JsonProperty("foot_length", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FootLength { get => footLength; set => footLength = value; }

        [JsonProperty("foot_width", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FootWidth { get => footWidth; set => footWidth = value; }

        [JsonProperty("frame_height", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FrameHeight { get => frameHeight; set => frameHeight = value; }

        [JsonProperty("out_part_length", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string OutPartLength { get => outPartLength; set => outPartLength = value; }

        [JsonProperty("panel_frame", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PanelFrame { get => panelFrame; set => panelFrame = value; }

        [JsonProperty("pitch_type", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PitchType { get => pitchType; set => pitchType = value; }

        [JsonProperty("yellow_part_length", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string YellowPartLength { get => yellowPartLength; set => yellowPartLength = value; }

        [JsonProperty("yellow_part_offset", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string YellowPartOffset { get => yellowPartOffset; set => yellowPartOffset = value; }

        [JsonProperty("readonly", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Readonly { get => @readonly; set => @readonly = value; }

        [JsonProperty("isEw", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string IsEw { get => isEw; set => isEw = value; }

        [JsonProperty("frame_name", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string FrameName { get => frameName; set => frameName = value; }

        [JsonProperty("tilt", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Tilt { get => tilt; set => tilt = value; }

        [JsonProperty("pitch_name", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PitchName { get => pitchName; set => pitchName = value; }

        [JsonProperty("pitch_val", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PitchVal { get => pitchVal; set => pitchVal = value; }

        [JsonProperty("panel_space", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string PanelSpace { get => panelSpace; set => panelSpace = value; }

        /// <summary>
        /// South and Portrait are strings like the other settings. Whatever text a caller assigns
        /// is written unchanged, since nothing here converts it to a boolean.
        /// </summary>
        [JsonProperty("south", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string South { get => south; set => south = value; }

        [JsonProperty("portrait", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Portrait { get => portrait; set => portrait = value; }

        [JsonProperty("label", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Label { get => label; set => label = value; }

        [JsonProperty("objectId", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string ObjectId { get => objectId; set => objectId = value; }

        /// <summary>
        /// Backing fields for the properties above. Each one is written only through its property,
        /// with no conversion.
        /// </summary>
        private string id;
        private string basicHeight;
        private string basicWidth;
        private string fLane1;
        private string footHeight;
        private string footLength;
        private string footWidth;
        private string frameHeight;
        private string outPartLength;
        private string panelFrame;
        private string pitchType;
        private string yellowPartLength;
        private string yellowPartOffset;
        private string @readonly;
        private string isEw;
        private string frameName;
        private string tilt;
        private string pitchName;
        private string pitchVal;
        private string panelSpace;
        private string south;
        private string portrait;
        private string label;
        /// <summary>
        /// The last field, objectId, backs the "objectId" key and, like the rest, is omitted while
        /// null.
        /// </summary>
        private string objectId; 
    }
}
