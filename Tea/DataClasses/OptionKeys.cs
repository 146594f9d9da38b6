/*
 * Names the option keys: two tea IDs and a default brewing time.
 */
using Tea.Infrastructure;

namespace Tea.DataClasses
{
    public enum OptionKeys
    {
        GoldTeaID,
        SilverTeaID,
        DefaultBrewingSeconds
    }
}
