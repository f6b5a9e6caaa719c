using UnityEngine;

/// <summary>
/// An icon (a sprite or a texture) that flies from one point to another, then removes itself.
/// </summary>
public class FlyIcon : MonoBehaviour
{
	public UISprite sprite;
	public UITexture texture;

	Vector3 from, to, startScale;
	float duration, delay, elapsed;
	bool rotate, fadeOut, scaleDown, flying;

	/// <summary>Starts after delay; rotate spins it, fadeOut fades it, scaleDown halves it on the way.</summary>
	public void Fly(Vector3 from, Vector3 to, float duration, float delay, bool rotate, bool fadeOut, bool scaleDown)
	{
		this.from = from;
		this.to = to;
		this.duration = duration > 0f ? duration : 0.01f;
		this.delay = delay;
		this.rotate = rotate;
		this.fadeOut = fadeOut;
		this.scaleDown = scaleDown;
		startScale = transform.localScale;
		elapsed = 0f;
		flying = true;
		transform.position = from;
	}

	void Update()
	{
		if (!flying) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = Mathf.Clamp01((elapsed - delay) / duration);
		// Eases in, so the icon speeds up towards its target.
		transform.position = from + (to - from) * (t * t);
		if (rotate) transform.localRotation = Quaternion.Euler(0f, 0f, 360f * t);
		if (scaleDown) transform.localScale = startScale * (1f - 0.5f * t);
		if (fadeOut)
		{
			UIWidget widget = sprite != null && sprite.gameObject.activeSelf ? (UIWidget)sprite : texture;
			Color c = widget.color;
			c.a = 1f - t;
			widget.color = c;
		}
		if (t >= 1f)
		{
			flying = false;
			Destroy(gameObject);
		}
	}
}
