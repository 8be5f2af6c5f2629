namespace MyKad_Reading
{
    /// <summary>The floating window of mode 8.</summary>
    public class FloatingWindows2 : FloatingWindows
    {
    }
}
