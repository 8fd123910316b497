using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds objects the way Unity's scene and prefab files hold them. Fill gives a component's empty
    /// fields new child objects, so that only what the code needs beyond that is named by hand.
    /// </summary>
    public static class Make
    {
        private static readonly Type[] parts =
        {
            typeof(Text), typeof(Image), typeof(CircleImage), typeof(InputField), typeof(SpriteRenderer),
        };

        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
            => Obj(name, parent, active).AddComponent<T>();

        public static GameObject At(this GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static Text Label(Transform parent, string name = "Text", string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        /// <summary>A button or panel: an Image with a Text label under it.</summary>
        public static GameObject Panel(string name, Transform parent, bool active = true, string text = "")
        {
            GameObject go = Obj(name, parent, active);
            go.AddComponent<Image>();
            Label(go.transform, "Text", text);
            return go;
        }

        public static Text[] Labels(Transform parent, string name, int count)
            => Enumerable.Range(0, count).Select(i => Label(parent, name + i)).ToArray();

        public static Text LabelOf(GameObject panel) => panel.GetComponentInChildren<Text>();

        public static T Tag<T>(this T c, string tag) where T : Component
        {
            c.gameObject.tag = tag;
            return c;
        }

        /// <summary>
        /// Gives each empty public field of the component a new child object under the component's own
        /// (or under the given parent): a panel for a GameObject, the component for a Text, Image and
        /// such, a hidden popup for a VideoMsg. Arrays get the given lengths, others none.
        /// </summary>
        public static T Fill<T>(T c, Transform under = null, params (string field, int length)[] arrays) where T : Component
            => Fill(c, string.Empty, under, arrays);

        /// <summary>Fill, for the fields whose names start with the prefix only.</summary>
        public static T Fill<T>(T c, string prefix, Transform under, params (string field, int length)[] arrays) where T : Component
        {
            Transform parent = under ?? c.transform;
            Dictionary<string, int> lengths = arrays.ToDictionary(a => a.field, a => a.length);
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.DeclaringType.Assembly == typeof(Component).Assembly || f.IsInitOnly || !f.Name.StartsWith(prefix)) continue;
                object value = f.GetValue(c);
                if (f.FieldType.IsArray)
                {
                    if (value != null && (((Array)value).Length > 0 || !lengths.ContainsKey(f.Name))) continue;
                    Type element = f.FieldType.GetElementType();
                    lengths.TryGetValue(f.Name, out int n);
                    Array made = Array.CreateInstance(element, n);
                    for (int i = 0; i < n; i++) made.SetValue(Part(element, f.Name + i, parent), i);
                    f.SetValue(c, made);
                }
                else if (value == null || (value is UnityEngine.Object o && !o))
                {
                    object part = Part(f.FieldType, f.Name, parent);
                    if (part != null) f.SetValue(c, part);
                }
            }
            return c;
        }

        private static object Part(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject)) return Panel(name, parent);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return Obj(name, parent).transform;
            if (type == typeof(VideoMsg))
            {
                Component popup = Fill(Obj(name, parent).AddComponent(type));
                popup.gameObject.SetActive(false);
                return popup;
            }
            if (!parts.Contains(type)) return null;
            return Obj(name, parent).AddComponent(type);
        }
    }
}
