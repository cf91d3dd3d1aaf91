/*
 * Token marked obsolete that pairs an override id with an override value, each with its own
 * literal flag. It is reachable from its parent function token and renders as id=value.
 */
using System;
using Talrotro.FunctionBuilder.Metadata;


namespace Talrotro.FunctionBuilder.Model.DataModel
{
    [Obsolete]
    public class FbOverrideToken : FbToken, IFbOverrideToken
    {
        #region Public Properties

        public IFbFunctionToken Function
        {
            get { return Parent as IFbFunctionToken; }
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
            get { return typeof(IFbOverrideToken); }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A null id or value becomes empty before formatting. Id "A" with value "B" gives "A=B",
        /// and id "A" with a null value gives "A=".
        /// </summary>
        public override string GetStringValue()
        {
            return string.Format("{0}={1}", OverrideId ?? string.Empty, OverrideValue ?? string.Empty);
        }

        #endregion
    }
}
