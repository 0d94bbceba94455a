/*
 * Signs an invoice's fields (two date strings, the number "FR A/1", the total "25.00" and an empty
 * field) with GaltalorRSA under a named container. Checking the same fields gives "OK", while
 * checking them with a total of 26.00 gives a result starting with "ERROR".
 */
using Galtalor.RSA;
using Xunit;

namespace ESPORT.Tests
{
    public class InvoiceSignatureTests
    {
        [Fact]
        public void ASignedInvoicePassesItsCheckAndAChangedTotalFailsIt()
        {
            var rsa = new GaltalorRSA();
            const string container = "ESPORT.Tests.InvoiceSignature";

            var signature = rsa.EncryptString("2026-12-13", "2026-12-13T10:00:00", "FR A/1", "25.00", "", 1024, container);

            Assert.Equal("OK", rsa.DecryptString("2026-12-13", "2026-12-13T10:00:00", "FR A/1", "25.00", "", container, signature));
            Assert.StartsWith("ERROR", rsa.DecryptString("2026-12-13", "2026-12-13T10:00:00", "FR A/1", "26.00", "", container, signature));
        }
    }
}
