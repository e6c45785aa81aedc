/*
 * Tests the shop reached from a premium World zone: the product list, the expand arrow, an unpaid
 * purchase that changes nothing, and a paid All purchase. The paid purchase greys every product
 * and carries over to a second run on the same NewData. Store.Paid decides whether a purchase tap
 * only logs an unpaid attempt or completes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Geo.Tests
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Zone4 of World is premium on a fresh start, so tapping it opens the Shop scene instead
        /// of the zone.
        /// </summary>
        private static void OpenShopAtWorld()
        {
            OpenTopic(TypeTopic.World);
            Tap("Zone4");
            Assert.Equal("Shop", Scene);
        }

        [Fact]
        public void ShopShowsProductsAndAnUnpaidBuyChangesNothing() { Play(nameof(Unpaid)); }

        private static void Unpaid()
        {
            StartGame();
            OpenShopAtWorld();
            // Seven product panels are listed, the seventh description reads The whole world, and
            // every price text is empty.
            Assert.Equal(7, Active("Description").Length);
            Assert.Equal("The whole world", Text("Description", 6));
            Assert.All(Active("Price"), p => Assert.Equal("", p.GetComponent<Text>().text));
            // The arrow flips by negating its local y scale: 1 before the tap, -1 after.
            Assert.Equal(1, Find<Arrow>().transform.localScale.y);
            Tap("Arrow");
            Assert.Equal(-1, Find<Arrow>().transform.localScale.y);
            Tap("BuyWorld");
            Assert.Contains("Billing: purchase World not paid", Output.ToString());
            // An unpaid buy leaves BuyWorld clickable, and Zone4 still shows as premium after
            // Back.
            Assert.True(Active("BuyWorld")[0].GetComponent<Button>().interactable);
            Tap("Back");
            Assert.Equal("Topic", Scene);
            Assert.Equal("Sprites/ZonePremium", Sprite("Zone4"));
        }

        [Fact]
        public void PaidPurchaseIsKeptAndOpensEverything()
        {
            var data = NewData();
            Play(nameof(Paid), data);
            Play(nameof(PurchaseKept), data);
        }

        private static void Paid()
        {
            StartGame();
            OpenShopAtWorld();
            // Paid is set before BuyAll so the purchase completes; afterwards every description
            // reads Already purchased, every Image uses the Grayscale material and no product
            // button is interactable.
            UnityEngine.Purchasing.Store.Paid = true;
            Tap("BuyAll");
            Assert.True(GeoController.IsPurchased(TypeProduct.All));
            Assert.All(Active("Description"), d => Assert.Equal("Already purchased", d.GetComponent<Text>().text));
            Assert.All(Active("Image"), i => Assert.Equal("Grayscale", i.GetComponent<Image>().material.name));
            Assert.DoesNotContain(Engine.Live().SelectMany(g => g.GetComponents<PanelProduct>()), p => p.GetComponentInChildren<Button>().interactable);
            Tap("Back");
            // Back on the Topic screen, Zone4 shows as an ordinary zone.
            Assert.Equal("Sprites/Zone", Sprite("Zone4"));
        }

        private static void PurchaseKept()
        {
            StartGame();
            // After a restart on the same data, the shop button and the not-purchased icons stay
            // hidden on Main and in Settings, and World counts as purchased.
            Assert.Empty(Active("ButtonShop"));
            Assert.Empty(Active("IconNotPurchased"));
            Tap("ButtonSettings");
            Assert.Empty(Active("ButtonShop"));
            Assert.True(GeoController.IsTopicPurchased(TypeTopic.World));
        }

        [Fact]
        public void BuyingAllOnMainHidesItsShopButton() { Play(nameof(BuyOnMain)); }

        private static void BuyOnMain()
        {
            StartGame();
            // Buying straight from Main hides the shop button and the not-purchased icon in the
            // same run.
            UnityEngine.Purchasing.Store.Paid = true;
            Tap("ButtonShop");
            Assert.Empty(Active("ButtonShop"));
            Assert.Empty(Active("IconNotPurchased"));
        }
    }
}
