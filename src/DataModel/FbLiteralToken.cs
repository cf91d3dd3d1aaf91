/*
 * Token whose whole content is one enumeration value. It always reports content and renders as
 * that value's name.
 */
using System;
using Talrotro.FunctionBuilder.Metadata;
using Talrotro.FunctionBuilder.Model.Enumerations;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbLiteralToken : FbToken, IFbLiteralToken
    {
        #region Public Properties

        public FbLiteralTokenValueEnum LiteralTokenValue { get; set; }

        /// <summary>
        /// Always true, even for the enum's default value, because a literal is never treated as
        /// empty.
        /// </summary>
        public override bool HasContent
        {
            get { return true; }
        }

        public override Type PrimaryInterfaceType
        {
            get { return typeof(IFbLiteralToken); }
        }

        #endregion
          #region Public Methods and Operators

        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        /// <summary>
        /// Enum ToString gives the member name, or the underlying number when the value matches no
        /// defined member.
        /// </summary>
        public override string GetStringValue()
        {
            return LiteralTokenValue.ToString();
        }
        #endregion
    }
}
