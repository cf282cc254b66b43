/*
 * Holds an item's sprite and 2D material, serialized as private fields and read through two
 * getters.
 */
using UnityEngine;

[System.Serializable]
public class Item {

	[SerializeField]
	private Sprite sprite;

	[SerializeField]
	private Material material2D;

	public Sprite GetSprite(){
		return sprite;
	}

	public Material Get2DMaterial(){
		return material2D;
	}
}
