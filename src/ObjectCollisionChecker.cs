using UnityEngine;

/// <summary>
/// Sits on a piece of cargo: tells the zones whether it rests on the truck bed, and fails the
/// mission when it falls to the ground while checking is on.
/// </summary>
public class ObjectCollisionChecker : MonoBehaviour
{
    // Off until a loading zone's OnTriggerExit turns it on, so cargo on the ground before loading
    // fails nothing.
    public static bool CheckCollisionNow;
    public static bool MissionFailed;
    public static bool CollidingWithTerrain;

    void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag.Equals("DamperBed"))
            CollisionDetector.Colliding = true;
        else if (col.collider.tag.Equals("Terrain") && CheckCollisionNow)
        {
            CollidingWithTerrain = true;
            MissionFailed = true;
        }
    }
    void OnCollisionStay(Collision col)
    {
        OnCollisionEnter(col);
    }
    void OnCollisionExit(Collision col)
    {
        if (col.collider.tag.Equals("DamperBed"))
            CollisionDetector.Colliding = false;
    }
}
