/*
 * Checks the advert layer over the AppLovin wrapper in the play scene. Scene builds the scene,
 * sets the key on MnAppLovin and adds a recorder to every public static Action field of
 * MnAppLovin, so each event that fires appends its field name to heard. Tests then fire events in
 * one of two ways: by sending raw SDK event strings to the MnAppLovin object, or through MnAdvert
 * and AppLovinRewarded. Each test then compares the recorded order. Tests that only want the
 * events caused by their own step clear heard after setup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.Events;
using soltaLix;
using soltaLix.libAdvert;
using soltaLix.libAdvert.xAppLovin;
using soltaLix.xProject.Helper;
using Xunit;

namespace Game.Tests
{
    public class AdvertTests : World
    {
        /// <summary>
        /// Field names of MnAppLovin actions in firing order, plus "closed" from the reward panel's
        /// own close listener.
        /// </summary>
        private readonly List<string> heard = new List<string>();

        /// <summary>The play scene, its ads SDK started with the key of the given InfoIdPlatform entry.</summary>
        private void Scene(string key = "AppLovin-key")
        {
            PlayScene.Build();
            MnAppLovin.ins.key = key;
            // Each public static field is cast to Action. Combining with + keeps the listeners the
            // scene already attached and puts the recorder last, so it hears each event after
            // them.
            foreach (FieldInfo action in typeof(MnAppLovin).GetFields(BindingFlags.Public | BindingFlags.Static))
                action.SetValue(null, (Action)action.GetValue(null) + (() => heard.Add(action.Name)));
            Host.Frame();
        }

        [Theory]
        [InlineData("LOADEDINTER", "onLoadInterstitial")]
        [InlineData("LOADINTERFAILED", "onLoadFailInterstitial")]
        [InlineData("HIDDENINTER", "onCloseInterstitial")]
        [InlineData("LOADEDREWARDED", "onLoadRewarded")]
        [InlineData("LOADREWARDEDFAILED", "onLoadFailRewarded")]
        [InlineData("HIDDENREWARDED", "onCloseRewarded")]
        [InlineData("REWARDAPPROVEDINFO|5|Coins", "onCompleteRewarded")]
        public void SdkEventStringsBecomeActions(string sdkEvent, string action)
        {
            Scene();
            // With MnAdvert off and the list cleared, the assertion expects exactly the one action
            // that the string maps to, and nothing more.
            MnAdvert.ins.enabled = false;
            heard.Clear();
            // SendMessage calls onAppLovinEventReceived by name. The rewarded row passes a string
            // with |-separated parts and still maps to onCompleteRewarded.
            GameObject.Find("MnAppLovin").SendMessage("onAppLovinEventReceived", sdkEvent);
            Assert.Equal(new[] { action }, heard);
        }

        [Fact]
        public void InterstitialShowsWhenPreloadedAndPreloadsAfterClose()
        {
            Scene();
            Assert.False(MnAdvert.ins.TryShowInterstitial());
            Assert.True(MnAdvert.ins.TryShowInterstitial());
            Assert.True(MnAdvert.ins.TryShowInterstitial());
            // Each close preloads the next one before the test's own listener hears the close.
            Assert.Equal(new[] { "onLoadInterstitial", "onLoadInterstitial", "onCloseInterstitial", "onLoadInterstitial", "onCloseInterstitial" }, heard);
        }

        /// <summary>A reward panel: the button shows while an advert is loaded, the reward pays cash.</summary>
        private AppLovinRewarded RewardPanel(out GameObject button)
        {
            GameObject panel = new GameObject("RewardPanel");
            // The panel stays inactive until every listener is attached, so the component wakes
            // with them in place.
            panel.SetActive(false);
            AppLovinRewarded rewarded = panel.AddComponent<AppLovinRewarded>();
            button = new GameObject("ButtonWatch");
            button.SetActive(false);
            // Binds onLoad's bool straight to the button's SetActive, so load success shows the
            // button and failure hides it.
            rewarded.onLoad.AddPersistentListener(Delegate.CreateDelegate(typeof(UnityAction<bool>), button, "SetActive"));
            // A persistent call to AddCash.Add with 100; the reward test expects cash to rise by
            // exactly that.
            rewarded.onReward.AddPersistentListener(panel.AddComponent<AddCash>(), "Add", 100);
            rewarded.onClose.AddListener(() => heard.Add("closed"));
            panel.SetActive(true);
            return rewarded;
        }

        [Fact]
        public void RewardedLoadsShowsRewardsClosesAndLoadsAgain()
        {
            Scene();
            int cash = MnSave.ins.player.Cash;
            AppLovinRewarded rewarded = RewardPanel(out GameObject button);
            // By the time RewardPanel returns, an advert has already loaded.
            Assert.True(button.activeSelf);
            heard.Clear();

            rewarded.ShowAdvert();

            Assert.Equal(cash + 100, MnSave.ins.player.Cash);
            // The order is reward, close, the panel's close listener, then a fresh load that keeps
            // the button visible.
            Assert.Equal(new[] { "onCompleteRewarded", "onCloseRewarded", "closed", "onLoadRewarded" }, heard);
            Assert.True(button.activeSelf);
            Assert.True(rewarded.isLoaded);
        }

        [Fact]
        public void RewardedLoadFailureKeepsButtonHiddenAndPaysNothing()
        {
            // With this key the rewarded load fails, so showing pays nothing and the button stays
            // hidden.
            Scene("NoSuchKey");
            int cash = MnSave.ins.player.Cash;
            AppLovinRewarded rewarded = RewardPanel(out GameObject button);

            rewarded.ShowAdvert();

            Assert.Contains("onLoadFailRewarded", heard);
            Assert.False(button.activeSelf);
            Assert.Equal(cash, MnSave.ins.player.Cash);
        }
    }
}
