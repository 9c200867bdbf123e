using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Create and store the Trail points.
/// </summary>
public class TrailMaker : MonoBehaviour 
{
	// Drag the UV_Trail prefab on this field.
	public GameObject template;
	// The distance between lasts created points.
	public float beetweenPointsDistance;
	// This variable will be passed on every point to make each one individually fade-out.
	public float lifeTime;
	/// <summary>
	/// Count is not read by this class.
	/// </summary>
	public int Count;
	
	private float currentDistance;
	private Transform mTrans;
	private Transform lastSpawn;
	private TrailPoint lastPoint;
	private List<TrailPoint> deactivatedPoints;
    
    void Start()
    {
        mTrans = transform;
        deactivatedPoints = new List<TrailPoint>();
        // The first point must exist before FixedUpdate runs, since lastSpawn is read there.
        CreatePoint(mTrans.position);
    }

    void FixedUpdate()
    {
        // Distance is measured from lastSpawn, the point placed last, new or reused.
        currentDistance = Vector3.Distance(mTrans.position, lastSpawn.position);
        if (currentDistance >= beetweenPointsDistance)
        {
            UpdatePointPosition();
        }

    }

    /// <summary>
    /// Called by a point once it has faded out; it is hidden and queued for reuse.
    /// </summary>
    public void StoreOldPoint(TrailPoint point)
    {
        deactivatedPoints.Add(point);
        point.gameObject.SetActive(false);

    }

    private void UpdatePointPosition()
    {
        if (deactivatedPoints.Count > 0)
        {
            // Reuses the oldest stored point first.
            lastPoint = deactivatedPoints[0];
            deactivatedPoints.RemoveAt(0);
            lastPoint.Initialize(this);
            lastPoint.gameObject.SetActive(true);
            lastPoint.transform.position = mTrans.position;
            lastSpawn = lastPoint.transform;
        }
        else
        {
            CreatePoint(mTrans.position);
        }
    }
    // Create a trail point
    private void CreatePoint(Vector3 position)
    {
        lastSpawn = (Instantiate(template, position, Quaternion.identity) as GameObject).transform;
        lastPoint = lastSpawn.GetComponent<TrailPoint>();
        lastPoint.Initialize(this);
    }
}
