/*
 * Lights the indicator point for the current menu sheet and greys out the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPoints : Singleton<MenuPoints> {
    public Color activeColor = Color.white;
    public Color passiveColor = Color.gray;

    private Image[] points;

    void Awake () {
        // Includes any Image on this object itself; each image with a PointMenu gets its array
        // index as its number, and that number is the sheet a click scrolls to.
        points = transform.GetComponentsInChildren<Image> ();
        for (int i = 0; i < points.Length; i++) {
            var point = points[i].GetComponent<PointMenu> ();
            if (point != null) {
                point.number = i;
            }
        }
    }

    public void UpdateView (int step) {
        // Steps past the end are clamped to the last point, e.g. step 7 with 5 points lights point
        // 4.
        if (step >= points.Length) { step = points.Length - 1; }
        if (points != null && step < points.Length) {
            for (int i = 0; i < points.Length; i++) {
                if (i == step) {
                    points[i].color = activeColor;
                } else {
                    points[i].color = passiveColor;
                }
            }
        }
    }
}
