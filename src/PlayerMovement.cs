/*
 * Drives whichever object the player currently inhabits. Each frame it turns that object and
 * orbits the rig camera with the horizontal axis, runs the object's own interaction on Jump, and
 * on Fire moves control to the device held by the rig's SwitchObject trigger. The move reparents
 * the target under the same rig and adds a fresh PlayerMovement, whose Awake rewires camera,
 * trigger and battery; this component then destroys itself.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PlayerMovement : MonoBehaviour
{
    private float movementHorizontal;

    private float rotationSpeed = 100f;
    private Rigidbody rb;
    private Animator anim;

    private Camera playerCamera;

    private CameraFollow cameraFollow;

    private SwitchObject switchObject;

    private Battery battery;

    /// <summary>
    /// The InteractableObject on this same object; Awake and Jump both use it, so the object must
    /// carry one.
    /// </summary>
    private InteractableObject possessedObject;
    
    /// <summary>
    /// True once the new body has a WaypointMovement; Update then only orbits the camera and allows
    /// switching, with no steering, interaction or per-frame battery call.
    /// </summary>
    private bool isFastTraveling;

    private bool isRouter;

    private bool isFastTravelAudioPlaying;

    /// <summary>
    /// Awake runs inside AddComponent when CheckSwitchObject creates this component, so
    /// transform.parent is already the rig and isFastTraveling is still false here.
    /// </summary>
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();

        ChangePossessedObject();

        anim = GetComponentInChildren<Animator>();

        playerCamera = transform.parent.GetComponentInChildren<Camera>();

        cameraFollow = playerCamera.GetComponentInParent<CameraFollow>();

        cameraFollow.target = this.transform;
        
        switchObject = transform.parent.GetComponentInChildren<SwitchObject>();

        switchObject.GetComponent<Collider>().enabled = true;

        battery = GetComponent<Battery>();


        // Router bodies skip the per-frame battery call in Update.
        PlayerRouter playerRouter = GetComponent<PlayerRouter>();
        if(playerRouter != null) 
        {
            isRouter = true;

        }
    }

    void Update()
    {
        movementHorizontal = Input.GetAxis(Global.INPUT_HORIZONTAL);

        if(!isFastTraveling) 
        {
            // Turning the body and orbiting the camera by the same angle keeps their offset; at
            // axis 1 and 60 fps that is about 1.67 degrees per frame.
            transform.Rotate(0, movementHorizontal * rotationSpeed * Time.deltaTime, 0);
            playerCamera.transform.RotateAround(transform.position, Vector3.up, (movementHorizontal * rotationSpeed * Time.deltaTime));
            
            if(Input.GetButtonDown(Global.INPUT_JUMP))
            {
                possessedObject.DoObjectInteraction(rb, anim, battery);
            }

            if(Input.GetButtonDown(Global.INPUT_FIRE))
            {
                CheckSwitchObject();
            }

            if(!isRouter) 
            {
                // Called once per frame, so the total passed grows with frame rate.
                battery.UpdateBatteryStatus(1);
            }

        } 
        else 
        {
            playerCamera.transform.RotateAround(transform.position, Vector3.up, (movementHorizontal * rotationSpeed * Time.deltaTime));

            // The flag is never cleared here, so the sound plays once per component lifetime.
            if(!isFastTravelAudioPlaying) 
            {
                isFastTravelAudioPlaying  = true;
                AudioManager.instance.Play("FastTravel");
            }

            if(Input.GetButtonDown(Global.INPUT_FIRE))
            {
                CheckSwitchObject();
            }
        }        
        

        
    }

    private void CheckSwitchObject()
    {
        if(switchObject.HasSwitchableObject())
        {
            GameObject switchedObject = switchObject.GetSwitchObject();

            if(switchedObject.GetComponent<PlayerRouter>() != null) 
            {
                switchedObject.GetComponent<PlayerRouter>().UpdateQuest();
            }

            // Must precede AddComponent, since the new component's Awake finds the camera and
            // switch trigger through transform.parent.
            switchedObject.transform.parent = transform.parent;
            switchedObject.AddComponent<PlayerMovement>();

            WaypointMovement waypointMovement = switchedObject.GetComponent<WaypointMovement>();
            if(waypointMovement != null) 
            {
                isFastTraveling = true;
                switchedObject.GetComponent<PlayerMovement>().isFastTraveling = isFastTraveling;
                waypointMovement.enabled = true;
            }
            
            switchedObject.transform.rotation = Quaternion.identity;
            
            switchedObject.tag = Global.TAG_PLAYER;


            foreach(Transform child in switchedObject.GetComponentsInChildren<Transform>()) 
            {
                cakeslice.Outline outline = child.GetComponent<cakeslice.Outline>();
                if(outline != null) 
                {
                    outline.enabled = false; 
                }

                // GetChild(0) requires these named children to have at least one child of their
                // own.
                if(child.name == "BluetoothRange") 
                {
                    child.GetChild(0).gameObject.SetActive(true);
                }

                if(child.name == "SwitchEffect") 
                {
                    child.GetChild(0).gameObject.SetActive(true);
                    AudioManager.instance.Play("SwitchPlayer");
                }
            }



            possessedObject.DisplayPossessedObject(false, isFastTraveling);


            // The camera jumps to the new body's InitCameraValues child, which must exist.
            cameraFollow.ResetPosition(switchedObject.GetComponentInChildren<InitCameraValues>().transform);

            foreach(Transform child in this.GetComponentsInChildren<Transform>())
            {
                if(child.name == "BluetoothRange")
                    Destroy(child.gameObject);
            }

            //possessed player will be inaccessable until you leave it and it falls and gets reset
            this.transform.tag = Global.TAG_INACCESSABLE;

            transform.parent = null;
            // Destroy takes effect after this frame's update, so the method finishes first.
            Destroy(GetComponent<PlayerMovement>());
        }
    }

    private void ChangePossessedObject() 
    {
        possessedObject = GetComponent<InteractableObject>();
        possessedObject.DisplayPossessedObject(true, isFastTraveling);
    }

}
