/*
 * Checks that FunctionInfoBuilder turns a token hierarchy made with the Build helpers into a
 * Function model and its XML text. The first test mixes parameter kinds to pin which ones are
 * kept, which are dropped and where overrides go. The second covers a hierarchy with no function.
 * The third checks the namespace and the indented element layout.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class SimpleXmlTests
    {
        [Fact]
        public void GeneralParametersNeedAValueOverridesWriteTheirFirstAndOtherTypesAreSkipped()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");
            // A value of a single space with no IsSupportsNoValue flag is expected to leave the
            // parameter out.
            Build.Parameter(function, "Blank", true, " ");
            // An empty value is still written because this parameter allows having no value.
            Build.Parameter(function, "NoValue", true, "").IsSupportsNoValue = true;
            // Of the two values, only the first is expected in Overrides, and the parameter is not
            // expected among Parameters.
            Build.Parameter(function, "Ovr", true, "1", "2").ParameterType = FbParameterTypeEnum.Override;
            // A Function-typed parameter is expected to be skipped entirely.
            Build.Parameter(function, "Other", true, "x").ParameterType = FbParameterTypeEnum.Function;

            Function built = new FunctionInfoBuilder().BuildFunctionInfo(hierarchy).Function;

            Assert.Equal("F", built.Id);
            Assert.Equal(new[] { "Security", "NoValue" }, built.Parameters.Select(p => p.Id));
            Assert.Equal(new[] { "ACME" }, built.Parameters[0].Values);
            Assert.Equal("Ovr=1", string.Join(";", built.Overrides.Select(o => o.Id + "=" + o.Value)));
        }

        [Fact]
        public void HierarchyWithoutAFunctionGivesNoFunction()
        {
            Assert.Null(new FunctionInfoBuilder().BuildFunctionInfo(new FbTokenHierarchy()).Function);
        }

        [Fact]
        public void XmlHoldsTheNamespaceAndTheElements()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");

            string xml = new FunctionInfoBuilder().BuildFunctionInfo(hierarchy).GetXmlString();

            Assert.Contains("xmlns=\"http://www.talrotro.com/FunctionBuilder/SimpleXml\"", xml);
            // Line endings are normalised so the check passes with either newline style; children
            // are indented two spaces deeper than their parent.
            Assert.Contains("<Function>\n    <Id>F</Id>\n    <Parameter>\n      <Id>Security</Id>\n      <Value>ACME</Value>", xml.Replace("\r\n", "\n"));
        }
    }
}
