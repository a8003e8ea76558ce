// Helpers the host uses to lay out a scene as Unity's scene files would: GameObjects, components,
// serialized fields (set by name, private ones too), UI elements with blank placeholder sprites.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Layout
{
    public static GameObject Go(string name, Transform parent, bool active = true)
    {
        // Every object gets a RectTransform, even ones that are not UI.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        if (parent != null)
        {
            // worldPositionStays is false, so the child keeps its local zero position under the
            // parent instead of holding its world position.
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    /// <summary>
    /// The child is created active. The fields are name and value pairs, handed straight to Set.
    /// </summary>
    public static T Add<T>(Transform parent, string name, params object[] fields) where T : Component
    {
        T component = Go(name, parent).AddComponent<T>();
        Set(component, fields);
        return component;
    }

    public static T Set<T>(T target, params object[] fields)
    {
        // The arguments are read in pairs of name and value. An odd trailing item is ignored: with
        // five items, items 0–1 and 2–3 are set and item 4 is skipped.
        for (int i = 0; i + 1 < fields.Length; i += 2)
        {
            // Each name must be a string. The value must fit the field's type, or SetValue throws
            // ArgumentException.
            FieldOf(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
        }
        return target;
    }

    public static object Get(object target, string field)
    {
        return FieldOf(target.GetType(), field).GetValue(target);
    }

    static FieldInfo FieldOf(Type type, string name)
    {
        // The walk up the base chain is needed because GetField on a derived type does not return
        // private fields declared in a base class.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                return field;
            }
        }
        // A missing field stops the layout with the type and field name in the message.
        throw new ArgumentException(type.Name + " has no field " + name);
    }

    public static Text Text(Transform parent, string name, string text = "")
    {
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(Transform parent, string name)
    {
        Image image = Go(name, parent).AddComponent<Image>();
        // Each image gets a fresh placeholder sprite named after its object, for example
        // "Portrait".
        image.sprite = Sprite(name);
        return image;
    }

    public static Button Button(Transform parent, string name)
    {
        Button button = Go(name, parent).AddComponent<Button>();
        // The button's label shows the button's own name.
        Text(button.transform, "Text", name);
        return button;
    }

    public static InputField Input(Transform parent, string name)
    {
        return Go(name, parent).AddComponent<InputField>();
    }

    public static Sprite Sprite(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    public static T Panel<T>(Transform parent, string name, int panelID) where T : BaseUIPanel
    {
        // Panels start inactive; only panelID is set here.
        T panel = Go(name, parent, false).AddComponent<T>();
        panel.panelID = panelID;
        return panel;
    }

    public static Transform Prefabs(Transform parent)
    {
        // The Prefabs holder is inactive, so the templates under it stay inactive in the
        // hierarchy.
        return Go("Prefabs", parent, false).transform;
    }
}
