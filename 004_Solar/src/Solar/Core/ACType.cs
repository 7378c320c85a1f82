/*
 * Three AC types; Mono is value zero, so it is the default.
 */
namespace Solar.Core;

public enum ACType
{
    Mono,
    Tri,
    Bi
}
