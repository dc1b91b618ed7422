/*
 * Drives a flying shooter through a state machine. Each frame CalculateState picks the next state
 * from the distance to the firing column, the remaining bullets and the hang timer. MakeAnAction
 * then moves, counts down or fires, and sets the PullOutGun and Shoot animator flags. The cycle
 * runs Fly, Hang, Aiming, Shooting and back to Hang. VerticalFlight, set from outside, adds a bob
 * above the start height.
 */
using UnityEngine;

public class UfoController : MonoBehaviour {
    //состояния ufo
    enum UFO_STATE
    {
        Fly,
        Hang,
        Aiming,
        Shooting,
        Relax,
        FlyAway
    }

    UFO_STATE currentState;
    //скорость полета
    [SerializeField]
    float speed;
    //время 
    [SerializeField]
    float hangTime;
    //кол-во выстрелов за проход
    [SerializeField]
    float bulletCount;
    //кол-во выстрелов за развис
    [SerializeField]
    float shootRound;
    //скорострельность
    [SerializeField]
    float rateOfFire;
    //вертикальное взаимное
    [SerializeField]
    float vertical;
    /// <summary>
    /// Set to 1 on either side; an object starting exactly at x = 0 keeps 0 and does not move while
    /// flying.
    /// </summary>
    float direction;
    //текущие состояния
    float currentHangTime;
    float currentShootRound;
    float currentRateOfFire;
    //где пересечение лучей выстрелов
    float shootingPosition = 1.7f;
    //префаб выстрела
    [SerializeField]
    GameObject bullet;
    //точка вылета пули
    [SerializeField]
    GameObject gunBone;
    //игрок
    GameObject player;
    //аниматор
    Animator animator;
    //начальная вертикаль
    float dH;
    private bool verticalFlight;
    public bool VerticalFlight
    {
        set
        {
            verticalFlight = value;
        }
    }

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<PlayerManager>().gameObject;
        animator = GetComponentInChildren<Animator>();
        currentHangTime = hangTime;
        currentRateOfFire = rateOfFire;
        currentShootRound = shootRound;
        dH = gameObject.transform.position.y;
        SetDirection();
    }
	
	// Update is called once per frame
	void Update () {
        CalculateState(ref currentState);
        MakeAnAction();
        if (verticalFlight)
        {
            VerticalMove();
        }
	}
    void VerticalMove()
    {
        // PingPong sweeps from 0 to vertical and back at one unit per second. With vertical 0.5,
        // the height runs from dH to dH + 0.5 in half a second and back. It follows global
        // Time.time and replaces any other height change.
        float y = Mathf.PingPong(Time.time, vertical);
        Vector3 start = gameObject.transform.position;
        gameObject.transform.position = new Vector3(start.x, y + dH, start.z);
    }

    void MakeAnAction()
    {
        
        if (currentState == UFO_STATE.Fly)
        {
            // Moves along local -x; the 180 degree turn SetDirection gives the right-side UFO
            // reverses which world direction that is.
            gameObject.transform.Translate(new Vector3(speed * -1f * direction * Time.deltaTime, 0f, 0f));
            animator.SetBool("PullOutGun", false);
            animator.SetBool("Shoot", false);
        }
        else if(currentState == UFO_STATE.Hang)
        {
            currentHangTime -= Time.deltaTime;
            animator.SetBool("PullOutGun", false);
            animator.SetBool("Shoot", false);
        }
        else if(currentState == UFO_STATE.Aiming)
        {
            currentShootRound = shootRound;
            animator.SetBool("PullOutGun", true);
            animator.SetBool("Shoot", false);
            
        }
        else if (currentState == UFO_STATE.Shooting)
        {
            Shoot();
            animator.SetBool("PullOutGun", true);
            animator.SetBool("Shoot", true);
        }
    }

    void CalculateState(ref UFO_STATE state)
    {
        // Distance of |x| from the firing column at 1.7, the same on both sides. For example, x =
        // -1.6 or 1.6 gives 0.1, which is under 0.25, so Fly switches to Hang.
        float distToShoot = Mathf.Abs(shootingPosition) - Mathf.Abs(transform.position.x);
        distToShoot = Mathf.Abs(distToShoot);
        switch (state)
        {
            case UFO_STATE.Fly:
                if (distToShoot < 0.25f && bulletCount > 0f && currentHangTime > 0f)
                {
                    state = UFO_STATE.Hang;
                }
                break;
            case UFO_STATE.Hang:
                if (bulletCount > 0f && currentHangTime < 0f)
                {
                    state = UFO_STATE.Aiming;
                }
                else if (distToShoot < 0.25f && bulletCount <= 0f)
                {
                    state = UFO_STATE.Fly;
                }
                break;
            case UFO_STATE.Aiming:
                state = UFO_STATE.Shooting;
                break;
            case UFO_STATE.Shooting:
                // CalculateState runs before MakeAnAction, so with shootRound 3 the round ends
                // once the third shot brings currentShootRound to 0.
                if (currentShootRound <= 0f)
                {
                    state = UFO_STATE.Hang;
                }
                break;
        }
    }

    void SetDirection()
    {
        if(transform.position.x < 0f)
        {
            direction = 1f;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0.26f);
            Debug.Log(gameObject.name + gameObject.transform.position); 
        }
        else if(transform.position.x > 0f)
        {
            gameObject.transform.Rotate(0f, 180f, 0f);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -0.4f);
            direction = 1f;
        }
    }

    void Shoot()
    {
        currentRateOfFire -= Time.deltaTime;
        if (currentShootRound >= 0f && currentRateOfFire <= 0f)
        {
            GameObject currentBullet = Instantiate<GameObject>(bullet);
            currentBullet.transform.position = gunBone.transform.position;
            currentBullet.transform.rotation = gunBone.transform.rotation;
            currentBullet.SetActive(true);
            currentShootRound--;
            // bulletCount is not checked mid-round, so with bulletCount 2 and shootRound 3 the UFO
            // fires three shots and bulletCount ends at -1.
            bulletCount--;
            // The fire timer only runs while Shooting, so each round's first shot comes rateOfFire
            // seconds after the round starts.
            currentRateOfFire = rateOfFire;
            // Each shot restarts the hang timer, so after a round the UFO hangs for a full
            // hangTime before aiming again.
            currentHangTime = hangTime;
        }
    }
}
