/*
 * While selected, draws the RectTransform's area in the Scene view as a filled, outlined flat box.
 */
using UnityEngine;

public class bl_WorldSpace : MonoBehaviour {

    [Header("Use UI editor Tool for scale the wordSpace")]
    public Color GizmoColor = new Color(1, 1, 1, 0.75f);

    void OnDrawGizmosSelected()
    {
        var r = GetComponent<RectTransform>();
        Vector3 size = r.sizeDelta;
        Vector3 pivot = r.localPosition;
        Gizmos.color = GizmoColor;
        // sizeDelta.y becomes the box's depth on z; its height stays 2.
        Gizmos.DrawCube(pivot, new Vector3(size.x, 2, size.y));
        Gizmos.DrawWireCube(pivot, new Vector3(size.x, 2, size.y));
    }
}
