using System.Data.Linq;

namespace Tea.DataClasses
{
    /// <summary>
    /// This is the data context class that describes our tea database instance.
    /// </summary>
    public class TeaDataContext : DataContext
    {
        // Pass the connection string to the base class.
        public TeaDataContext(string connectionString) : base(connectionString)
        { }

        // Specify a single table for the collection of tea entities.
        public Table<Tea> Teas
        {
            get { return this.GetTable<Tea>(); }
        }

        // Specify a table for the options
        public Table<Option> Options
        {
            get { return this.GetTable<Option>(); }
        }
    }
}
