/*
 * Drives one enemy car as a per-frame state machine keyed on currState. CalculateDistance
 * re-chooses the state from the distance to the player: the car cruises when far, shoots in
 * AttackFar, swerves at the player in AttackNear, then drifts back toward prevLane once Bashed.
 * Sideways motion lerps x toward currLanePos, which LaneUpdate derives from currLane, while
 * FixedUpdate pushes the body forward with the player's throttle divided by speedController.
 * Health loss, traffic and obstacles set Dead, which Update turns into a single EnemyDead call
 * followed by a delayed deactivation.
 */
using UnityEngine;

public class AIController : MonoBehaviour {

	public enum AICarState 
	{
		None, 
		MovingForward, 
		AttackNear, 
		AttackFar, 
		ChangeLane, 
		GotHit,
		Bashed, 
		Dead
	}; 

	public enum AICarLane
	{
		Lane1 = 1,
		Lane2 = 2, 
		Lane3 = 3
	}; 

	private AICarSpawner aiCarSpawner; 

	private CarController car; 
	/// <summary>
	/// Divides the forward force in FixedUpdate and eases toward slowSpeed, so a larger value means
	/// a slower car; at 2 the push is half of what it is at 1.
	/// </summary>
	private float speedController = 1.0f; 
	
	private float xPos; 
	private float currLanePos; 
	
	private Animator enemyAnim; 
	
	public bool enemyDead = false;
	
	/// <summary>
	/// Lower distance bound for AttackFar; nearer than this the car may switch to AttackNear
	/// instead of shooting.
	/// </summary>
	private float minDistance = 10.0f; 
	private float throttleForce; 
	
	private ShootController shootControl; 
	private float lastShotTime; 
	private float reloadTime = 1.0f; 
	
	private bool changingLane = false; 
	/// <summary>
	/// Set by AttackPlayer after a swerve. While it is true the car cannot re-enter AttackNear and
	/// can become Bashed; it is cleared once the car is more than 3 sideways and within 5 in z of
	/// the player.
	/// </summary>
	private bool changing = false; 
	
	/// <summary>
	/// Filled by the forward raycast in Update; IsChangingLane reads its distance in the same
	/// frame.
	/// </summary>
	RaycastHit hit;
	int random; 
	
	private float health = 1.0f; 
	private float damage = 0.5f; 
	
	private bool isDeadByTraffic = false; 
	private bool isDeadByObstacle = false; 
	
	public AIController.AICarLane laneToAvoid; 
	public bool hitDetect = false;     
	public bool isShootingCar = false;

	private float someTime = 2.0f;

	private UIManager uimanagerScript; 

	[SerializeField] private Transform aiHealthBar; 

	// Use this for initialization
	void OnEnable () {

		// OnEnable runs on every pooled reactivation, so a DestroyCar still pending from the
		// previous life is cancelled before the state, health, mesh and health bar are reset.
		CancelInvoke("DestroyCar"); 

		laneChangingSpeed = Random.Range(0.5f, 1.0f); 

		// Stops the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		
		currState = AIController.AICarState.MovingForward; 
		AIHealth = 1.0f; 
		enemyDead = false; 
		
		rigidbody.useGravity = false; 
		
		// Puts the first child back at the car's own origin before the car is reused.
		transform.GetChild(0).localPosition = Vector3.zero; 		
		
		uimanagerScript = GameObject.Find("UIManager").GetComponent<UIManager>(); 
		
		carDamageControl = GetComponent<CarDamageController>(); 
		carDamageControl.ChangeMesh(CarDamageController.damage_types.noDamage); 
		
		isDeadByTraffic = false; 
		isDeadByObstacle = false; 

		aiHealthBar.parent.gameObject.SetActive(true); 

		UpdateHealthBar(); 
	}
	
	void OnBecameInvisible() 
	{
		// Off screen slowSpeed drops to 0; OnBecameVisible restores a random 0.8 to 1.5 only if it
		// is still 0, so a value set in between is kept.
		slowSpeed = 0.0f; 
	}
	
	void OnBecameVisible() 
	{
		if(slowSpeed == 0.0f) {
			
			slowSpeed = Random.Range(0.8f, 1.5f); 
		}
	}
	
