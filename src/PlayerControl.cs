/*
 * Drives a 2D platformer character on each physics step. Keys and on-screen button flags become a
 * direction, and MoveMent then walks the body, flips its facing, drags the camera target within
 * CameraControl's bounds and keeps the player inside the visible strip. A PlayerState value
 * decides what input does: idle and run can walk and jump, clamp holds the body to a wall touched
 * in mid-air, and hit and die follow damage. Collisions set the walking slope and start wall
 * clinging, while triggers collect coins and ammo, stomp or take hits from enemies, and store
 * checkpoints.
 */
using SDK.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public InterstitialAdControl interadControl;
    /// <summary>
    /// Awake sets this to the most recently awakened player, so other scripts can reach the player
    /// without holding a reference.
    /// </summary>
    public static PlayerControl Instance;
    public BoxCollider2D box;
    /// <summary>
    /// The three stars are looked up by path under the UI in Start, which overwrites any inspector
    /// value, and they are hidden there.
    /// </summary>
    [SerializeField]
    GameObject star1, star2, star3;
    Rigidbody2D rb2d;

    public Animator animator;

    /// <summary>
    /// Holds -1, 0 or 1 and is rebuilt every FixedUpdate; the state-exit helpers also read it to
    /// choose between Run and Idle.
    /// </summary>
    [HideInInspector] public int move;
    /// <summary>
    /// Bullets in hand, starting at 3; each shot takes one and each pickup adds one, up to 3.
    /// </summary>
    [HideInInspector] public int countBl;
    [HideInInspector] public int coin;
    /// <summary>
    /// Starts at 3; Hit lowers it by one, and at 0 the player dies.
    /// </summary>
    [HideInInspector] public int hp;
    [HideInInspector] public int score;
    /// <summary>
    /// The last ground contact normal. Grounded walking moves along the surface at right angles to
    /// it: (0,1) gives a step of (move*speed, 0), and (-0.6,0.8) with move 1 gives (0.8,
    /// 0.6)*speed, which climbs the slope.
    /// </summary>
    Vector2 MoveDirection;
    /// <summary>
    /// lasPos records the position at the start of each MoveMent; checkpointPos begins at the start
    /// position, a checkpoint trigger replaces it, and GoToCheckPoint returns the player there.
    /// </summary>
    Vector2 lasPos, checkpointPos;

    /// <summary>
    /// isGround comes from vertical speed and is also forced by jumps and hits; isLeft and isRight
    /// are held by the UI buttons; isDouble allows one air jump after a ground jump.
    /// </summary>
    [SerializeField]
    bool isGround, isLeft, isRight, isDouble;
    /// <summary>
    /// While this is true, Hit does nothing and touching an enemy kills the enemy instead.
    /// </summary>
    public bool isHit;

    public float speed, hightJump;
    /// <summary>
    /// ObjClamp lists the walls currently clung to; ObjObs is emptied whenever the player is in run
    /// or idle.
    /// </summary>
    [SerializeField] List<GameObject> ObjClamp, ObjObs;
    public Transform PosAttack, posJump, canvasScore;
    public GameObject bl, coinEff, effJump, fxCheckpoint, txtCheckpoint, txtScore;
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
        }
    }
    float screenLeft;

    // so luot hoi sinh
    public int Resucount;

    // list text point scoce
    public List<TxtScoreControl> listTextScore;

    // trang thai nhan vat
    public PlayerState playerState;
    private Renderer m_Renderer;

    /// <summary>
    /// Shader property ID for "_Black". Tints are written through block, so each change applies to
    /// this renderer only and leaves the shared material as it is.
    /// </summary>
    private int fillPhase;
    [SerializeField]
    private Color fillPhaseColor;
    private Color orgColor;
    private MaterialPropertyBlock block;

    private void Awake()
    {
        interadControl = new InterstitialAdControl();
        interadControl.setAdListener();
        interadControl.loadAds("gameover");
        Instance = this;
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        m_Renderer = GetComponent<Renderer>();
        block = new MaterialPropertyBlock();
        // Captures the inspector tint before any flash changes fillPhaseColor, so the blink
        // coroutines can restore it afterwards.
        orgColor = fillPhaseColor;
        fillPhase = Shader.PropertyToID("_Black");
    }
    /// <summary>
    /// Resets the per-level counters: no revives used, 3 bullets, 3 hp, no coins and empty contact
    /// lists. The UI counter shows the saved "Coin" total padded to five digits, so 42 appears as
    /// 00042.
    /// </summary>
    void Start()
    {
        Resucount = 0;
        UIControl.Instance.txtScore.text = PlayerPrefs.GetInt("Coin").ToString("00000");

        star1 = UIControl.Instance.transform.Find("win/star 1").gameObject;
        star2 = UIControl.Instance.transform.Find("win/star 2").gameObject;
        star3 = UIControl.Instance.transform.Find("win/star 3").gameObject;
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);

        countBl = 3;

        // The starting position is the first respawn point.
        checkpointPos = transform.position;
        hp = 3;
        ObjClamp = new List<GameObject>();
        ObjObs = new List<GameObject>();
        coin = 0;
        lasPos = transform.position;
        // The screen's left edge less the camera's x: with a half-width of 3 this is -3, so
        // camera x + screenLeft and camera x - screenLeft span the visible strip, e.g. 7 to 13
        // with the camera at 10.
        screenLeft = Camera.main.ScreenToWorldPoint(Vector2.zero).x - Camera.main.transform.position.x;
        // Starts empty here, so the first AddScore creates a new popup.
        listTextScore = new List<TxtScoreControl>();
    }

    /// <summary>
    /// Adds s both to this run's Score and to the saved "Coin" total, and the UI shows the saved
    /// total. A saved 120 plus a 50-point coin shows as 00170.
    /// </summary>
    public void AddScore(int s, Vector3 pos)
    {
        Score += s;

        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + s);
        UIControl.Instance.txtScore.text = PlayerPrefs.GetInt("Coin").ToString("00000");
        // chua co doi tuong txtscore
        if (listTextScore.Count <= 0)
        {
            // With no listed popup, a new one is spawned under canvasScore, 0.05 units above the
            // pickup point.
            GameObject go = Instantiate(txtScore, canvasScore);
            go.transform.position = pos + new Vector3(0.0f, 0.05f, 0.0f);
            go.GetComponent<TxtScoreControl>().Init(s);
        }
        // da co
        else
        {
            // When the list has an entry, the first popup is moved and re-initialised instead of
            // spawning another.
            listTextScore[0].transform.position = pos + new Vector3(0.0f, 0.05f, 0.0f);
            listTextScore[0].Init(s);
        }
    }
    /// <summary>
    /// Ground state comes only from vertical speed. Falling faster than 0.1 clears it and exactly
    /// zero sets it, while speeds between -0.1 and 0, and all rising speeds, leave it unchanged.
    /// Input is read next, then jump and shoot, and MoveMent runs last.
    /// </summary>
    private void FixedUpdate()
    {
        // ktra chạm đất
        if (rb2d.velocity.y <= -0.1f)
        {
            isGround = false;
            animator.SetBool("isGround", isGround);
        }
        if (rb2d.velocity.y == 0)
        {
            isGround = true;
            animator.SetBool("isGround", isGround);
        }

        // di chuyển
        #region  di chuyển
        // trái
        if (Input.GetKey(KeyCode.A))
        {
            // Keys win over the on-screen buttons, and left wins over right when both are held;
            // with nothing held, move is 0.
            move = -1;
        }
        // phải
        else if (Input.GetKey(KeyCode.D))
        {
            move = 1;
        }
        // button trái
        else if (isLeft)
        {
            move = -1;
        }
        // button phải
        else if (isRight)
        {
            move = 1;
        }
        else move = 0;

        #endregion

        // nhảy
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();
        }

        // bắn
        if (Input.GetKeyDown(KeyCode.F))
        {
            CallBullet();
        }
        // call điều khiển movement
        MoveMent(move);
    }

    #region button ui
    public void OnLeftBt()
    {
        isLeft = true;
    }
    public void OutLeftBt()
    {
        isLeft = false;
    }
    public void OnRightBt()
    {
        isRight = true;
    }
    public void OutRightBt()
    {
        isRight = false;
    }
    #endregion
    /// <summary>
    /// Only idle or run may jump normally. A ground jump sets vertical speed to hightJump and arms
    /// one air jump at 2.5/3 of it, so hightJump 6 gives 6 and then 5. Horizontal velocity is
    /// zeroed because walking moves the transform directly.
    /// </summary>
    public void Jump()
    {

        if (playerState == PlayerState.idle || playerState == PlayerState.run)
        {
            // nếu đang chạm đất
            if (isGround)
            {
                //nếu chạm đất thì có thể nhảy 2 lần
                //một lần trên mặt đất, một lần trên không
                isGround = false;
                isDouble = true;
                animator.SetBool("isGround", isGround);
                // nhảy lần đầu trên mặt đất
                rb2d.velocity = new Vector2(0.0f, hightJump);
                AudioControl.Instance.Jump();
            }
            // nếu không chạm đất và có thể nhảy
            else if (isDouble)
            {
                // nhảy lần 2 trên không
                isDouble = false;
                isGround = false;
                animator.SetBool("isGround", isGround);
                // nhảy lần nhay
                rb2d.velocity = new Vector2(0.0f, (hightJump * 2.5f) / 3);
                AudioControl.Instance.Jump();
            }
        }
        else if (playerState == PlayerState.clamp)
        {
            // Jumping off a wall first releases it through OutClamp, then sets jumpout, which
            // overrides the run or idle state OutClamp chose. The push is away from the facing
            // side: facing right, with transform.right.x at 1, gives an x velocity of -speed.
            OutClamp();
            playerState = PlayerState.jumpout;
            // nếu đang chạm đất
            if (isGround)
            {
                //nếu chạm đất thì có thể nhảy 2 lần
                //một lần trên mặt đất, một lần trên không
                isGround = false;
                isDouble = true;
                animator.SetBool("isGround", isGround);
                // nhảy lần đầu trên mặt đất
                rb2d.velocity = new Vector2(Mathf.Sign(transform.right.x) * -speed, hightJump);
                AudioControl.Instance.Jump();
            }
            // nếu không chạm đất và có thể nhảy
            else if (isDouble)
            {
                // nhảy lần 2 trên không
                isDouble = true;
                isGround = false;
                animator.SetBool("isGround", isGround);
                // nhảy lần nhay
                rb2d.velocity = new Vector2(Mathf.Sign(transform.right.x) * -speed, (hightJump * 2.5f) / 3);
                AudioControl.Instance.Jump();
            }
        }
    }

    // thoat khi nhay
    void OutJumpOut()
    {
        // khi chạm đất
        if (isGround)
        {
            if (move != 0)
            {
                OnRun();
                animator.Play("Run", 0, 0.0f);
            }
            else
            {
                OnIdle();
                animator.Play("Idle", 0, 0.0f);
            }
        }
        else
        {
            if (move != 0)
            {
                OnRun();
            }
            else
            {
                OnIdle();
            }
            // khi nhay di len
            if (rb2d.velocity.y > 0)
            {
                animator.Play("Jump_Up", 0, 0.0f);
            }
            // khi bat dau roi xuong
            else
            {
                animator.Play("Jump_Down", 0, 0.0f);
            }
        }
    }
    #region movement
    /// <summary>
    /// The steps run in this order: place the camera target from the current position, handle
    /// facing, walk or slide the body, clamp the player to the visible strip, then copy chil onto
    /// the main camera.
    /// </summary>
    void MoveMent(int _move)
    {
        lasPos = transform.position;
        // day camera theo enemt trai
        if (transform.eulerAngles.y == 0.0f)
        {
            // Target x is the player's x clamped into the visible strip, moved 0.5 toward the
            // facing side, then limited to minX..maxX; target y stays within 0.15 of the player.
            // With the camera at 10 and a half-width of 3, a player at 12 facing right gives 12.5.
            // A target y of 5 with the player at 5.4 becomes 5.25.
            CameraControl.Instance.transform.position = new Vector3(Mathf.Clamp(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x + screenLeft, Camera.main.transform.position.x - screenLeft) + 0.5f,
                CameraControl.Instance.minX, CameraControl.Instance.maxX),
                Mathf.Clamp(Mathf.Clamp(CameraControl.Instance.transform.position.y, transform.position.y - 0.15f, transform.position.y + 0.15f),
                CameraControl.Instance.minY,
                CameraControl.Instance.maxY),
                CameraControl.Instance.transform.position.z);
        }
        // day camera theo enemy phai
        else
        {
            // Facing left, with a y rotation of 180, puts the 0.5 lead on the left instead.
            CameraControl.Instance.transform.position = new Vector3(
                Mathf.Clamp(Mathf.Clamp(transform.position.x,
                Camera.main.transform.position.x + screenLeft,
                Camera.main.transform.position.x - screenLeft) - 0.5f,
                CameraControl.Instance.minX,
                CameraControl.Instance.maxX),
                Mathf.Clamp(Mathf.Clamp(CameraControl.Instance.transform.position.y,
                transform.position.y - 0.15f,
                transform.position.y + 0.15f),
                CameraControl.Instance.minY,
                CameraControl.Instance.maxY),
                CameraControl.Instance.transform.position.z);
        }
        // nếu đang ở trang thái thường
        // trạng thái chạy hoặc idle
        if (playerState == PlayerState.run || playerState == PlayerState.idle)
        {
            // nếu di chuyển sang trái
            if (_move < 0)
            {
                if (transform.eulerAngles.y == 0.0f)
                {
                    // Turning re-places the target with the new side's lead and sets chil to the
                    // main camera's current position. The end of MoveMent copies chil back to the
                    // main camera, so the view stays put for this step.
                    transform.eulerAngles = new Vector2(0.0f, 180.0f);
                    CameraControl.Instance.transform.position = new Vector3(Mathf.Clamp(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x + screenLeft, Camera.main.transform.position.x - screenLeft) - 0.5f,
                        CameraControl.Instance.minX, CameraControl.Instance.maxX),
                        Mathf.Clamp(Mathf.Clamp(CameraControl.Instance.transform.position.y, transform.position.y - 0.15f, transform.position.y + 0.15f),
                        CameraControl.Instance.minY,
                        CameraControl.Instance.maxY),
                        CameraControl.Instance.transform.position.z);
                    CameraControl.Instance.chil.position = Camera.main.transform.position;
                }
            }
            // nếu di chuyển sang phai
            else if (_move > 0)
            {
                if (transform.eulerAngles.y != 0.0f)
                {
                    transform.eulerAngles = Vector2.zero;
                    CameraControl.Instance.transform.position = new Vector3(Mathf.Clamp(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x + screenLeft, Camera.main.transform.position.x - screenLeft) + 0.5f,
                        CameraControl.Instance.minX, CameraControl.Instance.maxX),
                        Mathf.Clamp(Mathf.Clamp(CameraControl.Instance.transform.position.y, transform.position.y - 0.15f, transform.position.y + 0.15f),
                        CameraControl.Instance.minY,
                        CameraControl.Instance.maxY),
                        CameraControl.Instance.transform.position.z);
                    CameraControl.Instance.chil.position = Camera.main.transform.position;
                }
            }

            // Recorded obstacles are dropped whenever the player is in run or idle, so the count
            // test below always passes.
            if (ObjObs.Count > 0)
            {
                ObjObs = new List<GameObject>();
            }
            if (ObjObs.Count == 0)
            {
                if (isGround)
                {
                    // Grounded steps follow the slope from MoveDirection, airborne steps are
                    // purely horizontal, and both are scaled to units per second by
                    // Time.smoothDeltaTime.
                    transform.position += new Vector3(_move * speed * MoveDirection.y, _move * speed * -MoveDirection.x) * Time.smoothDeltaTime;
                }
                else
                {
                    transform.position += new Vector3(_move * speed, 0.0f, 0.0f) * Time.smoothDeltaTime;
                }
            }
        }
        // khi đang treo leo
        else if (playerState == PlayerState.clamp)
        {
            // Input that points away from the wall ends the cling. transform.right.x / move is
            // negative when move opposes the facing, so facing right with move -1 gives -1. With
            // no input the test value is 1 and the cling holds.
            if ((move == 0 ? 1f : transform.right.x / move) < 0f)
            {
                OutClamp();
            }
        }
        // khi đang ở trang thái treo leo
        if (playerState == PlayerState.clamp)
        {
            //giữ rơi tự do trên tường
            transform.position += new Vector3(0, -.4f) * Time.smoothDeltaTime;
            // Zeroing velocity every step keeps gravity from building up, so the only descent is
            // the fixed slide of 0.4 units per second.
            rb2d.velocity = Vector2.zero;
        }
        animator.SetInteger("move", _move);
        animator.SetFloat("velocity", rb2d.velocity.y);
        // The strip is measured from the main camera before the next line moves it.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camera.main.transform.position.x + screenLeft, Camera.main.transform.position.x - screenLeft), transform.position.y, transform.position.z);
        Camera.main.transform.position = CameraControl.Instance.chil.position;
    }
    #endregion

    #region  các trạng thái nhân vật
    /// <summary>
    /// OnIdle and OnRun differ only in the state they set; both keep vertical speed and stop
    /// horizontal speed.
    /// </summary>
    void OnIdle()
    {
        playerState = PlayerState.idle;
        rb2d.velocity = new Vector2(0, rb2d.velocity.y);
    }
    void OnRun()
    {
        playerState = PlayerState.run;
        rb2d.velocity = new Vector2(0, rb2d.velocity.y);
    }
    void OnJump()
    {
        if (move != 0)
        {
            OnRun();
        }
        else
        {
            OnIdle();
        }
    }

    /// <summary>
    /// Returns true only for a wall not yet listed, so a wall is never added twice.
    /// </summary>
    bool CheckOnClamp(GameObject obj)
    {
        if (ObjClamp.Contains(obj))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Records the wall, enters clamp, stops the body and restarts the Clamp animation.
    /// </summary>
    void OnClamp(GameObject obj)
    {

        ObjClamp.Add(obj);
        playerState = PlayerState.clamp;
        rb2d.velocity = Vector2.zero;
        //gravity thì giữ leo lên
        rb2d.gravityScale = 1;
        animator.Play("Clamp", 0, 0.0f);
    }
    /// <summary>
    /// Does nothing unless the player is clinging. Without an argument, as on a jump or a turn
    /// away, it lets go of every wall. With one, as when a collision ends, it removes only that
    /// wall and leaves clamp only when none remain, so leaving one of two touched tiles keeps the
    /// cling.
    /// </summary>
    void OutClamp(GameObject obj = null)
    {
        if (playerState == PlayerState.clamp)
        {
            if (obj == null)
            {
                if (move != 0)
                {
                    OnRun();
                    animator.Play("Run", 0, 0.0f);
                }
                else
                {
                    OnIdle();
                    animator.Play("Idle", 0, 0.0f);
                }

                ObjClamp.Clear();
                rb2d.gravityScale = 1;
            }
            else
            {
                ObjClamp.Remove(obj);
                if (ObjClamp.Count == 0)
                {
                    if (move != 0)
                    {
                        OnRun();
                        animator.Play("Run", 0, 0.0f);
                    }
                    else
                    {
                        OnIdle();
                        animator.Play("Idle", 0, 0.0f);
                    }

                    ObjClamp.Clear();
                    rb2d.gravityScale = 1;
                }
            }
        }
    }
    #endregion

    #region xử lí bị đánh
    /// <summary>
    /// Ignored while isHit is set. Each hit costs one hp, moves the player to the "hit" layer and
    /// knocks them up and away from the facing side. At 0 hp the object is disabled; with Resucount
    /// below 1 the SaveMe panel appears, otherwise GO does.
    /// </summary>
    public void Hit()
    {
        if (!isHit)
        {
            isHit = true;
            rb2d.gravityScale = 1;
            // Ground and air-jump flags are set as if the player had just landed.
            isGround = true;
            isDouble = true;
            animator.SetBool("isGround", isGround);
            gameObject.layer = LayerMask.NameToLayer("hit");
            AudioControl.Instance.Hit();
            hp--;
            UIControl.Instance.ChangeImgHp(hp);
            // còn máu
            if (hp > 0)
            {
                animator.Play("Hit", 0, 0.0f);
                playerState = PlayerState.hit;
                rb2d.velocity = new Vector2(Mathf.Sign(transform.right.x) * -speed, (hightJump * 2.5f) / 3);
            }
            // mất máu
            else
            {
                playerState = PlayerState.die;
                gameObject.layer = LayerMask.NameToLayer("enemy");
                gameObject.SetActive(false);
                if (Resucount < 1)
                {
                    UIControl.Instance.SaveMe.SetActive(true);
                    UIControl.Instance.color_Fade();
                }
                else
                {
                    UIControl.Instance.GO.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Picks run or idle and the matching animation in the same way as OutJumpOut, then starts the
    /// blink; isHit stays set until the blink ends.
    /// </summary>
    void OutHit()
    {
        if (isGround)
        {
            if (move != 0)
            {
                OnRun();
                animator.Play("Run", 0, 0.0f);
            }
            else
            {
                OnIdle();
                animator.Play("Idle", 0, 0.0f);
            }
        }
        else
        {
            if (move != 0)
            {
                OnRun();
            }
            else
            {
                OnIdle();
            }
            // khi nhay di len
            if (rb2d.velocity.y > 0)
            {
                animator.Play("Jump_Up", 0, 0.0f);
            }
            // khi bat dau roi xuong
            else
            {
                animator.Play("Jump_Down", 0, 0.0f);
            }
        }
        StartCoroutine(CountDownHit());
    }

    /// <summary>
    /// Runs 40 steps of 0.03 s, red on even steps and the original tint on odd ones, about 1.2 s in
    /// all. It then restores the tint, clears isHit and returns the player to the "player" layer.
    /// </summary>
    IEnumerator CountDownHit()
    {
        for (int i = 0; i < 40; i++)
        {
            if (i % 2 == 0)
            {
                fillPhaseColor = Color.red;
                block.SetColor(fillPhase, fillPhaseColor);
                m_Renderer.SetPropertyBlock(block);
            }
            else
            {
                fillPhaseColor = orgColor;
                block.SetColor(fillPhase, fillPhaseColor);
                m_Renderer.SetPropertyBlock(block);
            }

            yield return new WaitForSeconds(0.03f);
        }
        fillPhaseColor = orgColor;
        block.SetColor(fillPhase, fillPhaseColor);
        m_Renderer.SetPropertyBlock(block);
        isHit = false;
        gameObject.layer = LayerMask.NameToLayer("player");
    }
    #endregion

    #region bắn đạn
    /// <summary>
    /// With no bullets in hand nothing happens; otherwise one is spent, the counter is updated and
    /// a bullet is spawned and set up from PosAttack.
    /// </summary>
    public void CallBullet()
    {
        if (countBl > 0)
        {
            countBl--;
            UIControl.Instance.ChangeCountBullet(countBl);
            GameObject bl_a = Instantiate(bl);
            bl_a.GetComponent<BulletPlayer>().Init(PosAttack);
            AudioControl.Instance.FireBall();

        }
    }
    #endregion

    /// <summary>
    /// Ground under the feet sets the walking direction; a box overhead breaks; in the air, a wall
    /// the player faces is clung to.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Only the first contact's normal is checked. With y above 0.5 it counts as ground, and
        // with y below -0.5 on a Box it counts as a hit from below. For a wall, facing right
        // against a normal of (-1,0) gives a product of -1, which counts as facing it.
        Vector2 normal = col.contacts[0].normal;
        if (normal.y > 0.5f)
        {
            MoveDirection = normal;
        }
        else if (normal.y < -0.5f && col.gameObject.tag == "Box")
        {
            col.gameObject.GetComponent<BoxControl>().Break();
        }
        else if (!isGround && normal.x * transform.right.x < 0 && CheckOnClamp(col.gameObject))
        {
            OnClamp(col.gameObject);
        }
    }

    /// <summary>
    /// Ending contact with a clung wall releases only that wall.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (ObjClamp.Contains(col.gameObject))
        {
            OutClamp(col.gameObject);
        }
        if (ObjObs.Contains(col.gameObject))
        {
            ObjObs.Remove(col.gameObject);
        }
    }

    /// <summary>
    /// Moves the camera target, the main camera and the player to the stored point and enters hit
    /// state on the "hit" layer with isHit set. No hp is taken here.
    /// </summary>
    public void GoToCheckPoint()
    {
        isHit = true;
        CameraControl.Instance.transform.position = new Vector3(checkpointPos.x, checkpointPos.y, Camera.main.transform.position.z);
        Camera.main.transform.position = new Vector3(checkpointPos.x, checkpointPos.y, Camera.main.transform.position.z);
        transform.position = checkpointPos;
        rb2d.gravityScale = 1;
        isGround = true;
        isDouble = true;
        animator.SetBool("isGround", isGround);
        gameObject.layer = LayerMask.NameToLayer("hit");
        animator.Play("Hit", 0, 0.0f);
        playerState = PlayerState.hit;
    }

    /// <summary>
    /// Each tag check is separate, so a single trigger goes through all four tests.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // ăn vàng
        if (col.gameObject.tag == "coin")
        {
            Destroy(col.gameObject);
            coin++;
            Instantiate(coinEff, col.transform.position, Quaternion.identity);
            AudioControl.Instance.Coin();
            AddScore(50, col.transform.position);
        }

        if (col.gameObject.tag == "Enemy")
        {
            // nếu k bị đánh
            if (!isHit)
            {
                // nếu đạp đầu
                if (transform.position.y > col.transform.position.y)
                {
                    // không đạp đất
                    if (!isGround)
                    {
                        col.gameObject.GetComponent<EnemyControl>().hitUp(this.transform, 1);
                        col.gameObject.GetComponent<EnemyControl>().Die(this.transform);
                    }
                    else
                    {
                        Hit();
                    }
                    rb2d.velocity = new Vector2(0.0f, (hightJump * 2.5f) / 3);
                }
                // nếu bị đánh
                else
                {
                    Hit();
                }
            }
            // đang ở trạng thái bị đánh bay
            else
            {
                // While isHit is set, as during the blink or after a checkpoint return, touching
                // an enemy kills it.
                col.gameObject.GetComponent<EnemyControl>().hitUp(this.transform, 1);
                col.gameObject.GetComponent<EnemyControl>().Die(this.transform);
            }
        }

        // đạn
        if (col.gameObject.tag == "itembullet")
        {
            Destroy(col.gameObject);
            // Ammo is capped at 3, and the pickup is used up even when the player is full.
            if (countBl < 3)
            {
                countBl++;
                UIControl.Instance.ChangeCountBullet(countBl);
            }
            AudioControl.Instance.Coin();
            Instantiate(coinEff, col.transform.position, Quaternion.identity);
        }

        if (col.gameObject.tag == "checkpoint")
        {
            Destroy(col.gameObject);
            // Destroy takes effect at the end of the frame, so the checkpoint's position can still
            // be read here.
            checkpointPos = col.transform.position;
            Instantiate(fxCheckpoint, col.transform.position, Quaternion.identity);
            GameObject txt = Instantiate(txtCheckpoint, UIControl.Instance.transform.GetChild(0));
            txt.transform.position = Camera.main.WorldToScreenPoint(col.transform.position);
        }
    }


    /// <summary>
    /// Removes the object from both lists without touching the state, so clamp can remain while
    /// ObjClamp is empty.
    /// </summary>
    public void RemoveOnList(GameObject a)
    {
        if (ObjClamp.Contains(a))
        {
            ObjClamp.Remove(a);
        }
        if (ObjObs.Contains(a))
        {
            ObjObs.Remove(a);
        }
    }
    /// <summary>
    /// In wait, jumpout, hit and die, MoveMent neither walks nor slides, and only the clamp state
    /// gives Jump a second path.
    /// </summary>
    public enum PlayerState
    {
        wait,
        idle,
        run,
        clamp,
        hit,
        jumpout,
        die
    }

    void Init()
    {

    }

    /// <summary>
    /// Applies the current tint, then turns red for one second, then restores the original tint.
    /// </summary>
    IEnumerator ChangeColor()
    {
        block.SetColor(fillPhase, fillPhaseColor);
        m_Renderer.SetPropertyBlock(block);
        fillPhaseColor = Color.red;
        block.SetColor(fillPhase, fillPhaseColor);
        m_Renderer.SetPropertyBlock(block);
        yield return new WaitForSeconds(1.0f);
        fillPhaseColor = orgColor;
        block.SetColor(fillPhase, fillPhaseColor);
        m_Renderer.SetPropertyBlock(block);
    }
}
