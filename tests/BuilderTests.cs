/*
 * Checks how BuilderData builds a car's body, wheel and colour from a saved SvAssetBody, using the
 * catalogues held by MnAsset. It also checks that the play scene spawns the saved car and hands it
 * to MnAvatar. Parts reports the id of each built part kind, or a count when there is not exactly
 * one. That lets a single string catch a part that was missing or built twice.
 */
using Example;
using UnityEngine;
using soltaLix;
using soltaLix.AssetClass;
using soltaLix.Builder;
using soltaLix.Save;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    /// <summary>Building a car from a BuilderData and the catalogues of MnAsset, and spawning the player's car.</summary>
    public class BuilderTests : World
    {
        /// <summary>The ids of the body, wheel and colour built under a car, as "body/wheel/colour" ("n parts" where there is not exactly one).</summary>
        internal static string Parts(GameObject car)
        {
            return Id<AssetBody>(car) + "/" + Id<AssetWheel>(car) + "/" + Id<AssetColor>(car);
        }

        private static string Id<T>(GameObject car) where T : soltaLix.Asset.AssetMainM
        {
            // Inactive children are counted too, so parts hidden under inactive objects still
            // show.
            T[] parts = car.GetComponentsInChildren<T>(true);
            return parts.Length == 1 ? parts[0].id.ToString() : parts.Length + " parts";
        }

        private static GameObject Car(SvAssetBody saved, out BuilderData data)
        {
            // The catalogues are in place before the car prefab is instantiated.
            Make<MnAsset>().database = PlayScene.Catalogues();
            GameObject car = Object.Instantiate(PlayScene.AvatarPrefab());
            data = car.GetComponent<BuilderData>();
            // The saved body is serialized into the string BuilderData builds from.
            data.stringByte = saved.GetBuilderData();
            return car;
        }

        [Fact]
        public void DataBuildsEachPartOnce()
        {
            BuilderData data;
            // Body 2, wheel 1 and colour 1 come out as the Limo, Alloy wheels and red paint
            // checked below.
            GameObject car = Car(new SvAssetBody { id = 2, curWheel = 1, curColor = 1 }, out data);

            data.TryBuildBase();
            Transform body = car.transform.Find("Body").GetChild(0);
            Assert.Equal("Limo", body.GetComponent<AssetBody>().assetName);
            Assert.Equal("Alloy", body.Find("Wheels").GetChild(0).GetComponent<AssetWheel>().assetName);
            Assert.Equal(Color.red, body.Find("Paint").GetChild(0).GetComponent<AssetColor>().color);

            // New data after a build changes nothing: after a frame the car still reads "2/1/1".
            data.stringByte = new SvAssetBody { id = 0 }.GetBuilderData();
            data.TryBuildBase();
            Host.Frame();
            Assert.Equal("2/1/1", Parts(car));
        }

        [Fact]
        public void DisabledPartBuildsNothing()
        {
            BuilderData data;
            GameObject car = Car(new SvAssetBody { id = 1 }, out data);
            // With the body's BuilderPart disabled, no body, wheel or colour is built at all.
            car.transform.Find("Body").GetComponent<BuilderPart>().enabled = false;

            data.TryBuildBase();

            Assert.Equal("0 parts/0 parts/0 parts", Parts(car));
        }

        [Fact]
        public void SpawnBuildsSavedBodyAndHandsItToAvatar()
        {
            PlayScene.Build();
            // The choice is saved before Restart and read by the scene built after it.
            MnSave.ins.asset.BodyCurrent = new SvAssetBody { id = 2, owned = true, curWheel = 1, curColor = 2 };
            Restart();
            PlayScene scene = PlayScene.Build();
            Host.Frame();

            GameObject car = scene.SpawnCar();
            Host.Frame();

            // Parts are counted from the root object, above the object SpawnCar returns.
            Assert.Equal("2/1/2", Parts(car.transform.root.gameObject));
            Assert.Equal("Limo", MnAvatar.ins.assetBody.assetName);
            Assert.Same(car.GetComponent<RCC_CarControllerV3>(), MnAvatar.ins.controller);
            Assert.True(MnAvatar.ins.refBody.isMine);
            Assert.True(MnAvatar.ins.enabled);
        }
    }
}
