/*
 * Defines the Tea row class mapped to a LINQ to SQL table, plus the tea unit, temperature unit,
 * water unit and tea category enums beside it. The constructor stamps DateAdded with the current
 * UTC time and sets LastBrewedDate to null, so a new row starts with a creation time and no brew
 * time.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Windows;
using Tea.Infrastructure;

namespace Tea.DataClasses
{
    public enum TeaUnitTypes
    {
        grams,
        teaspoons,
        ounces,
        tablespoons
    }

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

    [Table]
    public class Tea
    {

        public Tea()
        {

            // UTC keeps the stored time independent of the device's time zone; without this
            // assignment the non-nullable column would hold DateTime.MinValue.
            this.DateAdded = DateTime.UtcNow;
            this.LastBrewedDate = null;

        }

        // Define an ID column as the primary key.
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public Int32 ID { get; set; }

        // Define a name column, must not be null.
        [Column(CanBeNull = false)]
        public String Name { get; set; }

        // Define a type column
        [Column]
        public String Type { get; set; }

        /// <summary>
        /// Units are held as strings rather than as the enums declared above.
        /// </summary>
        [Column]
        public String WaterUnitType { get; set; }

        [Column]
        public Double WaterAmount { get; set; }

        [Column]
        public String TeaUnitType { get; set; }

        [Column]
        public Double TeaAmount { get; set; }

        [Column]
        public String TemperatureUnitType { get; set; }

        /// <summary>
        /// An integer value read against TemperatureUnitType.
        /// </summary>
        [Column]
        public Int32 Temperature { get; set; }

        /// <summary>
        /// Flag stored beside CoolingSeconds.
        /// </summary>
        [Column]
        public Boolean UseCoolingTimer { get; set; }

        [Column]
        public Int32 CoolingSeconds { get; set; }

        [Column]
        public Int32 BrewingSeconds { get; set; }

        [Column]
        public Int32 Rating { get; set; }

        [Column]
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// Nullable column, so null stands for "no brew time recorded".
        /// </summary>
        [Column(CanBeNull = true)]
        public DateTime? LastBrewedDate { get; set; }

        [Column]
        public String TeaNotes { get; set; }

        [Column]
        public String BrandName { get; set; }
    }
}
