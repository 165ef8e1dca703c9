/*
 * Drives the garage screen through its own buttons and checks the save, the price and lock objects
 * and the built preview. The constructor builds a fresh scene for every test. Click presses a
 * control and then advances one frame, so assertions see the UI after it has reacted. The preview
 * is read back as a "body/wheel/colour" string, so "1/0/3" means body 1 with wheel 0 and colour 3.
 * Buying moves cash and owned flags into MnSave. Browsing, or picking a locked item, only changes
 * the garage's working copy bodyTemp until SaveCache writes it back.
 */
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using soltaLix;
using soltaLix.AssetClass;
using soltaLix.Save;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    /// <summary>The garage: browsing and buying bodies, the wheel and colour grids, the preview and the powers panel.</summary>
    public class GarageTests : World
    {
        /// <summary>
        /// The built scene: its garage component, buttons, grids and powers panel are what every
        /// test clicks and inspects.
        /// </summary>
        private readonly GarageScene garage;

        public GarageTests()
        {
            // xUnit makes a new instance per test, so each test starts from a newly built garage;
            // the frame lets the scene run its first update before any assertion.
            garage = GarageScene.Build();
            Host.Frame();
        }

        /// <summary>
        /// Reads the saved current body, not the garage's working copy, so assertions on it show
        /// only what actually reached the save.
        /// </summary>
        private static SvAssetBody Current { get { return MnSave.ins.asset.BodyCurrent; } }
        private string Preview { get { return BuilderTests.Parts(garage.garage.builderData.gameObject); } }
        /// <summary>
        /// True while the item on show is still locked and for sale; false once it is owned or
        /// unlocked.
        /// </summary>
        private bool PriceShown { get { return garage.garage.refObjPrice.activeSelf; } }

        private void Click(Component button)
        {
            // The frame after the click is what lets the price, lock and preview objects update
            // before the caller asserts.
            GarageScene.Click(button);
            Host.Frame();
        }

        [Fact]
        public void BrowsingBodiesShowsPriceLockAndPreview()
        {
            Assert.False(PriceShown);
            Assert.True(garage.garage.refUnlockBody.activeSelf);
            // At the start body 0 is open: no price, the unlock marker shows, and the preview is
            // body 0 with wheel 0 and colour 3.
            Assert.Equal("0/0/3", Preview);

            // Next shows body 1, which is priced at 2000 and locked; only browsing, so the saved
            // LastBody must stay 0.
            Click(garage.next);
            Assert.True(PriceShown);
            Assert.False(garage.garage.refUnlockBody.activeSelf);
            Assert.Equal("2000$", garage.garage.textPrice.text);
            Assert.Equal("1/0/3", Preview);
            Assert.Equal(0, MnSave.ins.player.LastBody);

            // From body 1, two Previous clicks go to body 0 and then wrap to the last body, 2,
            // which is priced at 9000.
            Click(garage.previous);
            Click(garage.previous);
            Assert.Equal("9000$", garage.garage.textPrice.text);
            Assert.Equal("2/0/3", Preview);
            // Exactly one builder under the pivot proves that each switch replaces the preview
            // instead of stacking a new one per click.
            Assert.Single(garage.garage.buildPivot.GetComponentsInChildren<soltaLix.Builder.BuilderData>());
        }

        [Fact]
        public void BuyingBodyPaysMarksOwnedAndMakesCurrent()
        {
            // 2500 covers body 1's price of 2000, so a successful buy must leave exactly 500.
            MnSave.ins.player.Cash = 2500;
            Click(garage.next);

            Click(garage.buy);

            Assert.Equal(500, MnSave.ins.player.Cash);
            Assert.Equal(1, MnSave.ins.player.LastBody);
            Assert.True(MnSave.ins.asset.body[1].owned);
            Assert.False(PriceShown);
            // Rebuilding after Restart and finding body 1 current and owned shows that the
            // purchase was written to the save, not only held by the scene.
            Restart();
            GarageScene.Build();
            Assert.True(Current.owned);
            Assert.Equal(1, Current.id);
        }

        [Fact]
        public void BuyingBodyIsRefusedWhenCashIsShort()
        {
            // 1999 is one below body 1's price of 2000: the boundary at which buying must change
            // nothing.
            MnSave.ins.player.Cash = 1999;
            Click(garage.next);

            Click(garage.buy);

            Assert.Equal(1999, MnSave.ins.player.Cash);
            Assert.False(MnSave.ins.asset.body[1].owned);
            Assert.Equal(0, MnSave.ins.player.LastBody);
            Assert.True(PriceShown);
        }

        /// <summary>A priced body is open when owned, or when the AllVehicles product holds a receipt once the store is initialised.</summary>
        [Theory]
        [InlineData(false, false, true, true)]
        [InlineData(true, false, true, false)]
        [InlineData(false, true, true, false)]
        [InlineData(false, true, false, true)]
        public void BodyLockFollowsOwnedFlagAndAllVehicles(bool owned, bool allVehicles, bool storeInit, bool locked)
        {
            // Reading the rows: a receipt with the store initialised opens the body, while the
            // same receipt with isInit false leaves it locked.
            MnSave.ins.asset.body[1].owned = owned;
            // The assertion makes sure the receipt was really recorded; otherwise the allVehicles
            // rows would pass without testing it.
            if (allVehicles) Assert.True(UnityPurchasing.HostPurchase("AllVehicles"));
            // Set before the click because the lock state is worked out when body 1 is shown.
            MnProduct.ins.isInit = storeInit;

            Click(garage.next);

            Assert.Equal(locked, PriceShown);
            Assert.Equal(!locked, garage.garage.refUnlockBody.activeSelf);
        }

        [Fact]
        public void GridsMakeOneButtonPerEntry()
        {
            ButtonWheel[] wheels = garage.wheels.GetComponentsInChildren<ButtonWheel>();
            ButtonColor[] colors = garage.colors.GetComponentsInChildren<ButtonColor>();

            // Ids come back in child order, 0–1 and 0–3: one button per database entry, in
            // database order.
            Assert.Equal(new byte[] { 0, 1 }, System.Array.ConvertAll(wheels, b => b.asset.id));
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, System.Array.ConvertAll(colors, b => b.asset.id));
            Assert.Same(wheels[1].asset.sprite, wheels[1].image.sprite);
            Assert.Same(colors[2].asset.sprite, colors[2].image.sprite);
            // The button image also takes the entry's colour; entry 2 is black.
            Assert.Equal(Color.black, colors[2].image.color);
        }

        /// <summary>Colour 1 costs 100, wheel 1 costs 300; the free colour 3 and wheel 0 are the current ones at first.</summary>
        [Theory]
        [InlineData("Color", 100, 3)]
        [InlineData("Wheel", 300, 0)]
        public void ItemButtonPreviewsSavesWhenUnlockedAndBuys(string kind, int price, byte first)
        {
            // The same steps run on either grid; kind chooses the grid and which saved field,
            // curColor or curWheel, to check.
            Transform grid = kind == "Color" ? garage.colors.transform : garage.wheels.transform;
            System.Func<byte> saved = () => kind == "Color" ? Current.curColor : Current.curWheel;
            // The lock and selection state of the i-th button is read from its "Lock" and
            // "Selection" children.
            System.Func<int, bool> locked = i => grid.GetChild(i).Find("Lock").gameObject.activeSelf;
            System.Func<int, bool> selected = i => grid.GetChild(i).Find("Selection").gameObject.activeSelf;
            Assert.True(locked(1));
            Assert.True(selected(first));

            // Clicking locked entry 1 changes the preview to colour 1 or wheel 1 and shows its
            // price, but the save still holds the first entry.
            Click(grid.GetChild(1));
            Assert.Equal(kind == "Color" ? "0/0/1" : "0/1/3", Preview);
            Assert.Equal(first, saved());
            Assert.True(PriceShown);
            Assert.Equal(price + "$", garage.garage.textPrice.text);

            // One short of the price: the buy is refused, cash stays the same and the entry stays
            // locked.
            MnSave.ins.player.Cash = price - 1;
            Click(garage.buy);
            Assert.Equal(price - 1, MnSave.ins.player.Cash);
            Assert.True(locked(1));

            // price + 50 leaves exactly 50 after buying, for example 150 − 100 for the colour.
            MnSave.ins.player.Cash = price + 50;
            Click(garage.buy);
            Assert.Equal(50, MnSave.ins.player.Cash);
            Assert.Equal(1, saved());
            Assert.False(locked(1));
            Assert.True(selected(1));
            Assert.False(selected(first));
            Assert.False(PriceShown);

            // Entry 0 is free and entry 1 is now owned, so clicking either one saves it at once.
            Click(grid.GetChild(0));
            Assert.Equal(0, saved());
            Click(grid.GetChild(1));
            Assert.Equal(1, saved());
        }

        /// <summary>A locked wheel, colour or body that is only previewed never reaches the save.</summary>
        [Fact]
        public void LockedPreviewNeverReachesTheSave()
        {
            Transform wheels = garage.wheels.transform;
            MnSave.ins.player.Cash = 100;
            Click(wheels.GetChild(1));
            Click(garage.colors.transform.GetChild(1));
            // Buy acts on the last item clicked, colour 1 at 100: cash drops to 0 and colour 1 is
            // saved, while the wheel 1 preview never reaches the save.
            Click(garage.buy);
            Assert.Equal(new[] { 0, 0, 1 }, new int[] { MnSave.ins.player.Cash, Current.curWheel, Current.curColor });

            MnSave.ins.player.Cash = 300;
            Click(garage.next);
            Click(wheels.GetChild(0));
            Click(wheels.GetChild(1));
            // Body 1 is still locked, so this buy is refused even though 300 would cover wheel 1.
            // Cash, LastBody and body 0's saved wheel stay unchanged, while the preview keeps body
            // 1 with wheel 1.
            Click(garage.buy);
            Assert.Equal("1/1/3", Preview);
            Assert.Equal(new[] { 300, 0, 0, 1 }, new int[] { MnSave.ins.player.Cash, MnSave.ins.player.LastBody, Current.curWheel, Current.curColor });
        }

        [Fact]
        public void CacheIsCopyUntilSavedAndResetsToCurrentBody()
        {
            Click(garage.next);
            // After Next, bodyTemp holds body 1; editing it leaves the saved body 1 at colour 3,
            // which shows the cache is a separate copy.
            SvAssetBody temp = garage.garage.bodyTemp;
            temp.curColor = 0;
            Assert.Equal(3, MnSave.ins.asset.body[1].curColor);

            // ResetCache goes back to the current body 0; the frame lets the preview rebuild to
            // "0/0/3".
            garage.garage.ResetCache();
            Host.Frame();
            Assert.Equal(0, garage.garage.bodyTemp.id);
            Assert.Equal("0/0/3", Preview);

            garage.garage.bodyTemp.curColor = 0;
            // SaveCache copies the values into the save (colour 0) but keeps the objects separate,
            // and it moves the colour grid's selection to entry 0.
            garage.garage.SaveCache();
            Assert.Equal(0, Current.curColor);
            Assert.NotSame(garage.garage.bodyTemp, Current);
            Assert.True(garage.colors.transform.GetChild(0).Find("Selection").gameObject.activeSelf);
        }

        [Fact]
        public void PowersPanelShowsBodyFromCarController()
        {
            PowersPanel panel = garage.powers;
            Assert.Equal("Taxi", panel.infos[0].text);
            Assert.Equal("Class D", panel.infos[1].text);
            // Each slider is a body stat divided by a fixed maximum, for example 160/250. The
            // first label reads 320 Km/h while its slider uses 160.
            Assert.Equal(new[] { 160 / 250f, 2000 / 3000f, 40 / 45f }, System.Array.ConvertAll(panel.sliders, s => s.value));
            Assert.Equal(new[] { "320 Km/h", "2000.0", "40.0" }, System.Array.ConvertAll(panel.labels, t => t.text));
            Assert.Equal("Tier0", panel.imageTier.sprite.name);
            // Body 0 hides the income text; body 1 shows it.
            Assert.False(panel.textIncome.activeSelf);

            Click(garage.next);
            Assert.Equal("Sedan", panel.infos[0].text);
            Assert.Equal("Class C", panel.infos[1].text);
            Assert.True(panel.textIncome.activeSelf);
        }

        [Theory]
        [InlineData(0, "D")]
        [InlineData(1, "C")]
        [InlineData(2, "B")]
        [InlineData(3, "A")]
        [InlineData(7, "A")]
        public void ClassLetterFollowsTier(byte tier, string letter)
        {
            // The tier is written straight onto the database asset and passed to Set, with no
            // clicks. Tiers 0–3 give D–A, and anything higher, such as 7, stays A.
            AssetBody body = (AssetBody)MnAsset.ins.database.GetByID("Body", 0);
            body.tier = tier;

            garage.powers.Set(body);

            Assert.Equal("Class " + letter, garage.powers.infos[1].text);
        }
    }
}
