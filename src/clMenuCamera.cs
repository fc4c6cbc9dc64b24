/*
 * Sets up the menu camera. Awake registers it in clGameRefs, and Start computes the view width and
 * height from its orthographic size, using the main camera's aspect to detect one narrow screen
 * shape.
 */
using UnityEngine;

public class clMenuCamera : MonoBehaviour
{

	public static bool isGalaxyS8Plus;

  private bool 						pEnabled;
	private	Transform				        pTransform;
  [HideInInspector]
	public	Camera					        pCamera;

	[HideInInspector]
	public	stViewSizeInfo	pViewSize;

	[HideInInspector]
	public	enAR			pAR;

  public enum enAR
  {
    Square,
    Wide
  };

public struct stViewSizeInfo
{
 public float pWidth;
 public float pHeight;
}

	public void mSetViewSize()
	{
		float aspect = clGameRefs.pMainCamera.pScript.pCamera.aspect;

		// Needs clGameRefs.pMainCamera to be assigned first, which the main camera's Awake does.
		// An aspect from 0.48 to 0.49 forces size 5.6 and sets the static flag, and the view size
		// below uses that possibly changed size.
		if (aspect >= 0.48f && aspect <= 0.49f)
		{
			isGalaxyS8Plus = true;
			Debug.Log("galaxy s8+ detected");
			pCamera.orthographicSize = 5.6f;
		}

		pViewSize.pHeight = 2 * pCamera.orthographicSize;
		pViewSize.pWidth  = pViewSize.pHeight * pCamera.aspect;


	}

	void Awake()
	{
		pTransform					=	transform;
		pCamera						=	GetComponent<Camera>();

		GameObject aObject			=	GameObject.Find("MenuCamera");
		clGameRefs.pMenuCamera		=	new clGenericHolder<clMenuCamera>();
		clGameRefs.pMenuCamera.mAssign(ref aObject);
	}

static public bool isIphoneX = false;

	void Start()
	{

		 float aspect = pCamera.aspect / clGameDefs.cASPECT_RATIO;

          aspect = (aspect - 1) * 2;

		mSetViewSize();
	}

	//////////////////////
	//	Update
	//
	void Update()
    {
    
	}
}
