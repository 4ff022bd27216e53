/*
 * Runs a two-second player boost. Boost turns on the blur tween and particles, plays a sound and
 * sets the Boost animator flag. It also shows the effect object, pulls the camera back by
 * camOffset and sets Boost mode. CoolDown, invoked two seconds later, reverses each step using the
 * animator Boost stored, so it relies on a prior Boost call.
 */
using UnityEngine;

public class CarBoostController : MonoBehaviour {

	public const int MAX_BOOST_COUNT = 3; 
	
	public float BoostFactor {
		get {
			return boostFactor; 
		}
	}
	
	public int BoostCount {
		
		get {
			return boostCount; 
		}
		set {
			
			// Values above MAX_BOOST_COUNT are ignored and the old count is kept, so setting 4
			// leaves it unchanged.
			if(value > MAX_BOOST_COUNT) {
				return; 
			}
			
			boostCount = value; 
		}
	}
	
	[SerializeField] private Transform boostEffect; 
	[SerializeField] private float boostFactor;
	
	[SerializeField, Range(0f, MAX_BOOST_COUNT)] private int boostCount = MAX_BOOST_COUNT; 

	[SerializeField] private float camOffset = 2f; 
	private CameraFollow camScript; 

	[SerializeField]
	private ParticleEmitter motionBlurEffect; 
	[SerializeField]
	private TweenColor motionBlur;

	private CarController carScript;
	
	private Animator carAnim; 
	
	// Use this for initialization
	void Start () {
		carScript = GetComponent<CarController>();
		camScript = Camera.main.GetComponent<CameraFollow>(); 

		boostEffect.gameObject.SetActive(false); 

		// Whatever was assigned in the inspector is replaced by the TweenColor on the object
		// tagged Blur.
		motionBlur = GameObject.FindGameObjectWithTag("Blur").GetComponent<TweenColor>();
	}

	public void Boost(Animator playerAnim) 
	{
		motionBlur.PlayForward();
		motionBlurEffect.emit = true; 
		SoundHandler._instance.Play("Sounds/SFX/boost", false, 1.0f, false);
		
		carAnim = playerAnim; 
		carAnim.SetBool("Boost", true); 
		
		boostEffect.gameObject.SetActive(true); 
		camScript.BoostCameraEffect(camOffset); 
		
		// Invoke uses scaled time, so during slow motion the boost lasts longer in real seconds.
		Invoke("CoolDown", 2f); 
		
		carScript.currentMode = CarController.CarMode.Boost; 
	}
	
	private void CoolDown() {
		motionBlur.PlayReverse();
		motionBlurEffect.emit = false; 
		
		carAnim.SetBool("Boost", false); 

		boostEffect.gameObject.SetActive(false); 
		
		// The camera recomputes its goal from its current distance, so returning by -camOffset may
		// not land exactly where it started.
		camScript.BoostCameraEffect(-camOffset); 
		
		carScript.currentMode = CarController.CarMode.Normal; 
	}
}
