/*
 * Moves a spawn point back and forth within x ±10 and y ±3 and spawns a rock on a timer, with one
 * faster burst after the first spawn.
 */
using UnityEngine;

    public class SpawnPointRotate : MonoBehaviour
    {public float speed=1;
        public Transform target;
        public float verticalSpeed = 2f;
        /// <summary>
        /// Starting at -8 delays the first spawn by 8 s plus timeBtwnEnemies.
        /// </summary>
        public float t=-8;
        public float interval=1f;
        public float timeBtwnEnemies;
        public float largerEnemy=1, smallerEnemy=8;
        public GameObject rock; public int succession=1;
        public int n=0;
        float firstTimeBtwnEnemies;
        Vector3 offSet;

        // Start is called before the first frame update
        void Start()
        {
        firstTimeBtwnEnemies = timeBtwnEnemies;
        }

        // Update is called once per frame
        void Update()
        {t += Time.deltaTime;
            if (t >= timeBtwnEnemies)
            {
                SpawnEnemies();
                t = 0;
                n++;

            }
            // With timeBtwnEnemies 3, interval 1 and succession 3, spawns come at 11, 12 and 13 s,
            // and then the 3 s gap returns. n is never reset, so the burst happens only once; with
            // the default succession of 1 it never happens.
            if (n > 0 && n < succession)
            {
                timeBtwnEnemies = interval;
            }
            if (transform.position.x > 10)
            {
                speed = -speed;
            }
            if (transform.position.x < -10)
            {
                speed = -speed;
            }
        if (transform.position.y > 3 || transform.position.y < -3)
        {
            verticalSpeed = -verticalSpeed;
        }
        else if (n >= succession)
        {
            // Once the burst is over and y is inside ±3, the original gap is restored.
            timeBtwnEnemies = firstTimeBtwnEnemies;
        }

        transform.Translate(Vector3.left* Time.deltaTime * speed, 0);
        transform.Translate(Vector3.up * Time.deltaTime * verticalSpeed,0);
    }

        void SpawnEnemies()
        {
            Instantiate(rock, transform.position, Quaternion.identity);
        }
    }
