/*
 * Spawns a SpeedCube every 0.5 s and reverses its own motion on each spawn. It shuttles back and
 * forth along the local (2, 3, 5) direction, moving about (1, 1.5, 2.5) units each half second.
 */
using UnityEngine;

    public class SpawnSpeed : MonoBehaviour
    {public GameObject SpeedCube;
        float ts;
        public int speedleft = 2;
        public int speedforward = 3;
        public int speedup = 5;
        int posneg=1;
        public float timeOfSpawn;

        // Update is called once per frame
        void Update()
        {
            ts += Time.deltaTime;
            if (ts > 0.5f)
            {
                Instantiate(SpeedCube, transform.position, transform.rotation);
                posneg = -posneg;
                ts = 0;

            }
            transform.Translate((Vector3.right * speedleft*posneg + Vector3.forward * speedforward*posneg + Vector3.up * speedup * posneg)*Time.deltaTime);
        }



    }
