/*
 * Drives the game's main menu. Its button handlers show and hide the shop, upgrade, in-app and
 * skill panels and switch between the menu and the in-game UI. The chosen stage is kept in
 * PlayerPrefs under "stage", counted from 1, and stage n uses monster[n-1] and its name. A stage
 * opens only once the kill counter that chichen writes for the previous monster reaches at least
 * one. A repeating timer fades the start label in and out while the ready panel is up, and the
 * rank button reports the saved high score to a Google Play Games leaderboard.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using Debug = UnityEngine.Debug;

public class Main : MonoBehaviour {
	
    /// <summary>
    /// Created in Start and given the effect clip, so SoundPlay must not run before Start.
    /// </summary>
    AudioSource audio;
    public AudioClip effect_sound;

	public Image main_ui;
	public Image ingame_ui;
    public GameObject[] monster;
    public SkeletonAnimation player;
    public GameObject main_back;

    public Image ShopView;
    public GameObject ShopCamara;

    public Image UPView;
    public Text Money;

    public Image InappView;

    public Image SkillView;

    public Text[] Langs;
    public Text GoButton;

    /// <summary>
    /// While go_blinking is set, sec_loop moves go_alpha between 0 and 100, and go_alpha_rising
    /// gives the direction.
    /// </summary>
    bool go_alpha_rising;
    bool go_blinking;

    int go_alpha = 100;

    public Image game_ready_view;
    public Text Monster_name_text;
    public string[] monster_name;
    public string[] monster_name_en;
    /// <summary>
    /// ko and en hold matching entries by index and are copied into Langs by position, so Langs may
    /// hold at most 11 texts.
    /// </summary>
    private string[] ko = new string[11] { "도\n사\n키\n우\n기", "요괴처치", "도술던전", "강해지기", "장비", "장터", "랭킹", "이전", "다음", "- 입장하기 -", "이전 단계의 요괴를 잡아야 입장 가능합니다" };
    private string[] en = new string[11] { "M\nG\nR\nP\nG", "Dungeon", "Defense", "Upgrade", "Tools", "Shop", "Rank", "Pre", "Next", "- Start -", "You need to catch the previous goblin to enter" };
    public Text No_go;
    public Text next_btn;
    public Text pre_btn;
    public Text View_stage;

    public GameObject[] back;

    public void InappButton(bool on)
    {
        SoundPlay();
        if (on == true)
        {
            InappView.gameObject.SetActive(true);
        }
        else
            InappView.gameObject.SetActive(false);
    }
    public void UPButton()
    {
        SoundPlay();
        UPView.gameObject.SetActive(true);
        ShopCamara.SetActive(true);
    }
    public void UPEnd()
    {
        SoundPlay();
        UPView.gameObject.SetActive(false);
        ShopCamara.SetActive(false);
    }

    public void ShopButton()
    {
        SoundPlay();
        ShopView.gameObject.SetActive(true);
        ShopCamara.SetActive(true);
    }
    public void ShopEnd()
    {
        SoundPlay();
        ShopView.gameObject.SetActive(false);
        ShopCamara.SetActive(false);
    }

    /// <summary>
    /// Runs every 0.007 s and moves alpha by 1 per tick. A full fade down and back up takes about
    /// 200 ticks, roughly 1.4 s, and alpha maps to 0 to 1 through go_alpha * 0.01.
    /// </summary>
    void sec_loop()
    {
        if(go_blinking==true)
        {
            if (go_alpha_rising == true)
            {
                go_alpha++;
                if (go_alpha >= 100)
                {
                    go_alpha_rising = false;
                }
            }
            else
            {
                go_alpha--;
                if (go_alpha <= 0)
                {
                    go_alpha_rising = true;
                }
            }
            GoButton.color = new Color(1, 1, 1, go_alpha * 0.01f);
        }
        
    }
    // Use this for initialization
    void Start () {
        // Resets a negative potion count to zero before the one-time bonus below is added.
        if(PlayerPrefs.GetInt("potion",0)<0)
        {
            PlayerPrefs.SetInt("potion", 0);
        }
        // The "event1" flag grants 100 potions once, then stays at 1 so later starts skip the
        // grant.
        if(PlayerPrefs.GetInt("event1",0)==0)
        {
            PlayerPrefs.SetInt("potion", PlayerPrefs.GetInt("potion", 0) + 100);
            PlayerPrefs.SetInt("event1", PlayerPrefs.GetInt("event1", 0) + 1);
        }
        

        

        // The system language overwrites "lang" on every start, so each later lookup of "lang"
        // sees this value and not the "English" default.
        PlayerPrefs.SetString("lang", Application.systemLanguage.ToString());

        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            for (int i = 0; i < Langs.Length; i++)
            {
                Langs[i].text = en[i];
            }
        }
        else
        {
            for (int i = 0; i < Langs.Length; i++)
            {
                Langs[i].text = ko[i];
            }
        }

        go_blinking = false;

        audio = gameObject.AddComponent<AudioSource>();
        audio.clip = effect_sound;
        audio.loop = false;

        // The first argument must match the method name exactly, because it is looked up by
        // string.
        InvokeRepeating("sec_loop", 0.007f, 0.007f);

		main_ui.gameObject.SetActive(true);
		ingame_ui.gameObject.SetActive(false);

        // Hides the monster for the saved stage, so the scene opens on the menu without an active
        // monster.
        monster[PlayerPrefs.GetInt("stage", 1) - 1].SetActive(false);

        main_back.SetActive(true);

        player.state.SetAnimation(0, "Idle", false);
    }
	
	// Update is called once per frame
	void Update () {
        // Refreshes the gold label every frame from the value that chichen adds to on each kill.
        Money.text = GetThousandCommaText(PlayerPrefs.GetFloat("gold", 0));
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                // Escape quits only while "boss" is 1. SkillButton(true) sets it to 0, which stops
                // quitting during the skill mode until GameStart or SkillButton(false) sets it
                // back to 1.
                if(PlayerPrefs.GetInt("boss",1)==1)
				Application.Quit();
            }
        }
    }

    public void SoundPlay()
    {
        audio.Play();
    }


	/// <summary>
	/// Opens the stage ready panel and sets the start or locked label, the monster name, the
	/// prev/next buttons and the stage number for the saved stage.
	/// </summary>
	public void GameReady()
	{
        // Stage 1 is always open. For stage 3, for example, the key read is "die2", and the stage
        // opens once that counter is 1 or more.
        if (PlayerPrefs.GetFloat("die"+ (PlayerPrefs.GetInt("stage", 1)-1).ToString(), 0) >= 1.0f || PlayerPrefs.GetInt("stage", 1) == 1)
        {
            go_blinking = true;
            GoButton.gameObject.SetActive(true);
            No_go.gameObject.SetActive(false);
        }
        else
        {
            GoButton.gameObject.SetActive(false);
            No_go.gameObject.SetActive(true);
        }
        SoundPlay();
        game_ready_view.gameObject.SetActive(true);
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            Monster_name_text.text = monster_name_en[PlayerPrefs.GetInt("stage", 1) - 1];
        }
        else
        {
            Monster_name_text.text = monster_name[PlayerPrefs.GetInt("stage", 1) - 1];
        }
        if(PlayerPrefs.GetInt("stage", 1)<=1)
        {
            pre_btn.gameObject.SetActive(false);
        }
        else
        {
            pre_btn.gameObject.SetActive(true);
            // Next is hidden once stage exceeds monster.Length - 1. With 5 monsters it disappears
            // at stage 5, the last index that can be used.
            if (PlayerPrefs.GetInt("stage", 1) > monster.Length-1)
            {
                next_btn.gameObject.SetActive(false);
            }
            else
            {
                next_btn.gameObject.SetActive(true);
            }
        }
        
		View_stage.text = PlayerPrefs.GetInt("stage", 1).ToString();
    }
	public void GameReadyEnd()
	{
        go_blinking = false;
        SoundPlay();
        game_ready_view.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passing true steps to the previous stage and false to the next. Nothing here clamps the
    /// value, so the stage index stays inside monster and the name arrays only because the
    /// prev/next buttons are hidden at the ends.
    /// </summary>
    public void GmaeStageSelect(bool what)
    {
        SoundPlay();
        if (what==true)
        {
            PlayerPrefs.SetInt("stage", PlayerPrefs.GetInt("stage", 1) - 1);
           
        }
        else
        {
            PlayerPrefs.SetInt("stage", PlayerPrefs.GetInt("stage", 1) + 1);
        }

        if (PlayerPrefs.GetInt("stage", 1) <= 1)
        {
            pre_btn.gameObject.SetActive(false);
        }
        else
        {
            pre_btn.gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("stage", 1) > monster.Length-1)
            {
                next_btn.gameObject.SetActive(false);
            }
            else
            {
                next_btn.gameObject.SetActive(true);
            }
        }


        View_stage.text = PlayerPrefs.GetInt("stage", 1).ToString();

        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            Monster_name_text.text = monster_name_en[PlayerPrefs.GetInt("stage", 1) - 1];
        }
        else
        {
            Monster_name_text.text = monster_name[PlayerPrefs.GetInt("stage", 1) - 1];
        }

        if (PlayerPrefs.GetFloat("die" + (PlayerPrefs.GetInt("stage", 1) - 1).ToString(), 0) >= 1.0f || PlayerPrefs.GetInt("stage", 1) == 1)
        {
            go_blinking = true;
            GoButton.gameObject.SetActive(true);
            No_go.gameObject.SetActive(false);
        }
        else
        {
            GoButton.gameObject.SetActive(false);
            No_go.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// on = true enters the skill mode: "boss" is set to 0, back[1] is shown and every monster is
    /// hidden. on = false restores the menu and back[0]. "level" is reset to 0 either way.
    /// </summary>
    public void SkillButton(bool on)
    {
        PlayerPrefs.SetFloat("level", 0);
        if (on == true)
            PlayerPrefs.SetInt("boss", 0);
        else
            PlayerPrefs.SetInt("boss", 1);

        if (on == false)
        {
            back[0].SetActive(true);
            back[1].SetActive(false);
        }
        else
        {
            back[0].SetActive(false);
            back[1].SetActive(true);
        }

        SoundPlay();
        SkillView.gameObject.SetActive(on);
        main_ui.gameObject.SetActive(!on);
        ingame_ui.gameObject.SetActive(on);

        main_back.SetActive(!on);
        for (int i = 0; i < monster.Length; i++)
        {
            monster[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets "boss" to 1 so the Android back key can quit again, then shows only the monster for the
    /// saved stage.
    /// </summary>
    public void GameStart()
	{
        PlayerPrefs.SetInt("boss", 1);
        go_blinking = false;
        SoundPlay();
        game_ready_view.gameObject.SetActive(false);
        for(int i=0; i<monster.Length; i++)
        {
            monster[i].SetActive(false);
        }
        // Hides all monsters first so that a monster left from an earlier stage never stays on
        // screen.
        monster[PlayerPrefs.GetInt("stage", 1) - 1].SetActive(true);

        main_ui.gameObject.SetActive(false);
		ingame_ui.gameObject.SetActive(true);

        main_back.SetActive(false);
    }
	public void EndGame()
	{
        for (int i = 0; i < monster.Length; i++)
        {
            monster[i].SetActive(false);
        }

        SoundPlay();
		main_ui.gameObject.SetActive(true);
		ingame_ui.gameObject.SetActive(false);

        main_back.SetActive(true);
    }

	/// <summary>
	/// Formats gold with group separators, for example 1234567 becomes "1,234,567" and 1234.6
	/// rounds to "1,235". The separator follows the current culture.
	/// </summary>
	public string GetThousandCommaText(float data)
	{
		string str;
		// Zero is handled on its own because the "#,###" pattern prints no digits for it.
		if(data==0)
			str="0";
		else
			str=string.Format("{0:#,###}",data);

		return str;
	}

    private string leaderBoardId = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Activates the Play Games platform and signs the user in. The rest happens in
    /// AuthenticateHandler.
    /// </summary>
    public void RankButtonClick()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(AuthenticateHandler);
    }
    private void AuthenticateHandler(bool isSuccess)
    {
        if (isSuccess)
        {
            // The float "HighScore" is cut to a whole number before it is reported. The
            // leaderboard opens only after the report succeeds, and a failed sign-in or report
            // does nothing.
            Social.ReportScore((long)PlayerPrefs.GetFloat("HighScore",0), leaderBoardId, (bool success) =>
            {
                if (success) PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
                else { }
            });
        }
        else
        {
            
        }
    }
}
