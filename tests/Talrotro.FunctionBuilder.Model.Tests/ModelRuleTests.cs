/*
 * Checks structural rules of function and parameter tokens. Their parts must start with the id
 * token, the id token setters swap the id in place, and Dispose detaches a token and its parts
 * from their parents.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.Exceptions;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class ModelRuleTests
    {
        [Fact]
        public void PartsWithoutTheIdTokenFirstBreakTheModel()
        {
            Build.Function("F", out IFbFunctionToken function);
            var parameter = (FbParameterToken)Build.Parameter(function, "A", true, "1");

            // A parts list without the function id token at its head throws
            // DataModelSanityException.
            Assert.Throws<DataModelSanityException>(() => ((FbFunctionToken)function).Parts = new IFbToken[] { parameter });
            // Reversing the parameter's own parts moves its id token away from the front, and that
            // is rejected the same way.
            Assert.Throws<DataModelSanityException>(() => parameter.Parts = parameter.Reverse().ToList());
        }

        [Fact]
        public void IdTokenSettersReplaceTheId()
        {
            Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken parameter = Build.Parameter(function, "A", true, "1");

            function.FunctionIdToken = new FbFunctionIdToken { Text = "G" };
            parameter.ParameterIdToken = new FbParameterIdToken { Text = "B" };

            // After the setters, each token still holds exactly one id token, so the old one is
            // replaced rather than kept beside the new one.
            Assert.Equal("G", function.FunctionId);
            Assert.Single(function.OfType<IFbFunctionIdToken>());
            Assert.Equal("B", parameter.ParameterId);
            Assert.Single(parameter.OfType<IFbParameterIdToken>());
        }

        [Fact]
        public void DisposeDetachesTheTokenAndItsParts()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken parameter = Build.Parameter(function, "A", true, "1");
            hierarchy.SetParents();
            IFbToken value = parameter.Values.First();

            parameter.Dispose();

            // Both the parameter and its value lose their Parent link, which SetParents set
            // earlier in the test.
            Assert.Null(parameter.Parent);
            Assert.Null(value.Parent);
        }
    }
}
