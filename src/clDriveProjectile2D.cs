/*
 * Moves a point from an origin to a destination over a set time, pushing it sideways along a bend
 * that starts and ends on the straight line between them. Initialize stores the endpoints, the
 * sideways distance and the duration, and resets the clock. Process must then be called once per
 * frame; it writes the result into the public position, and optionally into angle. The push is a
 * unit vector perpendicular to the path, scaled by a parabola of progress. HasLanded turns true on
 * the frame progress reaches 1, and Process then does nothing until Initialize runs again.
 */
using UnityEngine;

// Use this when you want something to move/rotate in a 
// straight line toward a destination.  But you also
// want it to first move in a different direction than
// towards that destination (but just for a little bit)
// as if being "pulled back" before being sent on its way.
// That's the "arch" part of it (like pulling back a bow).
// You can control how far off course it first goes via
// the projectileArch variable (maybe call it pullBack)
// and you can control the lerp delta by passing in a trajectory
// time in seconds.
// Basic use:
// 1.  Call Init() function passing in the right parameters
// 2.  Call Move() function every frame
public class clDriveProjectile2D  : MonoBehaviour
{
    public  Vector2 position;
    /// <summary>
    /// Progress from 0 at the start to 1 on arrival: elapsed time divided by trajectoryTime.
    /// </summary>
    public  float interpolationValue;
    /// <summary>
    /// Direction in degrees between 0 and 360, as returned by CartesianAngle.
    /// </summary>
    public  float angle;
    public  float archInterpolationValue;
    
    public  bool debugShowGizmos;

    private Vector2 origin; 
    private Vector2 destination; 
    private Vector2 currentArchVector;
    /// <summary>
    /// Unit vector perpendicular to the origin-to-destination line, set once in Initialize.
    /// currentArchVector is this vector scaled by the current push.
    /// </summary>
    private Vector2 archVector;
    
    private float   projectileArch; 
    private bool    left;
    
    private float   trajectoryTime;
    private float   projectileElapsedTime; 
    private bool    projectileActive;
    
    private bool    eagleHasLanded; 
    private bool    updateAngle;
    
    private float   debugZCamDist;
    
    // This is the value that we'll use to get the polar angle from the
    // cartesian angle because unity total sucks at doing that
    const float     _180DivPI = 57.29578f;
    
    #region "Private Functions"
    // Get a perpendicular 2d vector from 2 points
    Vector2 GetPrependicular( float x, float y, bool left )
    {
        // Swapping the components and negating one turns (x, y) into (-y, x) when left is true, a
        // quarter turn counter-clockwise. Otherwise it gives (y, -x), a quarter turn clockwise.
        // For (1, 0), left gives (0, 1).
        Vector2 prependicular;
        prependicular.x = y;
        prependicular.y = x;
        
        if( left )
        {
            prependicular.x = -prependicular.x;
        }
        else
        {
            prependicular.y = -prependicular.y;
        }
        
        return prependicular;
    }

    /// <summary>
    /// Gives the direction of (x, y) in degrees from the positive x axis, from 0 to 360, by taking
    /// an arctangent within each quadrant and adding that quadrant's base angle. For (-1, 1) the
    /// second branch gives atan(1) = 45 plus 90, so 135. Points on an axis get fixed values, and
    /// both (0, 0) and the positive x axis give 0.
    /// </summary>
    private double CartesianAngle(float x, float y)
    {
        // Polar Angle Equivalents:
        //   x  = rcos(angle)
        //   y  = rsin(angle)
        //   x2 + y2 = r2
        double  angle = 0;
            
        // For this game we do not need a negative angle, only
        // a value between 0 and 360 degrees
        if (x > 0 && y > 0)
        {
            angle = Mathf.Atan(y / x) * _180DivPI;
        }
        else if (x < 0 && y > 0)
        {
            angle = Mathf.Atan(-x / y) * _180DivPI + 90;
        }
        else if (x < 0 && y < 0)
        {
            angle = Mathf.Atan(y / x) * _180DivPI + 180;
        }
        else if (x > 0 && y < 0)
        {
            angle = Mathf.Atan(-x / y) * _180DivPI + 270;
        }
        else if (x == 0 && y > 0)
        {
            angle = 90;
        }
        else if (x < 0 && y == 0)
        {
            angle = 180;
        }
        else if (x == 0 && y < 0)
        {
            angle = 270;
        }
        else
        {
            angle = 0;
        }
            
        return angle;
    }
    #endregion

