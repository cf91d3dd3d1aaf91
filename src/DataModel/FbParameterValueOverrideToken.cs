/*
 * Override id/value pair attached beneath a parameter value token. It has the same two literal
 * flags and the same id=value rendering as FbOverrideToken, and it is double-dispatched to its
 * visitor.
 */
using System;
using Talrotro.FunctionBuilder.Metadata;

namespace Talrotro.FunctionBuilder.Model.DataModel
{
    public class FbParameterValueOverrideToken : FbToken, IFbParameterValueOverrideToken
    {
        #region Public Properties

        /// <summary>
        /// Null unless the parent is a parameter value token.
        /// </summary>
        public IFbParameterValueToken ParameterValue
        {
            get { return Parent as IFbParameterValueToken; }
        }

        public string OverrideId { get; set; }

        public bool IsOverrideIdLiteral { get; set; }

        public string OverrideValue { get; set; }

        public bool IsOverrideValueLiteral { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void Dispatch<T>(IFbTokenDispatchee<T> dispatchee, T parameter)
        {
            dispatchee.Receive(this, parameter);
        }

        #endregion

        #region Properties

        public override Type PrimaryInterfaceType
        {
            get { return typeof(IFbParameterValueOverrideToken); }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Null parts become empty: id "A" with value "B" yields "A=B", and a null id with value
        /// "B" yields "=B".
        /// </summary>
        public override string GetStringValue()
        {
            return string.Format("{0}={1}", OverrideId ?? string.Empty, OverrideValue ?? string.Empty);
        }

        #endregion
    }
}
