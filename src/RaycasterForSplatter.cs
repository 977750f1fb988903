/*
 * Casts a 1-unit ray forward each frame. When it hits an object tagged Player at a point not yet
 * in the list, it records that point and spawns a Splat just off the surface, rotated like
 * RotationObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaycasterForSplatter : MonoBehaviour
{
    public GameObject Splat;
    public GameObject RotationObject;
    List<Vector3> _points = new List<Vector3>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 forward = gameObject.transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(gameObject.transform.position, forward, out hit, 1))
        {
            if (hit.collider.gameObject.tag == "Player" && !_points.Contains(hit.point))
            {
                _points.Add(hit.point);
                Instantiate(Splat, hit.point + hit.normal * .1f, RotationObject.transform.rotation);
            }
        }
    }
}
