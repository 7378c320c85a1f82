/*
 * Direct or Interconnection; Direct is value zero, so it is the default.
 */
namespace Solar.Core;

public enum MappingStringType
{
    Direct,
    Interconnection
}
