/*
 * Three interface modes, view, design and paint, valued 0 to 2.
 */
namespace ElraNix
{
    public enum InterfaceMode
    {
        ViewMode,
        DesignMode,
        PaintMode
    }
}
