/*
 * Text token for blob content that dispatchers receive through their own overload. It carries
 * independent visibility and literal-value flags, and it reports itself as always selectable.
 */
using System;
using Talrotro.FunctionBuilder.Metadata;


namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbBlobToken : FbTextToken, IFbBlobToken
    {
        #region Public Properties

        /// <summary>
        /// The as cast makes this null whenever the parent is not a function token.
        /// </summary>
        public IFbFunctionToken Function
        {
            get { return this.Parent as IFbFunctionToken; }
        }

        public override Type PrimaryInterfaceType
        {
            get { return typeof (IFbBlobToken); }
        }

        public bool IsVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Settable independently of IsVisible. Nothing in this class reads either flag.
        /// </summary>
        public bool IsValueLiteral
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        public override bool IsSelectable
        {
            get { return true; }
        }
        #endregion
    }
}