    #region "Unity Functions"
    void Awake()
    {
        projectileElapsedTime = 0;
        interpolationValue = 0; 
        projectileActive = false;
        eagleHasLanded = false;
    }

    void OnDrawGizmos()
    {
        if( debugShowGizmos == false )
        {
            return;
        }

        // Show arch point
        Gizmos.DrawLine( Camera.main.ScreenToWorldPoint( new Vector3( position.x, position.y, debugZCamDist ) ), 
                        Camera.main.ScreenToWorldPoint( new Vector3( position.x + currentArchVector.x, position.y + currentArchVector.y, debugZCamDist ) ) );

        // Show attract line
        Gizmos.DrawLine( Camera.main.ScreenToWorldPoint( new Vector3( destination.x, destination.y, debugZCamDist ) ), 
                        Camera.main.ScreenToWorldPoint( new Vector3( origin.x, origin.y, debugZCamDist ) ) );

        // Destination
        Gizmos.DrawWireSphere( Camera.main.ScreenToWorldPoint( new Vector3( origin.x, origin.y, debugZCamDist ) ), 0.5f ); 
        Gizmos.DrawWireSphere( Camera.main.ScreenToWorldPoint( new Vector3( destination.x, destination.y, debugZCamDist ) ), 0.5f );
    }
    #endregion

    public void Process()
    {
        if( projectileActive == false )
        {
            return;
        }
        
        float   deltaTime = Time.deltaTime;
        
        // Time
        projectileElapsedTime += deltaTime;
        // At 30 fps with trajectoryTime 2, each frame adds about 0.033 s, so this value rises by
        // about 0.017 per frame.
        interpolationValue = projectileElapsedTime / trajectoryTime;
        
        // Force; Done
        if( interpolationValue >= 1.0f )
        {
            // Clamping makes the last frame land exactly on destination with no sideways offset.
            // eagleHasLanded lets the end of this call switch the projectile off after position
            // has been written.
            interpolationValue = 1.0f;
            eagleHasLanded = true;
        }
        
        position = Vector2.Lerp( origin, destination, interpolationValue );
        
        // Arch point
        float   negSqr = interpolationValue * 2.0f - 1.0f;
        // Maps progress t to 1 - (2t - 1)^2, a parabola that is 0 at t = 0 and t = 1 and peaks at
        // 1 when t = 0.5. At t = 0.25, negSqr is -0.5 and the weight is 0.75, so the point sits
        // three quarters of projectileArch off the line.
        archInterpolationValue = -( negSqr * negSqr ) + 1.0f;
        // Mathf.Lerp clamps its weight to 0..1, so this runs from 0 to projectileArch. A negative
        // projectileArch bends the path to the other side.
        float   interpolatedArch = Mathf.Lerp( 0, projectileArch, archInterpolationValue );
        
        // Normalized projectile arch vector
        currentArchVector.x = archVector.x * interpolatedArch;
        currentArchVector.y = archVector.y * interpolatedArch;
        
        // Apply the arch vector to the position
        position.x += currentArchVector.x;
        position.y += currentArchVector.y;
        
        // Update the angle, if necessary.
        if( updateAngle )
        {
            Vector2     position2;
            Vector2     currentArchVector2;
            
            float       deltaPositionForAngle = 0.1f;
            
            // The heading comes from a second point 0.1 further along the same curve.
            position2 = Vector2.Lerp( origin, destination, interpolationValue + deltaPositionForAngle );
            
            // Arch point
            float   negSqr2 = ( interpolationValue + deltaPositionForAngle ) * 2.0f - 1.0f;
            float   archInterpolationValue2 = -( negSqr2 * negSqr2 ) + 1.0f;
            // Near the end t + 0.1 passes 1 and archInterpolationValue2 goes negative. Mathf.Lerp
            // clamps it to 0, and Vector2.Lerp above clamps too, so the second point sits on
            // destination with no arch.
            float   interpolatedArch2 = Mathf.Lerp( 0, projectileArch, archInterpolationValue2 );
            
            // Normalized projectile arch vector
            currentArchVector2.x = archVector.x * interpolatedArch2;
            currentArchVector2.y = archVector.y * interpolatedArch2;
            
            // Apply the arch vector to the position
            position2.x += currentArchVector2.x;
            position2.y += currentArchVector2.y;
            
            // Take the 2 points and get the xDiff and the yDiff
            float   xDiff = position2.x - position.x;
            // The difference runs from the current point to the point ahead. At t = 1 both
            // points are the destination, so CartesianAngle gets (0, 0) and returns 0.
            float   yDiff = position2.y - position.y;
            
            // Convert to polar and store.
            angle = (float)CartesianAngle( xDiff, yDiff );
        }
        
        // If the eagle has landed, then stop updating everything
        if( eagleHasLanded == true )
        {
            // From the next call on, Process returns early, so position and angle keep their final
            // values.
            projectileActive = false;
        }
    }
    
