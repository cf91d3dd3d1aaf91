/*
 * Checks that a function stores a field format on the first value of its field parameter and reads
 * it back, and that both calls answer false when no such parameter exists.
 */
using System.Linq;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Model.DataModel;
using Xunit;

namespace Talrotro.FunctionBuilder.Model.Tests
{
    public class FieldFormatTests
    {
        [Fact]
        public void FormatIsWrittenToTheFirstFieldParameterAndReadBack()
        {
            Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");
            // The lower-case id fields is expected to be recognised as the field parameter, while
            // Security is not.
            IFbParameterToken field = Build.Parameter(function, "fields", true, "LAST");

            Assert.True(function.SetFieldFormatInfo("0.00", FieldDataTypeEnum.Unspecified));

            Assert.Equal("0.00", field.Values.First().FormatString);
            Assert.True(function.TryGetFieldFormatInfo(out string format, out FieldDataTypeEnum type));
            Assert.Equal("0.00", format);
            Assert.Equal(FieldDataTypeEnum.Unspecified, type);
        }

        [Fact]
        public void WithoutAFieldParameterBothAnswerFalse()
        {
            Build.Function("F", out IFbFunctionToken function);
            Build.Parameter(function, "Security", true, "ACME");

            Assert.False(function.SetFieldFormatInfo("0.00", FieldDataTypeEnum.Unspecified));
            Assert.False(function.TryGetFieldFormatInfo(out string format, out FieldDataTypeEnum type));
            // When no field parameter exists, the out format is left null.
            Assert.Null(format);
        }
    }
}
