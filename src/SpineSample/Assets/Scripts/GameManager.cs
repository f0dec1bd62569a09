/*
 * Runs the game loop: a GameState property that notifies subscribers with the old and new state,
 * screen bounds from the orthographic camera, timed enemy spawns, and the waiting friend that the
 * player cycles through and launches. StartGame resets the score, switches to Playing, spawns a
 * waiting friend and starts the music; Update then spawns enemies and counts down the change
 * cooldown. Characters call back Goal, Score and GameOver, which update score, UI and sound
 * through the UIManager and AudioManager singletons.
 */
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager> {

    public delegate void StateChanged( GameState oldState, GameState newState );

    public Camera mainCamera;

    /// <summary>
    /// Copied into every spawned character by SpawnWarrior.
    /// </summary>
    public float movePerSec    = 200;   //!< キャラクターの移動速度.
    /// <summary>
    /// Read in each character's Start; later changes don't reach characters that have already
    /// started.
    /// </summary>
    public float searchDistance = 10;   //!< 敵キャラクタを検出する距離.

    /// <summary>
    /// The gap used after the next spawn; it shrinks by _spawnTimerSpeed per spawn, down to
    /// _spawnTimerLimit.
    /// </summary>
    private float _spawnTimerNext = 4;
    private float _spawnTimerSpeed = 0.1f;
    private float _spawnTimerLimit = 2;

    private float _spawnTimer;   //!< Warriorを準備する時間.

    private float _screenWidth;
    private float _screenHeight;
    private float _leftPos;
    private float _rightPos;
    private int _score;           //!< 得点.
    /// <summary>
    /// Seconds of change cooldown left after a launch; 0 or less means no cooldown.
    /// </summary>
    private float _changeInterval;

    /// <summary>
    /// The friend standing in Select near the left edge; null once it is launched.
    /// </summary>
    private GameObject _waitingWarrior;
    /// <summary>
    /// Cycles through warriorTypes and is incremented before use, so at the first start the first
    /// waiting friend uses index 1.
    /// </summary>
    private int _currentWarriorIndex;

    private GameState _state;


    public event StateChanged StateChangedHandler;


    /// <summary>
    /// 左の端の位置を返します。
    /// </summary>
    public float leftPos
    {
        get
        {
            return _leftPos;
        }
    }

    /// <summary>
    /// 右の端の位置を返します。
    /// </summary>
    public float rightPos
    {
        get
        {
            return _rightPos;
        }
    }

    /// <summary>
    /// 真ん中の縦の時の位置を返します。
    /// </summary>
    public float centerPos
    {
        get
        {
            // Half the world height computed in Start.
            return _screenHeight / 2;
        }
    }

    /// <summary>
    /// ゲームの状態を設定または取得できます。
    /// </summary>
    public GameState state
    {
        get
        {
            return _state;
        }
        set
        {
            // Handlers get the old state as their first argument, and _state still holds it while
            // they run.
            if(StateChangedHandler != null)
            {
                StateChangedHandler(_state, value);
            }
            _state = value;
        }
    }


    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start()
    {
        // ワールド空間での画面サイズを求める
        _screenWidth = mainCamera.orthographicSize * 2 * mainCamera.aspect;
        // Example: orthographic size 320 and aspect 16/9 give a height of 640 and a width of about
        // 1137.8, so leftPos is about -568.9 and rightPos about 568.9; these bounds ignore the
        // camera's position.
        _screenHeight = mainCamera.orthographicSize * 2;
        _leftPos = -(_screenWidth / 2);
        _rightPos = _screenWidth / 2;

        // Fires StateChangedHandler with the default state as the old state.
        state = GameState.WaitingForStart;

        //------------------------
        // 画面表示関連の処理

        SingletonMonoBehaviour<UIManager>.instance.WaitForStart();

        //------------------------
        // Unityのタグを操作しているか判定。「friend」「enemy」タグを参照するため。
        try
        {
            // FindGameObjectsWithTag throws UnityException for an undefined tag; these calls only
            // test that both tags exist.
            GameObject.FindGameObjectsWithTag("friend");
            GameObject.FindGameObjectsWithTag("enemy");
        }
        catch (UnityException e)
        {
            Debug.LogError("Please add 'friend' and 'enemy' to tags before running this sample: " + e);
        }
            
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        switch (state)
        {
            case GameState.Playing:
                break;
            default:
                return;   // プレイ中以外は処理しない.
        }

        // StartGame sets this to 1, so the first enemy arrives after about a second of play.
        _spawnTimer -= Time.deltaTime;
        if(_changeInterval > 0)
        {
            _changeInterval -= Time.deltaTime;
            // CeilToInt shows whole seconds: 1.3 seconds left shows as 2.
            SingletonMonoBehaviour<UIManager>.instance.UpdateChangeButtonCountdown(Mathf.CeilToInt(_changeInterval));
            if(_changeInterval < 0)
            {
                SingletonMonoBehaviour<UIManager>.instance.EnableChangeButton();
                // _changeInterval is negative by now, so ChangeWarrior's cooldown check passes and
                // a new waiting friend appears.
                ChangeWarrior();
            }
        }

        // ランダムにskeleton spritesをインスタンス化する.
        if (_spawnTimer < 0)
        {
            _spawnTimer = _spawnTimerNext;

            // Trace: the first spawn comes after 1 s, then gaps of 4, 3.9, 3.8 and so on down to 2
            // s, where the gap stays.
            _spawnTimerNext -= _spawnTimerSpeed;
            if(_spawnTimerNext < _spawnTimerLimit)
            {
                _spawnTimerNext = _spawnTimerLimit;
            }
            SpawnRandomWarrior();
        }
    }

    /// <summary>
    /// ランダムに的を生成する
    /// </summary>
    public void SpawnRandomWarrior()
    {
        // 本来ならTypeインスタンスが何らかの仕組みで取得出来るのが望ましいのだろうが、
        // 簡易的にランダムに数字をふって、それに対応する表示物を選ぶ、とした.
        //
        int rnd = Random.Range(0, CharacterBehaviour.warriorTypes.Length);
        // Random.Range with ints excludes the max, so any of the six types can be picked.
        var type = CharacterBehaviour.warriorTypes[rnd];
        // Enemies use skin red, start at the right edge at y -180, move left and end the game at
        // the left edge.
        SpawnWarrior(type, "red", new Vector3(SingletonMonoBehaviour<GameManager>.instance.rightPos, -180, 0), -1, leftPos);
    }

    /// <summary>
    /// 指定した情報のWarriorを生成する.
    /// </summary>
    public GameObject SpawnWarrior( string type, string skin, Vector3 position, float direction, float goalPosX)
    {
        // The type string is the prefab name under a Resources/Prefabs folder.
        Object prefub = Resources.Load("Prefabs/" + type);
        if(prefub == null)
        {
            Debug.Log("Prefub not found: " + type);
            return null;
        }

        var go = (GameObject)Instantiate(prefub);
        // Adds a new CharacterBehaviour whose Start runs later, so the fields set below are in
        // place by then.
        var cb = go.AddComponent<CharacterBehaviour>();
        if(cb == null)
        {
            Debug.Log("Prefub has no ChracterBehaviour script: " + prefub);
            return null; 
        }

        cb.movePerSec = movePerSec;
        cb.direction = direction;
        cb.type = type;
        cb.skin = skin;
        cb.gameObject.transform.position = position;
        cb.goalPosX = goalPosX;

        return go;
    }

    /// <summary>
    /// 裏待機として表示しているwarriorを、表待機の位置に変更する
    /// </summary>
    public bool ChangeWarrior()
    {
        // cool time
        if(_changeInterval > 0)
        {
            // During the cooldown it returns false and leaves the waiting friend alone.
            return false;
        }

        _currentWarriorIndex++;
        if(_currentWarriorIndex == CharacterBehaviour.warriorTypes.Length)
        {
            _currentWarriorIndex = 0;
        }

        if(_waitingWarrior != null)
        {
            // The replaced waiting friend is removed; a launched one has already been cleared from
            // _waitingWarrior, so it survives.
            Destroy(_waitingWarrior);
        }
        // Friends use skin blue, wait 200 units in from the left edge, move right and score at the
        // right edge.
        _waitingWarrior = SpawnWarrior(CharacterBehaviour.warriorTypes[_currentWarriorIndex], "blue", new Vector3(leftPos + 200, -180, 0), 1,rightPos);

        SingletonMonoBehaviour<AudioManager>.instance.PlayChangeSound();

        return true;
    }

    /// <summary>
    /// ステートをMoveに設定し、待機状態にして止まってたキャラを動かす
    /// </summary>
    public void StartWarrior()
    {
        if(_waitingWarrior == null)
        {
            return;
        }

        var cb = _waitingWarrior.GetComponent<CharacterBehaviour>();

        cb.Run();
        // Dropping the reference keeps the next ChangeWarrior from destroying the launched friend.
        _waitingWarrior = null;

        SingletonMonoBehaviour<AudioManager>.instance.PlayGoSound();

        // After two seconds Update re-enables the change button and spawns the next waiting
        // friend.
        _changeInterval = 2;
        SingletonMonoBehaviour<UIManager>.instance.DisableChangeButton();
    }
    
    /// <summary>
    /// ゲームオーバー時の処理です。
    /// </summary>
    public void GameOver()
    {
        // Set first, so characters pause before the UI and sound react.
        state = GameState.GameOver;
        SingletonMonoBehaviour<UIManager>.instance.GameOver();
        SingletonMonoBehaviour<AudioManager>.instance.PlayGameoverSound();
        SingletonMonoBehaviour<AudioManager>.instance.StopBGM();
    }

    /// <summary>
    /// ゲーム開始時の処理。Tapして開始時も、GameOverからReStartした時もよびます。
    /// </summary>
    public void StartGame()
    {
        UpdateScore(0);
        // Going from GameOver to Playing makes every existing character destroy itself through its
        // handler.
        state = GameState.Playing;
        _spawnTimer = 1;

        SingletonMonoBehaviour<UIManager>.instance.StartGame();

        ChangeWarrior();

        SingletonMonoBehaviour<AudioManager>.instance.PlayBGMWithLoop();

        // Clears any cooldown left from the previous round, so the change button works at once.
        _changeInterval = 0;
        SingletonMonoBehaviour<UIManager>.instance.EnableChangeButton();
    }
    public void RestartGame()
    {
        StartGame();
    }

    /// <summary>
    /// ゴール到達時の処理です。（今は味方が到着扱い）
    /// </summary>
    public void Goal()
    {
        // Replaces the waiting friend with the next type unless the cooldown is running.
        ChangeWarrior();
        UpdateScore(100);
    }

    /// <summary>
    /// 得点時の処理です。
    /// </summary>
    public void Score()
    {
        UpdateScore(100);
    }


    private void UpdateScore(int score)
    {
        // An argument of 0 resets the total; any other value is added and plays the score sound.
        if(score == 0)
        {
            _score = 0;
        }
        else
        {
            _score += score;
            SingletonMonoBehaviour<AudioManager>.instance.PlayScoreSound();
        }
        SingletonMonoBehaviour<UIManager>.instance.UpdateScore(_score);
    }
}
