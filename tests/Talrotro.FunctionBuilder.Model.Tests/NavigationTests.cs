using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void RightMostOntoAHiddenBlobStopsOnTheLastParameter()
        {
            IFbTokenHierarchy hierarchy = Build.Function("F", out IFbFunctionToken function);
            IFbParameterToken security = Build.Parameter(function, "Security", true, "ACME");
            Build.Parameter(function, "Field", true, "LAST");
            IFbParameterToken per = Build.Parameter(function, "Per", false, "M");
            hierarchy.UpdatePunctuation();
            function.Add(new FbBlobToken { IsVisible = false });
            hierarchy.SetParents();

            Assert.Same(per, security.GetSelectable(FbTokenDirectionEnum.RightMost));
        }
    }
}
