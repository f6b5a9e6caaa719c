/*
 * Moves moveObject along positions read from the children of path, advancing in a fixed-interval
 * InvokeRepeating callback rather than every frame. Init must run first: it records the node
 * positions and a hide flag per node, destroys path, and places the object at node 0 heading to
 * node 1. Each tick, updateMoving lerps toward the current target node. On arrival, LOOP snaps
 * back to node 0 after the last node, while PINGPANG reverses at either end. Rotation lerps toward
 * facing each segment and is then tilted by lookAngle about world X. Subclasses replace the
 * rotation and colouring steps through the virtual methods.
 */
using UnityEngine;

public class PathMoving3D : MonoBehaviour
{
	public PathMoveType moveType;
	public GameObject path;
	public Transform moveObject;
	public float speed = 1f;
	public float lookAngle = 45f;
	
	protected Vector3[] pathNodes;
	protected bool[] pathShows;
	protected int nodeIndex;
	protected bool isForward;
	private Quaternion resRotate;
	protected Quaternion desRotate;
	protected Vector3 resPosition;
	protected Vector3 desPosition;
	private float rotateTime;
	private float rotateSpeed;
	protected float moveTime;
	protected float moveSpeed;
	
	private const float REPEAT_DELTATIME = .033f;
	
	public enum PathMoveType { LOOP, PINGPANG }
	
	public void Init()
	{
		int count = path.transform.childCount;
		pathNodes = new Vector3[count];
		pathShows = new bool[count];
		for (int i=0; i<count; i++)
		{
			Transform node = path.transform.GetChild(i);
			pathNodes[i] = node.position;
			// A node whose GameObject name ends in "hide" makes the object invisible while
			// travelling toward it.
			pathShows[i] = !node.gameObject.name.EndsWith("hide");
		}
		Destroy(path);
		
		if (count > 0)
		{
			moveObject.gameObject.SetActive(true);
			moveObject.position = pathNodes[0];
			nodeIndex = 1;
			isForward = true;
			resPosition = moveObject.position;
			desPosition = pathNodes[nodeIndex];
			resRotate = moveObject.rotation;
			desRotate = Quaternion.LookRotation(desPosition - resPosition);
			moveTime = 0f;
			rotateTime = 0f;
			moveSpeed = getDumpMoveSpeed(resPosition, desPosition);
			rotateSpeed = getDumpRotateSpeed();
			moveObject.gameObject.SetActive(pathShows[nodeIndex]);
		}
	}
	
	protected void updateMoving()
	{
		// Rotation is updated before the move, so the value passed to setRotation is the rotation
		// reached this tick and becomes the next segment's start.
		object tempRotate = updateRotation();
		moveTime += moveSpeed;
		moveObject.position = Vector3.Lerp(resPosition, desPosition, moveTime);
		if (moveTime >= 1f)
		{
			if (moveType == PathMoveType.LOOP)
			{
				nodeIndex++;
				if(nodeIndex >= pathNodes.Length)
				{
					// LOOP teleports from the last node back to node 0 without travelling that
					// segment, then heads for node 1.
					moveObject.position = pathNodes[0];
					nodeIndex = 1;
				}
			}
			else if (moveType == PathMoveType.PINGPANG)
			{
				if (isForward)
				{
					nodeIndex++;
					if(nodeIndex >= pathNodes.Length)
					{
						// With 4 nodes, reaching index 3 turns back toward index 2. Going backward
						// past index 0 turns forward toward index 1.
						nodeIndex = pathNodes.Length - 2;
						isForward = false;
					}
				}
				else
				{
					nodeIndex--;
					if(nodeIndex < 0)
					{
						nodeIndex = 1;
						isForward = true;
					}
				}
			}
			
			resPosition = moveObject.position;
			desPosition = pathNodes[nodeIndex];
			moveTime = 0f;
			moveSpeed = getDumpMoveSpeed(resPosition, desPosition);
			moveObject.gameObject.SetActive(pathShows[nodeIndex]);
			setRotation(tempRotate);
		}
	}
	
	protected virtual object updateRotation()
	{
		rotateTime += rotateSpeed;
		Quaternion tempRotate = Quaternion.Lerp(resRotate, desRotate, rotateTime);
		moveObject.rotation = tempRotate;
		moveObject.Rotate(lookAngle, 0f, 0f, Space.World);
		
		return tempRotate;
	}
	
	protected virtual void setRotation(object tempRotate)
	{
		resRotate = (Quaternion)tempRotate;
		desRotate = Quaternion.LookRotation(desPosition - resPosition);
		rotateTime = 0f;
		rotateSpeed = getDumpRotateSpeed();
	}
	
	protected float getDumpMoveSpeed(Vector3 res, Vector3 des)
	{
		// Gives the lerp fraction added per tick. At speed 1 over 3.3 units this is 0.033/3.3 =
		// 0.01, so a segment takes 100 ticks, about 3.3 s.
		return REPEAT_DELTATIME * speed / Vector3.Distance(res, des);
	}
	
	private float getDumpRotateSpeed()
	{
		// Fixed per-tick fraction, independent of the angle. At speed 1 this is 0.066, so any turn
		// finishes in about 15 ticks.
		return REPEAT_DELTATIME * speed * 2f;
	}
	
	public void updateColor(Color color)
	{
		setRendererColor(color, moveObject);
	}
	
	protected virtual void setRendererColor(Color color, Transform trans)
	{
	    Renderer render = trans.GetComponent<Renderer>();
		if (render != null)
		{
			render.material.color = color;	
		}
		
		int count = trans.childCount;
		for (int i=0; i<count; i++)
		{
			setRendererColor(color, trans.GetChild(i));
		}
	}
	
	public void OnEnable()
	{
		// Stepping starts after a 2 s delay and then repeats every REPEAT_DELTATIME seconds.
		if(pathNodes != null && pathNodes.Length > 0)
			InvokeRepeating("updateMoving", 2f, REPEAT_DELTATIME);
	}
	
	public void OnDisable()
	{
		if(pathNodes != null && pathNodes.Length > 0)
			CancelInvoke();
	}
}
