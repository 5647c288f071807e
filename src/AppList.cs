/*
 * Shows one keyword's top iPhone or Android apps in a read-only grid, with one 70-pixel row per
 * app and a final averages row, then fills in the logos one at a time from a timer. The
 * constructor seeds every logo cell with a shared 1x1 placeholder bitmap. Each tick finds the
 * first app row still holding it, downloads that image and stores the result, and the timer stops
 * on the first tick that finds none. Painting of headers, cells and the empty background is handed
 * to the Skin created for this form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace NFmobile
{
    partial class AppList : Form
    {
        private Skin skin;
        private Keyword k;
        /// <summary>
        /// Marks logo cells not yet loaded; the tick tests by reference, so every pending cell must
        /// hold this same instance.
        /// </summary>
        private Bitmap placeholder;
        private bool iPhone;

        public AppList(Keyword k, bool iPhone)
        {
            this.k = k;
            this.iPhone = iPhone;
            placeholder = new Bitmap(1,1);
            // Creates the grid and its columns, so it must run before any rows are added below.
            InitializeComponent();
            skin = new Skin(this);
            Text = "Top 10 " + (iPhone ? "iPhone" : "Android") + " applications for: " + k.keyword;
            // The same choice is repeated in the tick, so row indexes line up with this list.
            List<App> apps = (iPhone ? k.iPhoneApps : k.androidApps);
            int i;
            int ratingsTotal = 0;
            float ratingTotal = 0;
            // When the loop ends, i equals apps.Count, so the averages row lands at index i.
            for (i = 0; i < apps.Count; i++)
            {
                this.apps.Rows.Add();
                this.apps.Rows[i].Height = 70;
                this.apps.Rows[i].Cells[0].Value = placeholder;
                this.apps.Rows[i].Cells[1].Value = apps[i].name;
                this.apps.Rows[i].Cells[2].Value = apps[i].ratingsCount;
                this.apps.Rows[i].Cells[3].Value = apps[i].rating.ToString("F");
                ratingsTotal += apps[i].ratingsCount;
                ratingTotal += apps[i].rating;
            }
            this.apps.Rows.Add();
            this.apps.Rows[i].Height = 40;
            this.apps.Rows[i].Cells[0].Value = placeholder;
            this.apps.Rows[i].Cells[1].Value = "Averages:";
            this.apps.Rows[i].Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.apps.Rows[i].Cells[1].Style.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
            // Example: counts 100, 250 and 51 give 401 / 3 = 133.67, shown as 134. With no apps i
            // is 0, and both averages show 0.
            this.apps.Rows[i].Cells[2].Value = (i == 0 ? 0 : Math.Round((float)ratingsTotal / i)).ToString();
            this.apps.Rows[i].Cells[3].Value = (i == 0 ? 0 : ratingTotal / i).ToString("F");
            loadImages.Start();
        }

        /// <summary>
        /// Loads at most one logo per tick, so each download blocks the UI thread only once per
        /// tick.
        /// </summary>
        private void loadImages_Tick(object sender, EventArgs e)
        {
            bool stop = false;
            List<App> apps = (iPhone ? k.iPhoneApps : k.androidApps);
            foreach (DataGridViewRow row in this.apps.Rows)
            {
                // The averages row also holds the placeholder, so the index check keeps it out. A
                // failed download stores null, so that row is not retried.
                if (row.Cells[0].Value == placeholder && row.Index < apps.Count)
                {
                    stop = true;
                    row.Cells[0].Value = BitmapFromWeb(apps[row.Index].image);
                    break;
                }
            }
            if (!stop)
            {
                loadImages.Stop();
            }
        }

        /// <summary>
        /// Downloads synchronously on the calling thread; any exception, from a bad URL, a network
        /// error or an undecodable image, returns null.
        /// </summary>
        private static Bitmap BitmapFromWeb(string URL)
        {
            try
            {
                var r = (HttpWebRequest)WebRequest.Create(URL);
                r.Method = "GET";

                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)r.GetResponse())
                {
                    return new Bitmap(response.GetResponseStream());
                }
            }
            catch
            {
                return null;
            }
        }

        private void apps_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            bool isLastRow = false;
            bool isLastColumn = false;
            if (e.RowIndex == ((DataGridView)sender).Rows.Count - 1)
            {
                isLastRow = true;
            }
            if (e.ColumnIndex == ((DataGridView)sender).Columns.Count - 1)
            {
                isLastColumn = true;
            }
            // Row index -1 is the column header row; it is painted with whether any rows exist and
            // whether this column is the sorted one.
            if (e.RowIndex == -1)
            {
                skin.paintGridHeader(e, isLastColumn, ((DataGridView)sender).Rows.Count != 0, ((DataGridView)sender).SortedColumn != null && ((DataGridView)sender).SortedColumn.Index == e.ColumnIndex);
                return;
            }
            skin.paintGridCell(e, isLastRow, isLastColumn, false, null);
        }

        /// <summary>
        /// With no rows, a white background and the skin's empty-grid painting are used; otherwise
        /// the background switches to the control color.
        /// </summary>
        private void apps_Paint(object sender, PaintEventArgs e)
        {
            if (((DataGridView)sender).Rows.Count == 0)
            {
                ((DataGridView)sender).BackgroundColor = Color.White;
                skin.paintGridBg(e, ((DataGridView)sender).Width, ((DataGridView)sender).Height);
            }
            else
            {
                ((DataGridView)sender).BackgroundColor = SystemColors.Control;
            }
        }
    }
}
