using UnityEngine;

/// <summary>
/// Enemy patrols until the player is first seen.
/// </summary>
public class LineOfSight : MonoBehaviour
{
    public bool patroling = false;
    public bool chasing = false;
    public GameObject playerOB;
    public GameObject targetOn;
    private Animator anim;

    // Start is called before the first frame update
    private void Start()
    {
        patroling = true;
        anim = this.GetComponentInParent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Runs every physics step while a collider stays in the zone; the sound plays once, when the
    /// chase starts.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag(Global.TAG_PLAYER))
        {
            playerOB = other.gameObject;
            patroling = false;
            if (!chasing)
            {
                AudioManager.instance.Play("Spotted");
            }
            chasing = true;
            targetOn.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(Global.TAG_PLAYER))
        {
            playerOB = other.gameObject;
            patroling = true;
            chasing = false;
            targetOn.SetActive(false);
        }
    }
}
