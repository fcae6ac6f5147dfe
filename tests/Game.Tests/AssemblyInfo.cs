using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The game is full of statics: tests run one at a time, always in the same order (by name), so a
// run is repeatable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("ByName", "Game.Tests")]
[assembly: TestCaseOrderer("ByName", "Game.Tests")]

public class ByName : ITestCollectionOrderer, ITestCaseOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
	{
		return collections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
	}

	public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
	{
		return cases.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
	}
}
