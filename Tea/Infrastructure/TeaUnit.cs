/*
 * Lists the tea amount units, teabags first, ounces last.
 */
namespace Tea.Infrastructure
{
    public enum TeaUnit
    {
        teabags,
        teaspoons,
        grams,
        tablespoons,
        ounces
    };
}
