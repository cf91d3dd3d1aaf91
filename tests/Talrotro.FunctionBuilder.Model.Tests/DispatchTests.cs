/*
 * Checks that each token's Dispatch calls the most specific Receive overload of a visitor and
 * passes the caller's argument along. A Recorder appends one label per call to a single shared
 * list, so the labels come out in the order the tokens were dispatched.
 */
using System.Collections.Generic;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class DispatchTests
    {
        /// <summary>
        /// Records the overload each token reaches.
        /// </summary>
        private class Recorder : IFbTokenDispatchee<List<string>>
        {
            /// <summary>
            /// Each overload only records its label and ignores the token.
            /// </summary>
            public void Receive(IFbTokenHierarchy token, List<string> parameter) => parameter.Add("Hierarchy");
            public void Receive(IFbFunctionToken token, List<string> parameter) => parameter.Add("Function");
            public void Receive(IFbFunctionIdToken token, List<string> parameter) => parameter.Add("FunctionId");
            public void Receive(IFbParameterToken token, List<string> parameter) => parameter.Add("Parameter");
            public void Receive(IFbParameterValueToken token, List<string> parameter) => parameter.Add("Value");
            public void Receive(IFbBlobToken token, List<string> parameter) => parameter.Add("Blob");
            public void Receive(IFbTextToken token, List<string> parameter) => parameter.Add("Text");
            public void Receive(IFbToken token, List<string> parameter) => parameter.Add("Token");
        }

        [Fact]
        public void EachTokenTypeReachesItsOwnOverload()
        {
            var received = new List<string>();
            // There are eleven tokens but eight overloads. The parameter-id and text-block tokens
            // are expected to reach the text overload, and the literal and value-override tokens
            // the general token overload.
            var tokens = new IFbToken[]
            {
                new FbTokenHierarchy(), new FbFunctionToken(), new FbFunctionIdToken(), new FbParameterToken(),
                new FbParameterValueToken(), new FbBlobToken(), new FbTextToken(), new FbParameterIdToken(),
                new FbTextBlockToken(), new FbLiteralToken(), new FbParameterValueOverrideToken(),
            };

            foreach (IFbToken token in tokens)
            {
                token.Dispatch(new Recorder(), received);
            }

            // The expected labels line up one to one with the token array. For example, the eighth
            // token, FbParameterIdToken, records Text.
            Assert.Equal(new[] { "Hierarchy", "Function", "FunctionId", "Parameter", "Value", "Blob", "Text", "Text", "Text", "Token", "Token" }, received);
        }
    }
}
