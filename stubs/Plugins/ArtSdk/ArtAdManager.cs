// Stands in for jp.co.art.sdk.ArtAdManager, the ART advertising SDK's conversion tracker.
// There is no ad network here: conversions are not sent anywhere.

namespace jp.co.art.sdk
{
    public class ArtAdManager
    {
        public ArtAdManager(string url, int appId)
        {
        }

        public void sendConversion(string url)
        {
        }
    }
}
