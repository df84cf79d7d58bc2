/*
 * Checks that GetCommand puts the module number in place of the @ marker, and returns an empty
 * string for module zero or a null template.
 */
using Xunit;

namespace PCAT.Tests
{
    public class HelperTests
    {
        [Fact]
        public void GetCommandPutsTheModuleNumberInPlaceOfTheMarker()
        {
            var helper = new Helper();

            Assert.Equal(":SENS2:PRES?", helper.GetCommand(":SENS@:PRES?", 2));
            Assert.Equal(string.Empty, helper.GetCommand(":SENS@:PRES?", 0));
            Assert.Equal(string.Empty, helper.GetCommand(null, 1));
        }
    }
}
