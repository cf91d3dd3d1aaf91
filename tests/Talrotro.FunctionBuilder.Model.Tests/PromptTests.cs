/*
 * Checks the prompt and name flags that SetShowParameterPrompts sets on parameters and their
 * values.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class PromptTests
    {
        [Fact]
        public void EmptyMandatoryParameterShowsItsPromptAndOthersLeaveItToTheirValues()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken empty = Build.Parameter(function, "Security", true);
            IFbParameterToken filled = Build.Parameter(function, "Field", true, "LAST");
            IFbParameterToken edited = Build.Parameter(function, "Per", false);
            // Per is built optional, then made mandatory with its id put in edit. This is expected
            // to move the prompt from the parameter to its value.
            edited.IsMandatory = true;
            edited.DoEditParameterId();

            hierarchy.SetShowParameterPrompts();

            // Only the empty mandatory parameter shows its own prompt. The filled one shows no
            // prompt, either on itself or on its value.
            Assert.True(empty.DoShowPrompt);
            Assert.False(filled.DoShowPrompt);
            Assert.False(filled.Values.First().DoShowPrompt);
            Assert.False(edited.DoShowPrompt);
            Assert.True(edited.Values.First().DoShowPrompt);
        }

        [Fact]
        public void OnlyOptionalParametersShowTheirName()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken mandatory = Build.Parameter(function, "Security", true, "ACME");
            IFbParameterToken optional = Build.Parameter(function, "Per", false, "M");

            hierarchy.SetShowParameterPrompts();

            // Mandatory parameters hide their name, while optional ones show it.
            Assert.False(mandatory.DoShowParameterName);
            Assert.True(optional.DoShowParameterName);
        }
    }
}
