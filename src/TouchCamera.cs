using UnityEngine;
using System;

/// <summary>
/// Touch camera.
/// 1. 単指滑动
/// 2. 双指滑动 放大缩小
/// 3. 范围限定
/// 4. loop
/// 5. 专为2d游戏设计，与GUI层并存
/// </summary>

[RequireComponent(typeof(Camera))]
public class TouchCamera : MonoBehaviour
{
	public bool isJudgeNGUI = true;
	public float mapWidth = 1f;
	public float mapHeight = 1f;
	public float pixelPerUnit = 0.02f;
	Vector2?[] oldTouchPositions = { null, null };
	Vector2 oldTouchVector;
	float oldTouchDistance;
	float minZoom = 1f;
	float maxZoom = 20f;
	float normalZoom = 1f;
	float maxOffset = 2f;
	float minOffset = 1f;
	public float minZoomOffset = 6;
	public bool useMinMaxValue;
	// 摄像机引用
	private Camera _camera;
	private float minX;
	private float maxX;
	private float minY;
	private float maxY;
	private float horizontalExtent;
	private float verticalExtent;
	private bool loop;
	private bool zoom;
	private bool hitCollection = false;
	private bool isInit = false;
	private float speedX;
	private float speedY;
	private float friction = 0.9f;

	public Material GridMaterial;

	public event Action<float, float> onCameraMoveHandler;
	public event Action<float> onCameraZoomHandler;

	const float MaxScaleRatio = 0.85f;
	const float MinScaleRatio = 1.15f;

	bool isRepeat;      //缩放仅仅发生一次

	float aspect
	{
		get
		{
			return 1334f / 750f;
		}
	}

	void Start()
	{
		// 获取摄像机
		_camera = GetComponent<Camera>();
		float widthFitZoom = mapWidth / aspect * pixelPerUnit * 0.5f;
		normalZoom = 750 * pixelPerUnit * 0.5f;
		if (useMinMaxValue) {
			maxZoom = normalZoom;
			minZoom = normalZoom / 4;
			_camera.orthographicSize = maxZoom;
		} else {
			maxZoom = Mathf.Min (normalZoom * maxOffset, widthFitZoom);
			minZoom = normalZoom * minOffset;
			_camera.orthographicSize = normalZoom * 1.5f;
		}
		CalculateMapBounds();
	}

	void CalculateMapBounds()
	{
		verticalExtent = _camera.orthographicSize;
		horizontalExtent = _camera.orthographicSize * _camera.aspect;
		minX = horizontalExtent - mapWidth * pixelPerUnit / 2;
		maxX = mapWidth * pixelPerUnit / 2 - horizontalExtent;
		minY = verticalExtent - mapHeight * pixelPerUnit / 2;
		maxY = mapHeight * pixelPerUnit / 2 - verticalExtent;
	}

