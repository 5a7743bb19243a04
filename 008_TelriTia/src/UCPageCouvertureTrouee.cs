using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Page of a cut-out (holed) cover in the album page list: it is not edited, it only carries
    /// its page data (PageAlbumData.PageTrouee) so the page order can be written back to the
    /// order context.
    /// </summary>
    public class UCPageCouvertureTrouee : UserControl
    {
        public UCPageCouvertureTrouee()
        {
        }

        public UCPageCouvertureTrouee(PageAlbumData pageData)
        {
            PageData = pageData;
        }

        public PageAlbumData PageData { get; set; }
    }
}
