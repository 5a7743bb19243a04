/*
 * Defines four profiles, each a distinct power of two, so they can be combined bitwise.
 */
namespace NorroVel.HPTnetDiag
{
    /// <summary>
    /// Différents profils
    /// </summary>
    public enum EnumProfil
    {
        Technician = 0x1,
        HotLine = 0x2,
        Shop_WithSecurity = 0x4,
        Shop_WithoutSecurity = 0x8,
    }
}