	// Use this for initialization
	void Start () {
		
		changingLane = false; 
		currState = AIController.AICarState.MovingForward; 
		// Start runs once per instance, unlike OnEnable, so these lookups survive pooling; the
		// Player-tagged object must carry both CarController and AICarSpawner.
		car = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>(); 
		
		// Mass ratio that scales the player's throttle; an enemy of 1500 against a player of 1000
		// gives 1.5, so the heavier body gets proportionally more force.
		forceFactor = rigidbody.mass/car.rigidbody.mass; 
		
		enemyAnim = GetComponentInChildren<Animator>();
		
		aiCarSpawner = GameObject.FindGameObjectWithTag("Player").GetComponent<AICarSpawner>(); 
		
		shootControl = GetComponent<ShootController>(); 
		enemyAnim.SetBool("isDead", false); 
	}
	
	void LateUpdate()  {
		
		// Runs after all Update movement, so lane lerps and collisions can never leave the car
		// more than 1.5 beyond the outer lane centres at ±4.5.
		transform.position = new Vector3(
			Mathf.Clamp(transform.position.x, -6f, 6f),
			transform.position.y,
			transform.position.z
		); 
	}
	
	// Update is called once per frame
	void Update () {

		// CalculateDistance comes first in most branches because it may change currState for the
		// next frame.
		switch(currState) {
			
		case AIController.AICarState.MovingForward : 
			
			CalculateDistance(); 
			LaneUpdate(); 
			MoveForward(); 
			
			break; 
			
		case AIController.AICarState.AttackNear :
			
			CalculateDistance(); 
			AttackPlayer();
			LaneUpdate(); 
			break; 
			
		case AIController.AICarState.AttackFar : 
			CalculateDistance(); 
			ShootCar(); 
			MoveForward(); 
			
			// The lane the car shot from is recorded here, and PrevLanePos later steers a Bashed
			// car back to it.
			prevLane = currLane; 
			
			break; 
			
		case AIController.AICarState.GotHit: 
			
			MoveForward(); 
			LaneUpdate(); 
			break; 
			
		case AIController.AICarState.Dead : 
			
			// The enemyDead guard and the switch to None make death handling run exactly once; no
			// branch runs afterwards.
			if(!enemyDead) {

				// Only health-loss deaths count toward carsBashed; traffic and obstacle wrecks do
				// not.
				if(!isDeadByTraffic && !isDeadByObstacle) {

					uimanagerScript.carsBashed += 1; 
				}
				
				EnemyDead(); 
				
				slowSpeed = 100.0f; 
				currState = AIController.AICarState.None; 
			}
			
			break; 
			
		case AIController.AICarState.Bashed : 
			
			CalculateDistance(); 
			AvoidPlayer(); 
			
			break; 
		}
		
		// Hit and obstacle animations are driven by bools, so they are cleared as soon as the
		// Animator enters a transition, which makes each clip play only once.
		if(enemyAnim.IsInTransition(0)) {
			
			enemyAnim.SetBool("hitLeft", false); 
			enemyAnim.SetBool("hitRight", false); 
			enemyAnim.SetBool("hitBack", false); 
			
			enemyAnim.SetBool("hitLeft2", false); 
			enemyAnim.SetBool("hitRight2", false); 
			
			enemyAnim.SetBool("hitLeft3", false); 
			enemyAnim.SetBool("hitRight3", false); 
			
			enemyAnim.SetBool("isObstacle1", false); 
			enemyAnim.SetBool("isObstacle2", false); 
			enemyAnim.SetBool("isObstacle3", false); 
		}

		Vector3 fwd = transform.forward;

		// Looks 70 units ahead. For ObstacleP or Traffic it calls AvoidLane with the car's own
		// lane, which forces a switch, but only once the car is within 0.2 of its lane centre.
		if (Physics.Raycast (transform.position, fwd, out hit, 70f)) {

			if(hit.collider.transform.tag.Equals("ObstacleP") || hit.collider.transform.tag.Equals("Traffic")) {
				
				if(!IsChangingLane(transform.position.x)){
					AvoidLane ((int)currLane); 		
				}
			}
		}
	}
	
