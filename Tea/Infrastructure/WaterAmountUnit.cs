/*
 * Lists the water amount units, cubiccentimeters last.
 */
namespace Tea.Infrastructure
{
    public enum WaterAmountUnit
    {
        cups,
        milliliters,
        ounces,
        liters,
        grams,

        cubiccentimeters
    }
}
