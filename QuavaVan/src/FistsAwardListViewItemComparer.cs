/*
 * Orders award rows by one column so a list can sort them. The column index is cast to
 * FistsAwardsListColumnId to choose which award property to compare. Title and category compare as
 * strings, and points and progress compare as numbers. The completion flag puts not-achieved
 * before achieved, and the completion date uses DateTime.Compare. When ascending is false the
 * result is negated, which reverses the order. Both arguments are cast to FistsAwardListViewItem,
 * so the list must hold only that item type.
 */
namespace QuavaVan
{
  using System.Collections;
  using System.Windows.Forms;
  using System;

  class FistsAwardListViewItemComparer : IComparer
  {
    private readonly int col;
    private readonly bool ascending;

    /// <summary>
    /// This constructor leaves ascending at its default of false, so it sorts by title in reverse
    /// order.
    /// </summary>
    public FistsAwardListViewItemComparer()
    {
      this.col = 0;
    }

    public FistsAwardListViewItemComparer(int column, bool ascending)
    {
      this.col = column;
      this.ascending = ascending;
    }

    public int Compare(object x, object y)
    {
      FistsAwardListViewItem item_x = (FistsAwardListViewItem)x;
      FistsAwardListViewItem item_y = (FistsAwardListViewItem)y;
      int result = 0;

      // A column index that matches no case leaves result at 0, so every pair of rows compares as
      // equal.
      switch ((FistsAwardsListColumnId)this.col)
      {
        case FistsAwardsListColumnId.Award:
          result = String.Compare(item_x.Award.Title, item_y.Award.Title);
          break;
        case FistsAwardsListColumnId.Category:
          // This compares the rendered text rather than the category itself, so "2500 mW" and "500
          // mW" are ordered character by character and not by power.
          result = String.Compare(item_x.RenderCategory(), item_y.RenderCategory());
          break;
        case FistsAwardsListColumnId.Score:
          int ptsAchievedX = item_x.Award.PointsAchieved;
          int ptsAchievedY = item_y.Award.PointsAchieved;
          if (ptsAchievedX < ptsAchievedY)
          {
            result = -1;
          }
          else if (ptsAchievedX > ptsAchievedY)
          {
            result = 1;
          }
          else
          {
            result = 0;
          }
          break;
        case FistsAwardsListColumnId.Target:
          int ptsReqdX = item_x.Award.PointsRequired;
          int ptsReqdY = item_y.Award.PointsRequired;
          if (ptsReqdX < ptsReqdY)
          {
            result = -1;
          }
          else if (ptsReqdX > ptsReqdY)
          {
            result = 1;
          }
          else
          {
            result = 0;
          }
          break;
        case FistsAwardsListColumnId.Progress:
          float progressX = item_x.Award.Progress;
          float progressY = item_y.Award.Progress;
          if (progressX < progressY)
          {
            result = -1;
          }
          else if (progressX > progressY)
          {
            result = 1;
          }
          else
          {
            result = 0;
          }
          break;
        case FistsAwardsListColumnId.Complete:
          bool achievedX = item_x.Award.Achieved;
          bool achievedY = item_y.Award.Achieved;
          // When achieved, true sorts after false in ascending order; rows that are both achieved
          // or both not achieved compare as equal.
          if (!achievedX && achievedY)
          {
            result = -1;
          }
          else if (achievedX && !achievedY)
          {
            result = 1;
          }
          else
          {
            result = 0;
          }
          break;
        case FistsAwardsListColumnId.CompletedOn:
          // DateAchieved is compared for every row, including awards not yet achieved, whose date
          // column is shown blank.
          result = DateTime.Compare(item_x.Award.DateAchieved, item_y.Award.DateAchieved);
          break;
      }

      // Negating the result reverses the sort order for a descending sort.
      return this.ascending ? result : -result;
    }
  }
}
