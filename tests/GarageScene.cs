/*
 * Builds the garage scene in code, setting fields the way the inspector would, so garage tests can
 * drive it through its buttons. Objects whose Awake reads their fields (the atlas, both grids and
 * the body index) are made inactive and switched on once their fields are set. The next, previous
 * and buy buttons are wired with persistent listeners, and Click sends them a pointer click, so a
 * test goes through the same onClick path as a player would. ItemPrefab builds the grid button
 * prefabs that the wheel and colour grids copy.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using soltaLix;
using soltaLix.Builder;
using soltaLix.Save;
using soltaLix.xProject;
using Example;

namespace Game.Tests
{
    /// <summary>
    /// What the garage scene holds, made in code with the fields set as the inspector would: the
    /// managers with the catalogues of the play scene, the store, the atlas of tier badges, the
    /// garage with its price and unlock marks, the body browser with its next, previous and buy
    /// buttons, the wheel and colour grids, the powers panel and the preview pivot holding a first
    /// car builder.
    /// </summary>
    public class GarageScene
    {
        /// <summary>
        /// These are the parts a garage test reads or clicks once Build returns.
        /// </summary>
        public MnGarage garage;
        public IndexBody index;
        public Button next, previous, buy;
        public GridButtonWheel wheels;
        public GridButtonColor colors;
        public PowersPanel powers;

        public static GarageScene Build()
        {
            GarageScene scene = new GarageScene();
            Make<MnAsset>("MnAsset").database = PlayScene.Catalogues();
            Make<MnSave>("MnSave");
            Make<MnPlayer>("MnPlayer");
            Make<MnProduct>("MnProduct");
            Make<MnLocalize>("MnLocalize");
            MnAtlas atlas = Make<MnAtlas>("MnAtlas", false);
            // The string and texture dictionaries are given empty arrays rather than being left
            // unset.
            atlas.stringString = new soltaLix.xDictionary.StringString { array = new soltaLix.xKeyValue.StringString[0] };
            atlas.stringTexture = new soltaLix.xDictionary.StringTexture { array = new soltaLix.xKeyValue.StringTexture[0] };
            soltaLix.xKeyValue.StringSprite[] tiers = new soltaLix.xKeyValue.StringSprite[4];
            // Badges are keyed Tier0 to Tier3.
            for (int i = 0; i < tiers.Length; i++) tiers[i] = new soltaLix.xKeyValue.StringSprite { key_ = "Tier" + i, value_ = PlayScene.Blank("Tier" + i) };
            atlas.stringSprite = new soltaLix.xDictionary.StringSprite { array = tiers };
            atlas.gameObject.SetActive(true);

            MnGarage garage = scene.garage = Make<MnGarage>("MnGarage");
            garage.textPrice = Make<Text>("Price");
            garage.refObjPrice = new GameObject("PricePanel");
            garage.refUnlockBody = new GameObject("Unlocked");
            garage.bodyTemp = new SvAssetBody();
            garage.buildPivot = new GameObject("BuildPivot").transform;
            garage.builderPrefab = PlayScene.AvatarPrefab();
            // The preview starts with one builder copied under the pivot, and the garage keeps
            // that copy's BuilderData.
            garage.builderData = Object.Instantiate(garage.builderPrefab, garage.buildPivot).GetComponent<BuilderData>();

            PowersPanel powers = scene.powers = garage.powersPanel = Make<PowersPanel>("PowersPanel");
            powers.infos = new[] { Make<Text>("Name"), Make<Text>("Class") };
            powers.sliders = new[] { Make<Slider>("Speed"), Make<Slider>("Torque"), Make<Slider>("Steer") };
            powers.labels = new[] { Make<Text>("SpeedLabel"), Make<Text>("TorqueLabel"), Make<Text>("SteerLabel") };
            powers.imageTier = Make<Image>("Tier");
            powers.textIncome = new GameObject("Income");

            // The grids stay inactive until their catalogue key and item prefab are set.
            scene.wheels = garage.gridButtonWheel = Make<GridButtonWheel>("GridWheel", false);
            scene.wheels.key = "Wheel";
            scene.wheels.prefab = ItemPrefab<ButtonWheel>("ButtonWheel", (b, image, locked, selected) => { b.image = image; b.iconLock = locked; b.iconSelection = selected; return b.OnClick; });
            scene.colors = garage.gridButtonColor = Make<GridButtonColor>("GridColor", false);
            scene.colors.key = "Color";
            scene.colors.prefab = ItemPrefab<ButtonColor>("ButtonColor", (b, image, locked, selected) => { b.image = image; b.iconLock = locked; b.iconSelection = selected; return b.OnClick; });
            scene.wheels.gameObject.SetActive(true);
            scene.colors.gameObject.SetActive(true);

            scene.index = Make<IndexBody>("IndexBody", false);
            scene.index.key = "Body";
            scene.index.gameObject.SetActive(true);
            scene.next = Make<Button>("Next");
            // Both buttons call IndexAdd with a stored argument: +1 for next and -1 for previous.
            scene.next.onClick.AddPersistentListener(scene.index, "IndexAdd", 1);
            scene.previous = Make<Button>("Previous");
            scene.previous.onClick.AddPersistentListener(scene.index, "IndexAdd", -1);
            scene.buy = Make<Button>("Buy");
            scene.buy.onClick.AddPersistentListener((UnityAction)garage.OnButtonBuy);
            return scene;
        }

        public static void Click(Component button)
        {
            // A default pointer event is a left click, so an active, interactable Button runs its
            // onClick.
            button.GetComponent<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        }

        private static T Make<T>(string name, bool active = true) where T : Component
        {
            GameObject go = new GameObject(name);
            // Passing false holds back the component's Awake until the caller activates the
            // object.
            go.SetActive(active);
            return go.AddComponent<T>();
        }

        /// <summary>A grid item prefab: the button script, its image, lock and selection icons, and a UI Button whose click calls OnClick.</summary>
        private static GameObject ItemPrefab<T>(string name, System.Func<T, Image, GameObject, GameObject, UnityAction> wire) where T : Component
        {
            GameObject prefab = Host.Prefab(name);
            using (Host.Building())
            {
                T item = prefab.AddComponent<T>();
                GameObject locked = new GameObject("Lock"), selected = new GameObject("Selection");
                // Lock and Selection become children of the prefab, so every copy of an item
                // carries its own pair.
                locked.transform.SetParent(prefab.transform, false);
                selected.transform.SetParent(prefab.transform, false);
                // The wire function assigns the item's fields and returns its click handler, which
                // becomes a persistent listener on the UI Button, so every copied item keeps the
                // handler.
                prefab.AddComponent<Button>().onClick.AddPersistentListener(wire(item, prefab.AddComponent<Image>(), locked, selected));
            }
            return prefab;
        }
    }
}
