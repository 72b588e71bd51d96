/*
 * Drives a segmented body. Start links each element to the one before it as its chainParent and
 * lays the elements out once. Update then advances a shared sway clock and asks the elements, in
 * index order, to follow their parents. Optional wing transforms copy the head, middle and last
 * segments. AddChainElement grows the array and reruns Start to relink the elements.
 */
using UnityEngine;

[RequireComponent (typeof (TailAdjuster))]
public class Chain : MonoBehaviour
{

    public ChainElement[] chainElements;

    public Transform parent;

    public float flow = 0; 
    public float flowAmplitude = 0.02f;
    public float flowFrequency = 5;
    
    public float firstThirdSegmentsStiffness = 0.25f;

    public Head head;

    public Transform headWings;
    public Transform middleWings;
    public Transform tailWings;

    private Vector3 lastPos = Vector3.zero;
    public float countingTime;

    private bool firstStart = true;

	void Start () 
    {
        // The layout starts from the character's position when one exists, otherwise from the last
        // stored position.
        Vector3 chainPos = lastPos;
        if (Character.instance != null && Character.instance.transform != null)
        {
            chainPos = Character.instance.transform.position;
            lastPos = chainPos;
        }
        
        chainPos.y -= 1;
        
        if (chainElements.Length > 0)
        {
            chainElements[0].chainParent = parent;
            chainElements[0].chain = this;
            chainElements[0].index = 0;
            chainElements[0].name = "Tail 0";
            chainElements[0].transform.parent = transform;

            // The first element is placed only when this object carries a Head; otherwise it keeps
            // its current position.
            if (GetComponent<Head>() != null)
            {
                chainElements[0].transform.position = chainPos;
                head = chainElements[0].GetComponent<Head>();
            }
        }

        for (int i = 1; i < chainElements.Length; i++)
        {
            chainElements[i].chainParent = chainElements[i-1].transform;
            chainElements[i].chain = this;
            chainElements[i].index = i;
            chainElements[i].name = "Tail " + i;
            chainElements[i].transform.parent = transform;
            // The elements are laid out one step back and one step down per segment only on the
            // first Start, so a relink from AddChainElement keeps the current positions.
            if (firstStart)
            {
                chainPos.z += 1;
                chainPos.y -= 1;

                chainElements[i].transform.position = chainPos;
            }
        }
        firstStart = false;
	}

	void Update () 
    {
        if (GUIScript.instance && GUIScript.instance.isPaused)
            return;

        flow = flowAmplitude * Mathf.Sin (flowFrequency * Time.realtimeSinceStartup);
        // ChainElement reads this clock to phase its sway, so it has to advance before the
        // elements update in this loop.
        countingTime += flowFrequency*Time.deltaTime;
        // Ascending order matters because each element follows its predecessor's position, so the
        // parents must move first in the same frame.
        for (int i = 0; i < chainElements.Length; i++)
        {
            chainElements[i].updatePosition();
            if ((headWings != null) && (i == 0))
            {
                headWings.position = chainElements[i].transform.position;
                headWings.rotation = chainElements[i].transform.rotation;
            }
            if ((middleWings != null) && (i == chainElements.Length/3))
            {
                // The middle wings blend 75% toward the segment three places nearer the head,
                // clamped at the head: with 10 elements, i = 3 and j = 0.
                int j = i - 3;
				if(j < 0){ j=0;}
                middleWings.position = chainElements[i].transform.position;
                middleWings.rotation = Quaternion.Lerp(chainElements[i].transform.rotation, chainElements[j].transform.rotation, 0.75f);
            }
            if ((tailWings != null) && (i == chainElements.Length-1))
            {
                tailWings.position = chainElements[i].transform.position;
                tailWings.rotation = chainElements[i].transform.rotation;
            }
        }
    }

    /// <summary>
    /// Add new chain element at the tool of chain.
    /// </summary>
    /// <param name="chainElement">Chain element.</param>
    public void AddChainElement(ChainElement chainElement)
    {
        ChainElement[] chainElementsNew = new ChainElement[chainElements.Length + 1];
        // Copies all but the old last element: [A,B,C] plus X becomes [A,B,X,C], so the new
        // element sits just before the tail end.
        for (int i = 0; i < chainElementsNew.Length - 2; i++)
        {
            chainElementsNew[i] = chainElements[i];
        }
        chainElementsNew[chainElementsNew.Length - 2] = chainElement;
        chainElementsNew[chainElementsNew.Length - 1] = chainElements[chainElements.Length - 1];
        
        chainElements = chainElementsNew;

        // Rerunning Start rewires chainParent and index for the new order; firstStart is already
        // false, so no positions are reset.
        Start();
    }
}       
