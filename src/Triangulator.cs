/*
 * Splits a simple 2D polygon into triangles by ear clipping and returns vertex indices, three per
 * triangle. The constructor copies the points. Triangulate orders the indices so the signed area
 * is positive, then repeatedly cuts off a convex corner whose triangle contains no other remaining
 * vertex, until fewer than three vertices remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class Triangulator
{
    #region Private Fields

    private List<Vector2> m_points = new List<Vector2>();

    #endregion Private Fields

    #region Public Constructors

    public Triangulator(Vector2[] points)
    {
        m_points = new List<Vector2>(points);
    }

    #endregion Public Constructors

    #region Public Methods

    public int[] Triangulate()
    {
        List<int> indices = new List<int>();

        int n = m_points.Count;
        // Fewer than three points produce an empty array.
        if (n < 3)
            return indices.ToArray();

        int[] V = new int[n];
        // A positive area keeps the input order; otherwise the order is reversed so the convexity
        // test can assume a single winding. A zero area, such as collinear points, also takes the
        // reversed branch.
        if (Area() > 0)
        {
            for (int i = 0; i < n; i++)
                V[i] = i;
        }
        else
        {
            for (int i = 0; i < n; i++)
                V[i] = (n - 1) - i;
        }

        int nv = n;

        //  remove nv-2 Vertices, creating 1 triangle every time
        int count = 2 * nv;   /* error detection */
        // Starting v at nv-1 makes the first window centre on V[0].
        int u, w, v = nv - 1;
        // Example: for the square (0,0),(1,0),(1,1),(0,1), the area is 1, so V=[0,1,2,3]. Corner
        // 3,0,1 is convex and empty, so it is emitted and V becomes [1,2,3]. Then 1,2,3 is emitted
        // and nv drops to 2. If 2*nv windows in a row fail, the triangles found so far are
        // returned in emitted order, without the reversal below.
        for (int m = 0; nv > 2; )
        {
            // if we loop, it is probably a non-simple polygon
            if ((count--) <= 0)
            {
                //** Triangulate: ERROR - probable bad polygon!
                return indices.ToArray();
            }

            //  three consecutive vertices in current polygon, <u,v,w>
            u = v; if (nv <= u) u = 0;     // previous
            // Indices wrap to 0 at nv, so the three-vertex window walks round the shrinking ring.
            v = u + 1; if (nv <= v) v = 0;     // new v
            w = v + 1; if (nv <= w) w = 0;     // next

            if (Snip(u, v, w, nv, V))
            {
                int a, b, c, s, t;

                // true names of the vertices
                a = V[u]; b = V[v]; c = V[w];

                // output Triangle
                indices.Add(a);
                indices.Add(b);
                indices.Add(c);

                m++;

                // remove v from remaining polygon
                for (s = v, t = v + 1; t < nv; s++, t++)
                    V[s] = V[t];
                // After a cut, slot v holds the vertex that followed the removed one, so the next
                // window starts from there.
                nv--;

                // resest error detection counter
                count = 2 * nv;
            }
        }

        // Reversing the whole list flips each triangle's vertex order and the order of the
        // triangles; the square above yields 3,2,1,1,0,3.
        indices.Reverse();

        return indices.ToArray();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Shoelace formula: half the sum of cross products of consecutive points, wrapping from the
    /// last point to the first. It is positive for counter-clockwise order with y up; the square
    /// above gives 1.
    /// </summary>
    private float Area()
    {
        int n = m_points.Count;

        float A = 0.0f;
        int p, q;

        for (p = n - 1, q = 0; q < n; p = q++)
        {
            Vector2 pval = m_points[p];
            Vector2 qval = m_points[q];
            A += (pval.x * qval.y) - (qval.x * pval.y);
        }
        return (A * 0.5f);
    }

    /// <summary>
    /// Accepts corner u,v,w as an ear only if two conditions hold. The turn at v must be convex for
    /// the positive-area order by at least Mathf.Epsilon. No other remaining vertex may lie inside
    /// or on the triangle.
    /// </summary>
    private bool Snip(int u, int v, int w, int n, int[] V)
    {
        int p;
        var pointU = m_points[V[u]];
        var pointV = m_points[V[v]];
        var pointW = m_points[V[w]];

        // This cross product is twice the triangle's signed area; zero or a negative value means a
        // straight or reflex corner.
        if (Mathf.Epsilon > (((pointV.x - pointU.x) * (pointW.y - pointU.y)) - ((pointV.y - pointU.y) * (pointW.x - pointU.x))))
            return false;

        for (p = 0; p < n; p++)
        {
            if ((p == u) || (p == v) || (p == w))
                continue;

            var P = m_points[V[p]];
            if (InsideTriangle(pointU, pointV, pointW, P))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Tests P against each edge with a cross product; if all three are non-negative, P is inside
    /// or on an edge of a counter-clockwise A,B,C. For A(0,1), B(0,0), C(1,0) and P(1,1), the
    /// values are 1, 1 and -1, so P is outside.
    /// </summary>
    private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P)
    {
        float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
        float cCROSSap, bCROSScp, aCROSSbp;

        ax = C.x - B.x; ay = C.y - B.y;
        bx = A.x - C.x; by = A.y - C.y;
        cx = B.x - A.x; cy = B.y - A.y;
        apx = P.x - A.x; apy = P.y - A.y;
        bpx = P.x - B.x; bpy = P.y - B.y;
        cpx = P.x - C.x; cpy = P.y - C.y;

        aCROSSbp = ax * bpy - ay * bpx;
        cCROSSap = cx * apy - cy * apx;
        bCROSScp = bx * cpy - by * cpx;

        // Using >= means a point on an edge, or a duplicate vertex, blocks the ear.
        return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
    }

    #endregion Private Methods
}