	private void ChangeLane() {
		
		// Maps x to a lane: (-6, -3) gives Lane1, [-3, 1) gives Lane2 and [1, 6) gives Lane3; x of
		// exactly -6 or 6 leaves currLane unchanged.
		if(transform.position.x > -6.0f && transform.position.x < -3.0f) {
		
			currLane = AIController.AICarLane.Lane1; 
		}
		else if(transform.position.x >= -3.0f && transform.position.x < 1.0f) {
		
			currLane = AIController.AICarLane.Lane2;
		}
		else if(transform.position.x >= 1.0f && transform.position.x < 6.0f) {
		
			currLane = AIController.AICarLane.Lane3;
		}
	}
	
	private void LaneUpdate() {
		
		// A currLane outside the three named values leaves currLanePos at its previous target.
		switch(currLane) {
		
		case AIController.AICarLane.Lane1 : 
			currLanePos = -4.5f; 
			break; 
		
		case AIController.AICarLane.Lane2 : 
			currLanePos = 0.0f; 
			break; 
			
		case AIController.AICarLane.Lane3 : 
			currLanePos = 4.5f; 
			break; 
		}
	}
	
	public float PrevLanePos {
		
		get {
			
			// Any prevLane other than Lane1 or Lane2 yields 4.5.
			if(prevLane == AICarLane.Lane1) {
				return -4.5f; 
			}
			
			else if(prevLane == AICarLane.Lane2) {
				return 0.0f; 
			}
			
			else {
				return 4.5f; 
			}
		}
	}
	
	private void EnemyDead() {
		
		enemyDead = true; 
		
		// carsBashed has already been raised in Update, so slow motion starts on every second
		// bashed kill while the player is alive; a count of 4 triggers it and 3 does not.
		if (uimanagerScript.carsBashed % 2 == 0 && !isDeadByTraffic && !isDeadByObstacle && !car.isDead) {
			
			SlowMotion(); 
			car.TurnOnSlowMotionCam(); 
		}
		
		if (isDeadByTraffic) 
		{
			enemyAnim.SetBool("isDead", true); 
			SoundHandler._instance.Play("Sounds/SFX/CAR_BANG_TAXI", false, 1.0f, false);
		}

		else if (isDeadByObstacle) 
		{
			SoundHandler._instance.Play("Sounds/SFX/CAR_BANG_BARRICADE", false, 1.0f, false);
			PlayHitObstacle(); 
		}

		else 
		{
			enemyAnim.SetBool("isDead", true); 
			SoundHandler._instance.Play ("Sounds/SFX/CAR_BLAST", false, 1.0f, false);
		}
		
		aiHealthBar.parent.gameObject.SetActive(false); 

		// Invoke counts scaled time, so under the 0.5 time scale the 2.8 seconds take 5.6 real
		// seconds.
		Invoke ("DestroyCar", 2.8f);
	}
	
	private void DestroyCar() {
		
		// Only the car that started slow motion restores the time scale and the camera.
		// Deactivation then leaves the reset to OnEnable on the car's next activation.
		if(slowMoActivated) {
			
			Time.timeScale = 1.0f; 
			enemyAnim.speed = 1.0f; 
			slowMoActivated = false; 
			
			car.TurnOffSlowMotionCam(); 
		}
		
		gameObject.SetActive(false); 
	}
	
	private void SlowMotion() {
		
		slowMoActivated = true; 
		
		// timeScale slows the whole game, and the animator speed stacks on top, so the wreck plays
		// at 0.5 × 0.3 = 0.15 of real time.
		Time.timeScale = 0.5f;
		enemyAnim.speed = 0.3f; 
	}
	
	private void MoveForward() {
		
	    // Each frame closes the fraction deltaTime × laneChangingSpeed of the sideways gap; from 0
	    // toward 4.5 at speed 1 and 60 fps, the first step is about 0.075 and later steps shrink.
	    xPos = Mathf.Lerp(transform.position.x, currLanePos, Time.deltaTime * laneChangingSpeed);
		
		transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
		
		speedController = Mathf.Lerp(speedController, slowSpeed, Time.deltaTime*Random.Range(0.5f, 1.0f)); 
	}
	
	/// <summary>
	/// Sideways lerp rate; OnEnable randomises it and IsChangingLane overwrites it on every frame
	/// the raycast hits something.
	/// </summary>
	[SerializeField] private float laneChangingSpeed; 
	
	private float testPos; 
	
