/*
 * Names the columns of an awards list, numbered 0 to 6 in declared order.
 */
namespace QuavaVan
{
    internal enum FistsAwardsListColumnId
    {
        Award,
        Category,
        Score,
        Target,
        Progress,
        Complete,
        CompletedOn,
    }
}
