/*
 * Switches the game's UI between the waiting, playing and game-over states, shows the score and
 * the change-button countdown, and maps Space and Return key releases to GameManager actions that
 * depend on its current state. The click handlers pass straight through to GameManager. The
 * countdown text is looked up in Start only when changeButtonObj is assigned. The enable and
 * disable methods check the same field before touching that text object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : SingletonMonoBehaviour<UIManager> {

    public int score;
    public GameObject tapToStartObj;   //!< ゲーム開始前に表示するオブジェクト.
    public GameObject gameOverObj;     //!< ゲームオーバー時に表示するオブジェクト.
    public GameObject changeButtonObj; //!< Warriorを変更するボタンのオブジェクト.
    public Text scoreText;             //!< スコアを表示するテキスト.

    private Text _countDownText;        //!< インターバル中の残り時間を表示するテキスト.
    private GameObject _countDownTextObj;

    public void Start()
    {
        if(changeButtonObj != null)
        {
            // Precondition: when changeButtonObj is set, an active object named "CountDownText"
            // must exist at Start, or Find returns null and the next line throws.
            _countDownTextObj = GameObject.Find("CountDownText");
            _countDownText = _countDownTextObj.GetComponent<Text>();
        }

        Debug.Log("UIManager:Start() gameObject = " + gameObject);
    }

    /// <summary>
    /// ゲーム開始前の状態になるよう、UIを表示させる。
    /// </summary>
	public void WaitForStart()
    {
        if (tapToStartObj != null)
        {
            tapToStartObj.SetActive(true);
        }
        if( gameOverObj != null)
        {
            gameOverObj.SetActive(false);
        }
    }

    /// <summary>
    /// ゲーム開始時の状態になるようUIを表示する。
    /// </summary>
    public void StartGame()
    {
        if (tapToStartObj != null)
        {
            tapToStartObj.SetActive(false);
        }
        if (gameOverObj != null)
        {
            gameOverObj.SetActive(false);
        }
    }

    /// <summary>
    /// ゲームオーバー時の状態になるようUIを表示する.
    /// </summary>
    public void GameOver()
    {
        if (tapToStartObj != null)
        {
            tapToStartObj.SetActive(false);
        }

        if (gameOverObj != null)
        {
            gameOverObj.SetActive(true);
        }
    }

    /// <summary>
    /// 毎フレーム更新処理.
    /// </summary>
	void Update () {
        // GetKeyUp is true only in the frame the key is released, so holding a key acts once.
        // While playing, Space changes the warrior and Return sends it off. In the waiting and
        // game-over states, both keys start or restart the game.
        if( Input.GetKeyUp(KeyCode.Space))
        {
            if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.Playing)
            {
                OnChangeClick();
            }
            else if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.WaitingForStart)
            {
                OnStartClick();
            }
            else if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.GameOver)
            {
                OnRestartClick();
            }
        }
        else if(Input.GetKeyUp(KeyCode.Return))
        {
            if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.Playing)
            {
                OnGoClick();
            }
            else if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.WaitingForStart)
            {
                OnStartClick();
            }
            else if(SingletonMonoBehaviour<GameManager>.instance.state == GameState.GameOver)
            {
                OnRestartClick();
            }
        }
    }


    /// <summary>
    /// スコアを更新し、スコア表示を更新する。
    /// </summary>
    public void UpdateScore( int score )
    {
        if(scoreText == null)
        {
            return;
        }

        // The "000000" format pads to at least six digits, so 42 shows as "000042", while 1234567
        // shows in full.
        scoreText.text = score.ToString("000000");
    }

    /// <summary>
    /// ChangeWarriorボタンを押した時のイベントハンドラです。
    /// </summary>
    public void OnChangeClick()
    {
       SingletonMonoBehaviour<GameManager>.instance.ChangeWarrior();
    }

    /// <summary>
    /// GoWarriorボタンを押した時のイベントハンドラです。
    /// </summary>
    public void OnGoClick()
    {
        SingletonMonoBehaviour<GameManager>.instance.StartWarrior();
    }

    /// <summary>
    /// ゲーム開始時（タップした時）のイベントハンドラです。
    /// </summary>
    public void OnStartClick()
    {
        SingletonMonoBehaviour<GameManager>.instance.StartGame();
    }

    /// <summary>
    /// ゲームリスタート時（GameOverから作り直した時）のイベントハンドラです。
    /// </summary>
    public void OnRestartClick()
    {
        SingletonMonoBehaviour<GameManager>.instance.RestartGame();
    }

    /// <summary>
    /// chanceボタンを使用不可にします
    /// </summary>
    public void DisableChangeButton()
    {
        if(changeButtonObj != null)
        {
            changeButtonObj.SetActive(false);
            // While the button is hidden, the countdown text takes its place; EnableChangeButton
            // reverses both steps.
            _countDownTextObj.SetActive(true);
        }
    }
    /// <summary>
    /// Changeボタンを使用可能にします
    /// </summary>
    public void EnableChangeButton()
    {
        if(changeButtonObj != null)
        {
            changeButtonObj.SetActive(true);
            _countDownTextObj.SetActive(false);
        }
    }
    /// <summary>
    /// Changeボタンのカウントダウン表示を更新します
    /// </summary>
    public void UpdateChangeButtonCountdown(int countdown)
    {
        if (_countDownText != null)
        {
            // The countdown is shown as a plain integer, for example 3 shows as "3", and the call
            // does nothing when no countdown text was found in Start.
            _countDownText.text = countdown.ToString();
        }
    }

}
