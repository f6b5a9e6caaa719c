/*
 * Reuses the 3D path follower for a sprite character. It drops quaternion turning and instead, at
 * each node, picks a walk animation state and a horizontal flip from the new heading.
 */
using UnityEngine;

public class PathMoving2D : PathMoving3D
{
	public Animator animator;
	
	private SpriteRenderer sprite;
	
	public void Init()
	{
		base.Init();
		sprite = animator.gameObject.GetComponent<SpriteRenderer>();
	}
	
	protected override object updateRotation()
	{
		// Returning null makes updateMoving pass null to setRotation, which ignores it.
		return null;
	}
	
	protected override void setRotation(object tempRotate)
	{
		desRotate = Quaternion.LookRotation(desPosition - resPosition);
		setMovingRotation();
	}
	
	private void setMovingRotation()
	{
		// The yaw of the heading, in degrees from 0 up to 360, picks a quadrant. 0–90 and 270–360
		// use city_walk 2; 90–270 uses 1; the second and fourth quadrants set flipX. A yaw of 120
		// gives state 1, flipped.
		float angle = desRotate.eulerAngles.y;
		if (angle >= 0f && angle < 90f)
		{
			animator.SetInteger("city_walk", 2);
			sprite.flipX = false;
		}
		else if (angle >= 90f && angle < 180f)
		{
			animator.SetInteger("city_walk", 1);
			sprite.flipX = true;
		}
		else if (angle >= 180f && angle < 270f)
		{
			animator.SetInteger("city_walk", 1);
			sprite.flipX = false;
		}
		else if (angle >= 270f && angle < 360f)
		{
			animator.SetInteger("city_walk", 2);
			sprite.flipX = true;
		}
	}
	
	protected override void setRendererColor(Color color, Transform trans)
	{
		SpriteRenderer render = trans.GetComponent<SpriteRenderer>();
		if (render != null)
		{
			render.color = color;
		}
		
		int count = trans.childCount;
		for (int i=0; i<count; i++)
		{
			setRendererColor(color, trans.GetChild(i));
		}
	}
	
	public void OnEnable()
	{
		// pathNodes is null until Init runs, so enabling before Init does nothing.
		if (pathNodes == null)
			return;
		
		base.OnEnable();
		if (pathNodes.Length > 0)
			setMovingRotation();
	}
}
