/*
 * Checks UpdateOverrides on a function. An existing override id gets its new value, a new override
 * goes before an unnamed PrototypeRest parameter, and a blank value removes the override.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Common.Enumerations;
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
            // The second call with the same id replaces M with W instead of adding a second Per
            // item.
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Per", OverrideValue = "W" } });

            Assert.Equal("PRICE(\"ACME\",\"LAST\",\"Per=W\")", hierarchy.GetStringValue());
        }

        [Fact]
        public void NewOverrideGoesBeforeAnUnnamedPrototypeRestParameter()
        {
            Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");
            IFbParameterToken rest = function.CreateParameterToken();
            // The rest parameter has no id. The expected ids Security, Dir, null show the new
            // override placed before it rather than appended.
            rest.ParameterType = FbParameterTypeEnum.PrototypeRest;
            function.InsertNewParameter(rest);

            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Dir", OverrideValue = "D" } });

            Assert.Equal(new[] { "Security", "Dir", null }, function.Parameters.Select(p => p.ParameterId));
        }

        [Fact]
        public void BlankValueRemovesTheOverride()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Per", OverrideValue = "M" } });

            // A single space counts as blank and removes Per, leaving only the Security value in
            // the formula.
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Per", OverrideValue = " " } });

            Assert.Equal("F(\"ACME\")", hierarchy.GetStringValue());
        }
    }
}
