using UnityEngine;

/// <summary>
/// A resident at a window who, every timeBetwenAction seconds, hits the player if closer than 1.9
/// units and otherwise hides.
/// </summary>
public class HitPlayerWindow : MonoBehaviour
{
    private GameObject player;
    private GameObject thingToHit;
    private Transform hand;
    private Animator animator;
    private float currentTimebetweenActions;
    [SerializeField]
    private readonly float timeBetwenAction = 3;
    private string nameobj;
    // Use this for initialization
    void Start()
    {
        player = FindObjectOfType<PlayerManager>().gameObject;
        animator = GetComponent<Animator>();
        animator.SetBool("ActionHit", true);
        currentTimebetweenActions = timeBetwenAction;
        // Needs a Resources/Props/Hammer prefab and a humanoid rig. GetBoneTransform returns null
        // otherwise.
        thingToHit = Resources.Load<GameObject>("Props/Hammer");
        hand = animator.GetBoneTransform(HumanBodyBones.RightHand);
        thingToHit = Instantiate(thingToHit, hand.transform);
        thingToHit.transform.localPosition = hand.transform.localPosition;
        
    }

    // Update is called once per frame
    void Update()
    {
        currentTimebetweenActions -= Time.deltaTime;
        // Both branches reset the timer, so the distance check runs about once every 3 seconds.
        if (currentTimebetweenActions <= 0)
        {
            float dis = Vector3.Distance(transform.position, player.transform.position);
            if (dis < 1.9f)
            {
                HitThePlayer();
            }
            else
            {
                HideFromPlayer();
            }
        }
        // The animator enters the clip's state after the bools are set, so this runs every frame
        // and clears them once the clip has started, so that it does not retrigger.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("HitPlayer") || animator.GetCurrentAnimatorStateInfo(0).IsName("Hide"))
        {
            CoverFromPlayer();
        }
    }

    void HitThePlayer()
    {
        animator.SetBool("HitPlayer", true);
        currentTimebetweenActions = timeBetwenAction;
        thingToHit.SetActive(true);
    }
    void HideFromPlayer()
    {
        animator.SetBool("HideFromPlayer", true);
        currentTimebetweenActions = timeBetwenAction;
        thingToHit.SetActive(false);
    }
    void CoverFromPlayer()
    {
        animator.SetBool("HitPlayer", false);
        animator.SetBool("HideFromPlayer", false);
        thingToHit.SetActive(false);

    }
}
