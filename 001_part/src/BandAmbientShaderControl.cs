/*
 * Swings the x of the material's _QOffset between bendXval and -bendXval, flipping bendStart at
 * each end, and holds still while the isPause preference is 1.
 */
using UnityEngine;

public class BandAmbientShaderControl : MonoBehaviour
{
	public bool bendStart;
	public float bendTimer;
	public float bendXval;
	
	public virtual void Start()
    {
		bendStart = false;
		bendTimer = 0;
		bendXval = 0.2f;
	}
	
	public virtual void Update()
    {
		if(PlayerPrefs.GetInt("isPause")==1) return;
		if(bendStart)
		{
			// At 0.001 per frame a sweep takes about 1000 frames; Lerp clamps at 1, so the end
			// value holds until the comparison below matches.
			bendTimer+=0.001f;
			this.transform.renderer.material.SetVector("_QOffset", new Vector4(Mathf.Lerp(bendXval, -bendXval, bendTimer),0,0,0));
			if(this.transform.renderer.material.GetVector("_QOffset")==new Vector4(-bendXval,0,0,0))
			{
				bendStart = false;
				bendTimer = 0;
			}
		}
		
		else
		{
			bendTimer+=0.001f;
			this.transform.renderer.material.SetVector("_QOffset", new Vector4(Mathf.Lerp(-bendXval, bendXval, bendTimer),0,0,0));
			if(this.transform.renderer.material.GetVector("_QOffset")==new Vector4(bendXval,0,0,0))
			{
				bendStart = true;
				bendTimer = 0;
			}
		}
	}
}
