/*
 * Checks selection, edit, mark, focus and menu state on tokens, and the hierarchy calls that find
 * or reset that state. The fixture holds one mandatory parameter with punctuation and parents set,
 * which supplies literal tokens to test against.
 */
using System;
using System.Linq;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class SelectionTests
    {
        private readonly IFbTokenHierarchy hierarchy;
        private readonly IFbParameterToken security;

        public SelectionTests()
        {
            hierarchy = Build.Function("F", out IFbFunctionToken function);
            security = Build.Parameter(function, "Security", true, "ACME");
            hierarchy.UpdatePunctuation();
            hierarchy.SetParents();
        }

        [Fact]
        public void SelectMarksOnlyASelectableToken()
        {
            hierarchy.Select(security);
            Assert.Same(security, hierarchy.GetSelectedFbToken());

            // Selecting a literal token leaves no token reported as selected, so the earlier
            // selection of Security is gone as well.
            hierarchy.Select(hierarchy.GetAllSubTokens().OfType<IFbLiteralToken>().First());
            Assert.Null(hierarchy.GetSelectedFbToken());
        }

        [Fact]
        public void EditStartsOnTheValueTextOrTheParameterIdAndEndsWithUnEditAll()
        {
            // Editing a value puts its first text token in edit, and editing the id puts the id
            // token in edit. UnEditAll and UnselectAll both end any edit.
            security.DoEditValue();
            Assert.Same(security.Values.First().GetFirstFbTextToken(), hierarchy.GetIsEditFbToken());

            hierarchy.UnEditAll();
            Assert.Null(hierarchy.GetIsEditFbToken());
            security.DoEditParameterId();
            Assert.Same(security.ParameterIdToken, hierarchy.GetIsEditFbToken());

            hierarchy.UnselectAll();
            Assert.Null(hierarchy.GetIsEditFbToken());
        }

        [Fact]
        public void BulkResetsClearMarkFocusAndMenu()
        {
            // Setting the flags directly is enough for the hierarchy to find the marked token.
            // Each bulk reset then clears its own flag.
            security.IsMarked = true;
            security.IsFocus = true;
            security.IsShowMenu = true;
            Assert.Same(security, hierarchy.GetMarkedFbToken());

            hierarchy.UnmarkAll();
            hierarchy.UnFocusAll();
            hierarchy.UnShowMenuAll();

            Assert.Null(hierarchy.GetMarkedFbToken());
            Assert.False(security.IsFocus);
            Assert.False(security.IsShowMenu);
        }

        [Fact]
        public void SelectingOrEditingATokenThatCannotBeThrows()
        {
            IFbToken literal = hierarchy.GetAllSubTokens().OfType<IFbLiteralToken>().First();

            // Setting IsSelected on a literal, or IsEdit on the parameter itself, throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => literal.IsSelected = true);
            Assert.Throws<InvalidOperationException>(() => security.IsEdit = true);
        }
    }
}
