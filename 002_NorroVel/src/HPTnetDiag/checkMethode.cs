/*
 * Signature for a diagnostic check that returns a bool and may replace the caller's text through
 * ref.
 */
namespace NorroVel.HPTnetDiag
{
    internal delegate bool checkMethode(ref string sCheckText, DiagSettings oSettings);
}
