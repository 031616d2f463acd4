using System;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Shorthands for building scene objects in code, as a scene file would hold them.</summary>
    public static class Build
    {
        /// <summary>A world object under parent (null = a root).</summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>A UI object (RectTransform) at a screen position in pixels, with a size.</summary>
        public static GameObject Ui(string name, Transform parent = null, float x = 540, float y = 960, float w = 100, float h = 100)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            RectTransform rt = (RectTransform)go.transform;
            if (parent != null)
            {
                rt.SetParent(parent, false);
            }
            rt.position = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(w, h);
            return go;
        }

        public static T Ui<T>(string name, Transform parent = null, float x = 540, float y = 960, float w = 100, float h = 100) where T : Component
        {
            return Ui(name, parent, x, y, w, h).AddComponent<T>();
        }

        public static Text Text(string name, Transform parent, string text = "", float x = 540, float y = 960)
        {
            Text t = Ui<Text>(name, parent, x, y);
            t.text = text;
            return t;
        }

        public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "", float x = 540, float y = 960)
        {
            TextMeshProUGUI t = Ui<TextMeshProUGUI>(name, parent, x, y);
            t.text = text;
            return t;
        }

        /// <summary>A button whose click calls onClick, wired as the editor wires it (kept by Instantiate).</summary>
        public static Button Button(string name, Transform parent, UnityAction onClick = null, float x = 540, float y = 960)
        {
            Button b = Ui<Button>(name, parent, x, y);
            b.gameObject.AddComponent<Image>();
            if (onClick != null)
            {
                Engine.Wire(b.onClick, onClick);
            }
            return b;
        }

        /// <summary>Editor-wired pointer down/up callbacks (an EventTrigger).</summary>
        public static void Trigger(GameObject go, EventTriggerType id, Action call)
        {
            EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
            var entry = new EventTrigger.Entry { eventID = id };
            Engine.Wire(entry.callback, (UnityAction<BaseEventData>)(_ => call()));
            trigger.triggers.Add(entry);
        }

        /// <summary>The scene's EventSystem and a screen-space canvas to hold its UI.</summary>
        public static Transform Canvas()
        {
            Obj("EventSystem").AddComponent<EventSystem>();
            GameObject canvas = Ui("Canvas", null, 540, 960, 1080, 1920);
            canvas.AddComponent<Canvas>();
            return canvas.transform;
        }
    }
}
