using ESPORT.Contracts;
using Xunit;

namespace ESPORT.Tests
{
    public class ContractsTests
    {
        [Theory]
        [InlineData("en-US", "en-GB")]
        [InlineData("xx-XX", "pt-PT")]
        [InlineData(null, "pt-PT")]
        public void TheRequestedLanguageResolvesToASupportedCulture(string requested, string culture)
        {
            Assert.Equal(culture, new GeneralInputParameters { Language = requested }.Language);
        }
    }
}
