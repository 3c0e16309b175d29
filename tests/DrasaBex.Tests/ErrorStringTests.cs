/*
 * Checks that GetErrorString returns an error code's enum name, and that OK is reported under the
 * name SUCCESS.
 */
using Xunit;

namespace DrasaBex.Tests
{
    [Collection("unit")]
    public class ErrorStringTests
    {
        [Fact]
        public void GetErrorStringNamesTheCode()
        {
            Assert.Equal("INVALID_PARAMETER", CCAuxErrorCS.GetErrorString(CCAuxErrorCS.eErr.INVALID_PARAMETER));
            Assert.Equal("SUCCESS", CCAuxErrorCS.GetErrorString(CCAuxErrorCS.eErr.OK));
        }
    }
}
