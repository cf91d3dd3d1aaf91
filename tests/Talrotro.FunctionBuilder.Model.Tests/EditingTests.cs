/*
 * Checks editing operations on parameters and values: replacing values from a string, copying
 * values between parameters, removing empty tokens, assigning filtered views of a token's own
 * collections, and inserting parameters by position.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class EditingTests
    {
        [Fact]
        public void SetStringValueReplacesParameterValuesOrFillsTheFirstTextPart()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "a", "b");
            // On a parameter with two values, SetStringValue is expected to leave a single value
            // holding x.
            fields.SetStringValue("x");
            Assert.Equal(new[] { "x" }, fields.Values.Select(v => v.GetStringValue()));

            var value = new FbParameterValueToken { ValueParts = new IFbToken[] { new FbTextToken { Text = "a" }, new FbTextToken { Text = "b" } } };
            // On a value token it fills only the first text part and empties the rest, so parts a
            // and b become y and an empty string.
            value.SetStringValue("y");
            Assert.Equal(new[] { "y", "" }, value.ValueParts.Select(p => p.GetStringValue()));
        }

        [Fact]
        public void GetValueFromCopiesTheOtherParametersValues()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken source = Build.Parameter(function, "Source", true, "a", "b");
            // Marking only the first source value literal lets the test check that the flag is
            // copied value by value.
            source.Values.First().IsValueLiteral = true;
            IFbParameterToken target = Build.Parameter(function, "Target", true, "c");

            target.GetValueFrom(source);

            Assert.Equal(new[] { "a", "b" }, target.Values.Select(v => v.GetStringValue()));
            Assert.Equal(new[] { true, false }, target.Values.Select(v => v.IsValueLiteral));
            // The copied values must be new tokens, not the source's own instances.
            Assert.DoesNotContain(target.Values, v => source.Values.Contains(v));
        }

        [Fact]
        public void RemoveEmptyTokensDropsContentlessValuesAndParameters()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            // Fields has an empty first value, and Empty is given no value. After
            // RemoveEmptyTokens only Fields is expected to remain, holding b.
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "", "b");
            Build.Parameter(function, "Empty", true);

            hierarchy.RemoveEmptyTokens();

            Assert.Equal(new[] { fields }, function.Parameters);
            Assert.Equal(new[] { "b" }, fields.Values.Select(v => v.GetStringValue()));
        }

        [Fact]
        public void AssigningAFilteredViewOfItsOwnPartsKeepsTheMatchingOnes()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "", "b");
            function.UpdatePunctuation();

            // Both right-hand sides are lazy Where views over the very collection being assigned.
            // The test expects the matching items to survive rather than an empty result.
            fields.Values = fields.Values.Where(v => v.HasContent);
            var functionToken = (FbFunctionToken)function;
            // Dropping every literal token removes the punctuation that UpdatePunctuation added.
            // Parameters is still expected to hold only Fields.
            functionToken.Parts = functionToken.Parts.Where(p => !(p is IFbLiteralToken));

            Assert.Equal(new[] { "b" }, fields.Values.Select(v => v.GetStringValue()));
            Assert.Equal(new[] { fields }, function.Parameters);
        }

        [Fact]
        public void NewParametersGoBeforeAnUnassignedOneOrAtAGivenIndex()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken unassigned = function.CreateParameterToken();
            // An unassigned parameter, with no id, goes in first. The named parameter added next
            // is expected to land before it.
            function.InsertNewParameter(unassigned);
            IFbParameterToken named = Build.Parameter(function, "A", true, "1");
            IFbParameterToken first = function.CreateParameterToken();
            IFbParameterToken last = function.CreateParameterToken();

            // Given the expected order first, named, unassigned, last, index 1 lands before every
            // parameter. Index 9, beyond the count, lands at the end.
            function.InsertParameterAtIndex(first, 1);
            function.InsertParameterAtIndex(last, 9);

            Assert.Equal(new[] { first, named, unassigned, last }, function.Parameters);
        }
    }
}
