/*
 * Drives one spawned warrior as a small state machine: direction picks its side (negative is the
 * enemy moving left, positive the friend moving right), SetState swaps the Spine animation on
 * track 0, and Update runs Idle, Move or Damage handling each frame. Idle and Move call
 * SearchWarrior to find an opponent ahead within range; Idle then starts an Attack, whose Spine
 * event AttackTiming calls Damage on the target. Damage plays on track 1, and its completion
 * destroys the character, adding score when an enemy dies. GameManager state changes pause the
 * character or, on a restart after game over, destroy it.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System.Collections;

public class CharacterBehaviour : MonoBehaviour {

    // types for instantiator pickup
    public static string[] warriorTypes = {"sword_s", "sword_m", "sword_l", "spear_s", "spear_m", "spear_l"};

    // character state
    public enum CharacterState { Move, Idle, Attack, Damage, Select, Pause};

    // character property
    public float direction = -1;
    /// <summary>
    /// Units per second along x; SpawnWarrior overwrites it before Start runs, and Start then
    /// scales it by the type's last letter.
    /// </summary>
    public float movePerSec = 100;

    /// <summary>
    /// Replaced in Start by GameManager.searchDistance; SearchWarrior accepts only opponents closer
    /// than this.
    /// </summary>
    private float _searchDistance = 10;
    /// <summary>
    /// Playback speed for each animation SetState starts, except the Idle used for Pause.
    /// </summary>
    private float _timeScale = 1;
    /// <summary>
    /// Seconds left in Idle before Move is forced; SetState(Idle) sets it to 3.
    /// </summary>
    private float _idleTimer;
    private bool _isFadein;
    private SkeletonAnimation _skeletonAnimation;
    /// <summary>
    /// Set when Idle picks a target, then used when the Attack animation fires its AttackTiming
    /// event.
    /// </summary>
    private CharacterBehaviour _attackTarget;
    /// <summary>
    /// Written only through goalPosX: an enemy ends the game once its x drops below it, and a
    /// friend scores once its x passes it.
    /// </summary>
    private float _goalPosX;
    /// <summary>
    /// Set to 1 on entering Damage and reduced by elapsed seconds; it scales the push back in
    /// HandleDamageState.
    /// </summary>
    private float _knockbackFactor;
    private CharacterState _state;

    public string type;
    public string skin;
    public Camera mainCamera;

    public float goalPosX
    {
        set 
        {
            _goalPosX = value;
        }
    }

    /// <summary>
    /// キャラクタの状態を返します。
    /// </summary>
    public CharacterState state
    {
        get
        {
            return _state;
        }
    }

    /// <summary>
    /// 開始処理。一回だけ実行されます。
    /// </summary>
    public void Start()
    {
        //-----------------------------------------
        // get character instance and initialize.
        //-----------------------------------------
        try
        {
            _skeletonAnimation = GetComponent<SkeletonAnimation>();
            if (_skeletonAnimation == null)
            {
                Debug.LogError("no Skeleton Animation: " + gameObject);
                Destroy(gameObject);
                return;
            }
            // skin and the other fields are set by SpawnWarrior right after AddComponent; Unity
            // runs Start later, before the first Update, so they are in place here.
            _skeletonAnimation.Skeleton.SetSkin(skin);
            // Completion and Spine events drive the Attack and Damage transitions; see
            // AnimationCompletedHandler and EventRaisedHandler.
            _skeletonAnimation.state.Complete += AnimationCompletedHandler;
            _skeletonAnimation.state.Event += EventRaisedHandler;
        }
        catch (System.NullReferenceException e)
        {
            Debug.LogError("CharacterBehaviour: init error: " + gameObject + ", message: " + e);
            Destroy(gameObject);
        }

        var scale = transform.localScale;
        // Flips x scale by -direction: an enemy (-1) keeps its scale and a friend (+1) has it
        // negated, so the two sides are drawn mirrored.
        transform.localScale = new Vector3(scale.x * direction * -1, scale.y, scale.z);
        
        // A friend starts in Select, which Update ignores, so it waits until GameManager calls
        // Run; an enemy starts in Idle with the 3 s timer.
        if (direction > 0)
        {
            SetState(CharacterState.Select);
        }
        else
        {
            SetState(CharacterState.Idle);
        }
        StartCoroutine(FadeinCoroutine());

        // set spped speciality(sample)
        if (type.EndsWith("s"))  // fast
        {
            // Suffix s: the default 200 becomes 300 units/s and animations play 10% faster; a
            // middle type keeps both values.
            movePerSec *= 1.5f;
            _timeScale = 1.1f;
        }
        else if (type.EndsWith("l"))  // slow
        {
            // Suffix l: the default 200 becomes 198 units/s at normal animation speed.
            movePerSec *= 0.99f;
            _timeScale = 1;
        }

        // set tag
        gameObject.tag = (direction < 0) ? "enemy" : "friend";

        // set search distance
        _searchDistance = SingletonMonoBehaviour<GameManager>.instance.searchDistance;
        // Subscribed once here and removed in OnDestroy, so GameManager can pause or clear every
        // live character.
        SingletonMonoBehaviour<GameManager>.instance.StateChangedHandler += GameStateChangedHandler;

    }


    /// <summary>
    /// 毎フレーム更新処理です。
    /// </summary>
    void Update()
    {
        // Select, Attack and Pause do nothing per frame; Attack leaves through animation
        // completion and Select through Run.
        switch(_state)
        {
            case CharacterState.Idle:
                HandleIdleState();
                break;
            case CharacterState.Move:
                // Movement happens only while Playing; leaving Playing also sets Pause through
                // GameStateChangedHandler.
                if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.Playing)
                {
                    HandleMoveState();
                }
                break;
            case CharacterState.Damage:
                HandleDamageState();
                break;
        }
    }

    /// <summary>
    /// ゲームの状態が変わった時のイベントハンドラです。
    /// </summary>
    /// <param name="oldState">Old state.</param>
    /// <param name="newState">New state.</param>
    private void GameStateChangedHandler(GameState oldState, GameState newState)
    {
        if(newState != GameState.Playing)
        {
            SetState(CharacterState.Pause);
        }
        // Restarting from GameOver destroys every character alive at that moment; characters
        // spawned afterwards subscribe later in their own Start.
        if (oldState == GameState.GameOver && newState == GameState.Playing)
        {
            // ゲームオーバー時に新しくゲームを始めた場合は初期化する
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 消滅時の処理です。
    /// </summary>
    void OnDestroy()
    {
        // The instance check covers scene teardown, when GameManager may already be gone.
        if(SingletonMonoBehaviour<GameManager>.instance != null)
        {
            SingletonMonoBehaviour<GameManager>.instance.StateChangedHandler -= GameStateChangedHandler;
        }
    }

    /// <summary>
    /// Idle時の処理です。相手を検出して攻撃対象にします。
    /// </summary>
    void HandleIdleState()
    {
        // A missing target below sends the character to Move at once, so this timer only matters
        // while a target is in range but rejected by the type rules.
        _idleTimer -= Time.deltaTime;
        if(_idleTimer < 0)
        {
            SetState(CharacterState.Move);
        }

        // 敵を見つけたら攻撃して、見つからなければAnimationの切り替え処理に戻す。。
        var target = SearchWarrior();
        if (target)
        {
            
            // Type rules: a friend attacks only an enemy of its own type, and an enemy attacks
            // only a friend of a different type; a rejected target keeps this character in Idle.
            if(direction > 0 && (target.gameObject == null || target.state == CharacterState.Damage || target.type != this.type))
            {
                return;
            }
            if(direction < 0 && (target.gameObject == null || target.state == CharacterState.Damage || target.type == this.type))
            {
                return;
            }

            // Reaching this line overrides any Move the timer set in the same frame.
            _attackTarget = target;
            SetState(CharacterState.Attack);
        }
        else
        {
            _attackTarget = null;
            SetState(CharacterState.Move);
        }
    }

    /// <summary>
    /// Move時の処理です。ゴールが設定されており、ゴールに到達したらゲームオーバーです。
    /// 相手を見つけるとIdleに移行されます。
    /// </summary>
    void HandleMoveState()
    {
        var pos = gameObject.transform.position;
        // Example: at 200 units/s and 0.02 s per frame, the step is 4 units, leftward for an enemy
        // and rightward for a friend.
        var deltaX = movePerSec * Time.deltaTime * direction;

        var target = SearchWarrior();
        
        // Any opponent ahead within range stops movement; Idle then decides whether to attack.
        if(direction < 0 && target != null)
        {
            SetState(CharacterState.Idle);
            return; 
        }

        if(direction > 0 && target != null)
        {
            SetState(CharacterState.Idle);
            return; 
        }

        gameObject.transform.position = new Vector2(pos.x += deltaX, pos.y);

        if(direction < 0)
        {
            //-----------------------
            // ゴールに到達
            //
            if(gameObject.transform.position.x < _goalPosX)
            {
                // GameOver changes the game state, which pauses all characters; this one is then
                // destroyed.
                SingletonMonoBehaviour<GameManager>.instance.GameOver();
                Destroy(gameObject);
            }
        }

        if(direction > 0)
        {
            //-----------------------
            // ゴールに到達
            // 得点していく
            if(_goalPosX < gameObject.transform.position.x)
            {
                // Goal adds 100 and brings up the next waiting friend unless the change cooldown
                // is running.
                SingletonMonoBehaviour<GameManager>.instance.Goal();
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Damage時の処理です。指定した距離だけ下がります。
    /// </summary>
    void HandleDamageState()
    {
        var pos = gameObject.transform.position;

        _knockbackFactor -= Time.deltaTime;

        // Moves against direction at half speed scaled by the knockback factor: at 200 units/s the
        // push starts at 100 units/s and eases toward 0 over 1 s as the factor falls.
        var deltaX = movePerSec * Time.deltaTime * direction * -1 * _knockbackFactor / 2;
        gameObject.transform.position = new Vector2(pos.x += deltaX, pos.y);
    }


    /// <summary>
    /// 内部ステートを変更して、対応するアニメーションを再生します。
    /// </summary>
    /// <param name="newState">New state.</param>
    public void SetState(CharacterState newState)
    {
        switch (newState)
        {
            case CharacterState.Idle:
                // Track 0 holds the body animation; timeScale applies the type's speed.
                _skeletonAnimation.AnimationState.SetAnimation(0, "Idle", true).timeScale = _timeScale;
                _idleTimer = 3;  // 3秒待機.
                break;
            case CharacterState.Select:
                _skeletonAnimation.AnimationState.SetAnimation(0, "Idle", true).timeScale = _timeScale;
                break;
            case CharacterState.Move:
                _skeletonAnimation.AnimationState.SetAnimation(0, "Move", true).timeScale = _timeScale;
                break;
            case CharacterState.Attack:
                _skeletonAnimation.AnimationState.SetAnimation(0, "Attack", false).timeScale = _timeScale;
                break;
            case CharacterState.Damage:
                // No animation is set here: Damage() plays the Damage clip on track 1, so it
                // layers over track 0.
                _knockbackFactor = 1.0f;    // ノックバックまで1秒.
                break;
            case CharacterState.Pause:
                // Pause plays Idle at default speed and ignores _timeScale.
                _skeletonAnimation.AnimationState.SetAnimation(0, "Idle", true);
                break;
            default:
                // Any value outside the listed cases returns without changing _state.
                return;
        }
        _state = newState;
    }


    /// <summary>
    /// 相手タグのゲームオブジェクトを探し、最も近いもののCharacterBehaviourを返します。
    /// </summary>
    CharacterBehaviour SearchWarrior()
    {
        // Enemies search the friend tag and friends search the enemy tag.
        var searchTag = direction < 0 ? "friend" : "enemy";
        var objs = GameObject.FindGameObjectsWithTag(searchTag);

        // Returns the first qualifying object in the order FindGameObjectsWithTag gives, not
        // necessarily the nearest.
        foreach (var obj in objs)
        {
            // Opponents behind, relative to the direction of travel, are skipped; one at the same
            // x is kept.
            if (direction > 0 && obj.transform.position.x < gameObject.transform.position.x)
            {
                continue;
            }

            if (direction < 0 && obj.transform.position.x > gameObject.transform.position.x)
            {
                continue;
            }

            // Vector3.Distance is the full 3D distance, so y and z offsets count too.
            var distance = Vector3.Distance(gameObject.transform.position, obj.transform.position);

            if (distance < _searchDistance)
            {
                // Characters already hit, and waiting friends in Select, are skipped, so an enemy
                // walks past the friend that has not been launched yet.
                var cb = obj.GetComponent<CharacterBehaviour>();

                // ダメージを受けてたら狙わない
                if (cb.state == CharacterState.Damage || cb.state == CharacterState.Select)
                {
                    continue;
                }

                return cb;
            }
        }
        return null;
    }


    // ====== COROUTINE ======
    protected IEnumerator FadeinCoroutine()
    {
        // The flag makes any second run of the coroutine end at once.
        if(_isFadein)
            yield break;

        _isFadein = true;

        _skeletonAnimation.skeleton.a = 0;
        float countTime = 0f;

        while(countTime < 1f)
        {
            // Rises by three times the elapsed time, so alpha reaches 1 in about a third of a
            // second; the clamp stops it overshooting.
            countTime += Time.deltaTime * 3;
            if(countTime > 1f)
            {
                countTime = 1f;
            }

            _skeletonAnimation.skeleton.a = countTime;
            yield return 0;
        }
    }


    /// <summary>
    /// 攻撃処理。攻撃モーションのトリガーから呼ばれる想定の関数です。
    /// </summary>
    private void Attack(CharacterBehaviour target)
    {
        // Reached from EventRaisedHandler with _attackTarget.
        target.Damage();
    }

    // ------------------------------------------------------------------

    /// <summary>
    /// 処理を止める
    /// </summary>
    public void Stop()
    {
        SetState(CharacterState.Idle);
    }

    /// <summary>
    /// ダメージを受けた時の処理です。
    /// </summary>
    public void Damage()
    {
        // The state is set first, so that when the track 1 Damage clip completes,
        // AnimationCompletedHandler finds the state is Damage.
        SetState(CharacterState.Damage);
        if(gameObject)
        {
            _skeletonAnimation.state.SetAnimation(1, "Damage", false);
            SingletonMonoBehaviour<AudioManager>.instance.PlayDamageSound();
        }
    }

    /// <summary>
    /// アニメーション中に何らかのイベント（AttackTimingとか）があった時の処理です。
    /// </summary>
    void EventRaisedHandler(TrackEntry entry, Spine.Event e)
    {
        // Matches an event name in the Spine data; per the code above it is meant to fire during
        // the Attack animation.
        if(e.Data.Name == "AttackTiming")
        {
            Attack(_attackTarget);
        }
    }


    /// <summary>
    /// アニメーションが終わった時のイベントハンドラです。
    /// </summary>
    void AnimationCompletedHandler(Spine.TrackEntry entry)
    {
        // Both the track 0 Attack and the track 1 Damage completions arrive here.
        var name = entry.animation.name;
        switch (name)
        {
            case "Attack":
                // The state check ignores an Attack that finishes after the character was paused
                // or hit.
                if (state == CharacterState.Attack)
                {
                    SetState(CharacterState.Idle);
                }
                break;
            case "Damage":
                if (state == CharacterState.Damage)
                {
                    if (direction < 0)
                    {
                        // Only an enemy's death adds score; a friend that dies is simply removed.
                        SingletonMonoBehaviour<GameManager>.instance.Score();
                    }
                    Destroy(gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// ステートをMoveに変更します。
    /// </summary>
    public void Run()
    {
        // Called by GameManager.StartWarrior to launch the waiting friend out of Select.
        SetState(CharacterState.Move);
    }
}
