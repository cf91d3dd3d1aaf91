/*
 * Checks GetSelectable, which returns the token a selection moves to from a given token in a
 * direction, or null when there is none. The fixture is a function F with mandatory Security,
 * two-valued Fields and optional Per. Punctuation and parent links are set before each test runs.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.Enumerations;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class NavigationTests
    {
        private readonly IFbTokenHierarchy hierarchy;
        private readonly IFbFunctionToken function;
        private readonly IFbParameterToken security;
        private readonly IFbParameterToken fields;
        private readonly IFbParameterToken per;

        public NavigationTests()
        {
            hierarchy = Build.Function("F", out function);
            security = Build.Parameter(function, "Security", true, "ACME");
            fields = Build.Parameter(function, "Fields", true, "a", "b");
            per = Build.Parameter(function, "Per", false, "M");
            hierarchy.UpdatePunctuation();
            hierarchy.SetParents();
        }

        [Fact]
        public void UpAndDownMoveBetweenLevels()
        {
            // Up goes from a value to its parameter and from a parameter to its function. The
            // top-level function has nothing above it.
            Assert.Same(security, security.Values.First().GetSelectable(FbTokenDirectionEnum.Up));
            Assert.Same(function, security.GetSelectable(FbTokenDirectionEnum.Up));
            Assert.Null(function.GetSelectable(FbTokenDirectionEnum.Up));

            // Down enters a first child. For a function that is the function id, and for a
            // multi-value parameter it is the first value. Single-valued Security gives null.
            Assert.Same(function.FunctionIdToken, function.GetSelectable(FbTokenDirectionEnum.Down));
            Assert.Same(fields.Values.First(), fields.GetSelectable(FbTokenDirectionEnum.Down));
            Assert.Null(security.GetSelectable(FbTokenDirectionEnum.Down));
        }

        [Fact]
        public void LeftAndRightMoveAcrossTheFunctionIdAndParameters()
        {
            // Left and Right step between the function id and the parameters and return null at
            // either end. LeftMost jumps straight to the function id.
            Assert.Same(security, function.FunctionIdToken.GetSelectable(FbTokenDirectionEnum.Right));
            Assert.Same(fields, security.GetSelectable(FbTokenDirectionEnum.Right));
            Assert.Null(per.GetSelectable(FbTokenDirectionEnum.Right));
            Assert.Same(function.FunctionIdToken, security.GetSelectable(FbTokenDirectionEnum.Left));
            Assert.Null(function.FunctionIdToken.GetSelectable(FbTokenDirectionEnum.Left));
            Assert.Same(function.FunctionIdToken, per.GetSelectable(FbTokenDirectionEnum.LeftMost));
        }

        [Fact]
        public void ValuesSkipAMandatoryIdStopOnAnOptionalIdAndLeaveAtTheRightEdge()
        {
            // From a value, Left stops on the id of optional Per. For mandatory Security it skips
            // the id and goes on to the function id.
            Assert.Same(per.ParameterIdToken, per.Values.First().GetSelectable(FbTokenDirectionEnum.Left));
            Assert.Same(function.FunctionIdToken, security.Values.First().GetSelectable(FbTokenDirectionEnum.Left));
            // From Security's only value, Right moves on to the next parameter. From the last
            // value of Fields it gives null rather than moving on to Per.
            Assert.Same(fields, security.Values.First().GetSelectable(FbTokenDirectionEnum.Right));
            Assert.Null(fields.Values.Last().GetSelectable(FbTokenDirectionEnum.Right));
        }

        [Fact]
        public void TextBlockLeavesItsParameterForTheNeighbouringOne()
        {
            // A text block placed inside the first Fields value moves out to the neighbouring
            // parameters, Security and Per. SetParents is run again after the block is placed.
            var block = new FbTextBlockToken { Text = "f" };
            fields.Values.First().ValueParts = new IFbToken[] { block };
            hierarchy.SetParents();

            Assert.Same(security, block.GetSelectable(FbTokenDirectionEnum.Left));
            Assert.Same(per, block.GetSelectable(FbTokenDirectionEnum.Right));
        }

        [Fact]
        public void RightMostOntoAHiddenBlobStopsOnTheLastParameter()
        {
            // An invisible blob is appended after the parameters, and RightMost is expected to
            // stop on Per instead of the blob.
            function.Add(new FbBlobToken { IsVisible = false });
            hierarchy.SetParents();

            Assert.Same(per, security.GetSelectable(FbTokenDirectionEnum.RightMost));
        }
    }
}
