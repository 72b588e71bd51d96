/*
 * Eases pagesRoot toward the stored position of the current help page every frame and marks that
 * page's dot with the active material.
 */
using UnityEngine;

public class gameHelp : MonoBehaviour {
	
	public int currPage = 0;
	
	public Transform pagesRoot;
	public Vector3[] pagesPositions;
	public Renderer[] pagesDots;
	public Material activeDotMaterial;
	public Material inactiveDotMaterial;
	public float scrollSpeed = 1.0f;
	private bool shouldInterpolate = true;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(shouldInterpolate){
			// Moves a fixed fraction of the remaining distance each frame, e.g. 0.02 × scrollSpeed
			// 1 covers 2%, so the scrolling slows as it nears the page.
			Vector3 newPos = Vector3.Lerp(pagesRoot.position,pagesPositions[currPage],Time.fixedDeltaTime * scrollSpeed);
			pagesRoot.position = newPos;
		}
	}
	
	public void updatePages(int pageID){
		// Four pages are assumed: 4 wraps to 0 and -1 to 3, so pagesPositions and pagesDots need
		// at least four entries.
		if(pageID > 3) pageID = 0;
		if(pageID < 0) pageID = 3;
		
		currPage = pageID;
		foreach(Renderer r in pagesDots) {
			r.material = inactiveDotMaterial;
		}
		
		pagesDots[currPage].material = activeDotMaterial;
		shouldInterpolate = true;
	}
}
