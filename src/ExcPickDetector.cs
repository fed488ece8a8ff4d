/*
 * Runs a two-tree loading task on the excavator bucket's trigger. A tree-tagged object that enters
 * is parented to the bucket and tweened into a set pose while the arm lifts. Entering a DropPoint
 * while carrying sets the tree down at that point's parent and lowers the arm. The first drop
 * enables tree2 and sets islast. The second drop starts NextTask, which fades the screen and hands
 * control from the excavator to the truck.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ExcPickDetector : MonoBehaviour
{

    public GameObject Arm;
    public GameObject tree;
    public GameObject Lamp;
    public GameObject treeDropPoint;
    public GameObject LampDropPoint;
    public GameObject pickedtree;
    public GameObject tree2;
    public GameObject Fader;
    public GameObject truck;
    public GameObject Excatavtor;
    public GameObject ExcavatorCam;
    public GameObject TruckCam;
    public GameObject tree1;
    public GameObject InternalTrees;
    public GameObject Arrows;
    public GameObject CompactControlls;
    public GameObject RuntimeInst;

    public bool isTree;
    public bool isLamp;
    public bool ispicked;
    public bool islast;

    void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("Tree")) 
        {
            // Hides the tree's first child (its marker) once it is grabbed.
            other.transform.GetChild(0).gameObject.SetActive(false);  
            isTree = true;  
            ispicked = true;
            other.transform.parent = transform;
            other.transform.DOLocalMove(new Vector3(0.22f, 0.31f, -0.41f),1f);
            other.transform.DOLocalRotate(new Vector3(-75.611f, -106.967f, -2.08f), 1f);
            Arm.transform.DOLocalRotate(new Vector3(-17.57f, -0.032f, 0.043f), 1f);
            pickedtree = other.gameObject;
            // Untagged so the carried tree cannot be grabbed again.
            other.tag = "Untagged";
        }

        if (other.CompareTag("DropPoint")) 
        {
            // Drop points are ignored unless a tree is being carried.
            if (ispicked == true) 
            {
                other.gameObject.SetActive(false);
                pickedtree.transform.parent = other.transform.parent;
                Arm.transform.DOLocalRotate(new Vector3(16f, -0.032f, 0.043f), 1f);
                pickedtree.transform.DOLocalMove(new Vector3(0.03f, 1.379976f, 0.000227696f),1f);
                // The tree rotates while moving to an offset above the spot, then settles at the
                // parent's origin once the rotation completes.
                pickedtree.transform.DOLocalRotate(new Vector3(49.983f, 24.185f, 82.47701f),1f).OnComplete(()=>
                {
                    pickedtree.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1f);
                });
                ispicked = false;
                if (islast == false)
                {
                    tree2.GetComponent<BoxCollider>().enabled = true;
                    tree2.transform.GetChild(0).gameObject.SetActive(true);
                    islast = true;
                    // The drop point was hidden above; it is re-enabled so the second tree can be
                    // dropped at the same spot.
                    other.gameObject.SetActive(true);
                }
                else
                {
                    StartCoroutine(NextTask());
                }
               
            }
        }
    }
    /// <summary>
    /// Timeline: after 1 s fade in, wait 2 s while the screen is covered, swap vehicles and
    /// cameras, then after 3 s more fade out and show the instruction.
    /// </summary>
    IEnumerator NextTask()
    {
        yield return new WaitForSeconds(1f);
        Fader.GetComponent<Animator>().SetBool("FadeIn", true);
        yield return new WaitForSeconds(2f);
        tree1.SetActive(false);
        tree2.SetActive(false);
        // The truck becomes drivable and unfrozen, while the excavator loses input and is fully
        // frozen by its Rigidbody constraints.
        truck.GetComponent<RCC_CarControllerV3>().canControl = true;
        truck.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        Excatavtor.GetComponent<RCC_CarControllerV3>().canControl = false;
        Excatavtor.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        ExcavatorCam.SetActive(false);                                                 
        CompactControlls.SetActive(false);
        TruckCam.SetActive(true);
        // The truck camera is pointed at the truck and follows it from a distance of 10.
        TruckCam.GetComponent<FollowCamera>().target = truck.transform;
        TruckCam.GetComponent<FollowCamera>().distance = 10f;
        InternalTrees.SetActive(true);
        yield return new WaitForSeconds(3f);
        Arrows.SetActive(true);
        Fader.GetComponent<Animator>().SetBool("FadeIn",false);
        Fader.GetComponent<Animator>().SetBool("FadeOut",true);
        RuntimeInst.SetActive(true);
        // Requires the first child of RuntimeInst to carry a UI Text component.
        RuntimeInst.transform.GetChild(0).transform.GetComponent<Text>().text = "Go to the Factory now";
        
    }
}
