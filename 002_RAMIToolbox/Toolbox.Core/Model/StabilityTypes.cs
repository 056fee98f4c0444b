namespace Toolbox.Core.Model
{
    /// <summary>
    /// Maturity of a command, from the least to the most stable; the order is compared.
    /// </summary>
    public enum StabilityTypes
    {
        Alpha,
        Beta,
        Stable
    }
}
