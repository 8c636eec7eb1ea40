/*
 * Turns a turret toward the main camera every frame and fires a beam when space is held or when
 * its forward ray hits anything not tagged laserbolt. Both paths go through Fire, whose timer
 * allows at most one beam per second.
 */
using UnityEngine;

public class MuzzelFire : MonoBehaviour
{
    Vector3 dir;
    float t;
    Transform target; public GameObject beam;

    // Start is called before the first frame update
    void Start()
    {
       target= GameObject.FindWithTag("MainCamera").transform;
       
    }

    // Update is called once per frame
    void Update()
    {
        dir = target.position - transform.position;
        transform.rotation = Quaternion.LookRotation(dir);
        t += Time.deltaTime;
        if (Input.GetKey("space"))
        { Fire();
        }

        RaycastHit hit;
        // The ray is cast after aiming, so it follows the line toward the camera; the DrawRay
        // calls only show it in the Scene view.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            if (hit.collider.gameObject.tag != "laserbolt")
            {
                Fire();
                Debug.Log("Did  Hit" + hit.collider.gameObject.name);
            }


        }
        else
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
        }

    }

    public void Fire()
    {
        if (t >=1)
        {
            Instantiate(beam, transform.position, transform.rotation);
            
            t = 0;
        }

    }




}
