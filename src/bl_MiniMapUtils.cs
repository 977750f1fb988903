/*
 * Scales x and y by the radar rect's size, recentring them; z is dropped.
 */
using UnityEngine;

public static class bl_MiniMapUtils
{
	public static Vector3 CalculateMiniMapPosition(Vector3 ObjectWorldPosition,RectTransform radar)
	{
		// Width 200: x 0.5 gives 0, x 0 gives -100.
		ObjectWorldPosition.x = ObjectWorldPosition.x * radar.sizeDelta.x - radar.sizeDelta.x * 0.5f;
		ObjectWorldPosition.y = ObjectWorldPosition.y * radar.sizeDelta.y - radar.sizeDelta.y * 0.5f;
		Vector3 calculatePosition = new Vector2(ObjectWorldPosition.x, ObjectWorldPosition.y);
		return calculatePosition;
	}
}
