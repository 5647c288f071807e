/*
 * Builds an AppList for an iPhone keyword and inspects its grid, which the tests take to be the
 * form's first control. The grid shows one row per app followed by an averages row. In that row
 * the ratings count and the rating are held as formatted text.
 */
using System.Drawing;
using System.Windows.Forms;

using Xunit;

namespace NFmobile.Tests
{
    public class AppListTests
    {
        [Fact]
        public void ShowsEachAppAndTheAveragesRowInTheSkinnedGrid()
        {
            Keyword k = new Keyword("photo", -1);
            k.iPhoneApps.Add(new App { name = "First", ratingsCount = 100, rating = 4.5f });
            k.iPhoneApps.Add(new App { name = "Second", ratingsCount = 250, rating = 3f });
            k.iPhoneApps.Add(new App { name = "Third", ratingsCount = 51, rating = 2f });

            using (AppList form = new AppList(k, true))
            {
                DataGridView grid = (DataGridView)form.Controls[0];
                Assert.Equal(4, grid.Rows.Count);
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(k.iPhoneApps[i].name, grid.Rows[i].Cells[1].Value);
                    Assert.Equal(k.iPhoneApps[i].ratingsCount, grid.Rows[i].Cells[2].Value);
                    Assert.Equal(k.iPhoneApps[i].rating.ToString("F"), grid.Rows[i].Cells[3].Value);
                }
                Assert.Equal("Averages:", grid.Rows[3].Cells[1].Value);
                // The count 401 / 3 is 133.67 and shows as "134", so the average count is rounded,
                // not truncated. The rating 9.5 / 3 shows in format F.
                Assert.Equal("134", grid.Rows[3].Cells[2].Value);
                Assert.Equal((9.5f / 3).ToString("F"), grid.Rows[3].Cells[3].Value);

                // Skin frames the grid with the light grey strips of Properties/Resources.
                using (Bitmap shot = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(shot, new Rectangle(0, 0, grid.Width, grid.Height));
                    // The point at x = 1, y = 30 sits on the grid's left edge, so its grey shows
                    // that the skin was drawn.
                    Assert.Equal(Color.FromArgb(192, 192, 192).ToArgb(), shot.GetPixel(1, 30).ToArgb());
                }
            }
        }

        [Fact]
        public void NoAppsShowZeroAverages()
        {
            using (AppList form = new AppList(new Keyword("qwerty", -1), true))
            {
                DataGridView grid = (DataGridView)form.Controls[0];
                // With no apps, the grid holds only the averages row, showing "0" and a zero
                // rating.
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("0", grid.Rows[0].Cells[2].Value);
                Assert.Equal(0f.ToString("F"), grid.Rows[0].Cells[3].Value);
            }
        }
    }
}
