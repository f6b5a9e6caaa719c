/*
 * Applies renderQueue to each renderer material, plus an optional sorting layer and order, at
 * Start and every frame while isupdate is set.
 */
using UnityEngine;

public class DepthAdjust : MonoBehaviour {

	public bool setorder;
	public int sortingOrder;

	public bool setLayer;
	public string sortingLayerName="Default";

	public int renderQueue=4000;
	public bool isupdate=true;
	void Start()
	{
		SetDepth();
	}
	
	void Update()
	{
		if(isupdate)
			SetDepth();
	}
	
	public void SetDepth()
	{
		Renderer render = GetComponent<Renderer>();
		Material[ ] materials = render.materials;
		// With zero materials the loop body never runs, so the sorting layer and order also stay
		// unchanged.
		foreach (var mat in materials)
		{
			if(setLayer)
				render.sortingLayerName = sortingLayerName;
			if(setorder)
				render.sortingOrder = sortingOrder;
			
			mat.renderQueue = renderQueue;
		}
	}
}
