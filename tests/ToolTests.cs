/*
 * Each test builds a few objects, lets the host advance frames or seconds, and compares the result
 * with numbers worked out from the settings it chose. R turns vectors into rounded strings, and
 * several tests add such strings to got and compare the joined record with one expected line, so
 * the order of the got.Add calls is part of each expectation. Random tools are checked by sampling
 * with PicksEvery, not against fixed results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Audio;
using soltaLix;
using soltaLix.Tool;
using soltaLix.Tools;
using Xunit;

namespace Game.Tests
{
    // Transform helpers and movers, the random tools, time, scene, audio, render and collider tools.
    public class ToolTests : Bench
    {
        /// <summary>
        /// Rounds each component to two decimals and joins them with spaces. Adding 0f turns -0
        /// into 0, so (7.499, -0.001, 90) prints as "7.5 0 90".
        /// </summary>
        private static string R(Vector3 v) { return string.Join(" ", new[] { v.x, v.y, v.z }.Select(f => Mathf.Round(f * 100) / 100 + 0f)); }

        /// <summary>
        /// Unity rejects a tag that is not defined in the project, so only defined tags can be
        /// passed.
        /// </summary>
        private static GameObject At(float x, float z = 0, string tag = "Untagged", string name = "G")
        {
            GameObject go = new GameObject(name);
            go.tag = tag;
            go.transform.position = new Vector3(x, 0, z);
            return go;
        }

        [Fact]
        public void xTransformOffsetsFromItsDefaultsAndAddsToTheCurrentPose()
        {
            Transform t = At(2).transform;
            t.localScale = new Vector3(2, 2, 2);
            xTransform x = S<xTransform>(c => c.target = t);
            string Pose() => R(t.localPosition) + ", " + R(t.localEulerAngles) + ", " + R(t.localScale) + "; ";
            // Offsets start from the stored default each time and do not build up, while Add calls
            // accumulate: two rounds leave x at 2 + 1 = 3 but y at 1 + 1 = 2.
            for (int i = 0; i < 2; i++) { x.LocalPositionOffsetX(1); x.LocalPositionAddY(1); }
            x.LocalEulerOffset(new Vector3(0, 0, 30));
            // An euler offset of 30 plus an added 10 gives z 40, and adding one to scale 2 gives
            // 3. ResetToDefault must then restore 2 0 0, 0 0 0 and 2 2 2.
            x.LocalEulerAddZ(10);
            x.LocalScaleAdd(Vector3.one);
            string moved = Pose();
            x.ResetToDefault();
            Assert.Equal("3 2 0, 0 0 40, 3 3 3; 2 0 0, 0 0 0, 2 2 2; ", moved + Pose());
        }

        [Fact]
        public void TransformExtensionsResetLerpAndMeasureFromSpaceOrigin()
        {
            Transform a = At(0).transform, b = At(10).transform, c = At(0).transform;
            b.rotation = Quaternion.Euler(0, 90, 0);
            // Halfway from c (x 0) to b (x 10, yaw 90) puts a at x 5 with yaw 45.
            a.Lerp(c, b, 0.5f);
            got.Add(R(a.position) + " " + a.eulerAngles.y);
            a.LerpTo(b, 0.5f);
            // LerpTo 0.5 takes a from 5 to 7.5; a t of 2 is expected to land c exactly on b at 10,
            // as if clamped.
            c.LerpTransform(b, 2);
            got.Add(R(a.position) + ", " + R(c.position) + ",");
            // t -1 is expected to give a's end, 7.5. Reset(false) must leave the scale of 3 in
            // place, while the plain Reset zeros the position and restores scale 1.
            c.LerpBetween(a, b, -1);
            a.localScale = new Vector3(3, 3, 3);
            a.Reset(false);
            got.Add(R(c.position) + ", " + R(a.localScale) + ",");
            a.Reset();
            MnSpace space = Make<MnSpace>();
            space.Reposition(new Vector3(100, 0, 0));
            // Parented without keeping its world position, b sits at world x 110, and WorldPos
            // must report 10, its place relative to the origin at 100.
            b.SetParent(space.transform, false);
            got.Add(R(a.position) + ", " + R(a.localScale) + ", " + R(b.WorldPos()));
            Assert.Equal("5 0 0 45 7.5 0 0, 10 0 0, 7.5 0 0, 3 3 3, 0 0 0, 1 1 1, 10 0 0", Said);
        }

        [Fact]
        public void MoversFollowRotateTranslateAndFreezeWithTheGameClock()
        {
            PlayScene.Build();
            TransformFollow follow = S<TransformFollow>(f => { f.target = At(10).transform; f.lerpSpeed = 5; f.target.eulerAngles = new Vector3(0, 10, 0); f.transform.eulerAngles = new Vector3(0, 350, 0); });
            TransformRotate rotate = S<TransformRotate>(r => r.speed = new Vector3(0, 90, 0));
            TransformTranslate move = S<TransformTranslate>(m => { m.transform.rotation = Quaternion.Euler(0, 90, 0); m.speed = new Vector3(0, 0, 2); });
            TransformFreezePosition holdY = S<TransformFreezePosition>(h => { h.freezeAxis = new[] { false, true, false }; h.target = Vector3.up; h.onFixedUpdate = true; h.transform.position = new Vector3(4, 7, 4); });
            TransformFreezeEuler holdX = S<TransformFreezeEuler>(h => { h.freezeAxis = new[] { true, false, false }; h.onUpdate = true; h.transform.eulerAngles = new Vector3(30, 20, 0); });
            Host.Run(1);
            // Assumes 50 steps of 0.02 s, each closing 5 × 0.02 = 10% of the gap: 10 × (1 −
            // 0.9^50) ≈ 9.95.
            Assert.Equal(10 * (1 - Mathf.Pow(0.9f, 50)), follow.transform.position.x, 2);
            Assert.Equal(10, follow.transform.eulerAngles.y, 0);   // the short way over 0
            // After one second: 90°/s gives yaw 90. Speed 2 along local z of an object yawed 90°
            // moves it to world x 2. The frozen y takes the target's 1, and the frozen x angle
            // drops from 30 to 0 while y keeps 20.
            Assert.Equal("0 90 0, 2 0 0, 4 1 4, 0 20 0", string.Join(", ", R(rotate.transform.eulerAngles), R(move.transform.position), R(holdY.transform.position), R(holdX.transform.eulerAngles)));
            Make<SetPause>().Set(true);
            Host.Run(1);
            MnTime.ins.SetPause(false);
            Make<TimeScale>().Set(0.5f);
            Host.Run(1);
            // Nothing turns while paused, and half speed for a second adds 45: 90 + 0 + 45 = 135.
            Assert.Equal(135, rotate.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void SpaceOriginShiftsTheWorldBackAndSetActiveSwitches()
        {
            MnSpace space = Make<MnSpace>();
            Transform house = At(0, 50).transform, player = At(0, 39).transform;
            house.SetParent(space.transform);
            player.SetParent(space.transform);
            // 1600 is 40 squared. The player stands at 39 and then at 41, either side of 40, and
            // only the second spot is expected to shift the world.
            player.gameObject.AddComponent<TransformSpaceOrigin>().distance = 1600;
            Host.Frame();
            got.Add(R(player.position));
            player.position = new Vector3(0, 0, 41);
            // The shift brings the player back to 0 and moves the house from 50 to 50 − 41 = 9.
            Host.Frame();
            SetActive set = house.gameObject.AddComponent<SetActive>();
            set.False();
            got.Add(R(player.position) + ", " + R(house.position) + " " + house.gameObject.activeSelf);
            set.Value(true);
            Assert.Equal("0 0 39 0 0 0, 0 0 9 False True", Said + " " + house.gameObject.activeSelf);
        }

        private static void PicksEvery<T>(T[] array, Func<T> pick)
        {
            // Runs pick 60 times and requires the set of results to equal the set of entries:
            // every entry must appear at least once, and nothing else may.
            Assert.Equal(array.ToHashSet(), Enumerable.Range(0, 60).Select(i => pick()).ToHashSet());
        }

        private static Material[] Materials(params string[] names) { return names.Select(n => new Material((Shader)null) { name = n }).ToArray(); }

        [Fact]
        public void RandomToolsPickAmongAllTheirEntries()
        {
            Animator animator = Make<Animator>();
            RandomAnimatorContoller anim = animator.gameObject.AddComponent<RandomAnimatorContoller>();
            anim.array = new[] { new RuntimeAnimatorController("A"), new RuntimeAnimatorController("B") };
            PicksEvery(anim.array, () => { anim.Work(); return animator.runtimeAnimatorController; });

            Texture[] textures = { new Texture2D(1, 1), new Texture2D(1, 1) };
            MeshRenderer r = Make<MeshRenderer>();
            r.sharedMaterials = Materials("Body", "Glass");
            soltaLix.Tool.RandomMaterial tool = r.gameObject.AddComponent<soltaLix.Tool.RandomMaterial>();
            tool.array = Materials("A", "B", "C");
            // Only slot 1 of the renderer is replaced; RandomMaterialTexture writes its texture
            // under _Decal on slot 0.
            tool.index = 1;
            RandomMaterialTexture tex = r.gameObject.AddComponent<RandomMaterialTexture>();
            tex.array = textures;
            tex.key = "_Decal";
            PicksEvery(tool.array, () => { tool.Work(); return r.sharedMaterials[1]; });
            PicksEvery(textures, () => { tex.Call(); return r.sharedMaterials[0].GetTexture("_Decal"); });

            // This RandomMaterial acts during setup. With a single entry its choice is fixed, and
            // Unity's " (Instance)" suffix shows that slot 1 holds a per-renderer copy of Rust.
            Renderer prop = S<MeshRenderer>(m =>
            {
                m.sharedMaterials = Materials("Paint", "Trim");
                soltaLix.Tools.RandomMaterial onAwake = m.gameObject.AddComponent<soltaLix.Tools.RandomMaterial>();
                onAwake.materialIndex = 1;
                onAwake.array = Materials("Rust");
                m.gameObject.AddComponent<RandomTexture>().array = textures;
            });
            Assert.Equal("Rust (Instance)", prop.sharedMaterials[1].name);
            PicksEvery(textures, () => { prop.GetComponent<RandomTexture>().Work(); return prop.sharedMaterials[0].mainTexture; });

            RandomSetActive one = S<RandomSetActive>(s => s.array = new[] { At(0), At(1), At(2) });
            // Single throws unless exactly one object is active, so each call must switch off all
            // but the chosen one.
            PicksEvery(one.array, () => { one.Call(); return one.array.Single(g => g.activeSelf); });
            RandomSpawnChild spawn = S<RandomSpawnChild>(s => { s.transform.position = new Vector3(5, 0, 0); s.array = new[] { Host.Prefab("Cone"), Host.Prefab("Barrel") }; });
            // Each call adds a child, so the last child is the newest; Instantiate appends
            // "(Clone)" to names, and the first spawn must sit at the spawner's position.
            PicksEvery(new[] { "Cone(Clone)", "Barrel(Clone)" }, () => { spawn.Call(); return spawn.transform.GetChild(spawn.transform.childCount - 1).name; });
            Assert.Equal("5 0 0", R(spawn.transform.GetChild(0).position));
            // Active only above the roll of 0..99: chance 99 leaves none, -1 all.
            RandomSetActiveChance chance = S<RandomSetActiveChance>(c => { c.array = one.array; c.chance = 99; });
            chance.Call();
            got.Add(one.array.Count(g => g.activeSelf));
            chance.chance = -1;
            chance.Call();
            got.Add(one.array.Count(g => g.activeSelf));
            Assert.Equal("0 3", Said);
        }

        [Fact]
        public void RandomAudioPlaysAClipWhenTheLastHasEndedAndVolumeFadesIn()
        {
            AudioClip[] clips = { AudioClip.Create("A", 44100, 1, 44100, false), AudioClip.Create("B", 44100 * 3, 1, 44100, false) };
            AudioSource radio = S<AudioSource>(a => a.gameObject.AddComponent<RandomAudioClip>().array = clips);
            Host.Frame();
            Assert.True(radio.isPlaying);
            // Clip A lasts 1 s and clip B 3 s. Each sample runs 2 s, and a new clip is expected
            // only after the playing one has ended.
            PicksEvery(clips, () => { Host.Run(2); return radio.clip; });

            AudioSource music = S<AudioSource>(a => { a.volume = 0.8f; a.gameObject.AddComponent<VolumeLerp>().speed = 5; });
            float start = music.volume;
            Host.Run(1);
            // The fade starts at 0 and closes 10% of the gap to 0.8 per 0.02 s step, reaching
            // about 0.796 after a second.
            Assert.Equal(0.8f * (1 - Mathf.Pow(0.9f, 50)), music.volume, 3);
            music.gameObject.SetActive(false);
            music.gameObject.SetActive(true);
            // Switching the object off and on restarts the fade from 0.
            Assert.Equal(new[] { 0f, 0f }, new[] { start, music.volume });
        }

        [Fact]
        public void SceneToolsKeepObjectsLoadResourcesAndSetMixerAndLights()
        {
            UnityEngine.SceneManagement.SceneManager.Register(1, "Garage", null);
            DontDestroyOnLoad keep = Make<DontDestroyOnLoad>(), drop = S<DontDestroyOnLoad>(d => d.dontDestroy = false);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Garage");
            Host.Run(0.1f);
            // Uses Unity's bool operator: the default component survives the load, and the one
            // with dontDestroy false must now compare as destroyed.
            Assert.True(keep && !drop);

            Host.AddResource("Cars/Taxi", new Material((Shader)null));
            Host.AddResource("Cars/Limo", new Material((Shader)null));
            Application.logMessageReceived += (m, s, t) => got.Add(m + ",");
            // Each path is loaded and logged with its count: Cars holds the two added resources,
            // None holds nothing. The handler above appends each log line to got.
            S<LoadResource>(l => l.array = new[] { "Cars", "None" }).Call();

            AudioMixer mixer = new AudioMixer("music", "objects", "ui");
            S<MnMixer>(m => m.audioMixer = mixer);
            S<SceneMixer>(s => { s.music = 0.5f; s.ui = 0; });
            Host.Frame();
            foreach (string n in new[] { "music", "objects", "ui" }) { mixer.GetFloat(n, out float v); got.Add(v); }
            // The expected levels fit a linear map from 0..1 to -80..0 dB: music 0.5 gives -40,
            // the unset objects 0, and ui 0 gives -80.
            Assert.Equal("Loaded Cars: 2, Loaded None: 0, -40 0 -80", Said);

            Material sky = new Material((Shader)null);
            S<LightSetup>(l => { l.ambientLight = Color.blue; l.skybox = sky; l.flareStrength = 0.3f; l.flareFadeSpeed = 2; });
            Assert.Equal(new object[] { Color.blue, sky, 0.3f, 2f }, new object[] { RenderSettings.ambientLight, RenderSettings.skybox, RenderSettings.flareStrength, RenderSettings.flareFadeSpeed });

            Material[] paint = Materials("Base", "Paint");
            MeshRenderer body = S<MeshRenderer>(r => { r.sharedMaterials = paint; TintColor t = r.gameObject.AddComponent<TintColor>(); t.matNo = 1; t.propName = "_Tint"; t.color = Color.red; });
            Host.Frame();
            // The tint lands on slot 1 as the renderer now holds it, while the original paint[1]
            // keeps its default colour.
            Assert.Equal(new[] { Color.red, default(Color) }, new[] { body.sharedMaterials[1].GetColor("_Tint"), paint[1].GetColor("_Tint") });
        }

        [Fact]
        public void CannonballsDentMeshesTowardTheirPivot()
        {
            Mesh asset = new Mesh { vertices = new[] { new Vector3(0, 0, 1), new Vector3(5, 0, 0) } };
            // Builds a wall at x and wires its deformer of type T by reflection to its filter and
            // a new MeshCollider, with collider updating on. Every wall starts from the one shared
            // asset mesh.
            MeshFilter Wall<T>(float x) where T : MonoBehaviour
            {
                MeshFilter filter = At(x).AddComponent<MeshFilter>();
                filter.sharedMesh = asset;
                T deformer = filter.gameObject.AddComponent<T>();
                typeof(T).GetField("meshFilter").SetValue(deformer, filter);
                typeof(T).GetField("col").SetValue(deformer, filter.gameObject.AddComponent<MeshCollider>());
                typeof(T).GetField("adjustCollider").SetValue(deformer, true);
                return filter;
            }
            MeshFilter one = Wall<MeshDeformer01>(0), two = Wall<MeshDeformer02>(100), spare = Wall<MeshDeformer02>(200);
            // The two balls tagged Gulle hit the walls at x 0 and 100; the untagged ball at x 200
            // must leave the spare wall as it was.
            foreach (var (x, tag) in new[] { (0f, "Gulle"), (100f, "Gulle"), (200f, "Untagged") })
            {
                GameObject ball = At(x, 1.2f, tag);
                ball.AddComponent<SphereCollider>();
                ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, -20);
            }
            Host.Frame();
            // The ball meets the wall at z 0.8 at speed 20: 01 falls off with squared distance, 02 with distance.
            Assert.Equal(1 - 20 * (1 - 0.04f / 10) * 0.2f / 100, one.sharedMesh.vertices[0].z, 4);
            // Gives 1 − 0.96 × 20 × 0.001 = 0.9808, while the far vertex at x 5 stays where it
            // was.
            Assert.Equal(1 - 0.96f * 20 * 0.001f, two.sharedMesh.vertices[0].z, 4);
            Assert.Equal(new Vector3(5, 0, 0), two.sharedMesh.vertices[1]);
            // The collider takes the deformed mesh, and the unchanged asset shows that each
            // deformer dents its own copy.
            Assert.Same(two.sharedMesh, two.GetComponent<MeshCollider>().sharedMesh);
            Assert.Equal(asset.vertices, spare.sharedMesh.vertices);
            Assert.Equal(new Vector3(0, 0, 1), asset.vertices[0]);
        }

        [Fact]
        public void ColliderToolsTrackWhoOverlapsThem()
        {
            GameObject zone = At(0);
            zone.AddComponent<BoxCollider>().isTrigger = true;
            TriggerCounter counter = zone.AddComponent<TriggerCounter>();
            ColliderWatcher watcher = zone.AddComponent<ColliderWatcher>();
            xCollider area = zone.AddComponent<xCollider>();
            area.otherTag = new[] { "Player" };
            // Only the Player-tagged car is expected here, reported true on entering and false on
            // leaving.
            area.onCollider = (c, s) => got.Add(c.name + s);
            watcher.AddListenerEnter(c => got.Add("in" + c.name));
            watcher.AddListenerExit(c => got.Add("out" + c.name));
            GameObject car = At(0, 100, "Player", "Car"), van = At(0, 100, "Untagged", "Van");
            foreach (GameObject go in new[] { car, van }) { go.AddComponent<BoxCollider>(); go.AddComponent<Rigidbody>().useGravity = false; go.AddComponent<xCollider>(); }
            ColliderWatcher carWatcher = car.AddComponent<ColliderWatcher>();
            car.transform.position = van.transform.position = Vector3.zero;
            Host.Frame();
            int both = counter.count;
            // The car's own xCollider has no tag filter and lists both the zone and the van.
            Assert.Equal(new[] { area, van.GetComponent<xCollider>() }, car.GetComponent<xCollider>().list);
            van.transform.position = new Vector3(0, 0, 100);
            Host.Frame();
            area.enabled = false;
            carWatcher.enabled = false;
            // Moving the van out drops the count from 2 to 1. Disabling the zone's xCollider and
            // the car's watcher is expected to empty both lists.
            Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { both, counter.count, car.GetComponent<xCollider>().list.Count, area.list.Count });
            // The events are sorted ordinally, so only which events occurred is checked, not their
            // order.
            Assert.Equal("CarFalse CarTrue inCar inVan outCar outVan", string.Join(" ", got.Select(o => o.ToString()).OrderBy(x => x, StringComparer.Ordinal)));
        }
    }
}
