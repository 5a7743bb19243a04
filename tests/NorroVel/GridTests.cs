/*
 * Shows a form holding a grid with one image column and one bitmap row, unloads that column's
 * images through Util.DechargerImagesDataGrid, then paints the grid into a bitmap; the test passes
 * when that painting throws nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Zenrotix.Tools;

namespace Tests.NorroVel
{
    /// <summary>The image grids of the catalogues and wizards, unloaded before the window moves on</summary>
    public class GridTests
    {
        [Fact]
        public void UnloadedImageGrid_PaintsAgain()
        {
            using (Form frm = new Form())
            using (DataGridView dgv = new DataGridView { Parent = frm, AllowUserToAddRows = false })
            {
                DataGridViewImageColumn col = new DataGridViewImageColumn();
                dgv.Columns.Add(col);
                // With AllowUserToAddRows off, this bitmap row is the grid's only row.
                dgv.Rows.Add(new Bitmap(16, 16));
                frm.Show();

                Util.DechargerImagesDataGrid(dgv, new List<DataGridViewColumn> { col });

                using (Bitmap b = new Bitmap(dgv.Width, dgv.Height))
                    dgv.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
            }
        }
    }
}
