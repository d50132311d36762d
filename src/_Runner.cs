/*
 * Controls the player character. Taps, the A key and a keyboard event make it jump up to four
 * times, and falling onto a "Cloud" trigger from above snaps it onto that cloud and resets the
 * count. Stars and the ToSuper item start super mode: clouds and background speed up, the runner
 * floats up to y 8 and smashes birds until the SuperOver coroutine blinks the sprite and gives
 * control back. The ToSafe item adds a shield that absorbs one bird hit. An unprotected bird hit
 * or a fall below y -4 deactivates the object, and OnDisable passes the position to
 * _GameControl.CheckEnd.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
// ReSharper disable once CheckNamespace
public class _Runner : MonoBehaviour
{
    /// <summary>
    /// Counts jumps since the last landing. Input only jumps while this is below 4, and super mode
    /// sets it to 4 so jumping stays blocked until the next landing.
    /// </summary>
    private int jumpCount;
    private float distance_x;
    private float distance_y;
    /// <summary>
    /// Height at the end of the last physics step, compared with a cloud's height to tell a landing
    /// from above.
    /// </summary>
    private float this_y;
    private float other_y;
    public Vector2 UpSpeed;
    public AudioClip SE_Jump;
    public AudioClip SE_GetCoin;
    public AudioClip SE_GetStar;
    public AudioClip SE_Hit;
    public AudioClip SE_Bomb;
    /// <summary>
    /// Static so that _GameControl can display it, save it and charge revivals from it.
    /// </summary>
    public static int coinCount;
    /// <summary>
    /// False during super mode. This turns off landing, the falling animation and tap jumps, and
    /// lets FixedUpdate lift the runner.
    /// </summary>
    public static bool canControl = true;
    Vector3 InputScreenPosition;
    public GameObject mainCarema;
    public _GameControl gameControl;
    public static bool isSuper = false;
    public GameObject cloudFactory;
    public GameObject safeCloud2;
    public bool ChangeCloth;
    public GameObject superButton;
    public tk2dSlicedSprite superButtonPicture;
    public GameObject safeButton;
    public tk2dSlicedSprite safeButtonPicture;
    public GameObject safe;
    public bool isSafe;
    public static int superCount;
    public static int safeCount;
    public tk2dTextMesh superCountText;
    public tk2dTextMesh safeCountText;
    public GameObject payPage1;

    /// <summary>
    /// Bird-hit debounce, so overlapping bird triggers count once. After a shield break it comes
    /// back 0.5 s later.
    /// </summary>
    private bool birdFirst = true;

    void Start()
    {
    }

    private void OnEnable()
    {
        // Runs again each time _GameControl.ResurgenceSure re-enables the runner, so counts reload
        // from PlayerPrefs and super mode and control are reset.
        superCount = PlayerPrefs.GetInt("superCount",3);
        superCountText.text = superCount.ToString();
        safeCount = PlayerPrefs.GetInt("safeCount", 3);
        safeCountText.text = safeCount.ToString();
        birdFirst = true;
        isSuper = false;
        canControl = true;
    }

    private void ToSafe()
    {
        // With no items left, this freezes time and opens the pay page; isShop blocks tap jumps
        // meanwhile.
        if (safeCount > 0)
        {
            safe.SetActive(true);
            safeButton.SetActive(false);
            safeButtonPicture.color = new Color(0.5f, 0.5f, 0.5f);
            isSafe = true;
            safeCount--;
            safeCountText.text = safeCount.ToString();

            PlayerPrefs.SetInt("safeCount", safeCount);
        }
        else
        {
            Time.timeScale = 0f;
            _GameControl.isShop = true;
            payPage1.SetActive(true);
            
        }
    }

    private void ToSuper()
    {
        if (superCount > 0)
        {
            superButton.SetActive(false);
            superButtonPicture.color = new Color(0.5f, 0.5f, 0.5f);
            // jumpCount 4 blocks jumping. The boosts are added to the static speeds of the cloud
            // and background scripts.
            jumpCount = 4;
            _CloudsMove.cloudSpeed += 5;
            _BackGroundMove.backgroundSpeed += 2;
            rigidbody2D.Sleep();
            GetComponent<tk2dSpriteAnimator>().Play("Super");
            isSuper = true;
            canControl = false;
            // Stopping by name before starting restarts the timer, so a second trigger during
            // super mode runs the full sequence from now.
            StopCoroutine("SuperOver");
            StartCoroutine("SuperOver");

            superCount--;
            superCountText.text = superCount.ToString();

            PlayerPrefs.SetInt("superCount", superCount);
        }
        else
        {
            Time.timeScale = 0f;
            _GameControl.isShop = true;
            payPage1.SetActive(true);

        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        if (!canControl)
        {
            // During super mode the runner rises 2 units per second up to y 8 and is kept asleep
            // so gravity does not pull it back.
            if (transform.position.y <= 8)
            {
                    transform.Translate(Vector3.up * Time.deltaTime * 2);
                    rigidbody2D.Sleep();
            }
        }

        if (rigidbody2D.velocity.y < 0 && canControl)
        {
            if (ChangeCloth)
            {
                GetComponent<tk2dSpriteAnimator>().Play("Down2");
            }
            else
            {
                GetComponent<tk2dSpriteAnimator>().Play("Down");
            }
        }

        // Recorded last, so OnTriggerEnter2D compares against the height from before this step's
        // contact.
        this_y = gameObject.transform.position.y;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Has the same effect as ToSuper but uses up the star instead of an item, and is ignored
        // while already super.
        if (other.tag == "Star" && !isSuper)
        {
            superButton.SetActive(false);
            superButtonPicture.color = new Color(0.5f, 0.5f, 0.5f);
            jumpCount = 4;
            _CloudsMove.cloudSpeed += 5;
            _BackGroundMove.backgroundSpeed += 2;
            EffectMusicController.Instance.Play(SE_GetStar);
            rigidbody2D.Sleep();
            other.gameObject.SetActive(false);
            GetComponent<tk2dSpriteAnimator>().Play("Super");
            isSuper = true;
            canControl = false;
            StopCoroutine("SuperOver");
            StartCoroutine("SuperOver");

        }
        if (other.tag == "Coin")
        {
            EffectMusicController.Instance.Play(SE_GetCoin);
            other.gameObject.SetActive(false);
            coinCount++;
        }
        if (other.gameObject.tag == "SeaMew" && birdFirst)
        {
            if (!isSuper)
            {
                // The shield absorbs the hit, brings back the safe button and starts the 0.5 s
                // grace period.
                if (isSafe)
                {
                    EffectMusicController.Instance.Play(SE_Hit);
                    safe.SetActive(false);
                    isSafe = false;
                    safeButton.SetActive(true);
                    safeButtonPicture.color = new Color(1,1,1);
                    birdFirst = false;
                    StartCoroutine(BirdFirstChange());
                }
                else if (!isSafe)
                {
                    _GameControl.isDeath = true;
                    EffectMusicController.Instance.Play(SE_Bomb);
                    // Deactivating triggers OnDisable, which hands the death position to
                    // _GameControl.CheckEnd.
                    gameObject.SetActive(false);
                    other.Recycle();
                    birdFirst = false;
                }
            }
            else if (isSuper)
            {
                EffectMusicController.Instance.Play(SE_Hit);
                other.Recycle();
            }

        }
        if (other.tag == "Cloud" && canControl)
        {
            // A landing needs the runner falling and its last height more than 0.4 above the
            // cloud. Example: 2.5 over a cloud at 2.0 gives 0.5, so it snaps to 2.68; a gap of 0.3
            // lets it fall on.
            if (rigidbody2D.velocity.y < 0)
            {
                other_y = other.transform.position.y;
                distance_y = this_y - other_y;

                if (distance_y > 0.4f)
                {
                    rigidbody2D.Sleep();
                    if (ChangeCloth)
                    {
                        GetComponent<tk2dSpriteAnimator>().Play("Runner2");
                    }
                    else
                    {
                        GetComponent<tk2dSpriteAnimator>().Play("Runner");
                    }
                    jumpCount = 0;
                    transform.position = new Vector3(transform.position.x, other.transform.position.y + 0.68f, -1);
                    // Sleeping the body stops gravity, so the runner stays on the cloud until
                    // OnTriggerExit2D wakes it.
                    rigidbody2D.Sleep();
                }
            }


        }
    }

    private IEnumerator BirdFirstChange()
    {
        yield return new WaitForSeconds(0.5f);
        birdFirst = true;
    }

    /// <summary>
    /// After 3 s of super mode cloudFactory is deactivated; 1 s later the sprite blinks twice (four
    /// 0.5 s alpha tweens), control returns, and two more blinks follow before isSuper clears. That
    /// is about 8 s in all, and birds are still smashed during the last 2 s.
    /// </summary>
    private IEnumerator SuperOver()
    {
        yield return new WaitForSeconds(3f);

        cloudFactory.SetActive(false);
        yield return new WaitForSeconds(1f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        canControl = true;
        // Velocity is zeroed before WakeUp so gravity takes over from rest.
        rigidbody2D.velocity = new Vector2(0, 0);
        rigidbody2D.WakeUp();
        cloudFactory.SetActive(true);
        safeCloud2.transform.position = new Vector3(5.8f, -2.547574f, -1);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f,
                                              "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
        yield return new WaitForSeconds(0.5f);
        isSuper = false;
        superButton.SetActive(true);
        superButtonPicture.color = new Color(1, 1, 1);
    }

    private void OnUpdateTween2(float value)
    {
        transform.position = new Vector3(-2.761736f, value, -1);
    }

    /// <summary>
    /// Called by iTween on each update; changes only the sprite's alpha and keeps its colour.
    /// </summary>
    private void OnUpdateTween(float value)
    {
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        sprite.color = new Color(sprite.color.r,sprite.color.g, sprite.color.b, value);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Wakes the body on leaving a cloud so gravity resumes. This is skipped in super mode,
        // where the body must stay asleep.
        if (other.tag == "Cloud" && canControl)
        {
            rigidbody2D.WakeUp();
        }
    }

    private void Jump()
    {
        EffectMusicController.Instance.Play(SE_Jump);
        // The second and third jumps share one animation, and ChangeCloth picks the alternate set.
        // Each jump replaces the velocity with UpSpeed rather than adding to it.
        switch (jumpCount)
        {
            case 0:
                if (ChangeCloth)
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump12");
                }
                else
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump1");
                }
                break;
            case 1:
                if (ChangeCloth)
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump22");
                }
                else
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump2");
                }
                break;
            case 2:
                if (ChangeCloth)
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump22");
                }
                else
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump2");
                }
                break;
            case 3:
                if (ChangeCloth)
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump42");
                }
                else
                {
                    GetComponent<tk2dSpriteAnimator>().Play("Jump4");
                }
                break;
        }
        jumpCount++;
        rigidbody2D.velocity = UpSpeed;
    }

    void Update()
    {
        // A fall below y -4 ends the run the same way a bird hit does, through OnDisable.
        if (transform.position.y < -4)
        {
            gameObject.SetActive(false);
        }  

        if (!_GameControl.isShop && !_GameControl.isStop && Input.GetKeyDown(KeyCode.Mouse0) && jumpCount < 4 && _GameControl.isStart)
        {
            InputScreenPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (canControl)
            {
                // Taps not more than half a unit right of the safe button do not jump, so presses
                // on the item buttons don't also jump.
                if (InputScreenPosition.x > safeButton.transform.position.x + 0.5)
                {
                    Jump();
                }
            }
        }

        // canControl isn't tested here; during super mode, jumpCount 4 still keeps this path
        // blocked.
        if (Input.GetKeyDown(KeyCode.A) && !_GameControl.isStop && jumpCount < 4 && _GameControl.isStart &&!_GameControl.isEnd)
        {
            Jump();
        }
    }

    private void OnGUI()
    {
        Event e = Event.current;
        // Same gates as the A key, for key events delivered through IMGUI.
        if (e.isKey && e.keyCode == (KeyCode)10 && !_GameControl.isStop && jumpCount < 4 && _GameControl.isStart && !_GameControl.isEnd)
        {
            Jump();
        }
    }

    private void OnDisable()
    {
        // Runs whenever the runner is deactivated, including both death paths above.
        gameControl.CheckEnd(transform.position);
    }
}
