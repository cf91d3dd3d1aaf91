/*
 * Builds a PRICE function with two mandatory parameters and one optional parameter, adds a Dir
 * override, and prints the formula and its XML form to the console. Main creates the hierarchy and
 * fills it through AddParameter. It then sets parent links and punctuation before it adds the
 * override.
 */
using System;
using Talrotro.FunctionBuilder.Common.Data;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Model.DataModel;
using Talrotro.FunctionBuilder.Model.SimpleXmlRepresentation;

namespace Talrotro.FunctionBuilder.Model.Example
{
    /// <summary>
    /// Builds one function as a caller would, then prints its formula and its XML form.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IFbTokenHierarchy hierarchy = FbTokenHierarchy.CreateInitializedHierarchyWithFunctionToken();
            IFbFunctionToken function = hierarchy.GetFirstFbFunctionToken();
            function.FunctionId = "PRICE";

            AddParameter(function, "Security", "ACME", true);
            AddParameter(function, "Field", "LAST", true);
            AddParameter(function, "Per", "M", false);

            // These steps run in the same order as the formula test, which expects the printed
            // formula PRICE("ACME","LAST","Per=M","Dir=D").
            hierarchy.SetParents();
            hierarchy.UpdatePunctuation();
            function.UpdateOverrides(new[] { new OverrideInfo { OverrideId = "Dir", OverrideValue = "D" } });

            Console.WriteLine(hierarchy.GetStringValue());
            Console.WriteLine(new FunctionInfoBuilder().BuildFunctionInfo(hierarchy).GetXmlString());
        }

        /// <summary>
        /// Creates a single-valued general parameter through the function's own factory and inserts
        /// it. InsertNewParameter picks where it goes.
        /// </summary>
        private static void AddParameter(IFbFunctionToken function, string id, string value, bool isMandatory)
        {
            IFbParameterToken parameter = function.CreateParameterToken();
            parameter.ParameterId = id;
            parameter.ParameterType = FbParameterTypeEnum.General;
            parameter.IsMandatory = isMandatory;
            parameter.SetStringValue(value);
            function.InsertNewParameter(parameter);
        }
    }
}
