// Helpers for the scene builders: objects in a hierarchy, components with their serialized fields set (private
// ones too, as the scene file would), labels, sprites, buttons aimed at their handlers, atlases and clips.
using System;
using System.Reflection;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class Kit
    {
        /// <summary>
        /// Non-public fields are included, so private serialized fields can be set as a scene file
        /// would set them.
        /// </summary>
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f)
        {
            var go = new GameObject(name);
            // worldPositionStays is false, so x and y below are relative to the parent.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0f);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>Adds a component and sets its fields: pairs of field name and value.</summary>
        public static T Add<T>(GameObject go, params object[] fieldValues) where T : Component
        {
            T c = go.AddComponent<T>();
            Set(c, fieldValues);
            return c;
        }

        public static void Set(object target, params object[] fieldValues)
        {
            // fieldValues must hold an even count: name, value, name, value, and so on.
            for (int i = 0; i < fieldValues.Length; i += 2)
            {
                string name = (string)fieldValues[i];
                FieldInfo f = null;
                // GetField on a derived type doesn't return a base class's private fields, so each
                // type up the chain is searched with DeclaredOnly. The most derived field of that
                // name wins.
                for (Type t = target.GetType(); t != null && f == null; t = t.BaseType)
                    f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
                if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + name);
                // Throws when the value doesn't fit the field's type.
                f.SetValue(target, fieldValues[i + 1]);
            }
        }

        /// <summary>
        /// Looks fields up the same way as Set. A wrong T throws on the cast.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + name);
        }

        /// <summary>A text; with a string id it shows that localized string (LocalizationItem).</summary>
        public static tk2dTextMesh Label(GameObject parent, string name, string stringId = null, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            var mesh = go.AddComponent<tk2dTextMesh>();
            go.AddComponent<MeshRenderer>();
            if (stringId != null) Add<LocalizationItem>(go, "stringId", stringId);
            return mesh;
        }

        public static tk2dSprite Sprite(GameObject parent, string name, string spriteName, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            return SpriteOn<tk2dSprite>(go, spriteName);
        }

        public static T SpriteOn<T>(GameObject go, string spriteName) where T : tk2dBaseSprite
        {
            var sprite = go.AddComponent<T>();
            go.AddComponent<MeshRenderer>();
            tk2dSpriteCollectionData atlas = Atlas.Main;
            // The name is first added to the shared atlas, so any sprite name can be used.
            sprite.SetSprite(atlas, atlas.AddSprite(spriteName));
            return sprite;
        }

        /// <summary>A button: a tk2dUIItem whose click sends the method's name to the target, and its caption.</summary>
        public static tk2dUIItem Button(GameObject parent, string name, Component target, string method, string captionId = null, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            // The collider lets the item take clicks. Covered skips colliders that carry an item.
            go.AddComponent<BoxCollider>();
            var item = Add<tk2dUIItem>(go, "sendMessageTarget", target != null ? target.gameObject : null,
                "SendMessageOnClickMethodName", method ?? "");
            go.AddComponent<ButtonSound>();
            if (captionId != null) Label(go, "Caption", captionId);
            return item;
        }

        /// <summary>An Animation holding clips of these names, each half a second long.</summary>
        public static Animation Anim(GameObject go, params string[] clips)
        {
            var anim = go.AddComponent<Animation>();
            foreach (string clip in clips) anim.clips.Add(Clip(clip, 0.5f));
            return anim;
        }

        public static AnimationClip Clip(string name, float length)
        {
            return new AnimationClip { name = name, length = length };
        }

        /// <summary>Gives the controller's clip of that state an event calling the method at that time of the clip.</summary>
        public static void Event(RuntimeAnimatorController controller, string state, string method, float time)
        {
            // The state's clip must exist, or Find returns null and the call throws.
            controller.clips.Find(c => c.name == state).AddEvent(new AnimationEvent { functionName = method, time = time });
        }
    }

    /// <summary>The sprite atlas: a collection that learns each sprite name the scenes give it.</summary>
    public static class Atlas
    {
        private static tk2dSpriteCollectionData main;

        public static tk2dSpriteCollectionData Main
        {
            get
            {
                // Made only once, on first use.
                if (main == null)
                    EngineLoop.MakeAssets(() => main = new GameObject("MainAtlas").AddComponent<tk2dSpriteCollectionData>());
                return main;
            }
        }

        /// <summary>Adds the names of sprites that the code sets by name.</summary>
        public static tk2dSpriteCollectionData With(params string[] sprites)
        {
            foreach (string s in sprites) Main.AddSprite(s);
            return Main;
        }
    }
}
