/*
 * File names the add-in works with: the drawing template, the AutoCAD menu customization file, XML
 * settings for palettes, layers, common options, layout, radiance and rooftop work, two licence
 * activation text files, and the device catalogue in JSON.
 */
namespace Solar.Core.Constants
{
    public static class FileNames
    {
        public const string Template = "Template.dwt";
        public const string CUIXFile = "Syrarel.cuix";

        public const string PalleteSettings = "PalleteSettings.xml";
        public const string LayersSettings = "LayersSettings.xml";
        public const string CommonSettings = "CommonSettings.xml";

        public const string CryptlexAutoActivation = "licensekey.txt";
        public const string CryptlexOfflineActivationRequest = "Syrarel_offline_activation_request.txt";

        /// <summary>
        /// The device catalogue: modules, racks, transformers, cabinets, inverters and the rest.
        /// </summary>
        public const string Database = "PriradorDatabase.json";

        public const string LayoutSettings = "SolarLayoutSettings.xml";
        public const string RadianceSettings = "SolarRadianceSettings.xml";
        public const string RooftopSettings = "SolarRooftopSettings.xml";
    }
}
