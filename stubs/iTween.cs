// Stand-in for the iTween plugin: MoveTo moves the object to the position over that many seconds
// of game time, frame by frame (linearly). A new MoveTo on the object replaces the one it had.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
		tween.elapsed = 0;
	}

	public virtual void Update()
	{
		if (elapsed >= time)
			return;
		elapsed = Mathf.Clamp(elapsed + Time.deltaTime, 0, time);
		transform.position = Vector3.Lerp(from, to, elapsed / time);
	}
}
