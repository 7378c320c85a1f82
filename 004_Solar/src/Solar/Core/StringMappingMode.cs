/*
 * Unknown is zero; Standard, CrossCabling and Snake follow as one to three.
 */
namespace Solar.Core;
public enum StringMappingMode 
{ 
    Unknown, 
    Standard,
    CrossCabling, 
    Snake 
}
