/*
 * Checks a token's error list: adding one error or many, removing by instance, and clearing.
 */
using Talrotro.FunctionBuilder.Common.Errors;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class ErrorTests
    {
        [Fact]
        public void ErrorsAreAddedRemovedAndCleared()
        {
            IFbToken token = new FbTextToken();
            ErrorInfo first = new ErrorInfo(), second = new ErrorInfo(), third = new ErrorInfo();

            token.AddError(first);
            token.AddErrors(new[] { second, third });
            // RemoveError reports whether it found the error, so removing the same instance a
            // second time returns false. The remaining errors keep their order.
            Assert.True(token.RemoveError(second));
            Assert.False(token.RemoveError(second));
            Assert.Equal(new[] { first, third }, token.Errors);

            token.ClearErrors();
            Assert.Empty(token.Errors);
        }
    }
}
