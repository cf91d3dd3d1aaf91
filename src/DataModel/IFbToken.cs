using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Common.Errors;
using Talrotro.FunctionBuilder.Model.Enumerations;
using System;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    /// <summary>
    /// Base interface for function builder data model. Each implementing class also implements an Accept method that takes
    /// a visitor.  The visitor mechanism allows the predicate (typically lambda expression), to walk the tree without the burden 
    /// of deriving the logic to determine which tokens have children.  Implementation of IFbToken also maintains a parent property
    /// providing reverse traversal. Finally, the IFbToken maintains storage for a collection of interpretation errors.
    /// </summary>
    public interface IFbToken : IDisposable
    {
        /// <summary>
        /// Called on the root (hierarchy) element of the model, which is responsible to pass the visitor to each item in the tree.
        /// Each element in tree will be passed to the visitor. If visitor returns true
        /// Then the traversal will continue to child elements, otherwise, it will stop.  The walk is accomplished through a post order traversal.
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns></returns>
        bool Accept(Func<IFbToken, bool> visitor);

        /// <summary>
        /// Passes self to the dispatchee through the Receive overload matching the token type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dispatchee"></param>
        /// <param name="parameter"></param>
        void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter);

        /// <summary>
        /// Errors gathered while the formula is interpreted are stored on each token.
        /// </summary>
        void AddError(ErrorInfo error);
        void AddErrors(IEnumerable<ErrorInfo> errors);
        /// <summary>
        /// Sets the Parent of each token below this one, with the given token as this token's
        /// parent.
        /// </summary>
        void BuildParentHierarchy(IFbToken parent);
        void ClearErrors();
        IEnumerable<IFbToken> EnumerateTokens();
        IEnumerable<ErrorInfo> Errors { get; set; }
        void Expand();
        /// <summary>
        /// Finds the next selectable token moving in the given direction; compare IsSelectable,
        /// which the hierarchy root always reports as false.
        /// </summary>
        IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection);
        IFbToken GetSelectablePeerOf(IFbToken childToken, FbTokenDirectionEnum fbTokenDirection);
        string GetStringValue();
        IFbToken GetUltimateParent();
        bool HasChildren { get; }
        bool HasContent { get; }
        bool IsEdit { get; set; }
        bool IsEditable { get; }
        bool IsSelectable { get; }
        bool IsSelected { get; set; }
        bool IsFocus { get; set; }
        SpecialKeysEnabledFlags SpecialKeysEnabled { get; set; }
        bool IsMarked { get; set; }
        IFbToken Parent { get; set; }
        bool RemoveError(ErrorInfo error);
        /// <summary>
        /// Walks the Parent chain upward looking for a token of type T, optionally one that also
        /// meets the predicate.
        /// </summary>
        T SeekUp<T>() where T : IFbToken;
        T SeekUp<T>(Predicate<T> predicate) where T : IFbToken;
        FbTokenExpansionStateEnum TokenExpansionState { get; set; }
        /// <summary>
        /// Guid.Empty means no identifier has been given yet.
        /// </summary>
        Guid UniqueIdentifier { get; set; }
        bool IsShowMenu { get; set; }
        /// <summary>
        /// The interface the token should be treated as, for example typeof(IFbTokenHierarchy) for
        /// the root.
        /// </summary>
        Type PrimaryInterfaceType { get; }
        string AutomationId { get; set; }
    }

}
