/*
 * Plain holder pairing a south and a north banner picture value.
 */
namespace RENLABEX.Data
{
    public class DragongVeinBannerPic
    {
        public int south_banner_pic;
        public int north_banner_pic;
    }
}
