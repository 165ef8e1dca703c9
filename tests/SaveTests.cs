/*
 * Tests the MnSave data layer (player, settings, profile, mission, asset bodies and cash) and the
 * UI pieces that show or change it. Two ways to start over are used: Restart, and Crash, which
 * reloads statics and resets PlayerPrefs from prefsPath. A value that survives Crash was written
 * at once by its setter. Inactive, shared with other test classes, sets a component's fields
 * before it activates, as inspector values would be. Most tests begin with PlayScene.Build so that
 * MnSave.ins and its parts exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using soltaLix;
using soltaLix.Save;
using soltaLix.Save.Helper;
using soltaLix.xProject;
using soltaLix.xProject.Helper;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : World
    {
        [Fact]
        public void PlayerValueSurvivesRestart()
        {
            PlayScene.Build();
            MnSave.ins.player.Cash = 1234;

            Restart();
            PlayScene.Build();

            Assert.Equal(1234, MnSave.ins.player.Cash);
        }

        // A restart without PlayerPrefs.Save(): only what was saved at once survives.
        private void Crash()
        {
            // The statics of the assembly holding MnSave are reloaded, then the prefs are reset
            // from prefsPath, so the next Build reads only what was written there.
            Host.ReloadStatics(typeof(MnSave).Assembly);
            Host.Reset(prefsPath);
        }

        /// <summary>A component made on an inactive object, its inspector fields set, then activated.</summary>
        internal static T Inactive<T>(Action<T> inspector, params Type[] before) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            // Unity defers Awake and OnEnable of a component added to an inactive object until the
            // object activates, so the fields set by inspector are already in place when they run.
            go.SetActive(false);
            // Types in before are added ahead of T, so both T and the setup can find them with
            // GetComponent.
            foreach (Type t in before) go.AddComponent(t);
            T c = go.AddComponent<T>();
            inspector(c);
            go.SetActive(true);
            return c;
        }

        // 1. player

        [Fact]
        public void PlayerPropertiesSaveAtOnceAndLoadPushesPairs()
        {
            PlayScene.Build();
            SvPlayer p = MnSave.ins.player;
            // All eight properties are set with no explicit save before the Crash.
            p.Nick = "Ann"; p.Cash = 10; p.Gold = 20; p.Score = 30; p.Energy = 40; p.Exp = 50; p.Level = 6; p.LastBody = 2;

            Crash();
            PlayScene.Build();

            p = MnSave.ins.player;
            // LastBody comes back as a byte.
            Assert.Equal(new object[] { "Ann", 10, 20, 30, 40, 50, 6, (byte)2 }, new object[] { p.Nick, p.Cash, p.Gold, p.Score, p.Energy, p.Exp, p.Level, p.LastBody });
            // Loading also pushes each value into a pair keyed Player plus the property name, such
            // as PlayerNick and PlayerCash.
            Assert.Equal("Ann", OnStringString.GetPair("PlayerNick").Get());
            Assert.Equal(new[] { 10, 20, 30, 40, 50, 6 }, new[] { "Cash", "Gold", "Score", "Energy", "Exp", "Level" }.Select(k => OnStringInt.GetPair("Player" + k).Get()));
        }

        [Fact]
        public void PlayerEqualValueOrEmptyNickChangesNothing()
        {
            PlayScene.Build();
            SvPlayer p = MnSave.ins.player;
            p.Nick = "Ann";
            int calls = 0;
            // Counts every onNick or onCash event raised by the assignments below.
            SvPlayer.onNick += _ => calls++;
            SvPlayer.onCash += _ => calls++;
            // Deleting the key shows whether any assignment below writes the player again.
            PlayerPrefs.DeleteKey("SvPlayer");

            // An empty or null nick is refused, and setting the nick or cash to the value it
            // already holds counts as no change: no event fires and the key is not written back.
            p.Nick = ""; p.Nick = null; p.Nick = "Ann"; p.Cash = p.Cash;

            Assert.Equal("Ann", p.Nick);
            Assert.Equal(0, calls);
            Assert.False(PlayerPrefs.HasKey("SvPlayer"));
        }

        // 2. settings

        [Fact]
        public void SettingsThroughHelperSurviveRestartAndPushPairs()
        {
            PlayScene.Build();
            SvSettingsHelper helper = Make<SvSettingsHelper>();
            // Music and Effect are floats; Control, Layout and Camera are bytes.
            helper.Music = 0.25f; helper.Effect = 0.5f; helper.Control = 1; helper.Layout = 2; helper.Camera = 3;

            Crash();
            PlayScene.Build();

            SvSettings s = MnSave.ins.settings;
            Assert.Equal(new object[] { 0.25f, 0.5f, (byte)1, (byte)2, (byte)3 }, new object[] { s.Music, s.Effect, s.Control, s.Layout, s.Camera });
            Assert.Equal(new[] { 0.25f, 0.5f }, new[] { OnStringFloat.GetPair("SettingsMusic").Get(), OnStringFloat.GetPair("SettingsEffect").Get() });
            // Settings pairs are keyed Settings plus the name; the three byte settings come back
            // as ints.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { "Control", "Layout", "Camera" }.Select(k => OnStringInt.GetPair("Settings" + k).Get()));
        }

        [Theory]
        [InlineData(typeof(DropdownCamera), "Camera")]
        [InlineData(typeof(DropdownControl), "Control")]
        [InlineData(typeof(DropdownLayout), "Layout")]
        public void DropdownShowsAndChangesSetting(Type type, string setting)
        {
            PlayScene.Build();
            System.Reflection.PropertyInfo prop = typeof(SvSettings).GetProperty(setting);
            // The setting holds 2 before the dropdown exists, so the dropdown must read it when it
            // activates.
            prop.SetValue(MnSave.ins.settings, (byte)2);
            // The dropdown gets four options, 0 to 3, and its setting component is added while the
            // object is still inactive.
            Dropdown dropdown = Inactive<Dropdown>(d => { d.AddOptions(new List<string> { "A", "B", "C", "D" }); d.gameObject.AddComponent(type); });
            Assert.Equal(2, dropdown.value);

            // Changing the dropdown writes 3 back to the setting as a byte.
            dropdown.value = 3;
            Assert.Equal((byte)3, prop.GetValue(MnSave.ins.settings));
        }

        [Theory]
        [InlineData(typeof(ToggleMusic), "Music")]
        [InlineData(typeof(ToggleEffect), "Effect")]
        public void ToggleFlipsSettingShowsCheckmarkAndSetsMaster(Type type, string setting)
        {
            PlayScene.Build();
            System.Reflection.PropertyInfo prop = typeof(SvSettings).GetProperty(setting);
            List<float> master = new List<float>();
            Messenger<float>.AddListener("Master" + setting, master.Add);
            // The mixer's exposed name matches the setting: Master plus Music or Effect.
            UnityEngine.Audio.AudioMixer mixer = new UnityEngine.Audio.AudioMixer("Master" + setting);
            Make<MnMixer>().audioMixer = mixer;
            GameObject checkmark = new GameObject("Checkmark");
            Button button = Inactive<Button>(b =>
            {
                Component toggle = b.GetComponent(type);
                type.GetField("checkmark").SetValue(toggle, checkmark);
                // The toggle component is added ahead of the Button through Inactive, receives the
                // checkmark, and becomes the button's persistent onClick target.
                b.onClick.AddPersistentListener(toggle, "OnClick", null);
            }, type);

            // A new GameObject starts active, so the checkmark being hidden here shows the toggle
            // applied the off setting when it activated.
            Assert.False(checkmark.activeSelf);
            button.OnPointerClick(new PointerEventData(null));
            Assert.Equal(1f, prop.GetValue(MnSave.ins.settings));
            Assert.True(checkmark.activeSelf);
            button.OnPointerClick(new PointerEventData(null));

            Assert.Equal(0f, prop.GetValue(MnSave.ins.settings));
            Assert.False(checkmark.activeSelf);
            // Three level messages arrive: -80 from activation with the setting off, 0 when the
            // first click turns it on, and -80 when the second click turns it off. A setting of 1
            // maps to 0 and a setting of 0 maps to -80.
            Assert.Equal(new[] { -80f, 0f, -80f }, master);
            Assert.True(mixer.GetFloat("Master" + setting, out float level) && level == -80f);
        }

        [Theory]
        [InlineData(true, 0.7f)]
        [InlineData(false, 0.4f)]
        public void SliderAwakeLoadsItsKey(bool stored, float expected)
        {
            // Row true stores 0.7 under Volume. Row false leaves the key absent, so the slider
            // falls back to its defaultValue of 0.4.
            if (stored) PlayerPrefs.SetFloat("Volume", 0.7f);
            SliderAwake slider = Inactive<SliderAwake>(a => { a.key = "Volume"; a.defaultValue = 0.4f; }, typeof(Slider));

            Assert.Equal(expected, slider.GetComponent<Slider>().value);
        }

        // 3. profile

        private static Texture2D Picture()
        {
            // The six pixels differ in red and green, and alpha alternates between 1 and 0.4, so a
            // round trip must keep both colour and transparency. For example, pixel 4 lands at (1,
            // 1) as (0.8, 0.2, 0.5, 1).
            Texture2D texture = new Texture2D(3, 2);
            for (int i = 0; i < 6; i++) texture.SetPixel(i % 3, i / 3, new Color(i / 5f, 1 - i / 5f, 0.5f, i % 2 == 0 ? 1f : 0.4f));
            return texture;
        }

        [Fact]
        public void ProfileInitNameAndPngSpriteSurviveRestart()
        {
            PlayScene.Build();
            // A fresh profile's name is GS followed by digits.
            Assert.Matches("^GS[0-9]+$", MnSave.ins.profile.Name);
            Texture2D texture = Picture();
            MnSave.ins.profile.Name = "Bob";
            MnSave.ins.profile.Sprite = Sprite.Create(texture, new Rect(0, 0, 3, 2), new Vector2(0.5f, 0.5f));

            Crash();
            PlayScene.Build();

            Assert.Equal("Bob", MnSave.ins.profile.Name);
            Texture2D loaded = MnSave.ins.profile.Sprite.texture;
            Assert.Equal((3, 2), (loaded.width, loaded.height));
            // The reloaded texture keeps its 3 by 2 size and every pixel.
            Assert.Equal(texture.GetPixels(), loaded.GetPixels());
        }

        [Fact]
        public void OnProfileNameAndSpritePushOnRegisterAndChange()
        {
            PlayScene.Build();
            // The sprite is set before the listeners exist, so what they show must come from a
            // push when they register.
            MnSave.ins.profile.Sprite = PlayScene.Blank("First");
            Text text = Make<Text>();
            Image image = Make<Image>();
            // Persistent calls to set_text and set_sprite route the pushed name and sprite into
            // the Text and the Image.
            Inactive<OnProfileName>(o => o.onCondition.persistentCalls.Add(new UnityEngine.Events.PersistentCall { target = text, methodName = "set_text" }));
            Inactive<OnProfileSprite>(o => o.onCondition.persistentCalls.Add(new UnityEngine.Events.PersistentCall { target = image, methodName = "set_sprite" }));

            Assert.Equal(MnSave.ins.profile.Name, text.text);
            Assert.Equal("First", image.sprite.name);

            MnSave.ins.profile.Name = "Cid";
            MnSave.ins.profile.Sprite = PlayScene.Blank("Second");
            // Later changes are pushed as they happen, with no extra frame.
            Assert.Equal("Cid", text.text);
            Assert.Equal("Second", image.sprite.name);
        }

        [Fact]
        public void ProfileCustomCopiesFacebookProfileIntoSave()
        {
            PlayScene.Build();
            MnFacebook facebook = Make<MnFacebook>();
            facebook.profile.Name = "Dee";
            facebook.profile.Texture = Picture();
            Make<ProfileCustom>();
            // After one frame ProfileCustom has copied the Facebook name, and the very same
            // texture object, into the save.
            Host.Frame();
            Assert.Equal("Dee", MnSave.ins.profile.Name);
            Assert.Same(facebook.profile.texture, MnSave.ins.profile.Texture);

            facebook.profile.Name = "Eve";
            // A name change on the Facebook profile after the copy still reaches the save across a
            // Restart. The texture comes back with the same pixels as a fresh Picture.
            Restart();
            PlayScene.Build();

            Assert.Equal("Eve", MnSave.ins.profile.Name);
            Assert.Equal(Picture().GetPixels(), MnSave.ins.profile.Texture.GetPixels());
        }

        // 4. progress and bodies

        [Fact]
        public void MissionMaxSavesAndRaisesOnMax()
        {
            List<int> raised = new List<int>();
            // onMax is static, so it is subscribed before any instance exists.
            SvMission.onMax += raised.Add;
            SvMission mission = new SvMission(null, new StreamingContext());

            mission.Max = 4;
            // Setting the same Max again raises nothing, so the list ends with a single 4.
            mission.Max = 4;
            SvMission loaded = new SvMission(null, new StreamingContext());
            // A second instance reads 4 through Load, which shows the first instance saved it.
            loaded.Load();

            Assert.Equal(new[] { 4 }, raised);
            Assert.Equal(4, loaded.Max);
        }

        [Fact]
        public void AssetLoadsOneBodyPerCatalogueIdFromItsOwnKey()
        {
            // Only body 1 is saved, under its own key, before the scene is built.
            new SvAssetBody { id = 1, owned = true, curColor = 2 }.Save();

            PlayScene.Build();

            SvAssetBody[] body = MnSave.ins.asset.body;
            // The catalogue lists ids 0, 1 and 2. Ids with no saved key load with defaults and are
            // not owned.
            Assert.Equal(new byte[] { 0, 1, 2 }, body.Select(b => b.id));
            Assert.Equal(new[] { false, true, false }, body.Select(b => b.owned));
            Assert.Equal(2, body[1].curColor);
        }

        [Fact]
        public void AssetLoadsAtStartWhenMnAssetWakesAfterMnSave()
        {
            // MnSave wakes while no MnAsset exists, so body stays null.
            Make<MnSave>();
            Assert.Null(MnSave.ins.asset.body);
            Make<MnAsset>().database = PlayScene.Catalogues();
            // Once MnAsset exists with the catalogues, loading happens within one frame and yields
            // 3 bodies.
            Host.Frame();

            Assert.Equal(3, MnSave.ins.asset.body.Length);
        }

        [Fact]
        public void BodyCurrentFollowsLastBodyAndSettingItSaves()
        {
            PlayScene.Build();
            MnSave.ins.player.LastBody = 2;
            // BodyCurrent is the same object as the body at index LastBody.
            Assert.Same(MnSave.ins.asset.body[2], MnSave.ins.asset.BodyCurrent);

            // Assigning BodyCurrent sets LastBody to the new body's id, 1, and saves it, as the
            // values after the Crash show.
            MnSave.ins.asset.BodyCurrent = new SvAssetBody { id = 1, curWheel = 1 };
            // Unlocking body 2 marks it owned and also saves that at once.
            Make<UnlockBody>().Unlock(2);
            Crash();
            PlayScene.Build();

            Assert.Equal(1, MnSave.ins.player.LastBody);
            Assert.Equal(1, MnSave.ins.asset.BodyCurrent.curWheel);
            Assert.True(MnSave.ins.asset.body[2].owned);
        }

        // 5. cash

        [Theory]
        [InlineData(-5000, true, 0)]
        [InlineData(-5001, false, 5000)]
        [InlineData(250, true, 5250)]
        public void AddCashRefusesToGoBelowZero(int value, bool accepted, int cash)
        {
            PlayScene.Build();

            // Cash starts at 5000. Taking 5000 leaves 0 and is accepted; taking 5001 would leave
            // -1, so it is refused and cash is kept; adding 250 gives 5250.
            Assert.Equal(accepted, MnPlayer.ins.AddCash(value, false));
            Assert.Equal(cash, MnSave.ins.player.Cash);
        }

        private static MnPopup Popup()
        {
            MnPopup popup = Inactive<MnPopup>(p =>
            {
                // The bar starts hidden and holds the Text the popup writes, so showing it can be
                // observed.
                p.refBar = new GameObject("Bar");
                p.refBar.SetActive(false);
                p.textHeaderBar = p.refBar.AddComponent<Text>();
            });
            return popup;
        }

        [Fact]
        public void AddCashPopupShowsAmountAndDelayWaitsWithoutGoingBelowZero()
        {
            PlayScene.Build();
            MnPopup popup = Popup();

            // Without a false second argument the popup bar shows the amount as +250$.
            Assert.True(MnPlayer.ins.AddCash(250));
            Assert.Equal(5250, MnSave.ins.player.Cash);
            Assert.True(popup.refBar.activeSelf);
            Assert.Equal("+250$", popup.textHeaderBar.text);

            popup.refBar.SetActive(false);
            // Both delayed withdrawals are accepted against 5250 at call time, and nothing changes
            // before the delay of 1 has run.
            Assert.True(MnPlayer.ins.AddCash(-50, false, 1f));
            Assert.True(MnPlayer.ins.AddCash(-5230, false, 1f));
            Host.Run(0.9f);
            Assert.Equal(5250, MnSave.ins.player.Cash);
            // After the delay, -50 lands and leaves 5200. -5230 would then leave -30, so it is
            // dropped; with false passed, neither call shows the bar.
            Host.Run(0.2f);
            Assert.Equal(5200, MnSave.ins.player.Cash);
            Assert.False(popup.refBar.activeSelf);
        }

        [Fact]
        public void AddCashHelperPassesItsInspectorValues()
        {
            PlayScene.Build();
            MnPopup popup = Popup();
            AddCash helper = Make<AddCash>();
            helper.delay = 0.5f;
            helper.isPopup = false;
            Button button = helper.gameObject.AddComponent<Button>();
            // The button passes 300 to the helper's Add, which applies its own delay of 0.5 and
            // its isPopup of false.
            button.onClick.AddPersistentListener(helper, "Add", 300);

            button.OnPointerClick(new PointerEventData(null));
            Assert.Equal(5000, MnSave.ins.player.Cash);
            // After 0.6, past the 0.5 delay, the 300 has landed without showing the bar.
            Host.Run(0.6f);

            Assert.Equal(5300, MnSave.ins.player.Cash);
            Assert.False(popup.refBar.activeSelf);
        }
    }
}
