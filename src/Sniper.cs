/*
 * Declares a nine-value touch position enum, a static AS_Environment holder and an internal struct
 * that holds an index, a distance and a name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public enum TouchPosition{Top, Middle, Bottom, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft,
    BottomRight};

public static class AS_SniperKit{
    public static AS_Environment Environment;
}

internal struct casthit {
    public int index;
    public float distance;
    public string name;
}
