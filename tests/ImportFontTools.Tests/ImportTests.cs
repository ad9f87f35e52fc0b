using Xunit;

namespace ImportFontTools.Tests
{
    public class ImportTests
    {
        [Fact]
        public void LinkDevice_OnMissingPort_ReturnsMinusOne()
        {
            var helper = new ImportBinHelper.ImportBinHelper("font.fnt", "", "");
            Assert.Equal(-1, helper.LinkDevice("/dev/ttyUSB_missing"));
        }
    }
}
