// Stands in for jp.co.art.sdk.ArtLtvManager, the ART advertising SDK's lifetime-value tracker.
// There is no ad network here: nothing is recorded or sent.

namespace jp.co.art.sdk
{
    public class ArtLtvManager
    {
        public ArtLtvManager(ArtAdManager adManager)
        {
        }

        public void setPrice(int price)
        {
        }

        public void sendLtvConversion(int point)
        {
        }

        public void sendLtvConversion(int point, string userId)
        {
        }
    }
}
