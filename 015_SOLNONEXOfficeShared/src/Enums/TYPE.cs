namespace SOLNONEX.Office.Shared.Enums
{
    public enum TYPE
    {
        Unspecified,
        String,
        Integer,
        Enum,
        Class,
        Boolean,
        Element,
        FlowText
    }
}
