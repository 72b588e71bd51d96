/*
 * Rescales the segments of a chain so the tail reflects score progress. It reads score,
 * nextLevelPoints and boldSegment from Head when set, otherwise from CompetitiveAIHead, and all
 * three are zero if neither is set. Element 0 is never touched, and each segment's x is kept at
 * 0.75 of its y.
 */
using UnityEngine;

public class TailAdjuster : MonoBehaviour {

	public Chain chain;
	public float endSize = 0.2f;
	public float center = 0.3f;
	public Head _head;
	public CompetitiveAIHead _head_cai;
	private Color currColor;
	public Color colorA;
	public Color colorB;
	
	public PhysicsObjectWithChain physicsObjectWithChain;
	
	public Material trailMaterial;
	
	private float lastScale;
	
	public void Adjust () {
		int nextLevelPoints = 0;
		if(_head != null){
			nextLevelPoints = _head.nextLevelPoints;		
		}else if(_head_cai != null){
			nextLevelPoints = _head_cai.nextLevelPoints;			
		}
		
		int score = 0;
		if(_head != null){
			score = _head.blueScore + _head.greenScore + _head.redScore;
		}else if(_head_cai != null){
			score = _head_cai.blueScore + _head_cai.greenScore + _head_cai.redScore;
		}
		int length = chain.chainElements.Length;
		int trueLength = 0;
		if(_head != null){
			trueLength = chain.chainElements.Length - _head.boldSegment;	
		}else if(_head_cai != null){
			trueLength = chain.chainElements.Length - _head_cai.boldSegment;			
		}
		// Chains of fewer than four elements get a flat endSize on every segment after the first.
		if (length-1 < 3) {
			for(int i=(length-1); i>0; i--) {
				Vector3 scale = chain.chainElements[i].transform.localScale;
				scale.y = endSize;
				scale.x = 0.75f * scale.y;
				chain.chainElements[i].transform.localScale = scale;
			}
		} else {
			// bold segments
			int boldSegment = 0;
			if(_head != null){
				boldSegment = _head.boldSegment;		
			}else if(_head_cai != null){
				boldSegment = _head_cai.boldSegment;			
			}	
			
			// Progress is score/nextLevelPoints; with nextLevelPoints 0 the float division gives
			// infinity or NaN. Bold segments get endSize*1.5 + 0.5*progress, e.g. endSize 0.2,
			// score 50 and nextLevelPoints 100 give 0.55.
			if(trueLength > 0){
				for(int i=1;i<=boldSegment;i++){
					float currScale = endSize*1.5f +(((float)score/(float)nextLevelPoints)*(0.5f));	
										
					Vector3  scale = chain.chainElements[i].transform.localScale;
					scale.y = currScale;
					scale.x = 0.75f * scale.y;
					chain.chainElements[i].transform.localScale = scale;
				}
			}
			
			// Segments taper toward the tail by (length-i)/length. The loop walks from the tail,
			// so lastScale holds the scale of the last segment at or past centerSpot. Segments
			// before it are mirrored as 2*lastScale - currScale, shrinking again toward the head.
			float centerSpot = center*(float)(trueLength-1);
			for(int i=(length-1); i>boldSegment; i--) {
				
					if(i < centerSpot) {					
						float currScale = ((endSize+((float) score/(float)nextLevelPoints)*(0.5f))*((float)(length-i)/(float)(length)));
						Vector3 scale = chain.chainElements[i].transform.localScale;
						scale.y = lastScale*2.0f - currScale;
						scale.x = 0.75f * scale.y;
						chain.chainElements[i].transform.localScale = scale;
					} else {
						float currScale = ((endSize+((float) score/(float)nextLevelPoints)*(0.5f))*((float)(length-i)/(float)(length)));
						Vector3 scale = chain.chainElements[i].transform.localScale;
						scale.y = currScale;
						scale.x = 0.75f * scale.y;
						chain.chainElements[i].transform.localScale = scale;					
						lastScale = currScale;
					}
			}
		}
	}
}
