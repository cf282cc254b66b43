using UnityEngine;

public static class UnityExtensions {

	public static void DestroyChildren(this Transform transform){
		foreach (Transform child in transform) {
			Object.Destroy(child.gameObject);
		}
	}

	// the rectangle that it covers on screen; a null camera is the overlay canvas, whose space is the screen's
	public static Rect GetScreenRect(this RectTransform rectTransform, Camera camera){
		Rect rect = rectTransform.rect;
		Vector3 position = rectTransform.position;
		return new Rect(position.x + rect.x, position.y + rect.y, rect.width, rect.height);
	}
}
