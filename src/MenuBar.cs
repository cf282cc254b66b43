/*
 * Drives the rabbit menu panel, which shows either an actions sub-panel or an items sub-panel
 * depending on State. Refresh applies State to the UI. In the actions view it picks buttons from
 * the model's sleep state and legendary flag; otherwise it shows the items panel and clears its
 * content. ClickedOn lets callers test whether a screen point falls on the visible panel.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random=UnityEngine.Random;

// MenuBar is for the rabbit menua only now
public class MenuBar : MonoBehaviour {
	private const bool debug = false;


	public CatModel rabbitModel;
	public STATE State { get; private set; } = STATE.INVALID;

	[Header("Subs")]
	public RectTransform actionsSub;
	public RectTransform itemsSub;

	public Transform itemsContent;

	[Header("Rabbit Sub")]
	// Liste actions : Pour le lapin seulement 
	public GameObject foodButton;
	public GameObject candyButton;
	public GameObject consumablesButton;
	public GameObject alarmButton;
	public GameObject sellButton;
	public GameObject hutchButton;
	public GameObject sleepButton;


	public TextMeshProUGUI textNbCandy;
	public TextMeshProUGUI textNbCarrots;
	public TextMeshProUGUI textNbConsomables;
	public TextMeshProUGUI textNbAlarms;
	public UnityEngine.UI.Image candyIcon1;
	public UnityEngine.UI.Image candyIcon2;
	public UnityEngine.UI.Image candyIcon3;

	public Image foodIcon;

	public ItemUI itemUIPrefab;

	public void Back(){
		State = STATE.ACTIONS;
		Refresh();
	}

	public void Refresh(){
		if(State == STATE.ACTIONS){
			actionsSub.gameObject.SetActive(true);
			itemsSub.gameObject.SetActive(false);


			// A sleeping rabbit only offers the alarm. An awake one shows food, candy and
			// consumables and hides the alarm.
			if (rabbitModel.State == CAT_STATE.SLEEP) {
				candyButton.SetActive (false);
				consumablesButton.SetActive (false);
				foodButton.SetActive (false);
				candyButton.SetActive (false);
				alarmButton.SetActive (true);
				
			} else {
				alarmButton.SetActive (false);
				foodButton.SetActive (true);
				candyButton.SetActive (true);
				consumablesButton.SetActive (true);

			}

			// Legendary rabbits swap the sell button for the hutch button.
			if (rabbitModel.Cat.IsLegendary) {
				sellButton.SetActive (false);
				hutchButton.SetActive (true);
			} else {
				sellButton.SetActive (true);
				hutchButton.SetActive (false);
			}
		} else {
			actionsSub.gameObject.SetActive(false);
			itemsSub.gameObject.SetActive(true);

			itemsContent.DestroyChildren();
		}
	}

	public void SelectCandy(){
	}

	public void SelectConsumable(){
	}

	public void OnClickFood(){
	}

	public void OnClickFoodLongPress(){
	}

	/// <summary>
	/// Returns false while the menu is inactive in the hierarchy. INVALID, the starting state, is
	/// tested against the items panel like ITEMS.
	/// </summary>
	public bool ClickedOn(Vector3 position){

		if(!this.gameObject.activeInHierarchy)	return false;

		switch (State) {
		case STATE.ACTIONS:
			return actionsSub.GetScreenRect(Camera.main).Contains(position);
		case STATE.ITEMS:
		case STATE.INVALID:
			return itemsSub.GetScreenRect(Camera.main).Contains(position);
		default:
			return false;
		}

	}

	public void OnClickSell(){
	}

	public void OnClickSellAll(){
	}

	public void OnClickInfos(){
	}

	public void OnClickMutation(){
	}

	public void OnClickAlarm() {
	}

	public void OnClicGenerateName() {
		OnClickInfos();
	}

	public void OnClickHutch(){
	}

	public void OnClickSleep() {
		rabbitModel.SetState(CAT_STATE.SLEEP, float.MaxValue);
	}
}
