/*
 * Flies the player craft. Update turns the space key into a bullet-firing flag and fires one
 * launcher per frame. FixedUpdate keeps the craft inside a box, adds thrust and side force from
 * the touch controller, and turns device tilt, measured against the tilt read in Start, into yaw,
 * bank and pitch. OnCollisionEnter lowers the health slider held by GameManager according to what
 * hit it, ends the game at zero health, and thickens the smoke trail as health falls.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{

    /// <summary>
    /// Target angles. Yaw is added to on every physics step and never reset, so turning builds up
    /// while the device stays tilted.
    /// </summary>
    private Vector3 euler;
    public TouchController touchCtrl;
    public WeaponLauncher b_WeaponLauncher;
    public WeaponLauncher m_WeaponLauncher;
    public GUIText healthPer;
    public HittedGUI hittedGUI;
    public GameObject deadObj;

    public float turnSpeed = 10f;
	public float maxTurnLean = 50f;
	public float maxTilt = 50f;
	public float sensitivity = 10f;
	
	public float forwardForce = 1f;
	public float sideForce = 1f;
	
	// Normalized speed, just leave this at 10
	private float normalizedSpeed = 10f;
	/// <summary>
	/// Static and read from the slider's maximum in Start; the smoke thresholds are fractions of
	/// it.
	/// </summary>
	public static float maxHealth;

	/// <summary>
	/// Baseline tilt, so holding the device at its starting angle gives zero steering input.
	/// </summary>
	private Vector3 initAccel = Vector3.zero;

    private ParticleEmitter pEmitter;

    private Transform myTransform;

    private RaycastHit hit;

    private float posY;

    private CameraShake camShake;

    private bool isShootBullet;
    private bool isShootMissile;
    
    public ParticleSystem[] muzzles;
    public ParticleSystem missileshootParticle;
    
	
	void Start()
	{
        maxHealth = GameManager.sliderPlayerHealth.maxValue;
        myTransform = transform;
        euler = myTransform.eulerAngles;
        camShake = Camera.main.GetComponent<CameraShake>();

        if (b_WeaponLauncher == null)
        {
            b_WeaponLauncher = GameObject.Find("Player/weapon/Bullet").GetComponent<WeaponLauncher>();
        }
        initAccel = Input.acceleration;
        this.pEmitter = myTransform.FindChild("Smoke").GetComponent<ParticleEmitter>();
		
    }

    private float moveVal;	
	
    public void EnableShootBullet()
    {
        isShootBullet = true;
    }
    public void DisableShootBullet()
    {
        isShootBullet = false;
        // Only the first two muzzles are switched off, so the array needs at least two entries.
        for (int i = 0; i < 2; i++)
        {
            this.muzzles[i].enableEmission = false;
        }
    }

    public void EnableShootMissile()
    {
        isShootMissile = true;

       
    }
    public void DisableShootMissile()
    {
        isShootMissile = false;
        this.missileshootParticle.enableEmission = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            EnableShootBullet();
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            DisableShootBullet();
        }
        // Bullets take priority: if both flags are set, only the bullet launcher fires.
        if (isShootBullet)
        {

            b_WeaponLauncher.Shoot();
        }
        else if (isShootMissile)
        {
            m_WeaponLauncher.Shoot();
        }
 
    }
    void FixedUpdate()
    {
       


        // Keeps z within -800 to 600 and x within -210 to 1050; height is clamped separately at
        // the end.
        if (myTransform.position.z > 600f)
        {
            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 600);
        }
        else if (myTransform.position.z < -800)
        {
            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -800);
        }

        if (myTransform.position.x < -210)
        {
            myTransform.position = new Vector3(-210, myTransform.position.y, myTransform.position.z);
        }
        else if (myTransform.position.x > 1050)
        {
            myTransform.position = new Vector3(1050, myTransform.position.y, myTransform.position.z);
        }

        // Up Down Counter
        if (touchCtrl.GetAxis("Vertical") > 0)
        {
            GetComponent<Rigidbody>().AddRelativeForce(0, 0, (normalizedSpeed * forwardForce) * Time.deltaTime * touchCtrl.GetAxis("Vertical"));
        }
        else
        {
            // Zero or reverse input gets half force: an input of 1 pushes 10·forwardForce·dt, but
            // -1 pushes only -5·forwardForce·dt.
            GetComponent<Rigidbody>().AddRelativeForce(0, 0, ((normalizedSpeed * forwardForce) * Time.deltaTime * touchCtrl.GetAxis("Vertical")) / 2);
        }

        // Left Right Counter
        if (touchCtrl.GetAxis("Mouse X") != 0)
        {
            // Sideways force is the negated touch X input.
            GetComponent<Rigidbody>().AddRelativeForce(-touchCtrl.GetAxis("Mouse X") * sideForce * Time.fixedDeltaTime, 0, 0);
        }
		
		// Input Handling
		Vector3 accel = Input.acceleration - initAccel;
		
		// Calculates eulerAngles
		this.euler += new Vector3(0.0f, accel.x * turnSpeed, 0.0f);
		// Bank eases toward -accel.x·maxTurnLean. With accel.x at 0.2 and the default of 50, the
		// target is -10 degrees.
		this.euler = new Vector3(this.euler.x, this.euler.y, Mathf.Lerp(this.euler.z, -accel.x * maxTurnLean, Time.deltaTime));
        this.euler = new Vector3(Mathf.Lerp(this.euler.x, accel.y * maxTilt, Time.deltaTime), euler.y, euler.z);
		
		// Converts
		Quaternion rot = Quaternion.Euler(euler);

		// Smoothly Rotates
		myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rot, sensitivity);		
		
		// Clamp Heights
		myTransform.position = new Vector3(myTransform.position.x, Mathf.Clamp(myTransform.position.y, 10f, 250f), myTransform.position.z); 
		
        

	}

    public void OnCollisionEnter(Collision col)
    {
       

        // Matches spawned projectiles by their instance names: enemy bullets deal 5, mini rockets
        // 30 and buildings 250.
        if (col.gameObject.name == "bullet_enemy(Clone)" || col.gameObject.name == "bullet_enemy air(Clone)")
        {

            GameManager.sliderPlayerHealth.value -= 5;

            hittedGUI.HittedBullet();

        }
        else if (col.gameObject.name == "bullet_minirocket(Clone)")
        {
            GameManager.sliderPlayerHealth.value -= 30;
            hittedGUI.HittedMissile();
        }


        if (col.gameObject.tag=="buildings")
        {
            print("blast");
            GameManager.sliderPlayerHealth.value -= 250;
        }

        // Runs after all damage from this collision has been applied.
        if (GameManager.sliderPlayerHealth.value <= 0)
        {

            GameObject.Find("GameManager").GetComponent<GameManager>().GameOver();
            GameObject go = (GameObject)Instantiate(deadObj, myTransform.position, myTransform.rotation);
            Camera.main.GetComponent<CameraSmoothFollow>().Target = go;

            // Destroy is deferred, so the smoke checks below still run during this call.
            Destroy(this.gameObject);
        }


        // With a maxHealth of 600, health below 100 gives heavy smoke and below 400 lighter smoke.
        // Nothing turns the smoke off again.
        if (GameManager.sliderPlayerHealth.value < maxHealth / 6)
        {
            print("ok1");
            
            this.pEmitter.emit =true;
            this.pEmitter.minEmission = 90;
            this.pEmitter.maxEmission = 200; 
        }
        else if (GameManager.sliderPlayerHealth.value < maxHealth / 1.5f )
        {
            print("ok2");
            this.pEmitter.emit = true;
            this.pEmitter.minEmission = 60;
            this.pEmitter.maxEmission = 100;
        }

       

    }

	
}
