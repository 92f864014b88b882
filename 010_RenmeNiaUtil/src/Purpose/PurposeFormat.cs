/*
 * Three format choices with default values: XML 0, Json 1, None 2.
 */
namespace RenmeNia.Util.Purpose
{
    public enum PurposeFormat
    {
        XML,
        Json,
        None
    }
}
