namespace TelriTia
{
    /// <summary>
    /// Handle of a frame being resized (edge or corner); None is a move.
    /// </summary>
    public enum ResizingThumb
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Why an image use changes on a page: a new frame, or a frame whose image is replaced.
    /// </summary>
    public enum ImageUsedCtx
    {
        New,
        Replace
    }

    /// <summary>
    /// Where a page thumbnail was dropped relative to the target page: on its middle (swap),
    /// on its left or right half, or in the gap after it.
    /// </summary>
    public enum DropPosition
    {
        Replace,
        Left,
        Right,
        RightBetween
    }

    /// <summary>
    /// Function keys of the virtual keyboard (names as written in keyboard.csv).
    /// </summary>
    public enum EnumClavierFonction
    {
        SHIFT,
        ALTGR,
        CAPS,
        ENTER,
        SPACE,
        TAB,
        BACKSPACE
    }

    /// <summary>
    /// Unit of a processing step's rate.
    /// </summary>
    public enum StepRateUnit
    {
        None,
        BytePerSec,
        ImagePerSec
    }
}
