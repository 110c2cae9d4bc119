/*
 * Turns a list of control points into a polyline on an N-point Bezier curve; Ball uses it to build
 * the iTween flight path. Only x and y are blended, so every point has z = 0.
 */
using System.Collections.Generic;
using UnityEngine;
public class BezierPath : MonoBehaviour
{
    private Vector3 endPos;

    /// <summary>
    /// 创建指定个数的贝塞尔曲线点
    /// </summary>
    /// <param name="anchorpoints">贝塞尔阶数，这里不能有重复，如果3个阶数需要是初始点 + 2个点，4个阶数则需要是初始点 + 3个点，0,0  0,5  5,5  5,0将形成U形图</param>
    /// <param name="pointsAmount">绘制曲线的点个数，数目越大，曲线越平滑</param>
    /// <returns></returns>
    public static List<Vector3> CreateBezierPoints(List<Vector3> anchorpoints, int pointsAmount)
    {
        List<Vector3> pointsCache = new List<Vector3>();

        for (int i = 0; i < pointsAmount; i++)
        {
            // t runs from 0 up to (pointsAmount-1)/pointsAmount. With 60 points the last t is
            // 59/60, so the final sample lies just short of the last anchor.
            Vector3 p1 = MultiPointBezier(anchorpoints, i / (float)pointsAmount);

            pointsCache.Add(p1);
        }
        return pointsCache;
    }

    /// <summary>
    /// N阶贝塞尔曲线获取某个时间点的点位
    /// </summary>
    /// <param name="points">贝塞尔曲线阶数</param>
    /// <param name="t">时间，范围：0到1，0是开始，1是结束</param>
    /// <returns></returns>
    static Vector3 MultiPointBezier(List<Vector3> points, float t)
    {
        int n = points.Count;
        float x = 0;
        float y = 0;

        //贝塞尔公式
        for (int i = 0; i < n; i++)
        {
            Vector3 p = points[i];
            // Bernstein form: point i is weighted by C(n-1, i)·(1-t)^(n-1-i)·t^i. With 3 points
            // that gives (1-t)², 2t(1-t) and t².
            x += p.x * Mathf.Pow(1 - t, n - 1 - i) * Mathf.Pow(t, i) * erxiangshi(n - 1, i);
            y += p.y * Mathf.Pow(1 - t, n - 1 - i) * Mathf.Pow(t, i) * erxiangshi(n - 1, i);
        }
        return new Vector3(x, y, 0);
    }

    //二项式系数
    static float erxiangshi(int start, int end)
    {
        // Computes the binomial coefficient C(start, end) as a falling product over end!. Example:
        // C(2, 1): up = 2, down = 1, result 2. If end is 0 the loop is skipped and the result is
        // 1.
        float up = 1;
        float down = 1;
        while (end > 0)
        {
            up *= start;
            down *= end;
            start--;
            end--;
        }
        return up / down;
    }

}