	private void AttackPlayer() {
		
		// The target is 1 unit short of the player's x on the enemy's own side; from 0 with the
		// player at 4.5 it aims for 3.5, so the car pulls alongside rather than onto the player.
		float targetX = car.transform.position.x; 
		
		if(transform.position.x < targetX) {
			
			testPos = targetX - 1f; 
		}
		else {
			testPos = targetX + 1f; 
		}
		
		xPos = Mathf.Lerp(transform.position.x, testPos, 
		                  Time.deltaTime * Random.Range(1.0f, 1.5f));
		
		transform.position = new Vector3(xPos, transform.position.y, transform.position.z); 
		
		// Range(0.5f, 0.5f) always returns 0.5, so the blend rate is a fixed 0.5 × deltaTime.
		speedController = Mathf.Lerp(speedController, slowSpeed, 
		                             Time.deltaTime * Random.Range(0.5f, 0.5f)); 
		
		changing = true; 
	}
	
	private bool IsChangingLane(float pos) {
		
		// Returns true while the car is more than 0.2 from its lane centre. During that move, an
		// obstacle closer than 20 raises the lateral rate to 2.5, and a settled car gets a calm
		// 0.5 to 1.
		if(Mathf.Abs(pos - currLanePos) > 0.2f) {

			if(hit.distance < 20.0f) {
				laneChangingSpeed = 2.5f; 
			}
			else {
				laneChangingSpeed = Random.Range(1f, 1.5f); 
			}
			
			return true; 
		}
		
		laneChangingSpeed = Random.Range(0.5f, 1f); 
		return false; 
	}
	
	private void AvoidPlayer() {
		
		// The speed blend below has no deltaTime factor, so each frame closes 50 to 100 percent of
		// the gap to slowSpeed.
		xPos = Mathf.Lerp(transform.position.x, PrevLanePos, 
		                  Time.deltaTime * Random.Range(1f, 2f));
		
		
		transform.position = new Vector3(xPos, transform.position.y, transform.position.z); 
		
		speedController = Mathf.Lerp(speedController, slowSpeed, 
		                             Random.Range(0.5f, 1.0f)); 
	}
	
	private void CalculateDistance() {
		
		random = Random.Range(0, 1000); 
		
		// With straight-line distance d, 10 < d < 40 gives AttackFar unless the car sits in
		// laneToAvoid, in which case it swaps lanes instead. Otherwise d > 9 gives MovingForward
		// at 1.4, and a z gap under 8 with no earlier swerve gives AttackNear.
		if(Vector3.Distance(car.transform.position, transform.position) < 40f && 
		   Vector3.Distance(car.transform.position, transform.position) > minDistance) {
			if(currLane != laneToAvoid) {

				currState = AIController.AICarState.AttackFar; 
				
			}
			else {
				AvoidLaneOnHit(laneToAvoid); 
				LaneUpdate(); 
			}
		}
		else if(Vector3.Distance(car.transform.position, transform.position) > 9.0f) {
			
			currState = AIController.AICarState.MovingForward; 
			slowSpeed = 1.4f; 
		}
		else if(Mathf.Abs(car.transform.position.z - transform.position.z) < 8.0f && !changing) {
			
			currState = AIController.AICarState.AttackNear; 
			slowSpeed = Random.Range(1.0f, 1.2f); 
		}
		
		// Checked after the band choice, so it overrides it: a car that has swerved and is within
		// 2.3 sideways and 5 in z becomes Bashed.
		if(Mathf.Abs(car.transform.position.x - transform.position.x) < 2.3 && changing) {
			
			if(Mathf.Abs(car.transform.position.z - transform.position.z) < 5.0f) {
				
				currState = AIController.AICarState.Bashed; 
			}
		}
		
		
		if(Mathf.Abs(car.transform.position.x - transform.position.x) > 3f) {
			if(Mathf.Abs(car.transform.position.z - transform.position.z) < 5.0f) {
				changing = false; 
			}
		}
	}
	
	void FixedUpdate() {
		
		// The push is throttle × forceFactor ÷ speedController; throttle 1000, factor 1 and
		// speedController 2 give 500 per unit of deltaTime, and dead cars get none.
		throttleForce = car.ThrottleForce; 
		
		if(!enemyDead) {
			rigidbody.AddForce(Vector3.forward * Time.deltaTime * throttleForce * forceFactor / speedController, ForceMode.Force); 
		}
	}

