/// <summary>
/// Flies an icon from a UI widget or world position to a chrome target and decorates the spawned
/// icon. Targets are the Store button under bottomRight, the GPS list button, the avatar icon, or
/// an explicit point. Each public entry first calls a private collectionItems or
/// collectionEquipment overload, which writes start, end and duration into the shared resPos,
/// desPos and duration fields and schedules playSound at 75% of the flight. Only then does it pass
/// those fields to collectResTween and edit the returned FlyIcon's background, quality tint or
/// count label. Calling collectResTween before that setup would reuse the previous flight's fields.
/// </summary>
public class LevelUpCollectEffect : FlyEffect
{
	private UnityEngine.Vector3 desPos;
	private UnityEngine.Vector3 resPos;
	private float duration;

	public void collectionItems(PlayerLevelupItem item)
	{
		// Convert.ToInt32 parses the label's displayed text, so text that is not an integer throws
		// FormatException. This path flies with an orthographic size of 8 instead of the default
		// 7.
		collectionItems(item.ico, System.Convert.ToInt32(item.number.text), 8f);
	}

	public void collectionItems(UnityEngine.Vector3 position, UnityEngine.Texture texture, int itemCount = -1, float orthographicSize = 7f)
	{
		// The name "Store" routes the flight to the bottom-right Store button.
		collectionItems(position, "Store");
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, null, texture, orthographicSize, 0, false, false, true, 0.1f);
		SetItemCount(flyIcon.texture, itemCount);
	}

	public void collectionItems(UnityEngine.Vector3 position, UnityEngine.Vector3 targetPosition, UnityEngine.Texture texture, int itemCount = -1, float orthographicSize = 7f)
	{
		collectionItems(position, targetPosition);
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, null, texture, orthographicSize, 0, false, false, true, 0.1f);
		SetItemCount(flyIcon.texture, itemCount);
	}

	public void collectionItems(UITexture ico, int itemCount = -1, float orthographicSize = 7f)
	{
		UnityEngine.Vector3 position = getItemResPosition(ico);
		collectionItems(position, "Store");
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, null, ico.mainTexture, orthographicSize, 0, false, false, true, 0.1f);
		setIcoBg(flyIcon.texture, true, 1);
		SetItemCount(flyIcon.texture, itemCount);
	}

	public void collectionBookMarkIco(UISprite ico, float orthographicSize = 7f)
	{
		UnityEngine.Vector3 position = getItemResPosition(ico);
		collectionItems(position, "bookmark");
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, ico.spriteName, null, orthographicSize, 0, false, false, true, 0.1f);
		setIcoBg(flyIcon.sprite, true, 1);
	}

	public void collectionItems(UITexture ico, UnityEngine.Vector3 targetPos, float orthographicSize = 7f)
	{
		UnityEngine.Vector3 position = getItemResPosition(ico);
		collectionItems(position, targetPos);
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, null, ico.mainTexture, orthographicSize, 0, false, false, true, 0.1f);
		setIcoBg(flyIcon.texture, true, 1);
	}

	public void collectionItems(UnityEngine.Vector3 position, UnityEngine.Vector3 targetPos, string spriteName, int itemCount, float orthographicSize = 7f)
	{
		collectionItems(position, targetPos);
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, spriteName, null, orthographicSize, 0, false, false, true, 0.1f);
		setIcoBg(flyIcon.sprite, true, 1);
		SetItemCount(flyIcon.sprite, itemCount);
	}

	public void collectionResItems(UnityEngine.Vector3 position, UnityEngine.Vector3 targetPos, string spriteName, int itemCount, float orthographicSize = 7f)
	{
		collectionItems(position, targetPos);
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, spriteName, null, orthographicSize, 0, false, false, true, 0.1f);
		// The count label is shown only if the sprite has a child named "number". It is placed 42
		// units below the icon and prefixed with "+" rather than the "x" used by SetItemCount.
		UnityEngine.Transform number = flyIcon.sprite.transform.Find("number");
		if (null != number)
		{
			number.gameObject.SetActive(true);
			number.localPosition = new UnityEngine.Vector3(0f, -42f, 0f);
			UILabel label = number.GetComponent<UILabel>();
			label.text = "+" + itemCount;
			if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
			{
				number.localScale = UnityEngine.Vector3.one;
			}
			UnityEngine.Transform numberBg = flyIcon.sprite.transform.Find("number_bg");
			if (null != numberBg)
			{
				numberBg.gameObject.SetActive(true);
				numberBg.localPosition = new UnityEngine.Vector3(0f, -42f, 0f);
				UISprite bg = numberBg.GetComponent<UISprite>();
				bg.type = UIBasicSprite.Type.Sliced;
				bg.spriteName = "red_small_bg";
				// The background stretches to the label width plus 16 pixels of padding. For
				// example, a 40-pixel "+25" label gets a 56-pixel sliced background 32 pixels
				// tall.
				bg.width = label.width + 16;
				bg.height = 32;
			}
		}
		flyIcon.sprite.transform.Find("item_bg").gameObject.SetActive(false);
		flyIcon.sprite.transform.Find("outside").gameObject.SetActive(false);
	}

	private void collectionItems(UnityEngine.Vector3 position, string targetName = "Store")
	{
		UnityEngine.Vector3 targetPos;
		// Only the exact string "Store" selects the Store button; "bookmark" and every other name
		// fall through to btnGpsList.
		if (targetName == "Store")
		{
			targetPos = MainGame.Instance.chrome.bottomRight.transform.Find(targetName).position;
		}
		else
		{
			targetPos = MainGame.Instance.chrome.sceneSwitch.btnGpsList.transform.position;
		}
		collectionItems(position, targetPos);
	}

	private void collectionItems(UnityEngine.Vector3 position, UnityEngine.Vector3 targetPos)
	{
		desPos = targetPos;
		resPos = position;
		// The flight runs 20% longer than FlyEffect.getDuration suggests. If getDuration returns
		// 0.5, duration becomes 0.6 s and the sound fires at 0.45 s.
		duration = FlyEffect.getDuration(resPos, desPos) * 1.2f;
		Invoke("playSound", duration * 0.75f);
	}

	public void collectionEquipment(UITexture ico, int quality, float orthographicSize = 7f)
	{
		UnityEngine.Vector3 position = getItemResPosition(ico);
		collectionEquipment(position);
		FlyIcon flyIcon = collectResTween(resPos, desPos, duration, null, ico.mainTexture, orthographicSize, 0, false, false, true, 0.1f);
		setIcoBg(flyIcon.texture, false, quality);
	}

	private void collectionEquipment(UnityEngine.Vector3 position)
	{
		desPos = MainGame.Instance.chrome.avatar.avatarIco.transform.position;
		resPos = position;
		duration = FlyEffect.getDuration(resPos, desPos) * 1.2f;
		Invoke("playSound", duration * 0.75f);
	}

	protected void playSound()
	{
		SoundManager.Instance.PlaySound("building_levelup", null, 0, false);
	}

	/// <summary>
	/// Converts the widget's pivot position to its visual centre by shifting half the scaled size
	/// away from the pivot edge. For example, a Top-pivot icon 100 high at root scale 0.01 moves
	/// down 0.5 units. A Center pivot is returned unchanged.
	/// </summary>
	private UnityEngine.Vector3 getItemResPosition(UIBasicSprite ico)
	{
		float scale = Utils.getChromeUIRootScale();
		float halfWidth = ico.width * 0.5f * scale;
		float halfHeight = ico.height * 0.5f * scale;
		UnityEngine.Vector3 position = ico.transform.position;
		if (ico.pivot == UIWidget.Pivot.Top || ico.pivot == UIWidget.Pivot.TopLeft || ico.pivot == UIWidget.Pivot.TopRight)
		{
			position.y -= halfHeight;
		}
		else if (ico.pivot == UIWidget.Pivot.Bottom || ico.pivot == UIWidget.Pivot.BottomLeft || ico.pivot == UIWidget.Pivot.BottomRight)
		{
			position.y += halfHeight;
		}
		if (ico.pivot == UIWidget.Pivot.Left || ico.pivot == UIWidget.Pivot.BottomLeft || ico.pivot == UIWidget.Pivot.TopLeft)
		{
			position.x += halfWidth;
		}
		else if (ico.pivot == UIWidget.Pivot.Right || ico.pivot == UIWidget.Pivot.BottomRight || ico.pivot == UIWidget.Pivot.TopRight)
		{
			position.x -= halfWidth;
		}
		return position;
	}

	private void setIcoBg(UIBasicSprite ico, bool isItem, int quality = 1)
	{
		// Items show item_bg; equipment shows equip_quality tinted by Utils.getQualityColor.
		// quality is ignored when isItem is true.
		ico.transform.Find("item_bg").gameObject.SetActive(isItem);
		UnityEngine.GameObject equipQuality = ico.transform.Find("equip_quality").gameObject;
		equipQuality.SetActive(!isItem);
		if (!isItem)
		{
			equipQuality.GetComponent<UITexture>().color = Utils.getQualityColor(quality);
		}
	}

	private void SetItemCount(UIBasicSprite ico, int count)
	{
		// -1, the default of every public overload, means no count. Any other value, including 0,
		// shows as "x0" and so on.
		if (count == -1)
		{
			return;
		}
		UnityEngine.Transform number = ico.transform.Find("number");
		if (null != number)
		{
			UILabel label = number.GetComponent<UILabel>();
			label.gameObject.SetActive(true);
			label.text = "x" + count.ToString();
			if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
			{
				label.transform.localScale = UnityEngine.Vector3.one;
			}
		}
		UnityEngine.Transform numberBg = ico.transform.Find("number_bg");
		if (null != numberBg)
		{
			numberBg.gameObject.SetActive(true);
		}
	}
}
