/*
 * Checks UpdatePunctuation, which inserts, moves and removes literal tokens in the parts of
 * functions and parameters. Shape writes a token's parts on one line, so each expectation shows
 * the whole sequence. Several tests call UpdatePunctuation twice to check that a second run
 * changes nothing.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Metadata.Enumerations;
using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class PunctuationTests
    {
        /// <summary>
        /// Literals appear as their enum value name, parameter ids as a fixed label, parameters as
        /// their id, and anything else as its string value.
        /// </summary>
        private static string Shape(IFbPartsToken<IFbToken> token)
        {
            return string.Join(" ", token.Select(t => t is IFbLiteralToken literal ? literal.LiteralTokenValue.ToString()
                : t is IFbParameterIdToken ? "ParameterId"
                : t is IFbParameterToken parameter ? parameter.ParameterId : t.GetStringValue()));
        }

        private static FbLiteralToken Literal(FbLiteralTokenValueEnum value)
        {
            return new FbLiteralToken { LiteralTokenValue = value };
        }

        [Fact]
        public void FunctionPartsAreBracketedAndSeparatedOnce()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "p1", true, "a");
            Build.Parameter(function, "p2", true, "b");

            // Even after two runs, the parts must hold one opening bracket, one separator per gap
            // and one closing bracket.
            hierarchy.UpdatePunctuation();
            hierarchy.UpdatePunctuation();

            Assert.Equal("F OpenFunction p1 NormalListSeparator p2 CloseFunction", Shape(function));
        }

        [Fact]
        public void MisplacedBracketsAndLooseSeparatorsAreFixed()
        {
            Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "p1", true, "a");
            Build.Parameter(function, "p2", true, "b");
            // After these inserts the parts read F CloseFunction NormalListSeparator p1
            // NormalListSeparator p2 OpenFunction. A single run has to turn that into the
            // bracketed form asserted below.
            function.Insert(1, Literal(FbLiteralTokenValueEnum.CloseFunction));
            function.Insert(2, Literal(FbLiteralTokenValueEnum.NormalListSeparator));
            function.Insert(4, Literal(FbLiteralTokenValueEnum.NormalListSeparator));
            function.Add(Literal(FbLiteralTokenValueEnum.OpenFunction));

            function.UpdatePunctuation();

            Assert.Equal("F OpenFunction p1 NormalListSeparator p2 CloseFunction", Shape(function));
        }

        [Fact]
        public void MultiValueQuotesGoAfterTheParameterId()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "a", "b", "c");

            // With three values, the quotes are expected right after the parameter id, with a
            // separator between each pair of values.
            fields.UpdatePunctuation();
            fields.UpdatePunctuation();

            Assert.Equal("ParameterId OpenMultiQuote a NormalListSeparator b NormalListSeparator c CloseMultiQuote", Shape(fields));
            // Once SetStringValue leaves a single value, the parameter renders as one quoted "x"
            // without braces.
            fields.SetStringValue("x");
            Assert.Equal("\"x\"", fields.GetStringValue());
        }

        [Fact]
        public void UsePipeSeparatesValuesWithPipesAndLiteralValuesTakeNoQuotes()
        {
            Build.Function("F", out IFbFunctionToken function);
            // With UsePipe set on the function, the parameter's values are separated by pipes
            // instead of commas.
            function.BbFunctionFlags = BbFunctionFlagsEnum.UsePipe;
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "a", "b");

            fields.UpdatePunctuation();
            Assert.Equal("ParameterId OpenMultiQuote a PipeListSeparator b CloseMultiQuote", Shape(fields));

            // When every value is literal, the quote pair is dropped and only the pipe stays.
            fields.Values.ToList().ForEach(v => v.IsValueLiteral = true);
            fields.UpdatePunctuation();
            Assert.Equal("ParameterId a PipeListSeparator b", Shape(fields));
        }

        [Fact]
        public void AParameterThatStopsBeingMultiValueLosesItsQuotesAndSeparators()
        {
            Build.Function("F", out IFbFunctionToken function);
            function.BbFunctionFlags = BbFunctionFlagsEnum.UsePipe;
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "a", "b");
            fields.UpdatePunctuation();

            // Giving the first value a universe function is expected to turn off multi-value
            // support. The following runs then remove the quotes and the separator, and the value
            // renders as members('a').
            fields.Values.First().UniverseFunction = FbUniverseFunctionEnum.Members;
            fields.UpdatePunctuation();
            fields.UpdatePunctuation();

            Assert.False(fields.IsSupportsMultiValue);
            Assert.Equal("ParameterId members('a') b", Shape(fields));
        }

        [Fact]
        public void AMultiValueParameterWithNoValuesLeftKeepsMultiValue()
        {
            Build.Function("F", out IFbFunctionToken function);
            // Both values are empty, so RemoveContentlessValues removes them. Punctuation then
            // leaves only the id, while multi-value support stays on.
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "", "");
            fields.RemoveContentlessValues();

            fields.UpdatePunctuation();

            Assert.True(fields.IsSupportsMultiValue);
            Assert.Equal("ParameterId", Shape(fields));
        }
    }
}
