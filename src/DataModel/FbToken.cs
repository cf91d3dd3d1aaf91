using System;
using System.Collections.Generic;
using System.Linq;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Common.Errors;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
	/// <summary>Base class for representing an FX Token at the syntactic and semantic levels.</summary>
    public abstract class FbToken : IFbToken
	{
		#region Fields
        private bool _isEdit;
        private bool _isSelected;
        private readonly List<ErrorInfo> _errors = new List<ErrorInfo>();
		#endregion Fields

        #region PKI
        public abstract Type PrimaryInterfaceType { get; }

        /// <summary>Gets the string value of this token.</summary>
        public abstract string GetStringValue();
        #endregion PKI

        #region construction
        /// <summary>Creates a new instance of the <see cref="FbToken"/> class.</summary>
        public FbToken()
        {
            // Guid.Empty is the default. Callers that need identity must assign one, as
            // UpdateOverrides does with Guid.NewGuid.
            this.UniqueIdentifier = default(Guid);
            this.Errors = new List<ErrorInfo>();
        }
        #endregion

        #region properties
        /// <summary>
        /// This value is used as the Automation ID property for Windows Automation
        /// It is set by the application in those cases where the reliability of counting
        /// the entitity cannot be done, such as in a computed property/method.
        /// It is set to an "empty" string ("") to make it unavailable as it can be used
        /// in lieu of DataItem, whose presence requires the .Net Framework 4.5.
        /// </summary>
        public string AutomationId { get; set; } = "";

        /// <summary>
        /// Gets or sets the unique identifier for this token.
        /// </summary>
        public Guid UniqueIdentifier { get; set; }

        /// <summary> Gets or sets the parent token.</summary>
        public IFbToken Parent { get; set; }

        /// <summary>Gets a value that indicates whether this <see cref="FbToken"/> can be editable or not.</summary>
        public virtual bool IsEditable => false;

        /// <summary>Gets or sets whether this FbToken is in edit mode or not.</summary>
        public bool IsEdit
        {
            // The getter masks the flag with IsEditable, so a subclass that stops being editable
            // reads as not in edit mode even though the field stays set.
            get { return _isEdit && this.IsEditable; }
            set
            {
                // Setting true on an uneditable token throws, but setting false is always allowed.
                // This is why bulk resets such as UnEditAll are safe on every token.
                if (value && !this.IsEditable)
                {
                    throw new InvalidOperationException("Attempt to edit a token that is uneditable.");
                }

                _isEdit = value;
            }
        }

        /// <summary>Gets a value that indicates whether this <see cref="FbToken"/> is selectable.</summary>
        /// <remarks>
        /// If this FbUnit is selectable, navigation using the arrow keys will not be interpreted as having to move up and down
        /// the visual hierarchy.  This is a long winded way of saying that selectability is a style.
        /// </remarks>
        public virtual bool IsSelectable => false;

        /// <summary>Gets or sets whether the FbUnit is selected or not.</summary>
        public bool IsSelected
        {
            // The same masking applies to selection: true only if the token is selectable now.
            get { return _isSelected && this.IsSelectable; }
            set
            {
                // Select and UnselectAll rely on false always being allowed and on checking
                // IsSelectable before setting true.
                if (value && !this.IsSelectable)
                {
                    throw new InvalidOperationException("Attempt to select a token that is unselectable.");
                }

                _isSelected = value;
            }
        }

        /// <summary>Gets or sets whether the FbUnit has focus or not.</summary>
        public bool IsFocus { get; set; }



        /// <summary>
        /// Gets or sets the <see cref="SpecialKeysEnabledFlags"/> that indicates which special keys are handled.
        /// </summary>
        public SpecialKeysEnabledFlags SpecialKeysEnabled { get; set; }

        /// <summary>Gets or sets whether this FbToken is marked or not.</summary>
        public bool IsMarked { get; set; }

        /// <summary>Gets or sets the visibility/expansion state of this FbToken.</summary>
        public FbTokenExpansionStateEnum TokenExpansionState { get; set; }

        /// <summary>Gets a value that indicates whether this <see cref="FbToken"/> has children.</summary>
        public virtual bool HasChildren => false;

        /// <summary>Gets a value that indicates whether this <see cref="FbToken"/> has content.</summary>
        public virtual bool HasContent => false;

        /// <summary>Gets or sets a value that indicates whether the token should show prompting or not</summary>
        public bool IsShowMenu { get; set; }

        /// <summary>
        /// Gets or sets the Errors for this token.
        /// </summary>
        public IEnumerable<ErrorInfo> Errors
        {
            get { return this._errors.AsEnumerable(); }
            set
            {
                // The input is snapshotted before clearing, so assigning this token's own Errors
                // back keeps them.
                var errors = value.ToList();
                this._errors.Clear();
                errors.ForEach(this._errors.Add);
            }
        }
        #endregion

        #region Error Methods
        /// <summary>
        /// Adds a given error to the Errors for this token.
        /// </summary>
        /// <param name="error">The error to add.</param>
        public void AddError(ErrorInfo error)
        {
            this._errors.Add(error);
        }

        /// <summary>
        /// Adds the given error list to the Errors for this token.
        /// </summary>
        /// <param name="errors">The errors to add.</param>
        public void AddErrors(IEnumerable<ErrorInfo> errors)
        {
            this._errors.AddRange(errors);
        }

        /// <summary>
        /// Removes a given error to the Errors for this token.
        /// </summary>
        /// <param name="error">The error to remove.</param>
        public bool RemoveError(ErrorInfo error)
        {
            return this._errors.Remove(error);
        }

        /// <summary>
        /// Clears the errors for this token.
        /// </summary>
        public void ClearErrors()
        {
            this._errors.Clear();
        }
        #endregion

        #region methods
        /// <summary>Expands the appropriate child nodes using the This expansion state when going down.</summary>
        public virtual void Expand()
        {
        }

        /// <summary>Gets the selectable instance, if there is one, of this FbToken in the given direction.</summary>
        public virtual IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection)
        {
            switch (fbTokenDirection)
            {
                case FbTokenDirectionEnum.Up:
                    // Moving up skips unselectable ancestors. The result is null at the root.
                    return (this.Parent == null || this.Parent.IsSelectable) ? this.Parent : this.Parent.GetSelectable(fbTokenDirection);

                case FbTokenDirectionEnum.Left:
                case FbTokenDirectionEnum.LeftMost:
                case FbTokenDirectionEnum.Right:
                case FbTokenDirectionEnum.RightMost:
                    // Sideways moves are delegated to the parent, which decides among its
                    // children. A root token returns null.
                    return this.Parent?.GetSelectablePeerOf(this, fbTokenDirection);
            }

            return null;
        }

        /// <summary>
        /// Gets a peer FbToken, if one exists, in the specifed direction in the children
        /// of this FbUnit
        /// </summary>
        /// <param name="childToken"></param>
        /// <param name="fbTokenDirection"></param>
        /// <returns></returns>
        public virtual IFbToken GetSelectablePeerOf(IFbToken childToken, FbTokenDirectionEnum fbTokenDirection)
        {
            // Do Nothing
            return null;
        }

        /// <summary>
        /// Visits this FbUnit and all other FbUnits contained within this FbUnit
        /// to an optional lambda function
        /// </summary>
        /// <param name="visitor"></param>
        /// <returns>False, if the visitor returned false, otherwise true</returns>
		public virtual bool Accept(Func<IFbToken, bool> visitor)
		{
            return visitor(this);
		}

        /// <summary>
        /// Dispatch a visit from a visitor to the appropriate Visit method.
        /// </summary>
        /// <typeparam name="T">The type of container holding this token.</typeparam>
        /// <param name="dispatchee">This token's dispatchee.</param>
        /// <param name="parameter">The calling container.</param>
        public virtual void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        #region Building of Parents
        /// <summary>
        /// Sets the parent of this token
        /// </summary>
        /// <param name="parent">The parent of this token</param>
        public virtual void BuildParentHierarchy(IFbToken parent)
        {
            this.Parent = parent;
        }
        #endregion

        /// <summary>
        /// Gets an enumerator over all the FbTokens in the hierarchy including "this"
        /// </summary>
        public IEnumerable<IFbToken> EnumerateTokens()
        {
            List<IFbToken> tokens = new List<IFbToken>();

            this.Accept(t => { tokens.Add(t); return true; });

            return tokens.AsEnumerable();
        }

        /// <summary>Gets the ultimate parent token in the hierarchy.</summary>
        public IFbToken GetUltimateParent()
        {
            IFbToken rv = this;
            // A root token is its own ultimate parent.
            while (rv.Parent != null)
            {
                rv = rv.Parent;
            }

            return rv;
        }

        /// <summary>Gets the first upward ancestor of the given type (including self).</summary>
        public T SeekUp<T>() where T : IFbToken
        {
            IFbToken rv = this;
            while (rv != null && !(rv is T))
            {
                rv = rv.Parent;
            }

            // The search includes this token and returns default (null) if no ancestor matches.
            return rv is T ? (T)rv : default(T);
        }

        /// <summary>Gets the first upward ancestor token that matches a given predicate.</summary>
        public T SeekUp<T>(Predicate<T> predicate) where T : IFbToken
        {
            IFbToken rv = this;
            // The predicate is evaluated only on tokens already known to be of type T, and the
            // cast is safe.
            while (rv != null && !(rv is T && predicate((T)rv)))
            {
                rv = rv.Parent;
            }

            // A null rv fails the is check, so a search that exhausts the chain returns default.
            return rv is T ? (T)rv : default(T);
        }
        #endregion

        protected virtual void SanityCheck()
        {
        }

        #region IDisposable implementation
        /// <summary>Sets this FbUnit's parent to null.</summary>
        public void Dispose()
        {
            // This only detaches from the parent. Child cleanup is FbPartsToken's job.
            this.Parent = null;   
        }
        #endregion
    }
}
