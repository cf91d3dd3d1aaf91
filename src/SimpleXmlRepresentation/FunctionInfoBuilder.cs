/*
 * Converts a token hierarchy into the simple XML representation. Only the first function token is
 * read, and when there is none the result's Function stays null. Each parameter token becomes
 * either a Parameter with all its value strings or an Override with only its first value, chosen
 * by ParameterType, and any other type is skipped. Entries with nothing to carry are dropped
 * unless the token supports having no value.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Model.DataModel;

namespace Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation
{
    public class FunctionInfoBuilder
    {
        #region Public Methods and Operators

        public FunctionInfo BuildFunctionInfo(IFbTokenHierarchy hierarchy)
        {
            var functionInfo = new FunctionInfo();

            IFbFunctionToken fbFunctionToken = hierarchy.GetFirstFbFunctionToken();
            if (fbFunctionToken != null)
            {
                functionInfo.Function = new Function { Id = fbFunctionToken.FunctionId };
                foreach (IFbParameterToken fbParameterToken in fbFunctionToken.Parameters)
                {
                    // Parameter types other than General and Override match no case and contribute
                    // nothing.
                    switch (fbParameterToken.ParameterType)
                    {
                        case FbParameterTypeEnum.General:
                            var parameter = new Parameter { Id = fbParameterToken.ParameterId };
                            foreach (IFbParameterValueToken fbParameterValueToken in
                                fbParameterToken.Values)
                            {
                                parameter.Values.Add(fbParameterValueToken.GetStringValue());
                            }
                            // A General parameter is kept if at least one value is non-blank or
                            // the token supports no value. For example, values "" and "  " are
                            // both blank, so the parameter is dropped unless IsSupportsNoValue is
                            // set.
                            if (parameter.Values.Any(v => !string.IsNullOrWhiteSpace(v)) || fbParameterToken.IsSupportsNoValue) // Don't add empty parameters
                            {
                                functionInfo.Function.Parameters.Add(parameter);
                            }
                            break;
                        case FbParameterTypeEnum.Override:
                            var outOverride = new Override { Id = fbParameterToken.ParameterId };
                            // Unlike the General case, any value token counts here, even one whose
                            // text is blank. Only an empty value list drops the override when
                            // IsSupportsNoValue is false.
                            if (fbParameterToken.Values.Any() || fbParameterToken.IsSupportsNoValue) // Don't add empty parameters
                            {
                                IFbParameterValueToken firstValue = fbParameterToken.Values.FirstOrDefault();
                                // Any values after the first are ignored. An override with no
                                // values that supports none gets a null Value, which XmlSerializer
                                // leaves out of the output.
                                outOverride.Value = firstValue != null ? firstValue.GetStringValue() : null;
                                functionInfo.Function.Overrides.Add(outOverride);
                            }
                            break;
                    }
                }
            }

            return functionInfo;
        }

        #endregion
    }
}