	/// <summary>
	/// 当触摸点在ngui控件上的时候，摄像机不响应
	/// </summary>
	static bool IsNGUIActive
	{
		get
		{
			if (Input.touchCount > 0)
			{
				if (UICamera.currentCamera != null)
				{
					Vector2 touchPos = Input.GetTouch(0).position;
					Ray touchRay = UICamera.currentCamera.ScreenPointToRay(touchPos);
					RaycastHit hit;
					#if UNITY_EDITOR
					Debug.DrawRay(UICamera.currentCamera.transform.position, touchRay.direction);
					Debug.Log(touchPos);
					#endif
					Physics.Raycast(touchRay, out hit);
					return UICamera.Raycast(touchPos) && hit.transform != null 
						//this layer is inputEvent layer, CameraMove will move camera self.
						&& hit.transform.gameObject.layer != 9
						&& hit.transform.gameObject.layer != 13;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
	}
    
	void Update()
	{
		//点击在NGUI的元素上，那么单一触控时摄像机不会移动
		UICamera currentCamera = UICamera.list.buffer [0];
		if (isJudgeNGUI && IsNGUIActive || !GetComponent<Collider>().enabled || (!currentCamera.useMouse && !currentCamera.useTouch)) {
			return;
		}
		UpdateTouch();
	}

	public static event Action OnDrag;

	#region touch support
	
	void UpdateTouch()
	{
		Touch[] touches = Input.touches;

		if (touches.Length == 0) // when release right buffon,frist clear.
		{
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
			loop = true;
			hitCollection = false;
			firstPosition = Vector2.zero;
			if (isInit) {
				zoom = true;
			}
		}
		else if (touches.Length == 1)		// 单指 移动camera
		{
			loop = false;
			zoom = false;
			speedX = speedY = 0;

			if (firstPosition == Vector2.zero) {
				firstPosition = touches [0].position;
			}

			if (oldTouchPositions [0] == null && oldTouchPositions [1] == null) {	//first mouse down.
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray, out hit, 100, 1 << LayerMask.NameToLayer("InCityUI")) && 
				    hit.collider.GetComponent<CollectionFlag>() != null && PlayerProxy.Instance.FTEComplete) {
					hitCollection = true;			//get item
				}
			}

			if (hitCollection) {			//mouse down's location is collectionItem , camera is not work.
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				if (Physics.Raycast(ray, out hit, 100, 1 << LayerMask.NameToLayer("InCityUI")) && 
				    hit.collider.GetComponent<CollectionFlag>() != null) {
					hit.collider.GetComponent<CollectionFlag>().OnCollection();
				}
				return;
			} else {

				if (oldTouchPositions[0]==null||oldTouchPositions[1]!=null)//第一个点击位置为空或仍有第二个点击位置时，重新赋值
				{
					oldTouchPositions[0] = touches[0].position;
					oldTouchPositions[1] = null;
				}
				else
				{
					Vector2 newPosition = touches[0].position;
					Vector3 delta = oldTouchPositions[0].Value - newPosition;
					////控制滑屏的速度
					speedX = delta.x * 1.5f;
					speedY = delta.y * 1.5f;
					oldTouchPositions[0] = newPosition;
					UpdateCameraPosition(delta);

				}
			}

		}
		else
		{	// two fingle	zoom camera
			isInit = true;

			if (oldTouchPositions [1] == null) {
				oldTouchPositions [0] = touches [0].position;
				oldTouchPositions [1] = touches [1].position;
				oldTouchVector = (oldTouchPositions [0] - oldTouchPositions [1]).Value;
				oldTouchDistance = oldTouchVector.magnitude;
			} else {
				zoom = false;
				Vector2 screen = new Vector2 (_camera.pixelWidth, _camera.pixelHeight);

				Vector2[] newTouchPositions = {
					touches [0].position,
					touches [1].position
				};
				Vector2 newTouchVector = newTouchPositions [0] - newTouchPositions [1];
				float newTouchDistance = newTouchVector.magnitude;
				transform.position += transform.TransformDirection ((oldTouchPositions [0] + oldTouchPositions [1] - screen).Value * _camera.orthographicSize / screen.y);
				_camera.orthographicSize *= (oldTouchDistance / newTouchDistance);
				if (_camera.orthographicSize > maxZoom) {
					_camera.orthographicSize = maxZoom;
				} else if (_camera.orthographicSize < minZoom) {
					_camera.orthographicSize = minZoom;
				}

				transform.position -= transform.TransformDirection ((newTouchPositions [0] + newTouchPositions [1] - screen) * _camera.orthographicSize / screen.y);
			
				oldTouchPositions [0] = newTouchPositions [0];
				oldTouchPositions [1] = newTouchPositions [1];
				oldTouchVector = newTouchVector;
				oldTouchDistance = newTouchDistance;

				CalculateMapBounds();

				if (onCameraZoomHandler != null) {
					onCameraZoomHandler(this._camera.orthographicSize);
				}
			}
		}
		
		Loop();
	}

	public void StopLoop()
	{
		loop = false;
		zoom = false;
		speedX = speedY = 0;
	}

	/// <summary>
	/// 循环方法
	/// </summary>
	void Loop()
	{
		if (loop)
		{
			if (Mathf.Abs(speedX) < 0.1 && Mathf.Abs(speedY) < 0.1)
			{
				loop = false;
			}
			speedX *= friction;
			speedY *= friction;
			Vector3 delta = new Vector3(speedX, speedY, 0);
			UpdateCameraPosition(delta,true);
		}

		if (zoom) {			//First because of zoom and offset limit
			zoom = false;
			if (Utils.Decimal (_camera.orthographicSize, 2) > Utils.Decimal (maxZoom * MaxScaleRatio, 2)) {
				if (!isRepeat) {
					return;
				}
				iTween.ValueTo (_camera.gameObject, iTween.Hash (
					"name","CameraScale",
					"from", _camera.orthographicSize, 
					"to", maxZoom * MaxScaleRatio, 
					"time", 0.3f,
					"easetype", iTween.EaseType.linear,
					"onupdate", "tweenUpdate", 
					"onupdatetarget", _camera.gameObject, 
					"oncomplete", "tweenFinished"));
			} else if (Utils.Decimal (_camera.orthographicSize, 2) < Utils.Decimal (minZoom * MinScaleRatio, 2)) {
				if (!isRepeat) {
					return;
				}
				iTween.ValueTo (_camera.gameObject, iTween.Hash (
					"name","CameraScale",
					"from", _camera.orthographicSize, 
					"to", minZoom * MinScaleRatio, 
					"time", 0.3f, 
					"easetype", iTween.EaseType.linear,
					"onupdate", "tweenUpdate", 
					"onupdatetarget", _camera.gameObject, 
					"oncomplete", "tweenFinished"));
			}
			isRepeat = false;
		}else{
			isRepeat = true;
			iTween.StopByName(_camera.gameObject,"CameraScale");
		}
	}
	/// <summary>
	/// Itween - updata target func
	/// </summary>
	public void tweenUpdate(float value){
		_camera.orthographicSize = value;
		CalculateMapBounds ();
	}
	/// <summary>
	/// Itween - on commpleted.
	/// </summary>
	void tweenFinished(){
		CalculateMapBounds ();
	}

	Vector2 firstPosition = Vector2.zero;
	/// <summary>
	/// 更新摄像机位置
	/// </summary>
	/// <param name="delta">Delta.</param>
	void UpdateCameraPosition(Vector3 delta,bool isLoop = false)
	{
		transform.position += transform.TransformDirection(delta * _camera.orthographicSize / _camera.pixelHeight * 2);
		if (onCameraMoveHandler != null) {
			onCameraMoveHandler(speedX,speedY);
		}

		if (firstPosition != Vector2.zero) {
			if (Vector2.Distance(firstPosition,oldTouchPositions[0].Value) > 24f) {
				if (OnDrag != null && !isLoop) {
					OnDrag();
				}
			}
		}
	}

	void LateUpdate()
	{
		Vector3 pos = _camera.transform.position;
		pos.x = Mathf.Clamp(pos.x, minX, maxX);
		pos.z = Mathf.Clamp(pos.z, minY, maxY);
		_camera.transform.position = pos;
	}

	void OnPostRender() {

	}
	#endregion

	public float MaxZoom
	{
		get
		{
			return maxZoom;
		}
	}

	public float MinZoom
	{
		get
		{
			return minZoom;
		}
	}

	public float NormalZoom
	{
		get
		{
			return normalZoom;
		}
	}

	public void Scale(float size)
	{
		_camera.orthographicSize = size;
		CalculateMapBounds();
	}
}
