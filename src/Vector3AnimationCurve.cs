/*
 * Fits three per-axis curves through a list of points, keying each point at its share of the
 * cumulative path length so Evaluate from 0 to 1 follows the points in order. AddPoint appends and
 * rebuilds every key, and Build then smooths all tangents. Until two distinct points exist the
 * curves keep their earlier keys, which start as flat zero.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Vector3AnimationCurve
{
	public AnimationCurve x                                  = AnimationCurve.Linear (0, 0, 1, 0);
	public AnimationCurve y                                  = AnimationCurve.Linear (0, 0, 1, 0);
	public AnimationCurve z                                  = AnimationCurve.Linear (0, 0, 1, 0);
	[HideInInspector]
	public List<Vector3> points                              = new List<Vector3>();
	
	float totalDistance
	{
		get
		{
			float _distance                                  = 0;
			for(int i = 0; i < points.Count; i++)
			{
				// The clamp pairs point 0 with itself, adding zero; fewer than two points give a
				// total of 0.
				int _previousIndex                           = Mathf.Clamp(i - 1, 0, points.Count);
				_distance                                   += (points[i] - points[_previousIndex]).magnitude;
			}
			return _distance;
		}
	}

	public void AddPoint(Vector3 _pos)
	{
		points.Add(_pos);
		Build();
	}
	
	public void Build()
	{
		if (totalDistance != 0)
		{
			List<Keyframe> _x                                = new List<Keyframe>();
			List<Keyframe> _y                                = new List<Keyframe>();
			List<Keyframe> _z                                = new List<Keyframe>();

			float _distance                                  = 0;

			for(int i = 0; i < points.Count; i++)
			{
				int _previousIndex                           = Mathf.Clamp(i - 1, 0, points.Count);
				_distance                                   += (points[i] - points[_previousIndex]).magnitude;

				// Points (0,0,0), (3,0,0), (3,4,0) total 7, giving times 0, 3/7 and 1.
				float _time                                  = _distance / totalDistance;
                _x.Add(new Keyframe(_time,                      points[i].x));
                _y.Add(new Keyframe(_time,                      points[i].y));
                _z.Add(new Keyframe(_time,                      points[i].z));
			}

			x.keys                    = _x.ToArray();
			y.keys                    = _y.ToArray();
			z.keys                    = _z.ToArray();
		}

		Smooth();
	}

	public void Smooth()
	{
		if (totalDistance == 0)
			return;

		// Relies on one key per point, as Build makes.
		for(int i = 0; i < points.Count; i++)
		{
			x.SmoothTangents(i, 1);
			y.SmoothTangents(i, 1);
			z.SmoothTangents(i, 1);
		}
	}
	
	public Vector3 Evaluate(float time)
	{
		return new Vector3(
			x.Evaluate(time),
			y.Evaluate(time),
			z.Evaluate(time)
		);
	}
}
