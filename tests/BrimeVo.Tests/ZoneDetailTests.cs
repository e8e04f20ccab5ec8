using Android.App;
using Xunit;

namespace BrimeVo.Tests
{
    public class ZoneDetailTests
    {
        static void OpenZone(AndroidHost host, string lat, string lon)
        {
            host.Execute($"map {lat} {lon}");
            host.Execute("item overlayListView 0");
        }

        [Fact]
        public void ShopRowOfAForbiddenStatusOpensTheShopLinkInTheAppsLanguage()
        {
            var host = TestApp.StartWithDefaultVehicle("en");
            OpenZone(host, "52.5100", "13.4000");
            Assert.Contains("\"Order sticker\"", host.Screen);

            host.Execute("item list_einfahrstatus 0");

            Assert.Contains("! the browser opens https://www.shop.example/en/environmental-sticker?mtm_campaign=app&mtm_kwd=droid", host.Screen);
        }
    }
}
