// Stand-in for the iTween plug-in: MoveBy only. Each tween is a component of its own that moves the object
// evenly by the amount over the time, so tweens started one after another run side by side.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 amount;
	float time;
	float elapsed;

	public static void MoveBy(GameObject target, Vector3 amount, float time) {
		iTween tween = target.AddComponent<iTween>();
		tween.amount = amount;
		tween.time = time;
	}

	void Update() {
		float step = System.Math.Min(Time.deltaTime, time - elapsed);
		elapsed += step;
		transform.position = transform.position + amount * (step / time);
		if (elapsed >= time) {
			Destroy(this);
		}
	}
}
