using System.Linq;
using EffectHost;
using Xunit;

namespace Effects.Tests
{
    public class HostTests
    {
        [Fact]
        public void ListFindsEveryBuiltEffect()
        {
            string[] names = EffectCatalog.CreateAll().Select(e => e.Name).ToArray();
            Assert.Contains("Stitch", names); // an internal class
            Assert.Contains("Metallize", names);
        }
    }
}
