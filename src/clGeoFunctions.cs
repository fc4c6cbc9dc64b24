/*
 * Static 2D geometry helpers: rotating a point by an angle in degrees, and testing whether a point
 * lies in a rectangle, circle or triangle. clControlBox uses the rectangle test for its touch
 * area.
 */
using UnityEngine;

public class clGeoFunctions
{
    #region "Public static Functions"
    ////////////////////////////////////////////////////////////////
    // Function to rotate a point count clockwise by an angle around another point
    ////////////////////////////////////////////////////////////////
    public static void mRotate(float RotAng, float x, float y, ref float Nx, ref float Ny)
    {
        // Converts degrees to radians by multiplying by pi / 180.
        RotAng *= 0.0174532925F;

        float   SinA = Mathf.Sin(RotAng);
        float   CosA = Mathf.Cos(RotAng);
        
        // Rotation about (0, 0), counter-clockwise with y up: rotating (1, 0) by 90 gives (0, 1).
        Nx = x * CosA - y * SinA;
        Ny = y * CosA + x * SinA;
    }

    public static void mRotate(float RotAng, float x, float y, float ox, float oy, ref float Nx, ref float Ny)
    {
        // Shifts the point so (ox, oy) becomes the origin, rotates it, then shifts it back.
        mRotate(RotAng, x - ox, y - oy, ref Nx, ref Ny);
        Nx = Nx + ox;
        Ny = Ny + oy;
    }

    ////////////////////////////////////////////////////////////////
    // point in rect functions
    ////////////////////////////////////////////////////////////////
    public static bool mPointInRect(Vector2 aPoint, Rect aRect)
    {
        // Strict comparisons, so a point exactly on an edge is outside. mPointInCircle below
        // counts its boundary as inside.
        return (aPoint.x > aRect.xMin && aPoint.x < aRect.xMax && aPoint.y > aRect.yMin && aPoint.y < aRect.yMax);
    }
    
    public static bool mPointInRect(float aPx, float aPy, float aX, float aY, float aWidth, float aHeight)
    {
        return (aPx > aX && aPx < (aX + aWidth) && aPy > aY && aPy < (aY + aHeight));
    }

    ////////////////////////////////////////////////////////////////
    // point in circle
    ////////////////////////////////////////////////////////////////
    public static bool mPointInCircle(float pX, float pY, float cX, float cY, float cR)
    {
        float dx = cX - pX;
        float dy = cY - pY;

        return (dx*dx + dy*dy <= cR*cR);
    }

    ////////////////////////////////////////////////////////////////
    // point in triangle
    ////////////////////////////////////////////////////////////////
    private static int mOrientation(float x1, float y1, float x2, float y2, float Px, float Py)
    {
        // Sign of the cross product of the edge (x1, y1) to (x2, y2) and the vector to P. It is
        // positive when P is to the left, negative to the right, and 0 on the line.
        float   o = (x2 - x1)*(Py - y1) - (Px - x1)*(y2 - y1);

        //Points are Counter clockwise
        if (o > 0.0f)
            return 1;

        //Points are clockwise
        if (o < 0.0f)
            return -1;

        return 0;
    }

    public static bool mPointInTriangle(float Px, float Py, float x1, float y1, float x2, float y2, float x3, float y3)
    {
        // P is inside when all three edges see it on the same side, whatever the triangle's
        // winding. For (0, 0), (1, 0), (0, 1) and P = (0.2, 0.2), all three give 1.
        int a = mOrientation(x1, y1, x2, y2, Px, Py);
        int b = mOrientation(x2, y2, x3, y3, Px, Py);

        //Mixed orientations point lies outside 
        if (a * b == -1)
            return false;

        int c = mOrientation(x3, y3, x1, y1, Px, Py);

        // A zero means P lies on the line through that edge. Such cases are accepted as long as
        // the nonzero results agree in sign.
        if (a == c || c == 0)
            return true;

        if (a == 0)
            return (b*c >= 0);

        if (b == 0)
            return a*c >= 0;

        return false;
    }
    #endregion
}
