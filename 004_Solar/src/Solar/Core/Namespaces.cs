// Namespaces that commands import and call nothing from yet.
namespace Solar.Core.Boundaries
{
}

namespace Solar.Core.Drs
{
}

namespace Solar.Core.Types
{
}

namespace Solar.Core.AutoCAD
{
}

namespace Solar.Core.Devices
{
}

namespace Solar.Core.Devices.DevicesDefaultData
{
}

namespace Solar.Core.LayerCategories
{
}

namespace Solar.Core.LayerCategoryRegistryScaffolding
{
}

namespace Solar.Core.SectionTemplateModels
{
}
