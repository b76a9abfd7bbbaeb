/*
 * Sizes and places the HUD controls once, in Awake, as fractions of cam1's visible area. HUDsetUp
 * works out the frustum height and width at distance 0.9 and derives every localPosition and
 * localScale from them, so the layout follows the field of view and aspect ratio. The move arrows
 * and their background take negative x, while the kick arrows and the fire button take positive x.
 * The tutorial objects copy the kick and fire placements exactly, so they overlay those buttons.
 */
using UnityEngine;

public class HUDcontroller : MonoBehaviour
{
	public GameObject leftMoveArrow;
	public GameObject rightMoveArrow;
	public GameObject leftKickArrow;
	public GameObject rightKickArrow;

	public GameObject fireButton;
	public GameObject leftRightButtonBg;
	public GameObject tutorialShoot;
	public GameObject tutorialLeftKick;
	public GameObject tutorialRightKick;

	public Camera cam1;

	public virtual void Awake ()
	{
		HUDsetUp ();
    }
	
	public virtual void HUDsetUp ()
	{
		float distance = 0.9f;
	    // Frustum height at depth d is 2·d·tan(fov/2). With fov 60 this gives 1.8·tan30° ≈ 1.039.
	    float vertHeight = 2.0f * distance * (Mathf.Tan (cam1.fieldOfView * 0.5f * Mathf.Deg2Rad)); 
	    // At 16:9 the width is ≈ 1.039 × 1.778 ≈ 1.848, so leftMoveArrow sits at x ≈ −0.168 and
	    // rightMoveArrow at ≈ −0.092.
	    float horzWidth = vertHeight * cam1.aspect;
        
		leftMoveArrow.transform.localPosition = new Vector3( -horzWidth/11 , -vertHeight/18, 0.2f);            
		// A z scale of 0 flattens the object, and the move arrows are twice as wide as they are
		// tall.
		leftMoveArrow.transform.localScale = new Vector3(horzWidth/25, horzWidth/50 ,0);
        
		rightMoveArrow.transform.localPosition = new Vector3(  -horzWidth/20 , -vertHeight/18, 0.2f);            
		rightMoveArrow.transform.localScale = new Vector3(horzWidth/25, horzWidth/50 ,0);
        
		// The z value 0.205 offsets the background slightly from the arrows at 0.2, so they do not
		// share a plane.
		leftRightButtonBg.transform.localPosition = new Vector3(  -horzWidth/14 , -vertHeight/18, 0.205f);            
		leftRightButtonBg.transform.localScale = new Vector3(horzWidth/25, horzWidth/25 ,0);
        
		leftKickArrow.transform.localPosition = new Vector3(  horzWidth /22  , -vertHeight/25, 0.2f);            
		leftKickArrow.transform.localScale = new Vector3(horzWidth/35, horzWidth/35 ,0);
        
		rightKickArrow.transform.localPosition = new Vector3( horzWidth/14 , -vertHeight/25, 0.2f);            
		rightKickArrow.transform.localScale = new Vector3(horzWidth/35, horzWidth/35 ,0);
        
		fireButton.transform.localPosition = new Vector3(horzWidth/17 , 0, 0.2f);            
		fireButton.transform.localScale = new Vector3(horzWidth/35, horzWidth/35 ,0);
        
		tutorialLeftKick.transform.localPosition = new Vector3(  horzWidth /22  , -vertHeight/25, 0.2f);            
		tutorialLeftKick.transform.localScale = new Vector3(horzWidth/35, horzWidth/35 ,0);
        
		tutorialRightKick.transform.localPosition = new Vector3( horzWidth/14 , -vertHeight/25, 0.2f);            
		tutorialRightKick.transform.localScale = new Vector3(horzWidth/35, horzWidth/35 ,0);
        
		tutorialShoot.transform.localPosition = new Vector3(horzWidth/17 , 0, 0.2f);
		tutorialShoot.transform.localScale = new Vector3(horzWidth/35, horzWidth/35 ,0);		
	}
}
