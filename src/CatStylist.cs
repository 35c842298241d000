/*
 * Tints each listed sprite once at Start with playerColor, which CatController's Awake assigns.
 */
using UnityEngine;

public class CatStylist : MonoBehaviour {
    public Color playerColor;

    public SpriteRenderer[] renderers;

    private void Start() {
        foreach(var r in renderers) {
            r.color = playerColor;
        }
    }


    void Update() {
        
    }
}
