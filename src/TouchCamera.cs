using UnityEngine;

/// <summary>
/// One finger pans and two fingers pan, rotate and zoom an orthographic camera. Touch positions
/// from the previous frame are kept so each frame applies only the change since then.
/// </summary>
public class TouchCamera : MonoBehaviour {
	// Opération sur les Vector2
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private Vector2?[] oldTouchPositions = {
		null,
		null
	};
	
	private void Update(){
		if(Input.touchCount == 0){
			// Si aucun touché n'est fait, réinitialisation
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
		}
		else if(Input.touchCount == 1){
			// Going from two fingers down to one resets tracking, so the first frame after any
			// change in touch count only records positions and the camera does not jump.
			if(oldTouchPositions[0] == null || oldTouchPositions[1] != null){
				// Si un seul point de touché est fait, enregistrement du variable sous forme à deux.
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = null;
			}
			else {
				Vector2 newTouchPosition = Input.GetTouch(0).position;
				
				// Trouver la différence entre les deux touchés pour changer la position de la caméra (ce qui donnera un effet mobile)
				transform.position += transform.TransformDirection(((Vector2) oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f);
				oldTouchPositions[0] = newTouchPosition;
			}
		}
		else {
			if(oldTouchPositions[1] == null) {
				// Si deux touchés sont fait, enregistre le position des touchés.
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = Input.GetTouch(1).position;
				oldTouchVector = (Vector2) (oldTouchPositions[0] - oldTouchPositions[1]);
				oldTouchDistance = oldTouchVector.magnitude;
			}
			else {
				Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);
				Vector2[] newTouchPositions = {
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
				Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
				float newTouchDistance = newTouchVector.magnitude;
				
				// Find difference from the old middle to the new middle to change camera's position
				transform.position += transform.TransformDirection((Vector3) ((oldTouchPositions[0] + oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));
				
				// Rotate and zoom around the center
				transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.Deg2Rad));
				// The ratio is old over new distance. Spreading the fingers from 200 to 400 px
				// halves the size, which zooms in.
				GetComponent<Camera>().orthographicSize *= (oldTouchDistance / newTouchDistance);
				
				// Find difference from the old middle to the new middle to change camera's position
				transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y);
				
				oldTouchPositions[0] = newTouchPositions[0];
				oldTouchPositions[1] = newTouchPositions[1];
				oldTouchVector = newTouchVector;
				oldTouchDistance = newTouchDistance;
			}
		}
	}
}
