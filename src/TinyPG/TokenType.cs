/*
 * Kinds of formula syntax node and lexical token; with no explicit values each member's number is
 * its position from zero, so reordering or inserting members changes those numbers.
 */
namespace TinyPG
{
    public enum TokenType
    {
        _NONE_,
        _UNDETERMINED_,
        Start,
        Expression,
        Operand,
        SimpleOperand,
        Literal,
        Function,
        ParenthesizedExpression,
        KEYWORD,
        BINARYOPERATOR,
        UNARYOPERATORS,
        DELIMITERS,
        CLOSEPARENTHESIS,
        CELLADDRESS,
        FUNCTIONNAME,
        QUOTE,
        OPENPARENTHESIS,
        QUOTED,
        DECIMALNUMBER,
        DDE,
        EXTERNALFUNCTIONOPEN,
        NAMEDRANGE,
        EOF,
        WHITESPACE,
    }
}
