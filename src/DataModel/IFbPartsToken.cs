/*
 * Token that is also an IList of child tokens, so the usual list calls add, remove and index its
 * parts; it adds helpers that search its tokens and clear selection, edit, mark, focus and menu
 * flags.
 */
using Talrotro.FunctionBuilder.Model.Enumerations;
using System;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public interface IFbPartsToken<T> : IFbToken, System.Collections.Generic.IList<T> where T : IFbToken
    {
        bool PartIsEdit { get; }

        /// <summary>
        /// FbTokenHierarchy.UpdatePunctuation filters this result to function tokens and copies it
        /// to a list before acting on each.
        /// </summary>
        IEnumerable<IFbToken> GetAllSubTokens();
        IFbFunctionToken GetFirstFbFunctionToken();
        IFbTextToken GetFirstFbTextToken();
        IFbToken GetFirstMatchingToken(Predicate<IFbToken> predicate);
        IEnumerable<IFbToken> GetMatchingTokens(Predicate<IFbToken> predicate);
        void RemoveEmptyTokens();
        void Select(IFbToken token);
        void UnEditAll();
        void UnmarkAll();
        void UnselectAll();
        void UnFocusAll();
        void UnShowMenuAll();

        /// <summary>
        /// Process the input string and creates new tokens in the part collection.
        /// </summary>
        /// <param name="s"></param>
        void SetStringValue(string s);
    }
}
