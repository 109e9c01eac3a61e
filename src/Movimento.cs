/*
 * Moves a CharacterController from axis input and reacts to triggers. Two corner triggers change
 * how input maps to movement, shift this object and the camera, and then turn solid. Any other
 * trigger stops the fruit sounds. A name with '-' also hides the fruits and the sphere and closes
 * all doors. A colour in the name then tints thirteen lights, shows one fruit, plays its sound and
 * opens its door.
 */
using UnityEngine;
public class Movimento : MonoBehaviour
{
    //to change the move of the character according to tunnel situation
    public bool flipDirection;

    //to change the move of the character in the case of hitting the downer wall
    public bool isGoBack;
	
	
	//Position of the driver (so you can reset ball's position)
	public Vector3 driverPos;
	
	//Checks if it's a camera component script
	public bool isCamera;
	
	public GameObject apple;
	public GameObject lemon;
	public GameObject blueberry;
	public GameObject avocado;
	public GameObject sphere;
	
	//audios
	public AudioSource lemonSound;
	public AudioSource appleSound;
	public AudioSource blueberrySound;
	public AudioSource avocadoSound;
	

    public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;

    private Vector3 moveDirection = Vector3.zero;

    public float rectAngle = 90.0f;
    public Vector3 yAxis = Vector3.up;
	
	
	//Initializing
	void Start()
	{
		driverPos = GameObject.Find("Driver").transform.position;
		GameObject.Find("Sphere").transform.position = driverPos;
		
		apple = GameObject.Find("mela");
		// Each fruit is found while still active, since Find only returns active objects, so the
		// reference is kept for showing it again later.
		apple.SetActive(false);
		
		lemon = GameObject.Find("limone");
		lemon.SetActive(false);
		
		blueberry = GameObject.Find("mirtillo");
		blueberry.SetActive(false);
		
		avocado = GameObject.Find("avocado");
		avocado.SetActive(false);
		
		sphere = GameObject.Find("Sphere");
		sphere.SetActive(true);
		
		// The script can also sit on the camera; only the object named MainCamera sets isCamera,
		// which makes Update rotate its input into world space.
		if(gameObject.name.Equals("MainCamera"))
		{
			print("Sono una telecamera!");
			isCamera = true;
		}
	}
	
