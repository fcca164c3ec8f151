/*
 * Singleton for the player vehicle. On enable it shows only the skin chosen in DataManager and
 * poses the wheels at their animation start. Each frame it matches its own engine flag to
 * GameController's engine switch and the HUD state. Starting the engine in the Game or Init state
 * sets the vertical input axis to 1, enlarges the exhaust particles and frees the rigidbody.
 * Stopping the engine, or leaving those states, sets the axis to -1 and shrinks the particles.
 * animBool lets StartTrainAnim start the wheel clips only once until it is cleared.
 */
using EVP;
using UnityEngine;


public class PlayerCar : CustomUnitySingleton<PlayerCar>{
	public CarSkinElement[] cars;
	public GameObject[] engineParticles;

	public GameObject FWheel;
	public GameObject BLWheel;
	public GameObject BRWheel;
	protected Animator FAnimator;
	protected Animator BLAnimator;
	protected Animator BRAnimator;
	public bool animBool;

	internal CarSkinElement currentSkin;
	internal bool isEngineOn;

	//************************************************************************************
	private void OnEnable() {
		isEngineOn = false;
		animBool = false;
		animRewind ();
		// DataManager.currentCar must be a valid index into cars.
		currentSkin = cars [DataManager.Instance.currentCar];
		for (int i = 0; i < cars.Length; i++) 
			cars [i].gameObject.SetActive (i == DataManager.Instance.currentCar);
	}

	private void OnDisable(){
		animRewind ();
	}


	#region part
	public void engineParticlesOff()
	{
		foreach (GameObject obj in engineParticles) {
			// Exhaust is hidden by shrinking the emitter size to zero; the particle objects stay
			// active.
			obj.gameObject.GetComponent<EllipsoidParticleEmitter> ().minSize = 0;
			obj.gameObject.GetComponent<EllipsoidParticleEmitter> ().maxSize = 0;
		}
	}
	public void engineParticlesOn()
	{
		foreach (GameObject obj in engineParticles) {
			obj.gameObject.GetComponent<EllipsoidParticleEmitter> ().minSize = 1;
			obj.gameObject.GetComponent<EllipsoidParticleEmitter> ().maxSize = 1;
		}
	}
	#endregion


	#region anim

	/// <summary>
	/// Rewinding, playing, sampling and then stopping evaluates each wheel clip at its first frame
	/// and leaves it halted, so the wheels are posed at their start without running.
	/// </summary>
	public void animRewind()
	{
		FWheel.GetComponent<Animation>().Rewind("FAnim");
		BLWheel.GetComponent<Animation>().Rewind("BLAnim");
		BRWheel.GetComponent<Animation>().Rewind("BRAnim");

		FWheel.GetComponent<Animation>().Play("FAnim");
		BLWheel.GetComponent<Animation>().Play("BLAnim");
		BRWheel.GetComponent<Animation>().Play("BRAnim");

		FWheel.GetComponent<Animation>().Sample();
		BLWheel.GetComponent<Animation>().Sample();
		BRWheel.GetComponent<Animation>().Sample();

		FWheel.GetComponent<Animation>().Stop("FAnim");
		BLWheel.GetComponent<Animation>().Stop("BLAnim");
		BRWheel.GetComponent<Animation>().Stop("BRAnim");
	}


	public void StartTrainAnim(){
		if(!animBool){
			FWheel.GetComponent<Animation>().Play("FAnim");
			BLWheel.GetComponent<Animation>().Play("BLAnim");
			BRWheel.GetComponent<Animation>().Play("BRAnim");
			animBool = true;
		}

	}

	#endregion

	//***********************************************************************************
	private void Update(){
		if (GameHud.Instance.currentState == GameHud.ParkingState.Game || GameHud.Instance.currentState == GameHud.ParkingState.Init)
		{
			if(GameController.Instance.engineOn && !isEngineOn){
				isEngineOn = true;
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical",1);
				engineParticlesOn();
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			}	
		}
		// Because isEngineOn is checked, each branch fires once per transition, and the input axis
		// and particles change only when the engine state changes.
		if (!GameController.Instance.engineOn || (GameHud.Instance.currentState != GameHud.ParkingState.Game && GameHud.Instance.currentState != GameHud.ParkingState.Init) )
		{
			if(isEngineOn){
				isEngineOn = false;
				UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical",-1);
				engineParticlesOff();
			}
		}
	}
}
