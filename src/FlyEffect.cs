using UnityEngine;

/// <summary>
/// Base of the collect effects: makes fly icons from the flyIcon template (or its prefab) and
/// sends them from a point to another.
/// </summary>
public class FlyEffect : MonoBehaviour
{
	/// <summary>The icon template's prefab, used when flyIcon is not set.</summary>
	public const string FLY_ICON_PATH = "UI/fly_icon";

	public FlyIcon flyIcon;

	/// <summary>Flight time for a world distance: half a second plus a quarter per unit, at most 1 s.</summary>
	public static float getDuration(Vector3 resPos, Vector3 desPos)
	{
		return Mathf.Min(0.5f + 0.25f * Vector3.Distance(resPos, desPos), 1f);
	}

	/// <summary>
	/// A new icon showing spriteName (or texture when it is null) that flies from resPos to desPos
	/// over duration and is then removed. Its scale is orthographicSize / 10; the n-th icon of a
	/// burst (index) starts index * interval later.
	/// </summary>
	public FlyIcon collectResTween(Vector3 resPos, Vector3 desPos, float duration, string spriteName, Texture texture, float orthographicSize, int index, bool rotate, bool fadeOut, bool scaleDown, float interval)
	{
		if (flyIcon == null)
		{
			flyIcon = Resources.Load<GameObject>(FLY_ICON_PATH).GetComponent<FlyIcon>();
		}
		FlyIcon icon = Instantiate(flyIcon);
		icon.transform.parent = transform;
		icon.transform.localScale = Vector3.one * (orthographicSize / 10f);
		icon.gameObject.SetActive(true);
		bool useSprite = spriteName != null;
		if (icon.sprite != null)
		{
			icon.sprite.gameObject.SetActive(useSprite);
			if (useSprite) icon.sprite.spriteName = spriteName;
		}
		if (icon.texture != null)
		{
			icon.texture.gameObject.SetActive(!useSprite);
			if (!useSprite) icon.texture.mainTexture = texture;
		}
		icon.Fly(resPos, desPos, duration, index * interval, rotate, fadeOut, scaleDown);
		return icon;
	}
}
