/*
 * Moves a balloon each frame with its built-in gravity switched off, pushing it down or up with a
 * fixed force chosen by the first set gas flag (O2, then CO2, then He). It starts the pop
 * animation once it reaches maxBallonHeight or touches an object tagged Fire. It destroys the
 * object once the animator enters any of the three dead states.
 */
using UnityEngine;

namespace AssemblyCSharp {
/// <summary>
/// This class implements the balloon's behaviour concerning its float (caused by different gas gravitation) and its explosion.
/// </summary>
public class BallonPop : MonoBehaviour {

	public float maxBallonHeight = 7.5f; 
	public float maxVelocity = 5;
	private Animator anim;
	public bool isO2;
	public bool isCO2;
	public bool isHe;
	private bool exploding;
	private  GameObject audioManager;
	
	/// <summary>
	/// Hashes of the three pop end states, compared with the current state's nameHash to decide
	/// when to remove the balloon.
	/// </summary>
	private static int popState_o2 = Animator.StringToHash("Base.balloon_o2_dead");
	private static int popState_he = Animator.StringToHash("Base.balloon_he_dead");
	private static int popState_co2 = Animator.StringToHash("Base.balloon_co2_dead");
			
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		anim.SetBool("Explode",exploding);
		audioManager = GameObject.FindGameObjectWithTag ("AudioManager");
	}

	// Update is called once per frame
	void Update () {

		rigidbody.useGravity = false;
		if (isO2) {
			// Force is only added while vertical speed is below maxVelocity, which caps it: with
			// maxVelocity 5, a balloon falling at 5.2 gets no push that frame.
			if (Mathf.Abs(rigidbody.velocity.y) < maxVelocity) {
				rigidbody.AddForce(0,-9.81f,0);
			}
		} 
		
		else if (isCO2) {
			if (Mathf.Abs(rigidbody.velocity.y) < maxVelocity) {
				rigidbody.AddForce(0,-15f,0);
			}
		}

		else if (isHe) {
			if (Mathf.Abs(rigidbody.velocity.y) < maxVelocity) {
				rigidbody.AddForce(0,5f,0);
			}
		}
		
		AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
		
		if (state.nameHash == popState_o2 || state.nameHash == popState_he || state.nameHash == popState_co2) {
			Destroy (gameObject);
		}
		
		if (transform.position.y >= maxBallonHeight) {
			exploding = true;
			anim.speed=1;
			anim.SetBool ("Explode",exploding);
		}
	}
	 
	private void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "Fire") {
			audioManager.GetComponent<AudioManager>().PlayBallonPopSound();
			exploding = true;
			anim.speed=1;
			anim.SetBool ("Explode",exploding);
		}
	}
}
}
