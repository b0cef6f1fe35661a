/*
 * Shows one award as a list row: the title is the item text, followed by six columns for category,
 * points achieved, points required, percent progress, a Yes/No completion flag and the completion
 * date. The constructor calls Refresh, which rebuilds every column from the award's current
 * values. Rows for achieved awards get a PowderBlue background.
 */
namespace QuavaVan
{
  using System.Windows.Forms;

  public class FistsAwardListViewItem : ListViewItem
  {
    private readonly FistsAward award;

    public FistsAward Award
    {
      get { return this.award; }
    }

    public FistsAwardListViewItem(FistsAward award)
    {
      this.award = award;
      Refresh();
    }

    public void Refresh()
    {
      bool achieved = Award.Achieved;

      // Clearing before setting Text and adding the six columns means a repeated Refresh replaces
      // the old columns instead of appending to them.
      SubItems.Clear();
      
      Text = award.Title;

      // The completion date is shown in UTC or local time depending on Utilities.DisplayUtc, and
      // is blank for an award not yet achieved.
      string[] subItems = new string[6]{
        RenderCategory(),
        award.PointsAchieved.ToString(),
        award.PointsRequired.ToString(),
        ((int)award.Progress).ToString() + "%",
        achieved ? "Yes" : "No",
        achieved ? (Utilities.DisplayUtc ?
          Award.DateAchieved.ToShortDateString() :
          Award.DateAchieved.ToLocalTime().ToShortDateString()) : string.Empty
      };

      if (achieved && BackColor.ToKnownColor() != System.Drawing.KnownColor.PowderBlue)
      {
        BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.PowderBlue);
      }

      SubItems.AddRange(subItems);
    }

    /// <summary>
    /// For the DownUnderFiveDayQrpQsos group, a power limit below 5000 replaces the category name:
    /// with a limit of 2500 and the exact flag set it shows "2500 mW", and with the flag clear it
    /// shows just "mW".
    /// </summary>
    public string RenderCategory()
    { 
      if (Award.GroupId == FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos)
      {
        if (Utilities.FduFiveDayQrpQsosTxPowerLimit < 5000)
        {
          if (Utilities.FduFiveDayQrpQsosTxPowerExact)
          {
            return string.Format("{0:0} mW", Utilities.FduFiveDayQrpQsosTxPowerLimit);
          }
          else
          {
            return "mW";
          }
        }
        else
        {
          return Award.Category.ShortName;
        }
      }
      else
      {
        return Award.Category.ShortName;
      }
    }
  }
}
