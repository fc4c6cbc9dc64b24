/*
 * Scales a sprite's transform along X or Y to show a value in 0..1, interpolating between
 * scaleEmpty and scaleFull.
 */
using UnityEngine;

public class clMenuGauge : MonoBehaviour
{
	//auxiliary
	public enum GAUGE_TYPE {
		HORIZONTAL,
		VERTICAL
	}

	//Editor config
	public GameObject target;
	public GAUGE_TYPE gaugeType;

	public float value;
	public float scaleEmpty;
	public float scaleFull = 1.0f;

	private SpriteRenderer sprite;

	public bool debugPingPongValue;

    void Awake(){
		// Uses target's SpriteRenderer when target is set, otherwise this object's own.
		sprite = target == null ? gameObject.GetComponent<SpriteRenderer>() : target.GetComponent<SpriteRenderer>();

		if(sprite == null)
			Debug.Log("ERROR: No target sprite assigned, or the gameobject does not have a sprite renderer component!");
	}

	void UpdateGauge(){
		// Example: scaleEmpty 0.2, scaleFull 1 and value 0.5 give 0.6. The other two axes keep
		// their current scale.
		float size = Mathf.Lerp(scaleEmpty, scaleFull, value);

		if(gaugeType ==  GAUGE_TYPE.HORIZONTAL)
			sprite.transform.localScale = new Vector3(size, sprite.transform.localScale.y, sprite.transform.localScale.z);
		else
		sprite.transform.localScale = new Vector3(sprite.transform.localScale.x, size, sprite.transform.localScale.z);
	}

	public void SetValue(float val){

		// Clamps to 0..1, so SetValue(1.5) shows a full gauge.
		if(val > 1.0f)
			value = 1.0f;
		else if(val < 0.0f)
				value = 0;
		else
			value = val;

		UpdateGauge();
	}
}
