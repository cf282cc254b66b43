/*
 * Destroys its GameObject once it has lived longer than LifeTime seconds of scaled time.
 */
using UnityEngine;

public class HasLifeTime : MonoBehaviour {

	[SerializeField]
	private float LifeTime = 2f;
	private float time = 0f;

	private void Update()
	{
		time += Time.deltaTime;
		if (time > LifeTime)
		{
			Destroy(this.gameObject);
			return;
		}
	}
	
}
