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
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Dir", OverrideValue = "D" } });

            Assert.Equal("PRICE(\"ACME\",\"LAST\",\"Per=M\",\"Dir=D\")", hierarchy.GetStringValue());
        }
    }
}
