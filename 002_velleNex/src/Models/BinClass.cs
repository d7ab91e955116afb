namespace velleNex.Models
{
    /// <summary>
    /// Tworzona przy każdym imporcie; nie ma jeszcze członków.
    /// </summary>
    public class BinClass
    {
    }
}
