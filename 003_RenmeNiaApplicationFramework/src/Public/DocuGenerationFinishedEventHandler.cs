/*
 * Event handler signature following the standard sender plus event-args pattern.
 */
namespace RenmeNia.ApplicationFramework.Public
{
    public delegate void DocuGenerationFinishedEventHandler(object sender, DocuGenerationFinishedEventArgs e);
}
