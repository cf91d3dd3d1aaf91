/*
 * Test helpers that build a hierarchy holding one named function and add general parameters to it
 * through the same calls a caller would use.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Model.DataModel;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    /// <summary>
    /// Builds token trees the way a caller does.
    /// </summary>
    internal static class Build
    {
        /// <summary>
        /// Returns the hierarchy and hands out its first function token through the out parameter,
        /// so tests can keep both.
        /// </summary>
        public static IFbTokenHierarchy Function(string functionId, out IFbFunctionToken function)
        {
            IFbTokenHierarchy hierarchy = FbTokenHierarchy.CreateInitializedHierarchyWithFunctionToken();
            function = hierarchy.GetFirstFbFunctionToken();
            function.FunctionId = functionId;
            return hierarchy;
        }

        public static IFbParameterToken Parameter(IFbFunctionToken function, string id, bool isMandatory, params string[] values)
        {
            IFbParameterToken parameter = function.CreateParameterToken();
            parameter.ParameterId = id;
            parameter.ParameterType = FbParameterTypeEnum.General;
            parameter.IsMandatory = isMandatory;
            // With two or more values, multi-value support is turned on and each value becomes its
            // own value token holding one text part. A single value goes through SetStringValue.
            // With none, the parameter keeps whatever values CreateParameterToken gave it.
            if (values.Length > 1)
            {
                parameter.IsSupportsMultiValue = true;
                parameter.Values = values.Select(v => (IFbParameterValueToken)new FbParameterValueToken { ValueParts = new[] { new FbTextToken { Text = v } } }).ToList();
            }
            else if (values.Length == 1)
            {
                parameter.SetStringValue(values[0]);
            }
            function.InsertNewParameter(parameter);
            return parameter;
        }
    }
}
