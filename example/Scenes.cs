using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scenes the game loads, built in code as a Unity scene file would hold them. A component's
    /// null public reference fields are filled with new children named after the field (Fill);
    /// the builders state only what differs from that.
    /// </summary>
    public static partial class Scenes
    {
        public const int GroundLayer = 8, PlayerLayer = 9;

        /// <summary>Cmh's snap box (the program's start argument).</summary>
        public static bool Snap;

        /// <summary>The one DControlData asset every scene shares (tests may set its flags).</summary>
        public static DControlData Data;

        /// <summary>The SpineExamples animations by name (idle, run, jump, idle-to-run, run-to-idle).</summary>
        public static Dictionary<string, Spine.Animation> Anim = new Dictionary<string, Spine.Animation>();

        public static void Register()
        {
            Data = ScriptableObject.CreateInstance<DControlData>();
            Data.name = "DControlData";
            SceneManager.Register("Start", BuildStart);
            SceneManager.Register("FadeMenu", BuildFadeMenu);
            for (int i = 1; i <= 12; i++)
                SceneManager.Register("Map" + i, BuildMap);
            SceneManager.Register("SpineExamples", BuildSpine);
        }

        // ---- helpers ----

        static GameObject Obj(string name, object parent = null, float x = 0, float y = 0)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(T(parent), false);
            g.transform.localPosition = new Vector3(x, y, 0);
            return g;
        }

        static Transform T(object o) => o is GameObject g ? g.transform : ((Component)o).transform;

        static object F(object c, string field) => c.GetType().GetField(field).GetValue(c);

        /// <summary>Moves the objects held by the named fields of c under parent.</summary>
        static void Under(object parent, object c, string fields)
        {
            foreach (var f in fields.Split(' ')) T(F(c, f)).SetParent(T(parent), false);
        }

        /// <summary>Deactivates the objects held by the named fields of c.</summary>
        static void Off(object c, string fields)
        {
            foreach (var f in fields.Split(' ')) T(F(c, f)).gameObject.SetActive(false);
        }

        static Collider2D Box(GameObject g, float w, float h, bool trigger = true)
        {
            var c = g.AddComponent<Collider2D>();
            c.size = new Vector2(w, h);
            c.isTrigger = trigger;
            return c;
        }

        static Rigidbody2D Body(GameObject g, float gravity)
        {
            var rb = g.AddComponent<Rigidbody2D>();
            rb.gravityScale = gravity;
            return rb;
        }

        static Button Btn(object parent, string name, Action click = null)
        {
            var g = Obj(name, parent);
            g.AddComponent<Image>();
            var b = g.AddComponent<Button>();
            if (click != null) b.onClick.AddListener(() => click());
            return b;
        }

        static Text Txt(object parent, string name, string text = "")
        {
            var t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>Animation events: (parameter or null for "on enable", delay, message).</summary>
        static Animator Events(GameObject g, params (string p, float d, string m)[] events)
        {
            var a = g.GetComponent<Animator>();
            if (a == null) a = g.AddComponent<Animator>();
            foreach (var e in events) a.AddEvent(e.p, e.d, e.m);
            return a;
        }

        static Component AddC(GameObject g, Type t) => (Component)typeof(GameObject).GetMethods()
            .First(m => m.Name == "AddComponent" && m.IsGenericMethod).MakeGenericMethod(t).Invoke(g, null);

        /// <summary>
        /// Fills each null public reference field of c: DControlData with the shared asset, other
        /// ScriptableObjects with a new instance, GameObject/Transform/component fields with a new
        /// child named after the field (carrying that component; game components are filled in turn).
        /// </summary>
        public static T Fill<T>(T c, int depth = 0) where T : Component
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                if (!typeof(UnityEngine.Object).IsAssignableFrom(t) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
                object v = null;
                if (t == typeof(DControlData)) v = Data;
                else if (t == typeof(GameObject)) v = Obj(f.Name, c);
                else if (t == typeof(Transform)) v = Obj(f.Name, c).transform;
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                {
                    var comp = AddC(Obj(f.Name, c), t);
                    if (depth < 3 && !(t.Namespace ?? "").StartsWith("UnityEngine")) Fill(comp, depth + 1);
                    v = comp;
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(t))
                    v = typeof(ScriptableObject).GetMethods().First(m => m.Name == "CreateInstance" && m.IsGenericMethod)
                        .MakeGenericMethod(t).Invoke(null, null);
                if (v != null) f.SetValue(c, v);
            }
            return c;
        }

        /// <summary>MusicManager and the persistent services object; a copy from an earlier load destroys the new one.</summary>
        static void Services()
        {
            var mm = Obj("MusicManager").AddComponent<MusicManager>();
            mm.trans_Music = Obj("trans_Music", mm).transform;
            mm.trans_Sound = Obj("trans_Sound", mm).transform;
            for (int i = 1; i <= 3; i++) mm.foot.Add(Obj("foot" + i, mm.trans_Sound).AddComponent<AudioSource>());
            Fill(mm);
            foreach (var f in typeof(MusicManager).GetFields())
                if (f.GetValue(mm) is AudioSource a && a.transform.parent == mm.transform)
                    a.transform.SetParent(f.Name.StartsWith("bg_") ? mm.trans_Music : mm.trans_Sound, false);
            var s = Obj("Services");
            s.AddComponent<UnityAds>();
            s.AddComponent<AdmodADS>();
            s.AddComponent<Clock_Admob>();
            s.AddComponent<FBAPI>();
            s.AddComponent<LeaderboardAndroid>();
        }

        /// <summary>The shop panel's content (ShopCanvas on the panel, Chest under it, its lockIg tapped to start the timer); returns the chest.</summary>
        static GameObject Shop(GameObject panel)
        {
            Fill(panel.AddComponent<ShopCanvas>());
            var chest = Fill(Obj("Chest", panel).AddComponent<Chest>());
            Off(chest, "obj_Unlock_Stamina obj_Arrow obj_Ig_Clock obj_Clock obj_Ex_Stamina btn_WatchVideo6M");
            chest.lockIg.AddComponent<Button>().onClick.AddListener(chest.ChestClick);
            Btn(panel, "btn_Close_Shop", () => panel.SetActive(false));
            return chest.gameObject;
        }

        // ---- FadeMenu: the fade between the menu and a level ----

        static void BuildFadeMenu()
        {
            Services();
            var g = Obj("FadeMap");
            g.AddComponent<FadeMap>();
            Events(g, (null, 0.5f, "LoadMap"));
        }

        // ---- SpineExamples: the five Spine example scripts ----

        static void BuildSpine()
        {
            var cam = MainCamera();
            cam.transform.position = new Vector3(0, 0, -10);

            // Dragged by touch: press on it (screen 960,540 is world 0,0; 108 px a unit), then move.
            var drag = Obj("Draggable");
            Box(drag, 2, 2);
            drag.AddComponent<DraggableTransform>();

            var equip = Obj("EquipSystem").AddComponent<EquipSystemExample>();
            var asset = ScriptableObject.CreateInstance<EquipAssetExample>();
            asset.name = "goggles";
            asset.equipType = EquipSystemExample.EquipType.Goggles;
            asset.description = "Goggles";
            var btn = Btn(null, "EquipButton");
            var eb = btn.gameObject.AddComponent<EquipButtonExample>();
            eb.asset = asset;
            eb.equipSystem = equip;
            eb.inventoryImage = btn.GetComponent<Image>();

            // Two skeletons whose "crosshair" bone follows the pointer; the second is flipped.
            foreach (var flip in new[] { false, true })
            {
                var sk = Obj(flip ? "Spineboy_Flipped" : "Spineboy", null, flip ? -4 : 4, 0).AddComponent<SkeletonAnimation>();
                sk.Skeleton.bones.Add(new Spine.Bone("root"));
                sk.Skeleton.bones.Add(new Spine.Bone("crosshair"));
                sk.Skeleton.FlipX = flip;
                var tc = sk.gameObject.AddComponent<SpineboyTargetController>();
                tc.skeletonAnimation = sk;
                tc.boneName = "crosshair";
                tc.camera = cam;
            }

            Anim = new Dictionary<string, Spine.Animation>();
            AnimationReferenceAsset A(string n)
            {
                if (!Anim.ContainsKey(n)) Anim[n] = new Spine.Animation(n);
                var a = ScriptableObject.CreateInstance<AnimationReferenceAsset>();
                a.name = n;
                a.animation = Anim[n];
                return a;
            }
            var td = Obj("TransitionDictionary").AddComponent<TransitionDictionaryExample>();
            var list = new List<TransitionDictionaryExample.SerializedEntry>
            {
                new TransitionDictionaryExample.SerializedEntry { from = A("idle"), to = A("run"), transition = A("idle-to-run") },
                new TransitionDictionaryExample.SerializedEntry { from = A("run"), to = A("idle"), transition = A("run-to-idle") },
            };
            A("jump");
            typeof(TransitionDictionaryExample).GetField("transitions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(td, list);
        }

        static Camera MainCamera()
        {
            var g = Obj("Main Camera");
            g.tag = "MainCamera";
            return g.AddComponent<Camera>();
        }
    }
}
