/*
 * Runs the attack scene: the player fires the current tool's effect prefab, a power gauge refills
 * while not firing, and three timed skills plus a potion spend or restore that gauge. Shot only
 * arms a flag, and the Touch timer turns it into a real shot every 0.08 s, so there is at most one
 * shot per tick. The UP timer runs every 0.1 s to count skills down, update the no-power overlays
 * and refill the gauge about a second after the last shot. The gauge, skill flags and timers are
 * shared by both timers and the button handlers, and OnEnable and OnDisable reset them.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class InGame : MonoBehaviour
{
    public Image tutu;
    public Text Potion_count;
    public Image Gage;
    /// <summary>
    /// The power gauge: skills spend it and the potion fills it to max_gage.
    /// </summary>
    public float now_gage;
    public float max_gage = 100f;
    /// <summary>
    /// Counts UP ticks since the last manual shot. Refill needs 10 ticks, about one second.
    /// </summary>
    public int ups = 10;
    public Image[] skill_gage;
    public GameObject Eff_Point;
    public GameObject[] Effect_List;
    public SkeletonAnimation player;
    Color blue;
    Color black;
    Vector3 base_skill_size;
    Vector3 skill_size;
    public Image locked;
    public Image[] no_mp;
    public Image[] skill_lock;
    public Image[] skill_icon;
    /// <summary>
    /// One active flag per skill: 0 adds helper shooters, 1 enlarges the next shot, and 2 fires
    /// automatically.
    /// </summary>
    public bool[] skillboo = new bool[3];
    /// <summary>
    /// Remaining UP ticks for each skill. With maxima of 100 and 200, skill 0 lasts about 10 s and
    /// skill 2 about 20 s.
    /// </summary>
    public float[] skill_count = new float[3];
    float[] skill_count_max = new float[3] { 100f, 0f, 200f };
    float[] skill_cost = new float[3] { 25f, 50f, 60f };
    public float hSliderValue = 50f;
    public float hSliderValue_speed = 10f;
    public float hSliderValue_scale = 10f;
    AudioSource audio;
    public AudioClip effect_sound;
    public Text[] langs;
    public Image back;
    public SkeletonAnimation[] player_bun;
    public GameObject Eff_Point_bun;
    public GameObject Eff_Point_bun0;
    public GameObject bun;
    public GameObject bun0;
    bool touchable = true;

    string[] en = new string[] { "- Potion : Restores power at once.", "ㄴ Power gauge: Fills slowly when you are not touching.", "- You : Touch the screen to launch an attack." };
    string[] ko = new string[] { "- 물약 : 파워를 한번에 회복시켜줍니다.", "ㄴ 파워 게이지 : 터치를하고있지 않을때 서서히 채워집니다.", "- 도사 : 화면을 터치하면 공격을 발사합니다." };
    private void Update()
    {
        Potion_count.text = PlayerPrefs.GetInt("potion", 0).ToString();

        // Skill index 1 is unlocked by die14 and index 2 by skill3, shown through lock and icon
        // slots 0 and 1.
        skill_lock[0].gameObject.SetActive(!(PlayerPrefs.GetFloat("die14", 0) >= 1));
        skill_lock[1].gameObject.SetActive(!(PlayerPrefs.GetFloat("skill3", 0) >= 1));


        skill_icon[0].gameObject.SetActive((PlayerPrefs.GetFloat("die14", 0) >= 1));
        skill_icon[1].gameObject.SetActive((PlayerPrefs.GetFloat("skill3", 0) >= 1));

        // The back control is shown only when boss is exactly 1.
        if (PlayerPrefs.GetInt("boss", 0) != 1)
        {
            back.gameObject.SetActive(false);
        }
        else
        {
            back.gameObject.SetActive(true);
        }
    }
    public void SoundPlay()
    {

        audio.Play();


    }
    void Start()
    {
        audio = gameObject.AddComponent<AudioSource>();
        audio.clip = effect_sound;
        audio.loop = false;

        blue = new Color(0,0,1);
        black = new Color(0, 0, 0);
        base_skill_size = new Vector3(65, 65, 65);
        skill_size = new Vector3(150, 150, 150);
        
        Gage.fillAmount = now_gage / max_gage;

        // Touch and UP run on these fixed timers, not once per frame.
        InvokeRepeating("Touch", 0f, 0.08f);
        InvokeRepeating("UP", 0.1f, 0.1f);

    }
    /// <summary>
    /// Leaving the scene ends any running skill and hides the helpers.
    /// </summary>
    private void OnDisable()
    {
        bun.gameObject.SetActive(false);
        bun0.gameObject.SetActive(false);
        skillboo[0] = false;
        skillboo[1] = false;
        skillboo[2] = false;
    }
    public void tutus()
    {
        tutu.gameObject.SetActive(false);
        PlayerPrefs.SetInt("tu", 1);
    }
    private void OnEnable()
    {
        // The tutorial keeps showing until tutus stores tu = 1.
        if (PlayerPrefs.GetInt("tu", 0) == 0)
        {

            tutu.gameObject.SetActive(true);
        }
        else
        {
            tutu.gameObject.SetActive(false);

        }
        // Each entry starts with an empty gauge and no skill time left.
        now_gage = 0;

        for (int i = 0; i < skillboo.Length; i++)
        {
            skill_count[i] = 0f;
            skill_gage[i].fillAmount = skill_count[i] / skill_count_max[i];
        }
        bun.gameObject.SetActive(false);
        bun0.gameObject.SetActive(false);
    }
    public void SkiilButton(int what)
    {
        if (what == 1)
        {
            if (PlayerPrefs.GetFloat("die14", 0) < 1)
            {
                // A locked skill does nothing.
                return;
            }
        }
        else if (what == 2)
        {
            if (PlayerPrefs.GetFloat("skill3", 0) < 1)
            {
                return;
            }
        }

        // what 3 is the potion: it fills the gauge and uses one potion, or does nothing when none
        // are left. It never reaches the skill code below.
        if (what == 3 && PlayerPrefs.GetInt("potion", 0) >= 1)
        {
            now_gage = max_gage;
            SoundPlay();
            PlayerPrefs.SetInt("potion", PlayerPrefs.GetInt("potion", 0) - 1);
            return;
        }
        if (what == 3)
        {
            return;
        }

        // A skill starts only if the gauge covers its cost (25, 50 or 60) and it is not already
        // running. At 40 power, for example, only skill 0 can start.
        if (now_gage - skill_cost[what] >= 0f && !skillboo[what])
        {
            skillboo[what] = true;
            now_gage -= skill_cost[what];
            skill_count[what] = skill_count_max[what];
            skill_gage[what].fillAmount = skill_count[what] / skill_count_max[what];



            if (what == 0)
            {
                // skill1 counts uses of skill 0. From 300 uses the second helper also appears and
                // fires.
                PlayerPrefs.SetInt("skill1", PlayerPrefs.GetInt("skill1", 0) + 1);
                bun.gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("skill1", 0) >= 300)
                {
                    bun0.gameObject.SetActive(true);
                }
                else
                {
                    bun0.gameObject.SetActive(false);
                }

            }
            else if (what == 1)
            {
                // Skill 1 takes effect at once: Shots sees its flag, fires one enlarged shot and
                // clears the flag.
                Shots();

                PlayerPrefs.SetInt("good_dam", 1);
            }
        }
    }
    void UP()
    {
        for (int i = 0; i < skillboo.Length; i++)
        {
            if(i == 0)
            {
                // The overlay marks a skill the player cannot afford. For skills 1 and 2 it is
                // updated only once they are unlocked.
                no_mp[i].gameObject.SetActive(!skillboo[i] && now_gage < skill_cost[i]);
            }
            else if (i == 1 && PlayerPrefs.GetFloat("die14", 0) >= 1)
            {
                no_mp[i].gameObject.SetActive(!skillboo[i] && now_gage < skill_cost[i]);
            }
            else if (i == 2 && PlayerPrefs.GetFloat("skill3", 0) >= 1)
            {
                no_mp[i].gameObject.SetActive(!skillboo[i] && now_gage < skill_cost[i]);
            }
            

            if (skillboo[i])
            {
                if (skill_count[i] > 0)
                {
                    skill_count[i] = skill_count[i] - 1;
                    skill_gage[i].fillAmount = skill_count[i] / skill_count_max[i];
                }
                else
                {
                    skillboo[i] = false;
                    skill_gage[i].fillAmount = skill_count[i] / skill_count_max[i];

                    if (i == 0)
                    {
                        bun.gameObject.SetActive(false);
                        bun0.gameObject.SetActive(false);
                    }

                }
            }
        }

        ups++;
        if (now_gage <= max_gage && ups >= 10)
        {
            // Refill is 0.4 per tick, about 4 per second, so an empty gauge takes roughly 25 s to
            // fill.
            now_gage = now_gage + 0.4f;
            Gage.color = blue;
        }
        Gage.fillAmount = now_gage / max_gage;
    }
    void off()
    {

    }
    void Touch()
    {


        // Fires on an armed tap, or on every tick while skill 2 is active.
        if (touchable || skillboo[2])
        {
            Shots();

            if (skillboo[0])
            {
                Shots_bun();
                Shots_bun0();
            }
            if (!skillboo[2])
            {
                // A manual shot restarts the refill delay, but skill 2 shots do not.
                ups = 0;
            }
            if (now_gage <= max_gage && !skillboo[2])
            {
                Gage.color = black;
            }
            else
            {
                Gage.color = blue;
            }

            // Stays disarmed until Shot is called again.
            touchable = false;
        }



    }
    public void Shot()
    {
        touchable = true;
    }
    public void Shots()
    {
        player.state.SetAnimation(0, "Idle", false);

        if (skillboo[1])
        {
            // The scale is set on the prefab itself before cloning. That is why it is reset on
            // every shot: otherwise later shots would keep the enlarged size.
            Effect_List[PlayerPrefs.GetInt("tool", 0)].transform.localScale = skill_size;
            skillboo[1] = false;
        }
        else
        {
            Effect_List[PlayerPrefs.GetInt("tool", 0)].transform.localScale = base_skill_size;
        }
        Instantiate(Effect_List[PlayerPrefs.GetInt("tool", 0)], Eff_Point.transform.position, Quaternion.identity);
    }
    public void Shots_bun0()
    {
        // Uses the same 300-use gate as the second helper's visibility.
        if (PlayerPrefs.GetInt("skill1", 0) >= 300)
        {
            player_bun[1].state.SetAnimation(0, "Idle", false);
            Instantiate(Effect_List[PlayerPrefs.GetInt("tool", 0)], Eff_Point_bun0.transform.position, Quaternion.identity);

        }
    }
    public void Shots_bun()
    {
        player_bun[0].state.SetAnimation(0, "Idle", false);
        Instantiate(Effect_List[PlayerPrefs.GetInt("tool", 0)], Eff_Point_bun.transform.position, Quaternion.identity);
    }
}
