namespace MyKad_Reading
{
    /// <summary>The window of mode 9: the same read as Form1.</summary>
    public class Form2 : Form1
    {
    }
}
