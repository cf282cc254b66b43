/*
 * Shows one item in a menu slot. Init stores the owning bar, the model and the item, then sets the
 * icon sprite and, when there is one, its material. Refresh writes the Size count into the text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ItemUI : MonoBehaviour {

	public Text nbText;
	public int Size = 1;
	private Item item;
	private CatModel rabbitModel;
	private MenuBar actionBar;

	public Image imageIcon;
	public Image imageCircle;

	public Material material = null;

	public void Init(MenuBar actionBar, CatModel rabbitModel, Item item){
		this.actionBar = actionBar;
		this.rabbitModel = rabbitModel;
		this.item = item;
		this.Size = 1;

		// actualize image
		imageIcon.sprite = item.GetSprite();
		material = item.Get2DMaterial();
		if (material != null) {
			imageIcon.material = material;
		}
	}

	public void Refresh(){
		nbText.text = Size.ToString();
	}

	public Item GetItem(){
		return this.item;
	}
}
