/*
 * Flies the player's plane: keyboard, joystick, tilt or mouse input moves it inside a clamped box
 * and banks both it and the main camera, then shoot spawns bullet pairs and seeker missiles from
 * keys or on-screen buttons. Start must run before shoot, since it finds and sizes the two
 * GUITextures that shoot hit-tests. seekerTime and playerTransform are static, so every instance
 * shares them.
 */
using UnityEngine;
using System;

[Serializable]
public class playerPlaneControl : MonoBehaviour
{
    public float movement;
    public float movementUp;
    public GameObject bullet;
    public GameObject seeker;
    public int bulletWaitTime = 10;
    private int bulletTime;
    public int seekerWaitTime = 50;
   [NonSerialized]
    public static int seekerTime = 0; // when this value is 0 then only our missile is in action other wise it is wait mode.
    public bool isMouse = false;
    public bool isMobile = false;
    public AudioSource shootaudio;
    public Transform leftGunPos;
    public Transform rightGunPos;
    public GUITexture missile;
    public GUITexture machine;
    [NonSerialized]
    public static Transform playerTransform;
    private float smoothVelocity;
    public float movementSpeed = 0.01f;
	// Use this for initialization
	public virtual void Start () {

        seekerTime = 0;
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (missile==null)
         missile = GameObject.Find("GuiObjects/missileGUi").guiTexture;
        if (machine == null)
         machine = GameObject.Find("GuiObjects/MACHINEgUN").guiTexture;

        // pixelInset is a struct, so each step copies the Rect, changes one field and writes it
        // back. Screen.width is an int: at 1280 pixels the missile button sits at x -320, the
        // machine-gun button at -160, and both become 128 by 128.
        Rect inset = missile.pixelInset;
        inset.x = -(Screen.width / 4);
        missile.pixelInset = inset;
        inset = machine.pixelInset;
        inset.x = -(Screen.width / 8);
        machine.pixelInset = inset;
        inset = machine.pixelInset;
        inset.width = Screen.width / 10;
        machine.pixelInset = inset;
        inset = machine.pixelInset;
        inset.height = Screen.width / 10;
        machine.pixelInset = inset;
        inset = missile.pixelInset;
        inset.height = Screen.width / 10;
        missile.pixelInset = inset;
        inset = missile.pixelInset;
        inset.width = Screen.width / 10;
        missile.pixelInset = inset;
	}
	
	// Update is called once per frame
	public virtual void Update () {

        playerTransform = transform;

        ///////////////////////// joy stick position and keyboard input //////////////////////
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || Joystick.position.x < -0.1f || Input.acceleration.y < -0.1f) {
            movement -= movementSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || Joystick.position.x > 0.1f || Input.acceleration.y > 0.1f) {
            movement += movementSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.UpArrow) || Joystick.position.y < -0.1f) {
            movementUp += movementSpeed * Time.deltaTime;
        }
        if(Input.GetKey(KeyCode.DownArrow) || Joystick.position.y > 0.1f) {
            movementUp -= movementSpeed * Time.deltaTime;
        }


        if (isMouse) {
            // Mouse mode replaces the accumulated value: a pointer at mid-screen gives 0, one at
            // the right edge gives 0.5, which the clamp below cuts to 0.4.
            movement = Input.mousePosition.x / Screen.width - 0.5f;
        }
        if (isMobile) isMouse = false;
        

        // These bounds keep the plane within x -0.4 to 0.4 and y 1.462245 to 1.61; z is never
        // touched.
        movement = Mathf.Clamp(movement, -0.4f, 0.4f);
        movementUp = Mathf.Clamp(movementUp, 1.462245f, 1.61f);
        
        Vector3 position = transform.position;
        position.x = movement;
        transform.position = position;
        position = transform.position;
        position.y = movementUp;
        transform.position = position;

        // Smooths toward movement plus up to 0.015 of random jitter, and the result is written
        // straight into the quaternion's z component; the camera receives -0.2 times that
        // component as a counter-roll.
        float angle = Mathf.SmoothDampAngle(transform.rotation.z, movement + UnityEngine.Random.Range(-0.015f, 0.015f), ref smoothVelocity, 0.2f);

        Quaternion rotation = transform.rotation;
        rotation.z = angle;
        transform.rotation = rotation;
        Quaternion cameraRotation = Camera.main.transform.rotation;
        cameraRotation.z = transform.rotation.z * -0.20f;
        Camera.main.transform.rotation = cameraRotation;


       shoot();
	}
 public virtual void shoot () {
  
         bool missileTouch = false;
         bool machineTouch = false;


         // Every touch overwrites both flags, so only the last touch counts: a touch on the
         // missile button followed by one elsewhere fires nothing.
         foreach (Touch touch in Input.touches)
         {
             if (missile.HitTest (touch.position)) {
                machineTouch =false;
                missileTouch = true;
             }
             else if (machine.HitTest(touch.position)) {
                 missileTouch = false;
                 machineTouch = true;
             }
             else
             {
                   missileTouch = false;
                 machineTouch = false;

               }
         }
           

      
        if (Input.GetKey (KeyCode.Space) || machineTouch) {
            if(!shootaudio.isPlaying)
                shootaudio.Play();
          
            // bulletTime advances only while firing is held and keeps its value on release; with
            // bulletWaitTime 10, a counter at 0 climbs for ten frames and a pair fires on every
            // eleventh held frame.
            if (bulletTime >= bulletWaitTime) {
                var machineGunBulletLeftInst = (GameObject)Instantiate(bullet);
                machineGunBulletLeftInst.transform.position = leftGunPos.position;
                var machineGunBulletRightInst  = (GameObject)Instantiate(bullet);
                machineGunBulletRightInst.transform.position = rightGunPos.position;
                bulletTime = 0;
            } else
                bulletTime++;
        } else
            shootaudio.Pause(); 


        if (Input.GetKey (KeyCode.W) || missileTouch) {
                // seekerTime counts down only on frames without missile input, so holding W fires
                // once, and a release of seekerWaitTime frames is needed before the next shot;
                // while idle it keeps going negative, which the <= 0 test accepts.
                if (seekerTime<=0) {
                    var missileInst = (GameObject)Instantiate(seeker);
                    missileInst.transform.position = transform.position + new Vector3(0, -0.02f, 0.1f);
                    seekerTime = seekerWaitTime;
                }
	 }
       else
        seekerTime--;
	 }
}
