/// <summary>
/// Empty type through which OriginalIconHolder's ToolboxBitmap attribute locates its image
/// resource.
/// </summary>
internal class resfinder
{
}
