/*
 * Tells a short tap from a long hold on a UI element. Pointer down starts a timer that calls
 * OnLongPress after holdTime seconds, and Update grows the Image fill while the hold lasts.
 * Releasing before the timer fires cancels it and raises onClick, and leaving the element cancels
 * it with no event. The held flag lets at most one of the two events fire per press.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler  {
	private const bool debug = false;

	[SerializeField]
	[Tooltip("How long must pointer be down on this object to trigger a long press")]
	private float holdTime = 1f;

	public UnityEvent onClick = new UnityEvent();

	public UnityEvent onLongPress = new UnityEvent();

	private float startClick;

	private bool held = false;

	private Image icon;

	void Awake() {
		this.icon = GetComponent<Image>();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		this.held = true;
		this.startClick = Time.time;
		Invoke("OnLongPress", holdTime);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		CancelInvoke("OnLongPress");
		this.held = false;
		this.icon.fillAmount = 1;
	}

	public void OnPointerUp(PointerEventData eventData){
		CancelInvoke("OnLongPress");
		if (held) {
			this.held = false;
			this.icon.fillAmount = 1;
			onClick.Invoke();
		}
	}
		

	void OnLongPress()
	{
		this.icon.fillAmount = 1;
		held = false;
		onLongPress.Invoke();
	}

	void Update()
	{
		if(held)
		{
			var clickDuration = Time.time - this.startClick;
			this.icon.fillAmount = clickDuration;
		}
	}
}
