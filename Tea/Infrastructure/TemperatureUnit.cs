/*
 * Lists the temperature scales: Celsius, Fahrenheit and Kelvin.
 */
namespace Tea.Infrastructure
{
    public enum TemperatureUnit
    {
        Celsius,
        Fahrenheit,
        Kelvin
    }
}
