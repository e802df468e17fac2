/*
 * Checks that LTBezier samples its curve evenly by arc length, with exact end points and a length
 * of 3 for four collinear control points, and that LTEvent keeps its id and the very object passed
 * as data.
 */
using UnityEngine;
using Xunit;

public class LibraryTests
{
    // Even speed along the curve, and the event carries what it was given.
    [Fact]
    public void BezierPointMovesEvenlyAlongTheCurve()
    {
        LTBezier curve = new LTBezier(new Vector3(0, 0, 0), new Vector3(0, 10, 0), new Vector3(10, 10, 0), new Vector3(10, 0, 0), 0.02f);
        Assert.Equal(new Vector3(0, 0, 0), curve.point(0f));
        Assert.Equal(new Vector3(10, 0, 0), curve.point(1f));
        float step = curve.length / 10f;
        for (int i = 0; i < 10; i++)
        {
            float chord = (curve.point((i + 1) / 10f) - curve.point(i / 10f)).magnitude;
            // A chord is never longer than the arc it spans, so each tenth may fall up to 5% short
            // of length / 10 but only 2% over it.
            Assert.InRange(chord, step * 0.95f, step * 1.02f);
        }
        LTBezier line = new LTBezier(Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0), 0.05f);
        Assert.Equal(3f, line.length, 3);
        Assert.Equal(new Vector3(1.5f, 0, 0), line.point(0.5f));

        object data = "payload";
        LTEvent e = new LTEvent(7, data);
        Assert.Equal(7, e.id);
        Assert.Same(data, e.data);
    }
}
