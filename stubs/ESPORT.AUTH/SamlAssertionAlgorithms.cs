// Stand-in for ESPORT.AUTH.SAML.Helpers.SamlAssertionAlgorithms, the SAML sign-in helper's settings:
// how many minutes an assertion's NotOnOrAfter may lie behind and whether that check is skipped.
namespace ESPORT.AUTH.SAML.Helpers
{
    public static class SamlAssertionAlgorithms
    {
        public static double NotOrAfter { get; set; } = 5;

        public static bool IgnoreNotOrAfter { get; set; }
    }
}
