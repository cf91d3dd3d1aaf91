/*
 * Tests traversal and lookup over a token hierarchy: assigning unique identifiers and finding
 * tokens by them, walks that continue into ChildHierarchy, predicate searches in tree order, and
 * climbing parent links upward. The parent-climbing test calls SetParents first, so the links
 * exist before SeekUp and GetUltimateParent run.
 */
using System;
using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class TreeQueryTests
    {
        [Fact]
        public void InitializeUniqueIdentifiersKeepsExistingIdsAndGetFbTokenFindsThem()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken security = Build.Parameter(function, "Security", true, "ACME");
            // Captured before initialisation, so the later equality shows that an identifier
            // already set is kept.
            Guid functionId = function.UniqueIdentifier;

            hierarchy.InitializeUniqueIdentifiers();

            Assert.Equal(functionId, function.UniqueIdentifier);
            // After initialisation, no sub token is left with an empty Guid.
            Assert.DoesNotContain(hierarchy.GetAllSubTokens(), t => t.UniqueIdentifier == Guid.Empty);
            IFbToken value = security.Values.First();
            Assert.Same(value, hierarchy.GetFbToken(value.UniqueIdentifier));
        }

        [Fact]
        public void WalksReachTheChildHierarchyUnlessTheVisitorStops()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            // The linked child hierarchy is walked after the parent, so its function comes second.
            hierarchy.ChildHierarchy = Build.Function("G", out IFbFunctionToken child);

            Assert.Equal(new[] { function, child }, hierarchy.GetTokensOfType<IFbFunctionToken>());
            int visited = 0;
            // The visitor returns true on the first call (visited 1) and false on the second
            // (visited 2). Accept reports false for a stopped walk, and the count of 2 shows that
            // nothing is visited after the stop.
            Assert.False(hierarchy.Accept(t => ++visited < 2));
            Assert.Equal(2, visited);
        }

        [Fact]
        public void MatchingTokensAreFoundInTreeOrder()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken first = Build.Parameter(function, "A", true, "1");
            IFbParameterToken second = Build.Parameter(function, "B", true, "2");

            Assert.Same(first, hierarchy.GetFirstMatchingToken(t => t is IFbParameterToken));
            Assert.Equal(new IFbToken[] { first, second }, hierarchy.GetMatchingTokens(t => t is IFbParameterToken));
            // The tree holds no blob token, so the search yields null rather than throwing.
            Assert.Null(hierarchy.GetFirstMatchingToken(t => t is IFbBlobToken));
        }

        [Fact]
        public void SeekUpAndGetUltimateParentClimbTheParents()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken security = Build.Parameter(function, "Security", true, "ACME");
            // Parent links are filled in before any upward climb.
            hierarchy.SetParents();
            IFbToken text = security.Values.First().GetFirstFbTextToken();

            Assert.Same(function, text.SeekUp<IFbFunctionToken>());
            // Security was built as mandatory, so the predicate accepts it.
            Assert.Same(security, text.SeekUp<IFbParameterToken>(p => p.IsMandatory));
            // The only parameter fails the predicate, and no other ancestor matches, so the result
            // is null.
            Assert.Null(text.SeekUp<IFbParameterToken>(p => !p.IsMandatory));
            Assert.Same(hierarchy, text.GetUltimateParent());
            // The hierarchy is its own ultimate parent.
            Assert.Same(hierarchy, hierarchy.GetUltimateParent());
        }
    }
}