	void OnCollisionEnter(Collision other) {
		
		// A bump with another enemy may change lanes away from laneToAvoid; touching the player
		// sets slowSpeed to 0.8, under 1, which strengthens the forward push.
		if(other.collider.tag.Equals("Enemy")) {
			AvoidLaneOnHit(laneToAvoid); 
		}
		else if(other.gameObject.tag.Equals("Player")) {
			
			slowSpeed = 0.8f; 
		}
	}
	
	void OnTriggerEnter(Collider other) {
		

		if(other.transform.tag.Equals("PBullet")) {
			
			if(!enemyDead) {
				
				// Each bullet removes 0.3, so health goes 1 → 0.7 → 0.4 → about 0.1, and the
				// fourth hit clamps it to 0 and sets Dead.
				AIHealth -= 0.3f; 
				
				SoundHandler._instance.Play("Sounds/SFX/bulletHit", false, 1.0f, false);
				
				other.gameObject.SetActive(false); 
				
				UpdateDamage(); 
			}
		}
		else if(other.transform.tag.Equals("eCarCleaner")) {
			if(!enemyDead) {
				gameObject.SetActive(false); 
			}
		}
		else if(other.transform.tag.Equals("Traffic")) {
			
			// Traffic and obstacle deaths apply only while the car's mesh is visible, so
			// off-screen contacts are ignored.
			if(transform.GetComponentInChildren<MeshRenderer>().isVisible && !enemyDead) {
				currState = AIController.AICarState.Dead; 
				isDeadByTraffic = true; 
			}
		}
		
		else if(other.tag.Equals("ObstacleP") || other.tag.Equals("ObstacleB")) {
			if(transform.GetComponentInChildren<MeshRenderer>().isVisible && !enemyDead) {
				currState = AIController.AICarState.Dead; 
				isDeadByObstacle = true; 
			}
		}
	}
	
	public void AvoidLane(int laneNo) {
		
		// slowSpeed is re-randomised on every call, even when no lane change follows.
		slowSpeed = Random.Range(1.0f, 3.0f); 
		
		// The car switches only when laneNo is its own lane. The integer Range excludes its upper
		// bound, so Lane3 goes to 1 or 2 and Lane1 to 2 or 3; Lane2 moves to Lane3 with 40 percent
		// odds and otherwise to Lane1.
		if((int) currLane == laneNo) {
			
			if(currLane == AIController.AICarLane.Lane3) {
				currLane = (AICarLane) Random.Range(1, 3); 
			}
			else if(currLane == AIController.AICarLane.Lane1) {
				currLane = (AICarLane) Random.Range(2, 4); 
			}
			else {
				
				int rand = Random.Range(0, 100); 
				
				if(rand < 40) {
					currLane = (AIController.AICarLane) (currLane + 1); 
				}
				else {
					currLane = (AIController.AICarLane)(currLane - 1); 
				}
			}
		}
		
		LaneUpdate(); 
	}
	
	private void AvoidLaneOnHit(AIController.AICarLane trafficLaneNo) {
		
		// The car moves only when ran is 0, which is half the time. Lane1 goes to Lane3 if traffic
		// is in Lane2 and otherwise to Lane2; Lane2 goes to Lane1 if traffic is in Lane3, else Lane3.
		// Lane3 goes to Lane1 if traffic is in Lane2 and otherwise to Lane2.
		int ran = Random.Range(0, 2); 
		
		switch(currLane) {
			
		case AICarLane.Lane1 : 
			
			if(ran == 0) {
				if(((int) currLane + 1) == (int) trafficLaneNo) {
					currLane = (AIController.AICarLane)((int) currLane + 2); 
				}
				else {
					currLane = (AIController.AICarLane)((int) currLane + 1); 
				}
			}
			
			break; 
			
		case AICarLane.Lane2 : 
			
			if(ran == 0) {
				if(((int) currLane + 1) == (int) trafficLaneNo) {
					currLane = (AIController.AICarLane)((int) currLane - 1); 
				}
				else {
					currLane = (AIController.AICarLane)((int) currLane + 1); 
				}	
			}
			
			break; 
			
		case AICarLane.Lane3 : 
			
			if(ran == 0) {
				if(((int) currLane - 1) == (int) trafficLaneNo) {
					currLane = (AIController.AICarLane)((int) currLane - 2); 
				}
				else {
					currLane = (AIController.AICarLane)((int) currLane - 1); 
				}
			}
			
			break; 
		}
		
		LaneUpdate(); 
	}
	
	
	
