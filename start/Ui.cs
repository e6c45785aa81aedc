// The start's helpers for building scenes in code, as the editor would: objects, components and their serialized fields.
using System;
using System.Linq;
using System.Reflection;
using Geo;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Start
{
    public static class Ui
    {
        /// <summary>
        /// The object is parented first and then set active or not, so an inactive object still
        /// ends up under its parent.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        /// <summary>Sets serialized fields by name, as the inspector does: name, value, name, value…</summary>
        public static T Set<T>(this T target, params object[] fields)
        {
            // Arguments alternate name and value; an odd count throws IndexOutOfRangeException on
            // the last name.
            for (var i = 0; i < fields.Length; i += 2)
                Field(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
            return target;
        }

        private static FieldInfo Field(Type type, string name)
        {
            // GetField does not return private fields declared on base classes, so the search
            // climbs BaseType; a name on no type goes past object to a null type and throws
            // NullReferenceException.
            return type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);
        }

        public static Text Text(string name, GameObject parent, string term = null, bool active = true)
        {
            var go = Obj(name, parent, active);
            var text = go.AddComponent<Text>();
            // Any non-null term adds a Localize, even an empty one, which Card and Level rely on
            // to get one back.
            if (term != null) go.AddComponent<Localize>().mTerm = term;
            return text;
        }

        public static Image Image(string name, GameObject parent, string sprite = null, bool active = true)
        {
            var image = Obj(name, parent, active).AddComponent<Image>();
            // Sprites load from Sprites/NAME, e.g. Star from Sprites/Star.
            if (sprite != null) image.sprite = Art(sprite);
            return image;
        }

        /// <summary>
        /// The Image is added before the Button; a null click adds no listener and a null term adds
        /// no label.
        /// </summary>
        public static Button Button(string name, GameObject parent, UnityAction click, string term = null)
        {
            var go = Obj(name, parent);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            if (click != null) button.onClick.AddListener(click);
            if (term != null) Text("Label", go, term);
            return button;
        }

        public static Sprite Art(string name) { return Resources.Load<Sprite>("Sprites/" + name); }
        public static AudioClip Sound(string name) { return Resources.Load<AudioClip>("Sounds/" + name); }

        /// <summary>A screen: its canvas, the event system, the music list and, where ads may show, the own banner's place.</summary>
        public static GameObject Canvas(string music, bool banner = true)
        {
            // Every Canvas call adds another root EventSystem object with ScalerDrag, outside the
            // canvas.
            Obj("EventSystem").AddComponent<ScalerDrag>();
            var canvas = Obj("Canvas");
            canvas.AddComponent<CanvasScaler>();
            // The music is a pair of clips, e.g. Menu gives Sounds/Menu1 and Sounds/Menu2, with 1
            // passed as _countRepeatedBeforeNext.
            Obj("Music", canvas).AddComponent<ListMusic>().Set("_data", new ListMusicConfig().Set(
                "_audioClips", new[] { Sound(music + "1"), Sound(music + "2") }, "_countRepeatedBeforeNext", 1));
            // Without a banner, no place tagged banner is made.
            if (!banner) return canvas;
            var place = Obj("Banner", canvas);
            place.tag = "banner";
            place.AddComponent<bannerController>();
            ((RectTransform)place.transform).sizeDelta = new Vector2(1080, 160);
            return canvas;
        }

        public static MenuShare MenuShare(GameObject canvas)
        {
            var go = Obj("MenuShare", canvas);
            var menu = go.AddComponent<MenuShare>();
            menu.Set("_title", Text("Title", go), "_text", Text("Text", go), "_soundShow", Sound("Show"));
            Button("Share", go, menu.OnClickShare, "ButtonShare");
            Button("Close", go, menu.OnClickClose, "ButtonClose");
            // The menu is built active and hidden only after its fields and buttons are wired.
            go.SetActive(false);
            return menu;
        }

        public static MenuSelectionMechanics MenuMechanics(GameObject canvas)
        {
            var go = Obj("MenuSelectionMechanics", canvas);
            var menu = go.AddComponent<MenuSelectionMechanics>();
            menu.Set("_title", Text("Title", go, "LabelSelectMechanics").gameObject,
                "_findPair", Button("FindPair", go, menu.OnClickFindPair, "LabelFindPair").gameObject,
                "_findPairHidden", Button("FindPairHidden", go, menu.OnClickFindPairHidden, "LabelFindPairHidden").gameObject);
            Button("CloseMechanics", go, menu.OnClickClose, "ButtonClose");
            go.SetActive(false);
            return menu;
        }

        public static Button Clicking(this Button button)
        {
            button.gameObject.AddComponent<PlaySoundOnClickButton>().Set("_sound", Sound("Click"));
            return button;
        }

        /// <summary>
        /// make gets the indexes 0 to count - 1 in order; a count of 0 gives an empty array.
        /// </summary>
        public static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
    }
}
