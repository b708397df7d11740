/*
 * Draws a Bézier curve through the control Transforms every frame. It copies their positions,
 * samples _Smooth + 1 points by recursive pairwise interpolation (De Casteljau), and hands the
 * points to the LineRenderer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    //贝塞尔曲线
    public Transform[] Transforms;
    Vector3[] path;
    private float maxNumber;
    public int _Smooth = 10;
    private List<Vector3> tweenPath = new List<Vector3>();
    public LineRenderer LineRenderer;
    void Awake()
    {

        // The divisor is fixed at Awake. If _Smooth changes later, the sample count changes but t
        // then runs to _Smooth/maxNumber instead of 1.
        maxNumber = _Smooth;

    }

    // Update is called once per frame
    void Update()
    {
        path = new Vector3[Transforms.Length];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = Transforms[i].position;
        }

        tweenPath.Clear();
        // With _Smooth 10 there are 11 samples, at t = 0, 0.1, …, 1.
        for (int j = 0; j <= _Smooth; j++)
        {

            tweenPath.Add(GetBezierPath(path, j, maxNumber)[0]);

        }

        LineRenderer.positionCount = tweenPath.Count;
        LineRenderer.SetPositions(tweenPath.ToArray());
    }

    Vector3[] GetBezierPath(Vector3[] array, int pointNumber, float maxNumber)
    {
        if (array.Length == 1)
        {
             return array;
        }

        Vector3[] arrayTemp = new Vector3[array.Length - 1];
        for (int i = 0; i < arrayTemp.Length; i++)
        {

           
            // Each call shrinks the array by one point. With 3 control points and t = 0.5, the two
            // midpoints are interpolated again at 0.5 to give the single curve point.
            arrayTemp[i] = Vector3.Lerp(array[i], array[i + 1], pointNumber / maxNumber);

        }

        return GetBezierPath(arrayTemp, pointNumber, maxNumber);
    }
}
