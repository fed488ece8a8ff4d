/*
 * Picks up a trigger-entering object tagged tagToAttach and drops it when a collider tagged
 * droptag enters. On pickup, OnTriggerEnter parents the object to this transform, tweens it to the
 * local origin, removes its Rigidbody (moving that mass onto the rope end), and changes its tag
 * and optionally its layer. Picked is static, so while any instance holds something, no instance
 * can pick up another object. The drop branch calls Detach, which returns the object to parent,
 * restores the rope mass, optionally adds a Rigidbody back, and after 0.25 s EnableBoxCollider
 * resets the released object's tag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class AttachOnCollision_QR2 : MonoBehaviour
{
    public GameObject btnDrop;
    public GameObject parent;
    public GameObject ropend;
    public GameObject pos;
    public GameObject arrow;
    public GameObject drop;
    GameObject placeBase;
    /// <summary>
    /// Static, so one value is shared by every instance; it keeps its value across scene loads
    /// unless reset.
    /// </summary>
    public static bool Picked;
    public AudioClip attachSound;
    public string tagToAttach;
    public string newtag;
    public string droptag;
    GameManager GM;
    public bool addnew_rigidboy;
    public bool oldtag = true;
    public bool add_rigidbody = true;
    public bool change_layer = true;
    public bool newparent;
    public float mass = 100;
    public bool disbale_colliders;
    public Collider pick_collider;
    public Collider drop_collider;
    public Vector3 specialTransform;
    public GameObject picked;
    public GameObject lastobject;
    public UnityEvent onAttach;
    public UnityEvent onDetach;
    /// <summary>
    /// ropend's own mass, captured in Start and restored in Detach after a pickup has overwritten
    /// it with the load's mass.
    /// </summary>
    float ropemass;
    /// <summary>
    /// The layer the picked object had before pickup, put back by Detach when change_layer is set.
    /// </summary>
    int layer;
    // Use this for initialization
    void Start()
    {
       
        // Reset here because the static flag would otherwise carry over from an earlier scene.
        Picked = false;
        GM = FindObjectOfType<GameManager>();
        if (btnDrop)
        {
            // Removes every onClick listener, including ones set in the inspector, so the button
            // has no click action from here on unless one is added later.
            btnDrop.GetComponent<Button>().onClick.RemoveAllListeners();
        }

        if (ropend)
        {
            // Requires ropend to carry a Rigidbody; read before any pickup changes its mass.
            ropemass = ropend.GetComponent<Rigidbody>().mass;
        }

    }
    /// <summary>
    /// Needs picked to be set. The object keeps its local Y; only X and Z tween, over 0.25 s, to
    /// the drop marker's local position.
    /// </summary>
    public void Detach(Transform other)
    {
        onDetach.Invoke();
        picked.transform.SetParent(parent.transform);
        picked.transform.DOLocalMoveX(other.localPosition.x, 0.25f);
        picked.transform.DOLocalMoveZ(other.localPosition.z, 0.25f);
        // This checks for a Rigidbody on this holder, not on picked. The new body gets the mass
        // recorded at pickup, or the inspector value if the object had no Rigidbody.
        if (GetComponent<Rigidbody>() && add_rigidbody)
        {
            picked.AddComponent<Rigidbody>();
            picked.GetComponent<Rigidbody>().mass = mass;
            picked.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        }
        if (addnew_rigidboy)
        {

            picked.AddComponent<Rigidbody>();
            picked.GetComponent<Rigidbody>().mass = mass;
            picked.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            ropend.GetComponent<Rigidbody>().mass = ropemass;
        }
        // Requires a BoxCollider on picked; only the first one returned is made solid again.
        picked.GetComponent<BoxCollider>().isTrigger = false;
        if (change_layer)
        {
            picked.layer = layer;
        }
        // Kept because picked is cleared next but EnableBoxCollider still needs the object 0.25 s
        // later.
        lastobject = picked;
        picked = null;

        if (ropend)
        {
            ropend.GetComponent<Rigidbody>().mass = ropemass;
        }

        if (btnDrop)
        {
            btnDrop.SetActive(false);
        }

        Picked = false;
        // Until this runs, the object still carries newtag, so it cannot trigger a new pickup
        // while its tween is moving it away.
        Invoke("EnableBoxCollider", 0.25f);
        if (drop)
        {
            drop.SetActive(false);

        }
    }
    /// <summary>
    /// Changes only the tag: tagToAttach makes the object pickable again, Untagged leaves it
    /// unpickable.
    /// </summary>
    public void EnableBoxCollider()
    {
        if (oldtag)
        {
            lastobject.tag = tagToAttach;
        }
        else
        {
            lastobject.tag = "Untagged";
        }
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag(tagToAttach) && Picked == false)
        {
            
            onAttach.Invoke();
            // Swapping the colliders means only one of the pick and drop colliders is enabled at a
            // time.
            pick_collider.enabled = false;
            drop_collider.enabled = true;
            picked = other.gameObject;
            if (!newparent)
            {
                // Remembers the object's current parent so Detach can return it there; requires
                // the object to have a parent. With newparent set, the inspector value is kept.
                parent = other.transform.parent.gameObject;
            }
            picked.transform.parent = transform;
            picked.transform.DOLocalMove(Vector3.zero, 0.25f);
            if (picked.GetComponent<Rigidbody>())
            {
                // Recorded so Detach can rebuild a Rigidbody with the same mass; the rope end
                // takes it on so the rope carries the load's weight.
                mass = picked.GetComponent<Rigidbody>().mass;
                if (ropend)
                {
                    ropend.GetComponent<Rigidbody>().mass = mass;
                }
                Destroy(picked.GetComponent<Rigidbody>());

            }
            // When set, all the object's box colliders become triggers while it is carried;
            // otherwise they are forced solid.
            if ((disbale_colliders == true))
            {

                foreach (var col in picked.GetComponents<BoxCollider>())
                {
                    col.isTrigger = true;
                }
            }
            else
            {
                foreach (var col in picked.GetComponents<BoxCollider>())
                {
                    col.isTrigger = false;
                }
            }



            Picked = true;
            if (btnDrop)
            {
                btnDrop.SetActive(true);
            }
            picked.tag = newtag;
            if (arrow)
            {
                arrow.SetActive(false);
            }
            if (drop)
            {
                drop.SetActive(true);
            }

            if (change_layer == true)
            {
                // Saved before being overwritten with this holder's layer.
                layer = other.gameObject.layer;
                other.gameObject.layer = this.gameObject.layer;
            }
        }
        else if (other.CompareTag(droptag) && Picked == true)
        {
            
            // The drop marker is hidden, and Detach then aligns the object to its position.
            pick_collider.enabled = true;
            drop_collider.enabled = false;
            other.gameObject.SetActive(false);
            Detach(other.transform);

        }
    }
    /// <summary>
    /// After 2 s, clears the shared flag and removes placeBase's Rigidbody if it has one.
    /// </summary>
    IEnumerator make_PickAgain()
    {
        yield return new WaitForSeconds(2f);
        Picked = false;
        if (placeBase.GetComponent<Rigidbody>())
        {
            Destroy(placeBase.GetComponent<Rigidbody>());
        }
    }
}
