/*
 * Root of the token tree: lookups walk every token, any ChildHierarchy included, stopping at the
 * first match or returning null; setting Members clears and re-adds all tokens.
 */
using System;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public interface IFbTokenHierarchy : IFbPartsToken<IFbToken>
    {
        IFbTokenHierarchy ChildHierarchy { get; set; }
        IFbToken GetFbToken(Guid uniqueIdentifier);
        IFbTextToken GetIsEditFbToken();
        IFbToken GetMarkedFbToken();
        IEnumerable<T> GetTokensOfType<T>() where T : class;
        IFbToken GetSelectedFbToken();
        void InitializeUniqueIdentifiers();
        IEnumerable<IFbToken> Members { get; set; }
        void SetParents();
        void SetShowParameterPrompts();
        void UpdatePunctuation();
    }
}
