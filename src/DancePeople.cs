/*
 * Makes a crowd figure dance at a random heading and animation offset. WalkToTarget then sends it
 * along a list of points: it walks each leg, rises on the last one and deactivates itself at the
 * end.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {
    public string[] danceArray;

    public Transform[] walkPoints;

    public int nowPoint = 0;

	// Use this for initialization
	void Start () {

        transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        PlayDance();
    }
	
    void PlayDance()
    {
        GetComponent<Animator>().Play("dance", -1, Random.Range(0, 0.9f));
    }

    public bool walkToTarget;
    public void WalkToTarget(Transform[] points) {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        // A figure on the positive local-x side of the last point starts from the second-to-last
        // point. Otherwise it is moved to the first point's X and Z and dropped onto whatever a
        // downward raycast hits.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0) {
            nowPoint = walkPoints.Length - 2;
        } else {
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit)) {
                transform.position = hit.point;
            }
        }
       
    }

    private void SetSpeed() {
        GetComponent<Animator>().speed = 1;
    }

	// Update is called once per frame
	void Update () {
        if (walkToTarget) {
            // Gets the yaw toward the current point by setting forward temporarily and keeping
            // only the y angle. It then restores the rotation, so RotateTowards can turn at most
            // 300 degrees per second.
            var oldRota = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;
            var newRota = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = oldRota;

            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(newRota), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1f * Time.deltaTime);
            if (nowPoint == walkPoints.Length - 1) {
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }

            // Arrival is tested on the XZ plane within 0.3 units, so the height gained on the
            // final leg does not block it.
            if (Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(walkPoints[nowPoint].position.x,walkPoints[nowPoint].position.z)) < 0.3f) {
                nowPoint++;
                if (nowPoint == walkPoints.Length-1) {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                if (nowPoint == walkPoints.Length) {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
        }
	}
}
