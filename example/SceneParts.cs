// Part of the host, in place of the Unity editor: the objects, UI parts, blank art and prefabs that the scene builders put together.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneParts
{
    public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Box(GameObject go, float width, float height, bool isTrigger = false)
    {
        Collider2D collider = go.AddComponent<Collider2D>();
        collider.size = new Vector3(width, height, 0);
        collider.isTrigger = isTrigger;
        return go;
    }

    public static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Make(name, 0, 0, parent);
        go.SetActive(false);
        return go;
    }

    public static TextMeshProUGUI Text(string name, GameObject parent)
    {
        return Make(name, 0, 0, parent).AddComponent<TextMeshProUGUI>();
    }

    public static Image Picture(string name, GameObject parent, Sprite sprite = null)
    {
        Image image = Make(name, 0, 0, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    public static GameObject Button(string name, GameObject parent, UnityAction action)
    {
        GameObject go = Picture(name, parent, Art(name)).gameObject;
        go.AddComponent<Button>().onClick.AddListener(action);
        return go;
    }

    // Missing art: a blank sprite named after what it shows.
    public static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // A blank effect prefab.
    public static GameObject Effect(string name)
    {
        return Engine.Prefab(Make(name));
    }
}
