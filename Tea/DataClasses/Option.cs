using System;
using System.Data.Linq.Mapping;

namespace Tea.DataClasses
{
    /// <summary>
    /// One saved setting: Key holds an OptionKeys name and Value its text.
    /// </summary>
    [Table]
    public class Option
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public Int32 ID { get; set; }

        [Column(CanBeNull = false)]
        public String Key { get; set; }

        [Column]
        public String Value { get; set; }
    }
}
