/*
 * Keeps a cat's data and a timed state, which Update counts down by deltaTime each frame while it
 * is not AWAKE; a duration of 0 or less ends at the next frame.
 */
using UnityEngine;

public enum CAT_STATE {
	AWAKE,
	SLEEP
}

[System.Serializable]
public class Cat {
	public bool IsLegendary;
}

public class CatModel : MonoBehaviour {

	public Cat Cat = new Cat();
	public CAT_STATE State { get; private set; } = CAT_STATE.AWAKE;

	private float stateTime;

	// the state lasts duration seconds, then the cat is awake again
	public void SetState(CAT_STATE state, float duration){
		State = state;
		stateTime = duration;
	}

	void Update() {
		if (State != CAT_STATE.AWAKE) {
			stateTime -= Time.deltaTime;
			if (stateTime <= 0) {
				State = CAT_STATE.AWAKE;
			}
		}
	}
}
