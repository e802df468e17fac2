/*
 * Approximates arc-length travel along a cubic Bezier curve. The constructor samples the curve at
 * steps of precision and records the running chord lengths. point then maps a 0-to-1 fraction of
 * that length to a curve parameter before evaluating the curve.
 */
using UnityEngine;

public class LTBezier
{
    public float length;

    private Vector3 a;
    private Vector3 aa;
    private Vector3 bb;
    private Vector3 cc;
    private float len;
    private float[] arcLengths;

    public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision)
    {
        this.a = a;

        // These expand the Bernstein form so the curve is aa t^3 + bb t^2 + cc t + a, which
        // bezierPoint evaluates by Horner's rule.
        this.aa = -a + 3f * (b - c) + d;
        this.bb = 3f * (a + c) - 6f * b;
        this.cc = 3f * (b - a);

        // For example, precision 0.1 gives len 10, eleven table entries and ten segments.
        this.len = 1f / precision;
        this.arcLengths = new float[(int)len + 1];
        this.arcLengths[0] = 0f;

        Vector3 ov = a;
        Vector3 v;
        float clen = 0f;
        for (int i = 1; i <= this.len; i++)
        {
            v = this.bezierPoint(i * precision);
            clen += (ov - v).magnitude;
            this.arcLengths[i] = clen;
            ov = v;
        }
        this.length = clen;
    }

    private float map(float u)
    {
        float targetLength = u * this.arcLengths[(int)this.len];

        int low = 0;
        int high = (int)this.len;
        int index = 0;
        while (low < high)
        {
            // This finds the first sample at or past the target length; stepping back one and
            // interpolating linearly then gives a parameter between samples.
            index = low + ((int)((high - low) / 2f) | 0);
            if (this.arcLengths[index] < targetLength)
            {
                low = index + 1;
            }
            else
            {
                high = index;
            }
        }

        if (this.arcLengths[index] > targetLength)
        {
            index--;
        }
        if (index < 0)
        {
            index = 0;
        }
        return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / this.len;
    }

    private Vector3 bezierPoint(float t)
    {
        return ((this.aa * t + this.bb) * t + this.cc) * t + this.a;
    }

    public Vector3 point(float t)
    {
        return this.bezierPoint(this.map(t));
    }
}
