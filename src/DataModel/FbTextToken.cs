using System;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
	/// <summary>An <see cref="IFbToken"/> that represents a non-FX String value.</summary>
	public class FbTextToken : FbToken, IFbTextToken
	{
        #region properties
        /// <summary>Indicates whether this <see cref="FbToken"/> can be edited or not based on its entity type.</summary>
        public override bool IsEditable => true;
        #endregion

        #region Properties
		/// <summary>Gets or sets the Text that makes up this <see cref="FbTextToken"/>.</summary>
		public string Text { get; set; }

        /// <summary>Gets or sets the text to display when this FbTextToken doesn't have any textual content.</summary>
        public string WatermarkText { get; set; }

        /// <summary>Gets or sets the text to use for Autocomplete.</summary>
	    public string AutocompleteText { get; set; }

        /// <summary>Gets or sets the AutoComplete Value Type for the AutocompleteText.</summary>
        public AutocompleteValueTypeEnum AutocompleteValueType { get; set; }

        /// <summary>
        /// Gets a value that indicates whether this FbTextToken or any of its children have content.
        /// </summary>
        /// <remarks>
        /// This is meant to be used by parents to determine whether to display placeholder text or any other
        /// screen content.
        /// </remarks>
        public override bool HasContent => !string.IsNullOrEmpty(this.Text);

        /// <summary>Gets the primary interface type implemented by this class.</summary>
        /// <remarks>This is meant to be used by a dispatcher.</remarks>
        public override Type PrimaryInterfaceType => typeof(IFbTextToken);
        #endregion Properties

        #region Methods
        /// <summary>Dispatches a visit to the given visitor.</summary>
        /// <typeparam name="T">The type of the parameter that will be passed to the visitor.</typeparam>
        /// <param name="dispatchee">The visitor containing the visit generic method.</param>
        /// <param name="parameter">The parameter representing the state of the visitor.</param>
        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        /// <summary>Gets the text value of this FbUnit.</summary>
        public override string GetStringValue()
        {
            // A null Text renders as an empty string, so callers never receive null.
            return this.Text ?? string.Empty;
        }
        #endregion
    }
}
