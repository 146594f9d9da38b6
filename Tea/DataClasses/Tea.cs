using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Windows;
using Tea.Infrastructure;

namespace Tea.DataClasses
{
    /// <summary>
    /// Tea units stored with a tea; unlike TeaUnit there is no teabags member.
    /// </summary>
    public enum TeaUnitTypes
    {
        grams,
        teaspoons,
        ounces,
        tablespoons
    }

    /// <summary>
    /// Only two scales here, while TemperatureUnit also has Kelvin.
    /// </summary>
    public enum TemperatureUnitTypes
    {
        Celsius,
        Fahrenheit
    }

    public enum WaterUnitTypes
    {
        cups,
        teapot,
        milliliters,
        ounces,
        liters,
        grams
    }

    public enum TeaTypes
    {
        Black,
        Green,
        White,
        Yellow,
        Oolong,
        Rooibosh,
        Honeybush,
        Puerh,
        Herbal,
        Fruit,
        Other
    }
}
