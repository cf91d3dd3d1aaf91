/*
 * Text token for a function's identifier that is selectable, double-dispatched to its visitor, and
 * given a watermark text from common resources when it is constructed. Navigation to the left is
 * handed over to the owning function token rather than resolved by the text base, so moving left
 * from the identifier leaves it through the function.
 */
using System;
using Talrotro.FunctionBuilder.Common.Resources;
using Talrotro.FunctionBuilder.Metadata;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbFunctionIdToken : FbTextToken, IFbFunctionIdToken
    {
        #region Constructors and Destructors

        public FbFunctionIdToken()
        {
            this.WatermarkText = CommonResources.FunctionIdWatermarkText;
        }

        #endregion

        #region Public Properties

        public IFbFunctionToken Function
        {
            get { return this.Parent as IFbFunctionToken; }
        }

        public override Type PrimaryInterfaceType
        {
            get { return typeof (IFbFunctionIdToken); }
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The base result is computed first but is replaced for Left, and every other direction
        /// keeps it. Function comes from Parent through an as cast, so a Left move needs the parent
        /// to be a function token or the call throws.
        /// </summary>
        public override IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection)
        {
            IFbToken selectable = base.GetSelectable(fbTokenDirection);

            if (fbTokenDirection == FbTokenDirectionEnum.Left)
            {
                selectable = Function.GetSelectable(fbTokenDirection);
            }

            return selectable;
        }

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
