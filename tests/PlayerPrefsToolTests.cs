/*
 * Checks the PlayerPrefs-backed components. Saved values must win over inspector values across a
 * Restart, and the lock button must stay locked. GetBool and the int component must send their
 * values through events. UICustumizeWindow edits a UIItem's anchors, position, scale and rotation,
 * keeps them across a Restart and puts the scene layout back on Reset. Components are built with
 * SaveTests.Inactive so their fields are set before they activate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using soltaLix.Tool;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 6: the PlayerPrefs tools and the customizable UI layout.</summary>
    public class PlayerPrefsToolTests : World
    {
        /// <summary>
        /// Each row gives the value field, its save flag, the value set as in the inspector, and
        /// the value saved later.
        /// </summary>
        [Theory]
        [InlineData("_bool", "saveBool", true, false)]
        [InlineData("_float", "saveFloat", 1.5f, 2.5f)]
        [InlineData("_string", "saveString", "inspector", "saved")]
        public void PlayerPrefsButtonDefaultsToInspectorValueAndKeepsSavedOne(string field, string save, object inspector, object saved)
        {
            System.Reflection.FieldInfo value = typeof(PlayerPrefsButton).GetField(field);
            // The same setup builds both instances, so after the restart the saved value must
            // replace the inspector value that the setup writes.
            Action<PlayerPrefsButton> setup = b => { b.key = "Button"; typeof(PlayerPrefsButton).GetField(save).SetValue(b, true); value.SetValue(b, inspector); };
            PlayerPrefsButton button = SaveTests.Inactive(setup);
            // Before anything is saved, the field keeps the inspector value.
            Assert.Equal(inspector, value.GetValue(button));
            value.SetValue(button, saved);
            button.Save();

            Restart();

            Assert.Equal(saved, value.GetValue(SaveTests.Inactive(setup)));
        }

        [Fact]
        public void LockButtonClickLocksForGoodAcrossRestart()
        {
            // The BoxCollider is passed to Inactive as a type to add first, so it exists when the
            // setup looks it up.
            Action<PlayerPrefsLockButton> setup = b => { b.key = "Locked"; b.buttonCollider = b.GetComponent<BoxCollider>(); };
            PlayerPrefsLockButton button = SaveTests.Inactive(setup, typeof(BoxCollider));
            Assert.True(button.buttonCollider.enabled);

            // SendMessage calls OnClick by name; the collider is disabled at once.
            button.SendMessage("OnClick");
            Assert.False(button.buttonCollider.enabled);
            Restart();
            button = SaveTests.Inactive(setup, typeof(BoxCollider));

            // After the restart the stored flag reads true and the collider starts disabled.
            Assert.True(button._bool);
            Assert.False(button.buttonCollider.enabled);
        }

        /// <summary>
        /// Rows: a stored 2 reads as true even with the field false; a stored 0 reads as false over
        /// a field of true; with no key, the field value true is kept.
        /// </summary>
        [Theory]
        [InlineData(2, false, true)]
        [InlineData(0, true, false)]
        [InlineData(null, true, true)]
        public void GetBoolReadsNonZeroAsTrueWithFieldAsDefault(int? stored, bool field, bool expected)
        {
            if (stored.HasValue) PlayerPrefs.SetInt("Flag", stored.Value);
            GameObject shown = new GameObject("Shown"), onTrue = new GameObject("True"), onFalse = new GameObject("False");
            // onTrue starts hidden and onFalse starts shown. Only eventTrue can turn onTrue on and
            // only eventFalse can turn onFalse off, so when the right events fire all four values
            // equal expected.
            onTrue.SetActive(false);
            PlayerPrefsGetBool getBool = SaveTests.Inactive<PlayerPrefsGetBool>(g =>
            {
                g.key = "Flag";
                g.value = field;
                g.eventBool.eventClass.AddPersistentListener((UnityAction<bool>)shown.SetActive);
                g.eventTrue.eventClass.AddPersistentListener(onTrue, "SetActive", true);
                g.eventFalse.eventClass.AddPersistentListener(onFalse, "SetActive", false);
            });

            getBool.Get();

            Assert.All(new[] { getBool.value, shown.activeSelf, onTrue.activeSelf, onFalse.activeSelf }, v => Assert.Equal(expected, v));
        }

        [Fact]
        public void PlayerPrefsIntSetSavesAndGetSends()
        {
            PlayerPrefsInt prefs = SaveTests.Inactive<PlayerPrefsInt>(p => { p.key = "Count"; p.value = 3; });
            List<int> sent = new List<int>();
            prefs.eventInt.eventClass.AddListener(sent.Add);
            // Get sends 3, the inspector value, because no key is stored yet.
            prefs.Get();
            // Set saves 7 but adds nothing to sent, since sent ends as 3 then 7 from the two Gets.
            prefs.Set(7);

            Restart();
            // The second instance leaves value unset, so a 7 can only come from the saved key.
            prefs = SaveTests.Inactive<PlayerPrefsInt>(p => { p.key = "Count"; p.eventInt.eventClass.AddListener(sent.Add); });
            prefs.Get();

            Assert.Equal(7, prefs.value);
            Assert.Equal(new[] { 3, 7 }, sent);
        }

        /// <summary>
        /// Builds a UIItem named Gas with centred anchors, position (10, 20) and scale 2. The
        /// RectTransform is added first so the cast works.
        /// </summary>
        private static UIItem Item()
        {
            return SaveTests.Inactive<UIItem>(i =>
            {
                i.itemName = "Gas";
                i.offset1 = new Vector2(100, 50);
                RectTransform rt = (RectTransform)i.transform;
                rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
                rt.anchoredPosition = new Vector2(10, 20);
                rt.localScale = Vector3.one * 2;
            }, typeof(RectTransform));
        }

        [Fact]
        public void CustomizeWindowMovesScalesRotatesAndItemKeepsLayoutAcrossRestart()
        {
            UICustumizeWindow window = Make<UICustumizeWindow>();
            window.target = Item();
            // MoveH(0.25) puts the anchors' x at 0.75, and MoveV(-0.75) from 0.5 ends the y at 0,
            // not -0.25. Scale(0.5) takes scale 2 to 2.5, and Rotate(30) sets z to 30.
            window.MoveH(0.25f);
            window.MoveV(-0.75f);
            window.Scale(0.5f);
            window.Rotate(30f);
            window.target.gameObject.SetActive(false);

            Restart();
            // The rebuilt item starts from the same scene values, so the asserts below pass only
            // if the edited layout is loaded over them.
            RectTransform rt = (RectTransform)Item().transform;

            Assert.Equal((new Vector2(0.75f, 0f), new Vector2(0.75f, 0f)), (rt.anchorMin, rt.anchorMax));
            Assert.Equal(new Vector2(50f, -50f), rt.anchoredPosition);
            Assert.Equal(Vector3.one * 2.5f, rt.localScale);
            Assert.Equal(30f, rt.localEulerAngles.z, 3);
        }

        [Fact]
        public void CustomizeWindowResetPutsBackSceneLayout()
        {
            UICustumizeWindow window = Make<UICustumizeWindow>();
            window.target = Item();
            window.MoveH(-0.5f);
            window.Scale(1f);
            window.Rotate(-45f);

            // Reset undoes every edit: anchors go back to 0.5, position to (10, 20), scale to 2
            // and rotation to none.
            window.Reset();

            RectTransform rt = (RectTransform)window.target.transform;
            Assert.Equal((new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f)), (rt.anchorMin, rt.anchorMax));
            Assert.Equal(new Vector2(10, 20), rt.anchoredPosition);
            Assert.Equal(Vector3.one * 2, rt.localScale);
            Assert.Equal(0f, rt.localEulerAngles.z, 3);
        }
    }
}
