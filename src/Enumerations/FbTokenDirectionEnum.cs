/*
 * Direction passed to IFbToken.GetSelectable and GetSelectablePeerOf; Up = 0 is the default.
 */
namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum FbTokenDirectionEnum
    {
        Up = 0,
        Down = 1,
        Left = 2,
        LeftMost = 3,
        Right = 4,
        RightMost = 5,
    }
}
