/*
 * Spins the four tyres during play and turns the object around Y.
 */
using UnityEngine;

public class TyreController : Singleton<TyreController>
{
    public float speed = 2f;
    
    [Header("Tyres")]
    public Transform flTyre;
    public Transform frTyre;
    public Transform blTyre;
    public Transform brTyre;

    Vector3 _targetRotation;

    void Update()
    {
        if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play)){
            // Rotation is applied per frame, so speed 2 means 2 degrees each frame.
            flTyre.Rotate(Vector3.right * speed, Space.Self);
            frTyre.Rotate(Vector3.right * speed, Space.Self);
            blTyre.Rotate(Vector3.right * speed, Space.Self);
            brTyre.Rotate(Vector3.right * speed, Space.Self);
        }
    }

    public void RotateAlongY(float angle)
    {
        // This sets the rotation rather than adding to it; an angle of 10 gives -30 degrees.
        transform.localEulerAngles = -Vector3.up * angle * 3f;
    }
}
