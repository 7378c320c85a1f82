/*
 * Horizontal or Vertical string connection; Vertical has the value one.
 */
namespace Solar.Core;
public enum StringMappingConnection 
{ 
    Horizontal, //Default
    Vertical 
}
