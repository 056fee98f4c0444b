namespace AMLEngineExtensions
{
    /// <summary>
    /// State container for tracking object state
    /// </summary>
    public enum ChangeMode
    {
        /// <summary>
        /// These are not flags; Delete is 0x3, which equals State | Create, so the values must be
        /// compared, not masked.
        /// </summary>
        Empty = 0,
        State = 0x1,
        Create = 0x2,
        Delete = 0x3,
        Change = 0x4
    }
}
