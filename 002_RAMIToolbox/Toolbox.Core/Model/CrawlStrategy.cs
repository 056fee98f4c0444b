namespace Toolbox.Core.Model
{
    /// <summary>
    /// Direction in which items are carried between levels: Down to the next level of the level
    /// list, Up to the previous one.
    /// </summary>
    public enum CrawlStrategy
    {
        Down,
        Up
    }
}
