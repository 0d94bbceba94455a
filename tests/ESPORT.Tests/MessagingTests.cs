using System.Collections.Generic;
using ESPORT.COM;
using Xunit;

namespace ESPORT.Tests
{
    public class MessagingTests
    {
        [Fact]
        public void ComposeFillsTheLayoutMarkersAndAppendsWhatHasNone()
        {
            var layout = "<p>Olá ##NOME##, a sua inscrição em ##ATIVIDADE## está ativa.</p>##ASSINATURA##";
            var fields = new Dictionary<string, string> { { "##NOME##", "Ana Silva" }, { "##ATIVIDADE##", "Natação" }, { "##CLUBE##", "Clube Azul" } };

            var body = MessageComposer.Compose(layout, fields, "<i>##CLUBE##</i>", null, "Aviso legal");

            Assert.Equal("<p>Olá Ana Silva, a sua inscrição em Natação está ativa.</p><i>Clube Azul</i><br />Aviso legal", body);
        }

        [Fact]
        public void ComposeEmptiesAMarkerWhoseTextIsMissing()
        {
            Assert.Equal("a b", MessageComposer.Compose("a ##UNSUBSCRIBE##b", null, null, null, "  "));
        }
    }
}
