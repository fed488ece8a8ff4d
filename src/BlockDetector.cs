/*
 * Acts as a placement slot that takes the object tagged Connect when it enters. It strips that
 * object's joint and Rigidbody, untags it, and tweens it into the slot's parent at an
 * inspector-set pose. When the rotation finishes, Animat is shown, and then either the next slot
 * and block are enabled or the level completes after 3 s.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class BlockDetector : MonoBehaviour
{
    public GameObject Animat;
    public GameObject Next;
    public GameObject NextBlock;
    public float Px;
    public float Py;
    public float Pz;
    
    public float Rx;
    public float Ry;
    public float Rz;

    public bool isLast;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Connect")) 
        {
            Destroy(other.transform.GetComponent<CharacterJoint>());
            Destroy(other.transform.GetComponent<Rigidbody>());
            other.transform.GetChild(0).gameObject.SetActive(false);
            // Untagging stops the placed object from setting off this slot or any later slot
            // again.
            other.tag = "Untagged";
            // The slot hides itself and turns off its collider, so it fires only once.
            transform.GetComponent<Renderer>().enabled = false;
            transform.GetComponent<BoxCollider>().enabled = false;
            other.transform.parent = transform.parent;
            other.transform.DOLocalMove(new Vector3(Px, Py, Pz), 1f);
            // Both tweens last 1 s, so this callback runs once the object is fully seated.
            other.transform.DOLocalRotate(new Vector3(Rx, Ry, Rz), 1f).OnComplete(()=> 
            {
                Animat.SetActive(true);
                if (!isLast)
                {
                    Next.SetActive(true);
                    // Only an object tagged Connect is accepted, so tagging NextBlock makes it the
                    // next one to place.
                    NextBlock.tag = "Connect";
                    NextBlock.transform.GetChild(0).gameObject.SetActive(true);
                }
                else 
                {
                    StartCoroutine(CompleteMyLevel());
                }
                
            }); 
        }
    }

    IEnumerator CompleteMyLevel()
    {
        yield return new WaitForSeconds(3f);
        GameManager.Instance.LevelComplete();
    }
    
}
