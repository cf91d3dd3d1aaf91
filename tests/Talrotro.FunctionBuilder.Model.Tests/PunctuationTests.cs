using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class PunctuationTests
    {
        private static string Shape(IFbPartsToken<IFbToken> token)
        {
            return string.Join(" ", token.Select(t => t is IFbLiteralToken literal ? literal.LiteralTokenValue.ToString()
                : t is IFbParameterIdToken ? "ParameterId" : t.GetStringValue()));
        }

        [Fact]
        public void MultiValueQuotesGoAfterTheParameterId()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken fields = Build.Parameter(function, "Fields", true, "a", "b", "c");

            fields.UpdatePunctuation();
            fields.UpdatePunctuation();

            Assert.Equal("ParameterId OpenMultiQuote a NormalListSeparator b NormalListSeparator c CloseMultiQuote", Shape(fields));
            fields.SetStringValue("x");
            Assert.Equal("\"x\"", fields.GetStringValue());
        }
    }
}
