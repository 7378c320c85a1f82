/*
 * Cable conductor materials, with None as zero and the default.
 */
namespace Solar.Standalone.Classes
{
    public enum CableMaterial
    {

         None,
        Copper,
        Aluminium
           
    }

}
