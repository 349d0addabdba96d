/*
 * Checks that Rootobject, read by System.Text.Json from a pool listing, keeps a maxSizeBytes
 * larger than int.MaxValue as a long and a fractional minCapacity of 0.5 as a float.
 */
using System.Text.Json;
using mibetix.Global;
using Xunit;

namespace mibetix.Tests
{
    public class GlobalVariableTests
    {
        [Fact]
        public void ElasticPoolListingReadsPoolSizesPastTheIntLimit()
        {
            var json = "{\"value\":[{\"name\":\"pool1\",\"sku\":{\"name\":\"StandardPool\",\"capacity\":50},\"properties\":{\"maxSizeBytes\":5368709120,\"perDatabaseSettings\":{\"minCapacity\":0.5}}}]}";
            var root = JsonSerializer.Deserialize<Rootobject>(json);
            Assert.Equal(5368709120L, root.value[0].properties.maxSizeBytes);
            Assert.Equal(0.5f, root.value[0].properties.perDatabaseSettings.minCapacity);
        }
    }
}
