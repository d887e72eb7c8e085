/*
 * Builds the game's scene in code. Start calls Build and then runs two frames. Build sets store
 * prices, then creates inactive root objects and gives them the controller, panels, shop rows,
 * track prefabs and ring, with their fields assigned. FillEmpty then gives every public UI field
 * still null an object of its own. Only after that are the roots activated, so their components
 * wake with all fields set. Every component made through Add is recorded in _components, which
 * FillEmpty walks. Click lets the console press a button by calling a method found through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Galnovik;
using Hoops.Game;
using Hoops.Logic;
using Hoops.Model;
using Hoops.UI;
using Hoops.Util;

namespace Hoops.Play
{
    /// <summary>
    /// The host's part of the scene: builds the objects the scene would hold, with their fields
    /// wired, then activates them and runs the first frames.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// The components created through Add, in order of creation; Build resets the list and runs
        /// FillEmpty over each entry.
        /// </summary>
        static List<Component> _components;

        public static void Start()
        {
            Build();
            // Two frames run after Build, so the scene has already updated before the first
            // console command is read.
            Host.Frame();
            Host.Frame();
        }

        public static void Build()
        {
            // The store's own catalogue.
            Store.SetPrice(InAppPurchase.diamond400, "$0.99");
            Store.SetPrice(InAppPurchase.diamond1000, "$1.99");
            Store.SetPrice(InAppPurchase.diamond3000, "$4.99");
            Store.SetPrice(InAppPurchase.diamond5000, "$6.99");

            _components = new List<Component>();
            var roots = new List<GameObject>();
            // Each root starts inactive and is recorded in roots; nothing under it wakes until the
            // last loop of Build activates it.
            Func<string, GameObject> root = name =>
            {
                var go = new GameObject(name);
                go.SetActive(false);
                roots.Add(go);
                return go;
            };

            Add<Holder>(root("Holder"));
            SoundManager sound = Add<SoundManager>(root("SoundManager"));
            // SoundManager.Play finds a clip by its name, so these five names are the only sounds
            // that can play.
            sound.Clips = new[] { "FAIL", "NEW", "Jump", "Get", "BUTTON" }.Select(x => Resources.Load<AudioClip>("Sound/" + x)).ToList();

            var background = Add<Background>(root("Background"));
            background.BackgroundList = new List<Sprite>() { Resources.Load<Sprite>("Background/0"), Resources.Load<Sprite>("Background/1") };

            GameController ctrl = Add<GameController>(root("GameController"));
            // The panels are children of the controller's object, so they wake together with it,
            // and Program.Show finds them through GetComponentsInChildren.
            Transform panels = ctrl.transform;
            ctrl.GameUI = Add<GameUI>(Child("GameUI", panels));
            ctrl.GameTitleUI = Add<BaseUI>(Child("GameTitleUI", panels));
            ctrl.GameOverUI = Add<GameOverUI>(Child("GameOverUI", panels));
            ctrl.HudTopUI = Add<HudTopUI>(Child("HudTopUI", panels));
            ctrl.HudBottomUI = Add<HudBottomUI>(Child("HudBottomUI", panels));
            ctrl.RingShopUI = Add<RingShopUI>(Child("RingShopUI", panels));
            ctrl.FruitShopUI = Add<FruitShopUI>(Child("FruitShopUI", panels));
            ctrl.CoinShopUI = Add<CoinShopUI>(Child("CoinShopUI", panels));
            ctrl.CashShopUI = Add<CashShopUI>(Child("CashShopUI", panels));
            ctrl.ChallengeUI = Add<ChallengeUI>(Child("ChallengeUI", panels));
            ctrl.ChallengeAchieveUI = Add<ChallengeAchieveUI>(Child("ChallengeAchieveUI", panels));
            ctrl.PopupUI = Add<PopupUI>(Child("PopupUI", panels));
            ctrl.HouseBannerUI = Add<HouseBannerUI>(Child("HouseBannerUI", panels));
            ctrl.QuitPopupUI = Add<QuitPopupUI>(Child("QuitPopupUI", panels));
            // Only these seven panels get BackButtonReact; the other panels keep its default.
            foreach (BaseUI ui in new BaseUI[] { ctrl.GameOverUI, ctrl.RingShopUI, ctrl.FruitShopUI, ctrl.CoinShopUI, ctrl.CashShopUI, ctrl.ChallengeUI, ctrl.QuitPopupUI })
            {
                ui.BackButtonReact = true;
            }

            // This makes 25 fruit rows and 4 rows each for coins and cash, named from 0 upward,
            // e.g. FruitShopItem0 to FruitShopItem24.
            ctrl.FruitShopUI.ItemContent = Items<FruitShopItem>(ctrl.FruitShopUI, "FruitShopItem", 25);
            ctrl.CoinShopUI.ItemContent = Items<CoinShopItem>(ctrl.CoinShopUI, "CoinShopItem", 4);
            // The reward row is added after the four items, so it is the last child of the
            // content.
            Add<CoinShopRewardItem>(Child("CoinShopRewardItem", ctrl.CoinShopUI.ItemContent));
            ctrl.CashShopUI.ItemContent = Items<CashShopItem>(ctrl.CashShopUI, "CashShopItem", 4);
            Add<CashShopRewardItem>(Child("CashShopRewardItem", ctrl.CashShopUI.ItemContent));

            var lines = Add<Lines>(root("Lines"));
            lines.GetComponent<RectTransform>().sizeDelta = new Vector2(720f, 1280f);
            // Prefabs are inactive objects under no root. The line gets a 200 by 10 trigger box,
            // and the fruit and cash items get 40 by 40 boxes.
            lines.LinePrefab = Prefab<Line>("Line", new Vector2(200f, 10f)).gameObject;
            lines.FruitPrefab = Prefab<FruitItem>("FruitItem", new Vector2(40f, 40f)).gameObject;
            lines.CashPrefab = Prefab<CashItem>("CashItem", new Vector2(40f, 40f)).gameObject;
            lines.MovingList = new List<Transform>() { lines.transform };

            // The track runs through the ring's hole: a rim above and below it, the middle between.
            GameObject ringObject = root("Ring");
            ctrl.RingObj = Add<Ring>(ringObject);
            // The rims span y 120 to 140 and -140 to -120, 60 wide. The 40-wide middle spans -120
            // to 120, so it meets both rims exactly. Per Ring.OnPartTouch, only a rim that touches
            // a Line ends the round.
            Part(ctrl.RingObj, "RingTop", false, 130f, new Vector2(60f, 20f));
            Part(ctrl.RingObj, "RingMiddle", true, 0f, new Vector2(40f, 240f));
            Part(ctrl.RingObj, "RingBottom", false, -130f, new Vector2(60f, 20f));
            // RingBack is a separate root; its FollowBody gets the ring's transform as Target.
            Add<FollowBody>(root("RingBack")).Target = ringObject.transform;

            ctrl.Lines = lines;
            // The controller's Holder is a new empty root named Labels, not the Holder component
            // created above.
            ctrl.Holder = root("Labels");
            ctrl.FruitTextPrefab = Prefab<Text>("FruitText", Vector2.zero).gameObject;

            // FillEmpty runs after every explicit assignment, so it creates objects only for
            // fields left null.
            foreach (Component c in _components.ToList())
            {
                FillEmpty(c);
            }
            // This must come after FillEmpty, because FillEmpty is what creates these two buttons.
            ctrl.HudBottomUI.AchievementButton.interactable = false;
            ctrl.HudBottomUI.LeaderboardButton.interactable = false;
            // Nothing shows the house banner: it starts hidden.
            var houseBanner = ctrl.HouseBannerUI.GetComponent<CanvasGroup>();
            houseBanner.alpha = 0f;
            houseBanner.interactable = false;
            houseBanner.blocksRaycasts = false;

            // Activation comes last, with every field set; roots become active in the order they
            // were made.
            foreach (GameObject go in roots)
            {
                go.SetActive(true);
            }
        }

        /// <summary>
        /// All scene components go through here so that FillEmpty can reach them. AddComponent also
        /// adds what a RequireComponent names, which is why Part can read a BoxCollider2D it never
        /// added.
        /// </summary>
        static T Add<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            _components.Add(c);
            return c;
        }

        /// <summary>
        /// With worldPositionStays false, a localPosition set later is measured from the parent.
        /// </summary>
        static GameObject Child(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// The content is a bare object named after the shop, e.g. CoinShopUI.ItemContent, holding
        /// rows numbered from 0.
        /// </summary>
        static Transform Items<T>(BaseUI shop, string name, int count) where T : Component
        {
            Transform content = Child(shop.name + ".ItemContent", shop.transform).transform;
            for (int i = 0; i < count; i++)
            {
                Add<T>(Child(name + i, content));
            }
            return content;
        }

        /// <summary>
        /// A prefab: an inactive object outside the scene, with a trigger box of the given size.
        /// </summary>
        static T Prefab<T>(string name, Vector2 size) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.GetComponent<RectTransform>().sizeDelta = size;
            // A zero width means no box; FruitText, made with Vector2.zero, is the only prefab
            // built without one.
            if (size.x > 0f)
            {
                var box = go.AddComponent<BoxCollider2D>();
                box.size = size;
                box.isTrigger = true;
            }
            return Add<T>(go);
        }

        /// <summary>
        /// Each part is a child of the ring, placed y above or below its centre, and points back to
        /// the ring so that its touches reach Ring.OnPartTouch.
        /// </summary>
        static void Part(Ring ring, string name, bool isMiddle, float y, Vector2 size)
        {
            GameObject go = Child(name, ring.transform);
            go.transform.localPosition = new Vector3(0f, y);
            RingPart part = Add<RingPart>(go);
            part.Ring = ring;
            part.IsMiddle = isMiddle;
            // The box comes from RingPart's RequireComponent; as a trigger it reports touches
            // without blocking movement.
            var box = go.GetComponent<BoxCollider2D>();
            box.size = size;
            box.isTrigger = true;
        }

        /// <summary>
        /// Gives each public Text, Image, Button or GameObject field that is still empty a child of its
        /// own; a field whose name starts with another GameObject field's name goes under that one
        /// (e.g. TagText under Tag).
        /// </summary>
        static void FillEmpty(Component c)
        {
            // The order of kinds sorts GameObject fields first, so a holder object such as Tag
            // already exists when TagText is given a parent.
            var kinds = new[] { typeof(GameObject), typeof(Text), typeof(Image), typeof(Button) };
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => kinds.Contains(f.FieldType) && f.GetValue(c) == null)
                .OrderBy(f => Array.IndexOf(kinds, f.FieldType));
            foreach (FieldInfo f in fields)
            {
                // The holder is the first public GameObject field whose name is a prefix of this
                // field's name.
                FieldInfo holder = c.GetType().GetFields().FirstOrDefault(g => g.FieldType == typeof(GameObject) && g != f && f.Name.StartsWith(g.Name));
                // With no holder, the new object goes under the component's own object; it is
                // named after that object and the field, e.g. HudTopUI.CashText.
                Transform parent = holder == null ? c.transform : ((GameObject)holder.GetValue(c)).transform;
                GameObject go = Child(c.name + "." + f.Name, parent);
                // A GameObject field takes the new object itself; any other kind takes a component
                // of the field's type added to that object.
                f.SetValue(c, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
            }
        }

        /// <summary>
        /// A button press: calls the public, argument-less method on the component of the named
        /// object that has it. Returns what went wrong, or null.
        /// </summary>
        public static string Click(string name, string method)
        {
            // GameObject.Find returns only active objects, so inactive objects, such as the
            // prefabs, cannot be clicked.
            GameObject go = GameObject.Find(name);
            if (go == null)
            {
                return "no object named " + name;
            }
            // The first MonoBehaviour with a public, parameterless method of that name wins;
            // GetMethod also finds static and inherited public methods.
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = b.GetType().GetMethod(method, Type.EmptyTypes);
                if (m != null)
                {
                    // DoNotWrapExceptions passes the method's own exception and message to
                    // Program's catch, instead of a TargetInvocationException.
                    m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return null;
                }
            }
            return "no method " + method + " on " + name;
        }
    }
}
