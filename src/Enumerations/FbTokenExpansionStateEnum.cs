/*
 * Display state of a token; the default value is ContentFull, not None, because None = 6.
 */
namespace Talrotro.FunctionBuilder.Model.Enumerations
{
    public enum FbTokenExpansionStateEnum
    {
        ContentFull = 0,
        ContentAbbreviated = 1,
        TitleOnly = 2,
        ContentFullAndTitle = 3,
        ContentAbbreviatedAndTitle = 4,
        Exploded = 5,
        None = 6,
    }
}
