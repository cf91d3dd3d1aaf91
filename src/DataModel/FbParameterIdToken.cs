/*
 * Text token naming a parameter, with a literal flag and always selectable. It reaches its
 * function only through its parent parameter token.
 */
using System;
using Talrotro.FunctionBuilder.Metadata;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbParameterIdToken : FbTextToken, IFbParameterIdToken
    {
        #region Public Properties

        /// <summary>
        /// Goes through Parameter, which is null unless Parent is an IFbParameterToken, so reading
        /// Function under any other parent throws.
        /// </summary>
        public IFbFunctionToken Function
        {
            get { return this.Parameter.Function; }
        }

        public IFbParameterToken Parameter
        {
            get { return this.Parent as IFbParameterToken; }
        }

        public override Type PrimaryInterfaceType
        {
            get { return typeof (IFbParameterIdToken); }
        }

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

        #endregion

        #region Properties

        public override bool IsSelectable
        {
            get { return true; }
        }

        #endregion
    }
}
