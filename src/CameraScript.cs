/*
 * Makes this object trail the Player-tagged object on every physics step and sizes an optional
 * CameraCollider-tagged object to the screen. Start looks up both objects, places and tilts the
 * main camera, turns following on and sets the speed to 4. FixedUpdate eases toward the player
 * plus offsets taken from the screen size. It then picks x and z scales from width and height
 * brackets and applies them to the collider. An object tagged Player must exist when Start runs.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    private Vector3 movement;
    public float xMin = -90;
    public float xMax = 90;
    public float zMin = -110;
    public float zMax = 90;
    [Header("camera settings")]
    public float cameraSpeed;
    public float cameraMouseSpeed;
    public float sensitivity;
    public float zoomSpeed;
    public bool mouseIsActive = true;
    private GameObject BC;
    private float x;
    private float y;
    private float z;
    private float mPosX;
    private float mPosY;
    private Vector3 camPos;
    private bool wheelOn;
    public bool toThePlayer;
    private Transform player;
    /// <summary>
    /// Both offsets are recomputed on every step, so a change in window size shows on the next
    /// step.
    /// </summary>
    float offsetY, offsetZ;

    /// <summary>
    /// These keep their values between steps, so a screen size that matches no bracket reuses the
    /// previous value, or 0 if no bracket has matched yet.
    /// </summary>
    float xScale, zScale;

/// <summary>
/// Sets the main camera's local position to 20 up with a 60 degree pitch. Local position is
/// relative to the camera's parent, if it has one.
/// </summary>
void Start(){
    player = GameObject.FindGameObjectWithTag("Player").transform;
    if(GameObject.FindGameObjectWithTag("CameraCollider")){
        BC = GameObject.FindGameObjectWithTag("CameraCollider");
    }
    Camera.main.transform.localPosition = new Vector3(0, 20, 0);
    Camera.main.transform.eulerAngles = new Vector3(60, 0, 0);
    toThePlayer = true;
    speed = 4;
    }
    /// <summary>
    /// The interpolation factor is multiplied by Time.deltaTime in the follow slerp, and only Start
    /// sets it.
    /// </summary>
    float speed;
    void FixedUpdate()
    {
        // Following can be turned off from outside through the public toThePlayer flag.
        if(toThePlayer){
            // The offsets grow with the screen size. At 1920x1080, offsetY = -10 + 16.2 = 6.2 and
            // offsetZ = -7.5 - 7.8 = -15.3.
            offsetY = -10 + (Screen.width-300)*1f/100;
            offsetZ = -7.5f - (Screen.height-300)*1f/100;
            // Each step closes a fraction of the remaining gap instead of snapping to the target.
            // With speed 4 and a 0.02 s fixed step, that fraction is 0.08.
            transform.position = Vector3.Slerp (transform.position, new Vector3(player.position.x, player.position.y + offsetY, player.position.z + offsetZ), Time.deltaTime * speed);
        }

        // The first width bracket that fits wins; widths over 1600 get 45.
        if(Screen.width <= 480){
            xScale = 20;
        }
        else if(Screen.width <= 768){
            xScale = 25;
        }
        else if(Screen.width <= 1024){
            xScale = 30;
        }
        else if(Screen.width <= 1378){
            xScale = 35;
        }
        else if(Screen.width <= 1600){
            xScale = 40;
        }
        else{
            xScale = 45;
        }
        // A height over 1600 leaves zScale unchanged.
        if(Screen.height <= 320){
            zScale = 15;
        }
        else if(Screen.height <= 480){
            zScale = 20;
        }
        else if(Screen.height <= 640){
            zScale = 25;
        }
        else if(Screen.height <= 800){
            zScale = 30;
        }
        else if(Screen.height <= 1024){
            zScale = 35;
        }
        else if(Screen.height <= 1378){
            zScale = 40;
        }
        else if(Screen.height <= 1600){
            zScale = 45;
        }
        // The collider's y scale is always 50. At 1366x768, width 1366 falls in the 1378 bracket
        // for xScale 35, and height 768 falls in the 800 bracket for zScale 30.
        if(BC){
            BC.transform.localScale = new Vector3(xScale, 50, zScale);
        }
    }
}
