/*
 * Reads and writes the app's teas and options in a LINQ to SQL database file in isolated storage.
 * Each method opens its own TeaDataContext on the same connection string, does its query or
 * submit, and disposes the context before returning, so no entity stays attached between calls.
 * InitializeDataConnection creates the database when it is missing and seeds two teas plus the
 * brewing-duration, gold and silver options; the other methods query tables that exist only after
 * that. Options are string key/value rows named after OptionKeys values: the update methods insert
 * them when missing and GetOptions reads them back as a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tea.DataClasses;
using System.Data.Linq;
using System.Windows;
using Tea.ViewModels;

namespace Tea.Services
{
    public class DataRequestService
    {
        /// <summary>
        /// Every method opens a new context on this isolated-storage database file.
        /// </summary>
        private const string ConnectionString = "isostore:/TeaDB.sdf";
        public bool IsInitialized { get; private set; }
        public void InitializeDataConnection()
        {
            // Seeding happens only in the run that created the database, so later starts never add
            // the default teas twice.
            bool initializeTestData = false;
            using(TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                if (!dataContext.DatabaseExists())
                {
                    dataContext.CreateDatabase();
                    initializeTestData = true;
                }
            }
            // The first context is disposed before seeding, and AddDefaultTeas opens its own
            // context on the new database.
            if (initializeTestData)
            {

                AddDefaultTeas();
            }

            // This is set even when the database already existed. If CreateDatabase or the seeding
            // throws, it is never reached and stays false.
            IsInitialized = true;
        }

        /// <summary>
        /// Inserts two teas and three options and writes them all in the single SubmitChanges at
        /// the end.
        /// </summary>
        private void AddDefaultTeas()
        {
            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                Tea.DataClasses.Tea tea1 = new Tea.DataClasses.Tea();
                tea1.Name = "O'Sullivans Favorite";
                tea1.BrandName = "The Tea Shop";
                tea1.BrewingSeconds = 240;
                tea1.CoolingSeconds = 0;
                tea1.DateAdded = DateTime.UtcNow;
                tea1.Rating = 5;
                tea1.TeaAmount = 5;
                // Units, types and option keys are stored as enum names (ToString), so code
                // reading them back must parse those names.
                tea1.TeaUnitType = Tea.Infrastructure.TeaUnit.teaspoons.ToString();
                tea1.Temperature = 100;
                tea1.TemperatureUnitType = Tea.Infrastructure.TemperatureUnit.Celsius.ToString();
                tea1.Type = TeaTypes.Black.ToString();
                tea1.UseCoolingTimer = false;
                tea1.WaterAmount = 1;
                tea1.WaterUnitType = WaterUnitTypes.liters.ToString();
                // The notes keep a blank line between the number and the description, made from
                // two Environment.NewLine values.
                tea1.TeaNotes = "Nr. 762" + Environment.NewLine + Environment.NewLine + "Ein kerniger, frischer CTC aus besten Hochlagen Afrikas. " +
                                "Besonders in Irland genußvoll getrunken. Orangerote, kräftig-würzige und verspielte Tasse.";
                dataContext.Teas.InsertOnSubmit(tea1);

                Tea.DataClasses.Tea tea2 = new Tea.DataClasses.Tea();
                tea2.Name = "Morrocan Green";
                tea2.BrandName = "The Tea Shop";
                tea2.BrewingSeconds = 120;
                tea2.CoolingSeconds = 240;
                tea2.DateAdded = DateTime.UtcNow;
                tea2.Rating = 4;
                tea2.TeaAmount = 11;
                tea2.TeaUnitType = Tea.Infrastructure.TeaUnit.grams.ToString();
                tea2.Temperature = 90;
                tea2.TemperatureUnitType = Tea.Infrastructure.TemperatureUnit.Celsius.ToString();
                tea2.Type = TeaTypes.Green.ToString();
                tea2.UseCoolingTimer = true;
                tea2.WaterAmount = 1;
                tea2.WaterUnitType = WaterUnitTypes.liters.ToString();
                tea2.TeaNotes = "Nr. 949" + Environment.NewLine + Environment.NewLine + "Typische Teespezialität aus Marokko: Bester chinesischer gunpowder und süße, aber dennoch frische Minze." +
                                Environment.NewLine + Environment.NewLine + "Zutaten: Grüner Tee aus China, nana Minze, natürliches Aroma.";
                dataContext.Teas.InsertOnSubmit(tea2);

                // also healthy default options
                DataClasses.Option defaultBrewingSeconds = new Option();
                defaultBrewingSeconds.Key = OptionKeys.DefaultBrewingSeconds.ToString();
                // Option values are always strings; GetOptions returns them unparsed, and callers
                // convert them.
                defaultBrewingSeconds.Value = "300"; // 5 min default brewing time
                dataContext.Options.InsertOnSubmit(defaultBrewingSeconds);
                DataClasses.Option goldID = new Option();
                goldID.Key = OptionKeys.GoldTeaID.ToString();
                goldID.Value = "1"; // first added tea is gold by default
                dataContext.Options.InsertOnSubmit(goldID);
                DataClasses.Option silverID = new Option();
                silverID.Key = OptionKeys.SilverTeaID.ToString();
                silverID.Value = "2"; // second added tea is silver by default
                dataContext.Options.InsertOnSubmit(silverID);

                // Only this call writes anything, so an exception before it leaves the new
                // database empty.
                dataContext.SubmitChanges();
            }

        }

        /// <summary>
        /// ToList runs the query while the context is still open. A query left unexecuted would be
        /// enumerated only after disposal, and that would fail.
        /// </summary>
        public IList<Tea.DataClasses.Tea> GetTeas()
        {
            IList<Tea.DataClasses.Tea> teas = null;

            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {

                var query = from t in dataContext.Teas
                            select t;

                teas = query.ToList();
            }
            return teas;
        }

        /// <summary>
        /// Gets the user options stored in the database.
        /// Returns a Dictionary, where the key is an OptionKeys enum value and the value is the option value set by user.
        /// </summary>
        /// <returns>A Dictionary with user settings.</returns>
        public Dictionary<OptionKeys, string> GetOptions()
        {
            IList<Option> options = null;

            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {

                var query = from t in dataContext.Options
                            select t;

                // Rows are loaded before the context is disposed; the dictionary is built
                // afterwards in memory.
                options = query.ToList();
            }

            Dictionary<OptionKeys, string> dict = new Dictionary<OptionKeys, string>();
            foreach(var opt in options)
            {
                // Keys are parsed ignoring case, so "goldteaid" maps to GoldTeaID. A key matching
                // no OptionKeys name makes Enum.Parse throw. Two rows that parse to the same key
                // make Dictionary.Add throw.
                dict.Add((OptionKeys)Enum.Parse(typeof(OptionKeys), opt.Key, true), opt.Value);
            }

            return dict;
        }

        /// <summary>
        /// Gets the teas stored in the database with
        /// a bunch of attributes
        /// </summary>
        /// <returns>A collection of TeaItemViewModel</returns>
        public IEnumerable<TeaItemViewModel> GetTeaCollection()
        {
            IList<TeaItemViewModel> items = null;

            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {

                // Builds view models straight from the rows, so no Tea entities are returned. For
                // example, BrewingSeconds 240 becomes a 4-minute TimeSpan, and ID 7 gives the
                // image name "teaImage_7.jpg".
                var query = from t in dataContext.Teas
                            select new TeaItemViewModel
                            {
                                TeaName = t.Name,
                                TeaType = t.Type,
                                BrandName = t.BrandName,
                                ID = t.ID,
                                BrewingDuration = TimeSpan.FromSeconds(t.BrewingSeconds),
                                Image = "teaImage_" + t.ID + ".jpg"     // const 'teaImage_' an teaImage Dateien gekoppelt!
                            };

                items = query.ToList();
            }
            return items;
        }

        /// <summary>
        /// Updates an option to store the favourite tea.
        /// </summary>
        /// <param name="teaID">The ID to store.</param>
        /// <param name="isGold">Decides if the ID will be
        /// stored in the GoldID or SilverID field.</param>
        internal void UpdateFavouriteTea(int teaID, bool isGold)
        {
            // The gold and silver favourites are two separate option rows, and isGold picks which
            // one is written.
            OptionKeys keyName = (isGold) ? OptionKeys.GoldTeaID : OptionKeys.SilverTeaID;

            using(TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                var query = from o in dataContext.Options
                            where o.Key == keyName.ToString()
                            select o;

                // If the row is missing it is inserted, otherwise its value is overwritten, so
                // each call leaves exactly one value for that key when no duplicate rows exist.
                var opt = query.FirstOrDefault();
                if (opt == null)
                {
                    DataClasses.Option option = new Option();
                    option.Key = keyName.ToString();
                    option.Value = teaID.ToString();
                    dataContext.Options.InsertOnSubmit(option);
                }
                else
                {
                    opt.Value = teaID.ToString();
                }

                dataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// The value is stored as whole seconds, so 4.5 minutes is stored as 270 and any fraction
        /// of a second is cut off, as MainViewModel reads it back with int.Parse.
        /// </summary>
        internal void UpdateDefaultDuration(TimeSpan timeSpan)
        {
            // The cast truncates toward zero: 90.9 seconds becomes "90" and -1.5 seconds becomes
            // "-1".
            string duration = ((int)timeSpan.TotalSeconds).ToString();
            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                var query = from o in dataContext.Options
                            where o.Key == OptionKeys.DefaultBrewingSeconds.ToString()
                            select o;

                // Same insert-or-update step as UpdateFavouriteTea, keyed by
                // DefaultBrewingSeconds.
                var opt = query.FirstOrDefault();
                if (opt == null)
                {
                    DataClasses.Option option = new Option();
                    option.Key = OptionKeys.DefaultBrewingSeconds.ToString();
                    option.Value = duration;
                    dataContext.Options.InsertOnSubmit(option);
                }
                else
                {
                    opt.Value = duration;
                }

                dataContext.SubmitChanges();
            }
        }

        public Tea.DataClasses.Tea GetTeaDetails(int teaID)
        {
            IList<Tea.DataClasses.Tea> teas = null;

            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {

                var query = from t in dataContext.Teas
                            where t.ID == teaID
                            select t;

                teas = query.ToList();
            }
            // Returns null when no tea has that ID.
            return teas.FirstOrDefault();
        }

        internal void DeleteTea(int teaID)
        {
            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                var query = from t in dataContext.Teas
                            where t.ID == teaID
                            select t;

                var teaToDelete = query.FirstOrDefault();
                // An unknown ID does nothing and submits nothing.
                if (teaToDelete != null)
                {
                    dataContext.Teas.DeleteOnSubmit(teaToDelete);
                    dataContext.SubmitChanges();
                }
            }
        }

        internal void UpdateRating(int teaId, int rating)
        {
            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                var query = from t in dataContext.Teas
                            where t.ID == teaId
                            select t;

                // The rating is stored as given, with no range check here. An unknown ID is
                // ignored.
                var teaToUpdate = query.FirstOrDefault();
                if (teaToUpdate != null)
                {
                    teaToUpdate.Rating = rating;
                    dataContext.SubmitChanges();
                }
            }
        }

        /// <summary>
        /// Creates the specified tea and returns its ID.
        /// </summary>
        /// <param name="tea">The tea data.</param>
        /// <returns>The new Tea ID.</returns>
        internal int CreateTea(Tea.DataClasses.Tea tea)
        {
            int id = -1;

            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                // The caller's DateAdded is always replaced with the current local time.
                tea.DateAdded = DateTime.Now;
                dataContext.Teas.InsertOnSubmit(tea);
                // SubmitChanges performs the insert. The tea is then looked up again by ID in the
                // same context.
                dataContext.SubmitChanges();

                // SubmitChanges has put the generated ID on the inserted tea, so the new row is
                // found by that ID; -1 means no match was found.
                var query = from t in dataContext.Teas
                            where t.ID == tea.ID
                            select t;

                var newTea = query.FirstOrDefault();
                if(newTea != null)
                {
                    id = newTea.ID;
                }
            }

            return id;
        }

        /// <summary>
        /// Copies every stored field except ID from the given tea onto the row with teaId. The
        /// caller's DateAdded and LastBrewedDate are copied as well, so they must carry the values
        /// to keep.
        /// </summary>
        internal void UpdateTea(int teaId, Tea.DataClasses.Tea tea)
        {
            using (TeaDataContext dataContext = new TeaDataContext(ConnectionString))
            {
                var query = from t in dataContext.Teas
                            where t.ID == teaId
                            select t;

                var teaToUpdate = query.FirstOrDefault();
                if(teaToUpdate == null)
                {
                    // When no row matches, only a message is shown. The SubmitChanges below then
                    // has no pending changes to write.
                    MessageBox.Show("Tea not found");
                }
                else
                {
                    teaToUpdate.BrandName = tea.BrandName;
                    teaToUpdate.BrewingSeconds = tea.BrewingSeconds;
                    teaToUpdate.CoolingSeconds = tea.CoolingSeconds;
                    teaToUpdate.DateAdded = tea.DateAdded;
                    teaToUpdate.LastBrewedDate = tea.LastBrewedDate;
                    teaToUpdate.Name = tea.Name;
                    teaToUpdate.Rating = tea.Rating;
                    teaToUpdate.TeaAmount = tea.TeaAmount;
                    teaToUpdate.TeaNotes = tea.TeaNotes;
                    teaToUpdate.TeaUnitType = tea.TeaUnitType;
                    teaToUpdate.Temperature = tea.Temperature;
                    teaToUpdate.TemperatureUnitType = tea.TemperatureUnitType;
                    teaToUpdate.Type = tea.Type;
                    teaToUpdate.UseCoolingTimer = tea.UseCoolingTimer;
                    teaToUpdate.WaterAmount = tea.WaterAmount;
                    teaToUpdate.WaterUnitType = tea.WaterUnitType;
                }

                // Writes the copied fields of the found row in one submit.
                dataContext.SubmitChanges();
            }
        }
    }
}