    ///////////////////////////////////////////////////////////////////////
    // Initialize
    // 
    // @param  origin_      - Where are we starting from?  Pay attention
    //                        to types; no ints for these.
    // @param  destination_ - Where do we want to be later?  Specify types.
    // @param  arch_        - How far off & perpendicular to your
    //                        "destination" direction do you want to go first
    //                        before going in a straight line towards
    //                        your destination?
    // @param  trajectoryTime_ - How long do you want your trajectory to last?
    //                           This is what you can lerp, more or less, across
    //                           to make things happen in slow motion.  This will
    //                           influence trajectory time and speed of others.
    // @param  updateAngle_ - Optional; whether you want the angle auto updated.
    //                        Unused for the eagle shot, but useful for other things
    //                        that you may not mind updating its angle every frame
    //                        while in motion toward its destination.  So this allows you
    //                        to get both - an arched projectile AND the angle.
    ///////////////////////////////////////////////////////////////////////
    public void     Initialize( Vector2 origin_, Vector2 destination_, float arch_, float trajectoryTime_, bool updateAngle_ )
    {
        origin = origin_;
        destination = destination_;
        trajectoryTime = trajectoryTime_;
        updateAngle = updateAngle_;
        position = origin_;

        // A zero duration would divide by zero in Process, so it becomes one second here.
        if( trajectoryTime == 0 )
        {
            trajectoryTime = 1;
        }

        projectileArch = arch_;
        
        // x and y differences
        float xDiff = destination.x - origin.x;
        float yDiff = destination.y - origin.y;
        
        // Turn difference into perpendicular vector for the arch
        left = true;
        // left is always true here, so for a positive arch_ the bend goes a quarter turn
        // counter-clockwise from the travel direction.
        archVector = GetPrependicular( xDiff, yDiff, left );
        // Normalizing keeps the peak sideways distance equal to arch_ however far apart the
        // endpoints are. Identical endpoints give a zero vector and no bend.
        archVector = archVector.normalized;
        
        // Get the angle, also
        angle = (float)CartesianAngle( xDiff, yDiff );
        
        archInterpolationValue = 0;
        
        // Reset variables
        projectileElapsedTime = 0;
        interpolationValue = 0; 
        
        // Calling Initialize again during flight restarts the move from origin_ with a fresh
        // clock.
        projectileActive = true;
        eagleHasLanded = false;

        // Only do if want debug gizmos
        if( debugShowGizmos == true )
        {
            // Computed only when gizmos are on at the time of this call. The stored z is reused as
            // the depth of every point OnDrawGizmos converts.
            debugZCamDist = Camera.main.ScreenToWorldPoint( new Vector3( origin.x, origin.y, 0 ) ).z;
        }
    }
    
    public bool     HasLanded()
    {
        return eagleHasLanded;
    }
}
