/*
 * Reacts when this block enters a trigger tagged TruckDetect: it moves into the trigger's parent
 * and tweens to the inspector-set local position and rotation over 1 s.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class BlockDetectingTruck : MonoBehaviour
{
    public float Px;
    public float Py;
    public float Pz;

    public float Rx;
    public float Ry;
    public float Rz;

    public GameObject next;
    public bool isLast;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TruckDetect"))
        {
            transform.parent = other.transform.parent;
            transform.DOLocalMove(new Vector3 (Px, Py, Pz), 1f);
            transform.DOLocalRotate(new Vector3(Rx, Ry, Rz), 1f);
            // For every block except the last, this reveals the next block's first child and
            // enables its collider. The last block instead hides the detector's renderer and
            // completes the level after 3 s.
            if (!isLast)
            {
                next.transform.GetChild(0).gameObject.SetActive(true);
                next.GetComponent<BoxCollider>().enabled = true;

            }
            else
            {
                other.transform.GetComponent<Renderer>().enabled = false;
                StartCoroutine(CompleteMyLevel());
            }

           
        }
    }

    IEnumerator CompleteMyLevel()
    {
        yield return new WaitForSeconds(3f);
        GameManager.Instance.LevelComplete();
    }
}
