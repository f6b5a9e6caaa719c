// Stand-in for NGUI's widgets and controls: UIWidget, UISprite, UITexture, UILabel, UIButton, UISlider, UIToggle, UIInput, UIPanel, UICamera, NGUIText, BetterList.
using System;
using UnityEngine;

/// <summary>Base of every drawn element: size in pixels, pivot and tint.</summary>
public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField]
	protected int mWidth = 100;
	[SerializeField]
	protected int mHeight = 100;

	[field: SerializeField]
	public Color color { get; set; } = Color.white;
	[field: SerializeField]
	public Pivot pivot { get; set; } = Pivot.Center;

	/// <summary>Never below 2 pixels, as in NGUI.</summary>
	public virtual int width { get { return mWidth; } set { mWidth = Math.Max(2, value); } }
	public virtual int height { get { return mHeight; } set { mHeight = Math.Max(2, value); } }
}

/// <summary>Shared sprite settings: how the image is drawn and, for Filled, how much of it.</summary>
public abstract class UIBasicSprite : UIWidget {
	public enum Type { Sliced, Filled }
	public enum FillDirection { Radial360 }
	public enum Flip { Nothing }

	[SerializeField]
	float mFillAmount = 1f;

	[field: SerializeField]
	public Type type { get; set; }
	[field: SerializeField]
	public FillDirection fillDirection { get; set; }
	[field: SerializeField]
	public Flip flip { get; set; }
	[field: SerializeField]
	public bool invert { get; set; }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>A sprite from an atlas, chosen by name.</summary>
public class UISprite : UIBasicSprite {
	[field: SerializeField]
	public string spriteName { get; set; }
}

/// <summary>A sprite showing one whole texture.</summary>
public class UITexture : UIBasicSprite {
	[field: SerializeField]
	public Texture mainTexture { get; set; }
}

/// <summary>A text label that resizes freely: its width and height follow the text (half the font size per character, one font size per line).</summary>
public class UILabel : UIWidget {
	const int fontSize = 20;
	[SerializeField]
	string mText = "";

	/// <summary>Right-to-left languages have their text reversed unless this is false.</summary>
	public bool rtlConvert = true;

	public string text {
		get { return mText; }
		set {
			mText = value ?? "";
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			width = longest * fontSize / 2;
			height = lines.Length * fontSize;
		}
	}
}

/// <summary>A clickable button: its idle sprite and whether it takes clicks.</summary>
public class UIButton : MonoBehaviour {
	[SerializeField]
	bool mEnabled = true;

	[field: SerializeField]
	public string normalSprite { get; set; }

	/// <summary>A disabled button ignores clicks; its collider is switched with it when it has one.</summary>
	public bool isEnabled {
		get { return enabled && mEnabled; }
		set {
			mEnabled = value;
			Collider c = GetComponent<Collider>();
			if (c != null)
				c.enabled = value;
		}
	}
}

/// <summary>A progress bar or slider, value 0..1.</summary>
public class UISlider : MonoBehaviour {
	[SerializeField]
	float mValue = 1f;
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>A checkbox (only referenced by the game).</summary>
public class UIToggle : MonoBehaviour {
}

/// <summary>A text input field.</summary>
public class UIInput : MonoBehaviour {
	[SerializeField]
	string mValue = "";
	public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

/// <summary>A group of widgets drawn together; depth orders panels, startingRenderQueue is the first render queue it uses.</summary>
public class UIPanel : MonoBehaviour {
	[field: SerializeField]
	public int depth { get; set; }
	public int startingRenderQueue = 3000;
}

/// <summary>NGUI's text settings.</summary>
public static class NGUIText {
	public enum Alignment { Center }
}

/// <summary>NGUI's list: a buffer that can be indexed directly.</summary>
public class BetterList<T> {
	public T[] buffer;
	internal int size;

	internal void Add(T item) {
		if (buffer == null || size == buffer.Length)
			Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}

	internal void Remove(T item) {
		int i = buffer == null ? -1 : Array.IndexOf(buffer, item, 0, size);
		if (i < 0)
			return;
		Array.Copy(buffer, i + 1, buffer, i, --size - i);
		buffer[size] = default(T);
	}
}

/// <summary>Sends input to the UI seen by its camera; every enabled UICamera is in list.</summary>
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour {
	public static BetterList<UICamera> list = new BetterList<UICamera>();
	/// <summary>The camera of the UICamera that handled input last.</summary>
	public static Camera currentCamera;

	public bool useMouse = true;
	public bool useTouch = true;

	void OnEnable() {
		list.Add(this);
		if (currentCamera == null)
			currentCamera = GetComponent<Camera>();
	}

	void OnDisable() {
		list.Remove(this);
	}

	void Update() {
		if ((useTouch && Input.touchCount > 0) || useMouse)
			currentCamera = GetComponent<Camera>();
	}

	/// <summary>True when a collider lies under the screen point for one of the UI cameras.</summary>
	public static bool Raycast(Vector3 inPos) {
		for (int i = 0; i < list.size; i++) {
			Camera cam = list.buffer[i].GetComponent<Camera>();
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(inPos), out hit, float.PositiveInfinity, -1))
				return true;
		}
		return false;
	}
}
