/*
 * Adds nothing, so a flip uses only the shared image file settings.
 */
namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class FlipBinder : ImageBinder
    {
    }
}
