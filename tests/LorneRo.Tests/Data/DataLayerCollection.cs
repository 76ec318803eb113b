using Xunit;

namespace LorneRo.Tests.Data
{
    /// <summary>The data layer is joined through static members (as MainActivity does), so these tests run one at a time.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class DataLayerCollection
    {
        /// <summary>
        /// Test classes join through [Collection(Name)], so they run one after another.
        /// </summary>
        public const string Name = "Data layer statics";
    }
}
