/*
 * Checks the game's wrappers around I2 Localization. The constructor builds the play scene and
 * counts each MnLocalize.onLocalize relay. Label builds an inactive object with a Text, adds the
 * label component, sets its key by reflection and only then activates it. That way the component's
 * enable already sees the key. Tests switch LocalizationManager.CurrentLanguage and read the Text
 * back.
 */
using Example;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using soltaLix;
using soltaLix.Tool;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests : World
    {
        private int relayed;

        public LocalizationTests()
        {
            PlayScene.Build();
            MnLocalize.onLocalize += () => relayed++;
        }

        private static T Label<T>(string key) where T : MonoBehaviour
        {
            GameObject go = new GameObject("Label");
            // Kept inactive until the key is set, because activation is when the component first
            // runs.
            go.SetActive(false);
            go.AddComponent<Text>();
            T label = go.AddComponent<T>();
            typeof(T).GetField("key").SetValue(label, key);
            go.SetActive(true);
            return label;
        }

        [Fact]
        public void DropdownShowsCurrentLanguageAndChoiceRelocalizesTexts()
        {
            LocalizationManager.CurrentLanguage = "Spanish";
            // Reset after setup, so only the relay caused by the dropdown choice is counted.
            relayed = 0;
            GameObject settings = new GameObject("DropdownLanguage");
            // Built inactive so DropdownLanguage finds the Dropdown and its caption already in
            // place when it starts.
            settings.SetActive(false);
            Dropdown dropdown = settings.AddComponent<Dropdown>();
            dropdown.captionText = new GameObject("Caption").AddComponent<Text>();
            settings.AddComponent<DropdownLanguage>();
            settings.SetActive(true);
            Text text = Label<LocalizeText>("WaitHere").GetComponent<Text>();
            Host.Frame();

            Assert.Equal(new[] { "English", "Spanish" }, dropdown.options.ConvertAll(o => o.text));
            Assert.Equal(1, dropdown.value);
            Assert.Equal("Spanish", dropdown.captionText.text);
            Assert.Equal("Espera aquí", text.text);

            // Setting value raises the dropdown's change event; option 0 is English, and exactly
            // one relay must follow.
            dropdown.value = 0;

            Assert.Equal("English", LocalizationManager.CurrentLanguage);
            Assert.Equal(1, relayed);
            Assert.Equal("Wait here", text.text);
        }

        [Theory]
        [InlineData(true, "Anna")]
        [InlineData(false, "Wait here")]
        public void LocalizeTextTakesNewKeyOnEnableOnlyWhenAsked(bool onEnable, string shown)
        {
            LocalizeText label = Label<LocalizeText>("WaitHere");
            label.onEnable = onEnable;
            Host.Frame();

            // The key changes while the object is enabled. Only with onEnable true does
            // re-enabling show the new key's text; otherwise the old translation stays.
            label.SetKey("Passenger1");
            label.gameObject.SetActive(false);
            label.gameObject.SetActive(true);

            Assert.Equal(shown, label.GetComponent<Text>().text);
        }

        [Fact]
        public void FormatTextWrapsFormattedTermAndFollowsLanguage()
        {
            // A tab-separated term table with columns Term, English and Spanish; {0} and {1} are
            // filled from args.
            Host.AddResource("I2Languages", new TextAsset("Term\tEnglish\tSpanish\nFare\tFare {0} of {1}\tTarifa {0} de {1}\n"));
            FormatText label = Label<FormatText>("Fare");
            label.front = "[";
            label.end = "]";
            label.args = new[] { "3", "5" };
            Host.Frame();
            Assert.Equal("[Fare 3 of 5]", label.GetComponent<Text>().text);

            // No frame follows, so the label must update as soon as the language changes.
            LocalizationManager.CurrentLanguage = "Spanish";

            Assert.Equal("[Tarifa 3 de 5]", label.GetComponent<Text>().text);
        }
    }
}
