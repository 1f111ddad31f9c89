/*
 * Launches an obstacle once other code sets IsTrigger: it plays a fading sound, tweens the object
 * 20 units in a direction chosen by ObstacleName, then destroys it. The private Trigger flag makes
 * this launch run only once. OnDrawGizmos repeats the same direction choice to draw the path in
 * the editor.
 */
using DG.Tweening;
using UnityEngine;

public  class MoveObstacle : MonoBehaviour
{
	public	string   ObstacleName;
	public	int      Speed;
	public	bool     IsTrigger     = false;
	public	Vector3  Move;

	private float    MoveLength    = 20;
	private bool     Trigger       = true;
	private AudioSource soundAudio;

	void  Awake ()
	{
		soundAudio = transform.GetComponent<AudioSource> ();
		if (soundAudio != null) {
			soundAudio.Stop ();
		}
	}
	void  LateUpdate ()
	{
		if (IsTrigger) {
			if (Trigger) {
				if(soundAudio != null){
					soundAudio.volume = 0.5f;
					soundAudio.Play();
					// The volume starts at 0.5, rises to 0.6 over one second, then fades to
					// silence over two.
					soundAudio.DOFade(0.6f,1f).OnComplete(()=>{
						soundAudio.DOFade(0f,2f);
					});
				}
				Vector3 endPosition;
				if (ObstacleName == null) {
					endPosition = transform.right * MoveLength + transform.position;
				} else if (ObstacleName == "Mouse") {
					GameManager.Instance.currentMonsterName = ObstacleName;
					// Mouse moves diagonally: with right (1,0,0) and up (0,1,0), the end is
					// (-20,-20,0) from the start, about 28 units away.
					endPosition = (-transform.right - transform.up) * MoveLength + transform.position;
				} else if (ObstacleName == "Fish") {
					GameManager.Instance.currentMonsterName = ObstacleName;
					endPosition = -transform.right * MoveLength + transform.position;
				} else if (ObstacleName == "UFO") {
					GameManager.Instance.currentMonsterName = ObstacleName;
					endPosition = -transform.right * MoveLength + transform.position + Move;
				} else {
					endPosition = transform.right * MoveLength + transform.position;
				}
				// Speed is the tween's duration in seconds, so a larger value moves more slowly;
				// for example, Speed 4 covers the distance in 4 seconds.
				transform.DOMove (endPosition, Speed).SetEase (Ease.Linear).OnComplete (() => {
					Destroy (gameObject);
				});
			
				Trigger = false;
			}
		}
			
	}

	void OnDrawGizmos() 
	{
		Vector3 endPosition;
		if (ObstacleName == null) {
			endPosition = transform.right * MoveLength + transform.position;
		} else if (ObstacleName == "Mouse") {
			endPosition = (-transform.right - transform.up) * MoveLength + transform.position;
		} else if (ObstacleName == "Fish") {
			endPosition = -transform.right * MoveLength + transform.position;
		} else if (ObstacleName == "UFO") {
			endPosition = -transform.right * MoveLength + transform.position + Move;
		} else {
			endPosition = transform.right * MoveLength + transform.position;
		}
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, endPosition);
	}
}
