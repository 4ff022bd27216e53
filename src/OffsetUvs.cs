using UnityEngine;

public class OffsetUvs : MonoBehaviour {
	
	
	
	//uv texture scroll speed
	[SerializeField]float
	scrollSpeed;
	OffsetUvs
				uv;
	
	UIWidget widget;
	
	float offset;
	
	void Start()
	{
		widget = GetComponent<UIWidget>();
	}
	
	void Update()
	{
		// calculating uv value
		offset += Time.deltaTime * scrollSpeed;
		
		if (offset >= 1f)
		{
			offset = 0f;
		}
		
		//updating material offset value
		widget.drawCall.dynamicMaterial.SetTextureOffset("_MainTex", new Vector2(offset, 0f));
		
	}
}
