namespace Calc.Core.Model
{
    /// <summary>
    /// Sets the order of the history text: ReverseHistory puts the newest entry first,
    /// NormalHistory the oldest.
    /// </summary>
    public enum CalculatorType
    {
        NormalHistory,
        ReverseHistory,
    }
}
