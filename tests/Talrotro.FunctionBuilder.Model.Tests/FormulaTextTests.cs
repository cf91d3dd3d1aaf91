/*
 * Checks the formula text the hierarchy renders. It covers quoting of general values, optional
 * parameters written as id=value, overrides appended at the end, braces for multi-value
 * parameters, nested functions, and the text shown for a parameter with no values.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class FormulaTextTests
    {
        [Fact]
        public void FunctionBuiltAsTheExampleRendersItsFormula()
        {
            IFbTokenHierarchy hierarchy = Build.Function("PRICE", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");
            Build.Parameter(function, "Field", true, "LAST");
            Build.Parameter(function, "Per", false, "M");
            hierarchy.SetParents();
            hierarchy.UpdatePunctuation();
            // Built the same way as the example program. The optional Per and the override Dir
            // both render as quoted id=value items after the mandatory values.
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Dir", OverrideValue = "D" } });

            Assert.Equal("PRICE(\"ACME\",\"LAST\",\"Per=M\",\"Dir=D\")", hierarchy.GetStringValue());
        }

        [Fact]
        public void LiteralOptionalValueFollowsItsIdAndUnassignedParametersAreLeftOut()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            // A parameter with no id is inserted first and is expected to add nothing to the
            // output.
            function.InsertNewParameter(function.CreateParameterToken());
            // Marking the value literal drops the quotes and writes the id and the value as two
            // comma-separated items: Days,7.
            Build.Parameter(function, "Days", false, "7").Values.First().IsValueLiteral = true;

            Assert.Equal("F(Days,7)", hierarchy.GetStringValue());
        }

        [Fact]
        public void MultiValueParameterIsBracedUnlessItHoldsOneLiteralValue()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "a", "b");
            IFbParameterToken single = Build.Parameter(function, "Single", true, "1", "2");
            // Single is cut down to one literal value, so it renders as a plain 1 without braces.
            // Fields, with two quoted values, renders as {"a","b"}.
            single.Values = single.Values.Take(1).ToList();
            single.Values.First().IsValueLiteral = true;

            Assert.Equal("{\"a\",\"b\"}", fields.GetStringValue());
            Assert.Equal("1", single.GetStringValue());
        }

        [Fact]
        public void NestedFunctionIsWrittenInsideItsValue()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken parameter = Build.Parameter(function, "Inner", true);
            var nested = new FbFunctionToken { FunctionId = "G" };
            Build.Parameter(nested, "X", true, "x");
            // Replacing the value's parts with a function token writes G("x") where a quoted value
            // would otherwise go.
            parameter.Values.First().ValueParts = new IFbToken[] { nested };

            Assert.Equal("F(G(\"x\"))", hierarchy.GetStringValue());
        }

        [Fact]
        public void ParameterWithoutValuesRendersAnError()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken parameter = Build.Parameter(function, "Empty", true);
            // Assigning an empty array leaves the parameter with no value at all, and it is then
            // expected to render the quoted text error.
            parameter.Values = new IFbParameterValueToken[0];

            Assert.Equal("\"error\"", parameter.GetStringValue());
        }
    }
}
