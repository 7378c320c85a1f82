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
