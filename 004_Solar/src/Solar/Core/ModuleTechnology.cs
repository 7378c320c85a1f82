/*
 * Eleven module technology kinds, from SiMono at zero through u_CSi_aSiH at ten.
 */
namespace Solar.Core;

public enum ModuleTechnology
{
    SiMono,
    SiPoly,
    CIS,
    CdTe,
    HIT,
    a_SiH_Single,
    a_SiH_Tandem,
    a_SiH_Triple,
    GaInP2_GaAs_Ge,
    SiEFG,
    u_CSi_aSiH,
}
