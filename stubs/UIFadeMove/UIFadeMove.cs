// Stand-in for the UIFade and UIMove components (small UI tween helpers of the story screen):
// UIFade runs the CanvasGroup's alpha, UIMove the local position and rotation, over the given time.
using UnityEngine;

public class UIFade : MonoBehaviour
{
	float from;
	float to;
	float time;
	float elapsed = -1f;

	public void Fade(float time, float from, float to)
	{
		this.time = time;
		this.from = from;
		this.to = to;
		elapsed = 0f;
		Step(0f);
	}

	void Update()
	{
		if (elapsed >= 0f)
		{
			Step(Time.deltaTime);
		}
	}

	void Step(float delta)
	{
		elapsed += delta;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		CanvasGroup group = GetComponent<CanvasGroup>();
		if (group != null)
		{
			group.alpha = Mathf.Lerp(from, to, t);
		}
		if (t >= 1f)
		{
			elapsed = -1f;
		}
	}
}

public class UIMove : MonoBehaviour
{
	Vector3 moveFrom, moveTo, rotateFrom, rotateTo;
	float moveTime, rotateTime;
	float moveElapsed = -1f, rotateElapsed = -1f;

	public void MoveTo(float time, float x, float y, float z)
	{
		moveFrom = transform.localPosition;
		moveTo = new Vector3(x, y, z);
		moveTime = time;
		moveElapsed = 0f;
	}

	public void RotateTo(float time, float x, float y, float z)
	{
		rotateFrom = transform.localEulerAngles;
		rotateTo = new Vector3(x, y, z);
		rotateTime = time;
		rotateElapsed = 0f;
	}

	void Update()
	{
		if (moveElapsed >= 0f)
		{
			transform.localPosition = Vector3.Lerp(moveFrom, moveTo, Progress(ref moveElapsed, moveTime));
		}
		if (rotateElapsed >= 0f)
		{
			transform.localEulerAngles = Vector3.Lerp(rotateFrom, rotateTo, Progress(ref rotateElapsed, rotateTime));
		}
	}

	// Advances a run by one frame and gives how far it is (0..1); a finished run stops.
	static float Progress(ref float elapsed, float time)
	{
		elapsed += Time.deltaTime;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		if (t >= 1f)
		{
			elapsed = -1f;
		}
		return t;
	}
}
