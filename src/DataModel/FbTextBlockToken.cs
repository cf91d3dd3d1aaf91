/*
 * Editable, selectable free-text token. When the text base finds nothing to select in a direction
 * and the block sits inside a parameter value, navigation moves on to the neighbouring selectable
 * peer of that value's parameter within the function.
 */
using System;
using Talrotro.FunctionBuilder.Metadata;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbTextBlockToken : FbTextToken, IFbTextBlockToken
    {
        #region Properties

        public override bool IsEditable
        {
            get { return true; }
        }

        public override bool IsSelectable
        {
            get { return true; }
        }

        public override Type PrimaryInterfaceType
        {
            get { return typeof(IFbTextBlockToken); }
        }
        #endregion

        #region Public Methods and Operators

        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        /// <summary>
        /// The fallback runs only when the base returns null. Under a parent that is not a
        /// parameter value, the null is returned unchanged, so callers must handle the case where
        /// nothing is selectable.
        /// </summary>
        public override IFbToken GetSelectable(FbTokenDirectionEnum fbTokenDirection)
        {
            IFbToken selectable = base.GetSelectable(fbTokenDirection);

            if (selectable == null)
            {
                var parameterValueToken = Parent as IFbParameterValueToken;
                if (parameterValueToken != null)
                {
                    // The peer is looked up relative to the parameter rather than the value, so
                    // navigation jumps past sibling values to the next or previous parameter.
                    selectable = parameterValueToken.Function.GetSelectablePeerOf(parameterValueToken.Parameter, fbTokenDirection);
                }
            }
            return selectable;
        }
        #endregion
    }
}
