/*
 * Moves the transform along a unit heading each MyUpdate and steers that heading toward the
 * requested direction. It also turns the z rotation toward the heading at a capped rate. Speed is
 * set from a 0–1 ratio, can be nudged upward up to a cap, and can be restored to the last
 * ratio-based value.
 */
using UnityEngine;

public class ControllersBased : MonoBehaviour
{
    private float previousSpeed;
    public float radius = 0.0f;

    public Vector3 _direction = Vector3.up;

    private Vector3 tempDirection = Vector3.up;

    // How fast will the object turn
    private float TurnRate = 750f;

    private float MoveDecay = 0.96f;

    // Point where player has started touch on screen
    protected Vector3 startTouchPoint;
    // Angle between start touch point and finish touch point
    public float AngleForward = 0;

    // Angle we want to rotate to
    private float TargetForward = 0;
    /***********speed*****************/
    // How fast will the player rotate?
    private float angularRotationSpeed = 10f, idleSpeed = 0.001f,
        speed = 3, MIN_SPEED = 3f, MAX_SPEED = 7f;
    public Vector3 direction
    {
        get { return _direction; }
        // The setter only stores the normalized target. _direction moves toward it gradually
        // inside MyUpdate.
        set { tempDirection = value.normalized; }
    }

    public void SetPlayerDirection(Vector3 dir)
    {
        direction = dir.normalized;
    }

    public void resetPlayerDirection()
    {
        _direction = Vector3.up;
        tempDirection = Vector3.up;
        AngleForward = 0f;
    }
    public virtual void MyUpdate () {
        
        // Blends in the target with weight deltaTime × angularRotationSpeed, which is 0.2 at 0.02s
        // and 10. Renormalizing keeps movement speed independent of the blend.
        _direction = (_direction + tempDirection * Time.deltaTime * angularRotationSpeed).normalized;

        // Subtracting 90 makes straight up (0,1) read as 0°. A heading of (1,0) gives -90, which
        // mod maps to 270.
        TargetForward = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg - 90;

        Vector3 pos = transform.position;
        pos += _direction * speed * Time.deltaTime;
        transform.position = pos;

        if (AngleForward != mod(TargetForward,360f))
        {
            float delta = Mathf.DeltaAngle(AngleForward, TargetForward);

            // Each frame turns at most TurnRate × deltaTime, 15° at 0.02s, in the shorter
            // direction given by DeltaAngle.
            float moveAmount = Mathf.Min(Mathf.Abs(delta), TurnRate * Time.deltaTime) * Mathf.Sign(delta);

            AngleForward += moveAmount;

            AngleForward = mod(AngleForward, 360f);
        }

        transform.localEulerAngles = new Vector3(0f, 0f, AngleForward);
    }

    /// <summary>
    /// Floored modulo, so the result lies in [0, b) even for negative a. For example, mod(-90, 360)
    /// = 270.
    /// </summary>
    float mod(float a, float b) {
        return (a - b * Mathf.Floor(a / b));
    }

    public void RotateTowards(float target)
    {
        TargetForward = target;
    }

    //for power up
    public void setSpeedByRatioToOne(float ratio)
    {
        // Ratio 0 gives 3, 1 gives 7 and 0.5 gives 5. The result is saved so resetSpeed can return
        // to it.
        speed = MIN_SPEED + (MAX_SPEED - MIN_SPEED) * ratio;
        previousSpeed = speed;
    }

    public void setAngularRotationSpeed(float speedToSet)
    {
        angularRotationSpeed = speedToSet;
    }

    /// <summary>
    /// Adds 0.005 per call but never exceeds 1.5 times the player's current speed.
    /// </summary>
    public void incrementSpeed()
    {
        speed += 0.005f;
        if(speed > GameManager.instance.player.speed*1.5f)
        {
            speed = GameManager.instance.player.speed * 1.5f;
        }
    }

    public void resetSpeed()
    {
        speed = previousSpeed;
    }

    /// <summary>
    /// Drifts straight up at idleSpeed and holds the rotation at zero, ignoring the heading.
    /// </summary>
    public void idleUpdate()
    {
        Vector3 pos = transform.position;
        pos += Vector3.up * idleSpeed * Time.deltaTime;
        transform.position = pos;
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }
}
