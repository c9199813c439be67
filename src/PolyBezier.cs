/*
 * Turns the BezierComplex curve into a list of roughly evenly spaced waypoints on Awake,
 * optionally draws them with a LineRenderer in Start, and answers nearest-waypoint, total-length
 * and position-by-distance queries from that list. All queries rely on Awake having filled
 * _waypoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class PolyBezier : MonoBehaviour
{
	public BezierComplex bezier = new BezierComplex();
	
	public bool _visualizeWaypointsInEditor;
	[HideInInspector]
	public float t;
	public float _minWaypointDistance = 1.0f;
	
	
	[HideInInspector]
	public List<Vector3> _waypoints;
	
	private float m_length;
	
	// Use this for initialization
	void Awake () {
		_makeQuidistantWaypoints();
	}
	
	void Start ()
	{
		if(GetComponent<LineRenderer>())
		{
		LineRenderer line = GetComponent<LineRenderer>();
		int count = 300;
		// A fractional step, rounded to the nearest waypoint, so that the points run from the first
		// waypoint to the last.
		float step = (_waypoints.Count - 1) / (count - 1f);
		int k = 0;
		line.SetVertexCount(count);
		line.SetWidth(35f,35f);
		for (float i = 0; i < _waypoints.Count; i += step)
		{
			if(k >= count)
			{
			break;
			}
			line.SetPosition(k,_waypoints[(int)(i + 0.5f)]);
			k++;
		}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(_visualizeWaypointsInEditor)
		{
		_debugDraw();
		}
	}
	
	private void _debugDraw()
	{
		//draw waypoints
		for(int i = 0; i < _waypoints.Count - 1; i++)
		{
			Vector3 p1 = _waypoints[i];
			Vector3 p2 = _waypoints[i + 1];
			
			Debug.DrawLine(p1,p2,new Color(Random.value, Random.value, Random.value, 1));
		}
		
	}
	
	public int _getNearestWaypoint(Vector3 pos)
	{
		float dist = float.MaxValue;
		int index = 0;
		
		for(int i = 0; i < _waypoints.Count; i++)
		{
			Vector3 p = _waypoints[i];
			float d = Vector3.Distance(p,pos);
			// Strict < keeps the first of equally near waypoints; an empty list yields 0.
			if(d < dist)
			{
				dist = d;
				index = i;
			}
		}
		return index;
	}
	
	public float _length()
	{
		// Cached after the first nonzero result; with fewer than two waypoints the sum stays 0 and
		// is recomputed on each call.
		if(m_length > 0)
		{
			return m_length;
		}
		
		float l = 0;
		
		for(int i = 0; i < _waypoints.Count - 1; i++)
		{
			l += Vector3.Distance(_waypoints[i],_waypoints[i+1]);
		}
		
		m_length = l;
		
		return m_length;
	}
	
	public Vector3 _getPosition(float distance)
	{
		// Maps distance to an index by its share of the total length, e.g. 100 waypoints, length
		// 50, distance 25 gives index 50; out-of-range results clamp to the first or last
		// waypoint.
		float length = distance / _length();
		int step = (int) (_waypoints.Count * length);
		
		if(step < 0)
			step = 0;
			
		if(step > _waypoints.Count - 1)
			step = _waypoints.Count - 1;
			
		Vector3 p = _waypoints[step];
		
		return p;
	}
	
	private void _makeQuidistantWaypoints()
	{
		_waypoints = new List<Vector3>();

		// Samples about a million parameter values and keeps a point only once it is at least
		// _minWaypointDistance from the last kept one, which yields near-equal spacing.
		float step = 0.000001f;
		for(float f = 0; f <= 1- step; f+= step)
		{
			Vector3 p = bezier.GetPointAtTime(f);
			if(_waypoints.Count == 0)
			{
				_waypoints.Add(p);
			}
			else
			{
				Vector3 lastPoint = _waypoints[_waypoints.Count - 1];
				
				float dist = Vector3.Distance(lastPoint,p);
				if(dist >= _minWaypointDistance)
				{
					_waypoints.Add(p);
				}
			}
		}
		
	}
}