	public void ShootCar() {
		
		// Fires at most once per reloadTime of 1 second, and only when isShootingCar is set; the
		// car's own z velocity is passed to the shot.
		if(Time.time > lastShotTime + reloadTime && isShootingCar) {
			shootControl.Shoot(rigidbody.velocity.z, false); 
			lastShotTime = Time.time; 
		}
	}
	
	/// <summary>
	/// Update the health of the enemy car by decrementing it. 
	/// </summary>
	public float AIHealth {
		
		get {
			return health; 
		}
		set {
			
			// Any value of zero or less is stored as 0 and sets Dead, which Update handles on its
			// next run.
			if(value <= 0.0f) {
				health = 0.0f; 
				currState = AICarState.Dead; 
			}
			else {
				health = value; 
			}
		}
	}
	
	private CarDamageController carDamageControl; 
	
	public void UpdateDamage() {
		
		// Health in (0.3, 0.5] shows partial damage, (0.1, 0.3) full damage and below 0.1 the
		// blast mesh; values above 0.5, or exactly 0.3 or 0.1, leave the mesh as it is.
		if(AIHealth <= 0.5f && AIHealth > 0.3f) {
			
			carDamageControl.ChangeMesh(CarDamageController.damage_types.partialDamage); 
		}
		
		else if(AIHealth < 0.3f && AIHealth > 0.1f) {
			
			carDamageControl.ChangeMesh(CarDamageController.damage_types.fullDamage); 
		}
		
		else if(AIHealth < 0.1f) {
			
			carDamageControl.ChangeMesh(CarDamageController.damage_types.blast); 
		}

		UpdateHealthBar(); 
	}

	/// <summary>
	/// This method updates the health bar of the ai. 
	/// </summary>
	private void UpdateHealthBar() 
	{
		// The bar's x scale equals health, so it runs from full width at 1 down to nothing at 0.
		aiHealthBar.localScale = new Vector3(Mathf.Clamp(AIHealth, 0.0f, 1.0f), 1.0f, 1.0f); 
	}
	
	public void PlayHitLeft() {
		
		// Draws 0 to 19. In Lane2, 0–4 plays hitLeft, 5–9 hitLeft2 and the rest hitLeft3; outside
		// Lane2 it always plays hitLeft3.
		int val = Random.Range(0, 20); 
		
		if(val < 5 && currLane == AICarLane.Lane2) {
			enemyAnim.SetBool("hitLeft", true); 
		}
		else if(val < 10 && currLane == AICarLane.Lane2) {
			enemyAnim.SetBool("hitLeft2", true); 
		}
		else {
			enemyAnim.SetBool("hitLeft3", true); 
		}
	}
	
	public void PlayHitRight() {
		
		int val = Random.Range(0, 20); 
		
		// In Lane2 this always plays hitRight2. Elsewhere 0–4 plays hitRight2, 5–9 hitRight and
		// 10–19 hitRight3.
		if(val < 5 || currLane == AICarLane.Lane2) {
			enemyAnim.SetBool("hitRight2", true); 
		}
		else if(val < 10 || currLane == AICarLane.Lane2) {
			enemyAnim.SetBool("hitRight", true); 
		}
		else {
			enemyAnim.SetBool("hitRight3", true); 
		}
	}
	
	public void PlayHitBack() {
		enemyAnim.SetBool("hitBack", true); 
	}
	
	public void PlayHitObstacle() {
		
		// Gives a 25 percent chance each to obstacle clips 1 and 2 and 50 percent to clip 3;
		// Update clears the flag at the next transition.
		int val = Random.Range(0, 20); 
		
		if(val < 5) {
			enemyAnim.SetBool("isObstacle1", true); 
		}
		else if(val < 10) {
			enemyAnim.SetBool("isObstacle2", true); 
		}
		else {
			enemyAnim.SetBool("isObstacle3", true); 
		}
	}
	
	public AIController.AICarState currState; 
	public AIController.AICarLane currLane; 
	public AIController.AICarLane prevLane; 
	
	private float forceFactor; 
	
	public float slowSpeed = 1f; 
	
	// Variables for turning on and off slowmotion
	private bool slowMoActivated;
}
