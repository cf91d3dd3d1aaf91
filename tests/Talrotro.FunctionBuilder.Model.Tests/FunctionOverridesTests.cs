using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class FunctionOverridesTests
    {
        [Fact]
        public void UpdatingAnOverrideWritesItsValueAndKeepsItsId()
        {
            IFbTokenHierarchy hierarchy = Build.Function("PRICE", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");
            Build.Parameter(function, "Field", true, "LAST");

            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Per", OverrideValue = "M" } });
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Per", OverrideValue = "W" } });

            Assert.Equal("PRICE(\"ACME\",\"LAST\",\"Per=W\")", hierarchy.GetStringValue());
        }
    }
}