    void Update()
    {
        // Input is read only while grounded; in the air the last horizontal velocity is kept and
        // only gravity changes y.
        CharacterController controller = GetComponent<CharacterController>();
        if (controller.isGrounded)
        {
            // isGoBack wins over flipDirection. With Horizontal 1 and Vertical 0 the result is
            // (1,0,0) normally, (0,0,-1) when flipped and (-1,0,0) when going back; speed 6 then
            // makes it 6 units per second.
            if (flipDirection && !isGoBack)
                moveDirection = new Vector3(Input.GetAxis("Vertical"), 0, -Input.GetAxis("Horizontal"));
            else if (isGoBack)
                moveDirection = new Vector3(-Input.GetAxis("Horizontal"), 0, -Input.GetAxis("Vertical"));				
            else
                moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

			// The camera's input is turned into its own facing, which the corners turn; the player's
			// input follows the tunnel's world axes.
			if(isCamera)
				moveDirection = transform.TransformDirection(moveDirection); //world coordinates
			
            moveDirection *= speed;

            if (Input.GetButton("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }
        }
        // Gravity is applied every frame, grounded or not; at 20 and 0.02 s per frame y drops by
        // 0.4 each frame.
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
    }
	
	void OnTriggerEnter(Collider other)
	{
		string otherName = other.name;
		
		Debug.Log(gameObject.name + " collided with " + other.name);
		
		if(otherName.Equals("ChangeDirection_1"))
		{
			flipDirection = !flipDirection;
			// Each corner nudges this object 1 unit along world z (the second corner backwards)
			// and moves the camera 8 units in x and z before turning it 90 degrees about world y.
			// Setting isTrigger off afterwards makes the corner solid, so it fires only once.
			transform.Translate(0,0,1, Space.World);
			GameObject.FindGameObjectWithTag("MainCamera").transform.Translate(-8,0,0, Space.World);
			GameObject.FindGameObjectWithTag("MainCamera").transform.Translate(0,0,8, Space.World);
			GameObject.FindGameObjectWithTag("MainCamera").transform.Rotate(0,90,0, Space.World);
			GameObject.Find("ChangeDirection_1").GetComponent<BoxCollider>().isTrigger = false;
		}
		else if(otherName.Equals("ChangeDirection_2"))
		{
			flipDirection = !flipDirection;
			transform.Translate(0,0,-1, Space.World);
			isGoBack = true;
			GameObject.FindGameObjectWithTag("MainCamera").transform.Translate(8,0,0, Space.World);
			GameObject.FindGameObjectWithTag("MainCamera").transform.Translate(0,0,8, Space.World);
			GameObject.FindGameObjectWithTag("MainCamera").transform.Rotate(0,90,0, Space.World);
			GameObject.Find("ChangeDirection_2").GetComponent<BoxCollider>().isTrigger = false;
		}
		else
		{
			if(otherName.Contains("-"))
			{
				apple.SetActive(false);
				lemon.SetActive(false);
				blueberry.SetActive(false);
				avocado.SetActive(false);
				sphere.SetActive(false);
				GameObject.Find("RedDoor").GetComponent<BoxCollider>().isTrigger = false;
				GameObject.Find("GreenDoor").GetComponent<BoxCollider>().isTrigger = false;
				GameObject.Find("YellowDoor").GetComponent<BoxCollider>().isTrigger = false;
				GameObject.Find("BlueDoor").GetComponent<BoxCollider>().isTrigger = false;
			}
            appleSound.Stop();
            lemonSound.Stop();
            avocadoSound.Stop();
            blueberrySound.Stop();
            if (otherName.Contains("-Red"))
			{
                appleSound.Play();
				// Lights are looked up by the names AreaLight_1 to AreaLight_13; if one is
				// missing, Find returns null and this line throws.
				for(int i =1; i <= 13; i++)
				{
					string lightNumber = "AreaLight_" + i; 
					GameObject.Find(lightNumber).GetComponent<Light>().color = Color.red;	
				}
				
				apple.SetActive(true);
				GameObject.Find("RedDoor").GetComponent<BoxCollider>().isTrigger = true;
			}
			
			// The colour checks are separate ifs, so a name holding two colour words applies both,
			// and the later one leaves its light colour.
			if(otherName.Contains("-Green"))
			{
                avocadoSound.Play();
				for(int i =1; i <= 13; i++)
				{
					string lightNumber = "AreaLight_" + i; 
					GameObject.Find(lightNumber).GetComponent<Light>().color = Color.green;	
				}
				
				avocado.SetActive(true);
				GameObject.Find("GreenDoor").GetComponent<BoxCollider>().isTrigger = true;
			}
			
			if(otherName.Contains("-Yellow"))
			{
                lemonSound.Play();
				for(int i =1; i <= 13; i++)
				{
					string lightNumber = "AreaLight_" + i; 
					GameObject.Find(lightNumber).GetComponent<Light>().color = Color.yellow;	
				}
				
				lemon.SetActive(true);
				// Only the lemon is turned, 90 degrees about its own y and only while
				// flipDirection is false, and it turns again on every such entry.
				if(!flipDirection)
					lemon.transform.Rotate(0,90,0, Space.Self);
				GameObject.Find("YellowDoor").GetComponent<BoxCollider>().isTrigger = true;
			}
			
			if(otherName.Contains("-Blue"))
			{
                blueberrySound.Play();
				for(int i =1; i <= 13; i++)
				{
					string lightNumber = "AreaLight_" + i; 
					GameObject.Find(lightNumber).GetComponent<Light>().color = Color.blue;	
				}
				
				blueberry.SetActive(true);
				GameObject.Find("BlueDoor").GetComponent<BoxCollider>().isTrigger = true;
			}
		}
	}
}
