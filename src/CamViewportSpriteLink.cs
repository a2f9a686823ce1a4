/*
 * Fits this camera's viewport rect to where an NGUI sprite sits on screen, once at start. It
 * projects the sprite's position and a second point through the UI camera. That second point is
 * offset by the sprite's scaled size. The difference between the two projections becomes the
 * rect's width and height.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CamViewportSpriteLink : MonoBehaviour {
	public UISprite spriteLink;
	public UICamera camUI;
	// Use this for initialization
	void Start () {
		SyncToSprite();
	}
	
	private void SyncToSprite(){
		
		Vector3 viewportPoint = camUI.camera.WorldToViewportPoint(spriteLink.transform.position);
		
		// The sprite's size is multiplied by the root's scale to get world units. The far corner
		// lies up and right of the sprite's position, which becomes the rect's lower-left corner.
		float width_r = spriteLink.width * spriteLink.root.transform.localScale.x;
		float height_r = spriteLink.height * spriteLink.root.transform.localScale.y;
		float xCoord = spriteLink.transform.position.x  + width_r;
		float yCoord = spriteLink.transform.position.y  + height_r;  
		
		Vector3 viewportPoint2 = camUI.camera.WorldToViewportPoint(new Vector3(xCoord, yCoord, spriteLink.transform.position.z));
		

		camera.rect = new Rect(viewportPoint.x, viewportPoint.y,
			viewportPoint2.x - viewportPoint.x, //width
			viewportPoint2.y - viewportPoint.y//height
			);
		
	}
}
