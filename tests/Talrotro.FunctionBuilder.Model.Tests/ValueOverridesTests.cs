/*
 * Tests how the string of a parameter value token changes when overrides or a universe function
 * are applied. The Value helper builds a hierarchy with one function and one parameter, sets the
 * parents and returns the first value token, so each test chooses only the function id and the
 * text. RangeParser is registered in a Unity container and injected into a token, to show the
 * range case.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Common.Parsers;
using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Unity;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class ValueOverridesTests
    {
        /// <summary>
        /// A caller's parser: a text with a colon is a range.
        /// </summary>
        private class RangeParser : IExcelRefAndRangeParser
        {
            /// <summary>
            /// Any text with a colon counts as a reference or range: "A1:B2" does, "x" does not.
            /// </summary>
            public bool GetIsRefOrRange(string text)
            {
                return text.Contains(':');
            }
        }

        /// <summary>
        /// The function id matters because it decides the bracket style of the override list.
        /// </summary>
        private static IFbParameterValueToken Value(string functionId, string text)
        {
            IFbTokenHierarchy hierarchy = Build.Function(functionId, out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, text);
            hierarchy.SetParents();
            return function.Parameters.First().Values.First();
        }

        private static OverrideInfo Override(string id, string value)
        {
            return new OverrideInfo { OverrideId = id, OverrideValue = value };
        }

        [Fact]
        public void OverridesAreAddedUpdatedAndRemovedInsideTheFunctionsBrackets()
        {
            IFbParameterValueToken value = Value("F", "x");

            value.UpdateOverrides(new[] { Override("A", "1"), Override("B", "2") });
            Assert.Equal("x[A=1,B=2]", value.GetStringValue());

            // A is replaced with 3, and B's empty value removes B from the list instead of writing
            // "B=".
            value.UpdateOverrides(new[] { Override("A", "3"), Override("B", "") });
            Assert.Equal("x[A=3]", value.GetStringValue());
        }

        [Fact]
        public void BqlFunctionTakesParenthesesForOverrides()
        {
            IFbParameterValueToken value = Value("BQL", "x");

            value.UpdateOverrides(new[] { Override("A", "1") });

            // With the function id BQL, the list is written in parentheses instead of square
            // brackets.
            Assert.Equal("x(A=1)", value.GetStringValue());
        }

        [Fact]
        public void UniverseFunctionWrapsTheValueAndARangeIsJoinedIntoTheText()
        {
            IFbParameterValueToken value = Value("F", "x");
            value.UniverseFunction = FbUniverseFunctionEnum.Members;
            // With no parser injected, the text is quoted inside the function call.
            Assert.Equal("members('x')", value.GetStringValue());

            IFbParameterValueToken range = Value("F", "A1:B2");
            range.UniverseFunction = FbUniverseFunctionEnum.Members;
            var container = new UnityContainer();
            container.RegisterType<IExcelRefAndRangeParser, RangeParser>();
            // BuildUp injects the registered parser into the concrete token. The range text is
            // then expected to be joined into an Excel string formula: quoted pieces concatenated
            // with & around the bare range.
            container.BuildUp((FbParameterValueToken)range);
            Assert.Equal("\"members('\"&A1:B2&\"')\"", range.GetStringValue());
        }
    }
}
