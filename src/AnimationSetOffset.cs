/*
 * Sets the default clip of the legacy Animation to start partway through each time the object is
 * enabled, either at a fixed fraction or at a random one.
 */
using UnityEngine;

public class AnimationSetOffset : MonoBehaviour {
	
	public float animStartTime = 0.0f;
	public bool isRandomStartTime = false;
	
	
	void OnEnable(){
		
		Animation anim = this.gameObject.GetComponent<Animation>();
		string name = anim.clip.name.ToString();
		
		if(isRandomStartTime){
			animStartTime = Random.Range(0.0f,1.0f);
		}
		
		// animStartTime is a fraction of the clip, so 0.5 on a 4-second clip starts it at 2
		// seconds.
		anim[name].time = animStartTime * anim.clip.length;
		
	}
}
