/*
 * Drives the upgrade screen for the tool chosen in PlayerPrefs "tool". On enable it localizes the
 * labels and shows the tool name, its level, and the bonus before and after one more level, while
 * Update keeps the three upgrade prices current. GoUp charges gold, rolls against the chosen
 * chance and saves the new level at once. PlayResult plays the Spine success or fail animation,
 * and sec, four seconds later, shows the outcome and refreshes the labels from the saved level.
 * End closes the result only after sec has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;
public class EffectUp : MonoBehaviour
{
    public SkeletonGraphic box;
    public Image Satr;
    public Text Name;
    public string[] name_str;
    public string[] name_str_en;
    public Text up_s;
    public Text Before;
    public Text fail_m;
    public Text After;
    public Text[] Up_price;
    bool succeeded;
    bool result_shown;
    public string[] front_text;
    public string[] back_text;
    public string[] front_text_en;
    public string[] back_text_en;
    int level;
    int tool;
    public Text[] gojung;
    /// <summary>
    /// Percent per level for each tool index. The label math below uses the same values as
    /// DamageText.
    /// </summary>
    float[] tool_bonus_per_level = new float[] { 5f, 5f, 5f, 30f, 20f, 0f };
    /// <summary>
    /// Fixed labels matched to gojung by index, so gojung must hold no more than five entries.
    /// </summary>
    string[] ko = new string[] { "현재", "강화후", "강화 성공 확률", "강화 성공 확률", "강화 성공 확률" };
    string[] en = new string[] { "Now", "After", "Probability of success", "Probability of success", "Probability of success" };
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            for (int i = 0; i < gojung.Length; i++)
            {
                gojung[i].text = en[i];
            }
            // The English arrays overwrite front_text and back_text in place, so they must be at
            // least as long as front_text.
            for (int i = 0; i < front_text.Length; i++)
            {
                front_text[i] = front_text_en[i];
                back_text[i] = back_text_en[i];

            }
        }
        else
        {
            for (int i = 0; i < gojung.Length; i++)
            {
                gojung[i].text = ko[i];
            }
        }

    }


    private void OnEnable()
    {
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            for (int i = 0; i < gojung.Length; i++)
            {
                gojung[i].text = en[i];
            }
            for (int i = 0; i < front_text.Length; i++)
            {
                front_text[i] = front_text_en[i];
                back_text[i] = back_text_en[i];

            }
        }


        // Tool 0 starts at level 1: a missing or zero level is stored as 1 before the level is
        // read below.
        if (PlayerPrefs.GetInt("tool0", 0) == 0)
        {
            PlayerPrefs.SetInt("tool0", 1);
        }



        // Level and tool are read fresh from PlayerPrefs each time rather than cached between
        // calls.
        level = PlayerPrefs.GetInt("tool" + PlayerPrefs.GetInt("tool", 0).ToString());
        tool = PlayerPrefs.GetInt("tool", 0);
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            Name.text = name_str_en[tool] + " [+" + level.ToString() + "]";
        }
        else
        {
            Name.text = name_str[tool] + " [+" + level.ToString() + "]";
        }

        tool = PlayerPrefs.GetInt("tool", 0);
        // Before shows (level + 1) × the per-level bonus, and After shows one level higher, so
        // tool 3 at level 2 gives 90 and 120. A missing level key counts as 1 for tool 0 and as 0
        // for other tools.
        Before.text = front_text[tool] + ((PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1) * tool_bonus_per_level[tool]).ToString("0") + back_text[tool];
        if (tool == 1)
        {
            // Tool 1 counts down instead: at level 1 this gives 70 − 2 + 5 = 73, and After shows
            // 72.
            Before.text = front_text[tool] + ((70 - (PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1)) + 5).ToString("0") + back_text[tool];
        }else if(tool == 5)
        {
            // Tool 5 has a zero bonus, so only its front text is shown.
            Before.text = front_text[tool];

        }
        After.text = front_text[tool] + ((PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1 + 1) * tool_bonus_per_level[tool]).ToString("0") + back_text[tool];
        if (tool == 1)
        {
            After.text = front_text[tool] + ((70 - (PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1 + 1)) + 5).ToString("0") + back_text[tool];
        }
        else if (tool == 5)
        {
            After.text = front_text[tool];

        }


    }
    /// <summary>
    /// Shows the overlay and starts the one-shot Spine animation. Both outcomes wait four seconds
    /// before sec reveals the text.
    /// </summary>
    void PlayResult(bool success)
    {
        box.gameObject.SetActive(true);
        Satr.gameObject.SetActive(true);
        succeeded = success;
        if (success)
        {
            box.AnimationState.SetAnimation(0, "success", false);
            Invoke("sec", 4f);
        }
        else
        {
            box.AnimationState.SetAnimation(0, "fail", false);
            Invoke("sec", 4f);
        }
    }
    void sec()
    {
        // From this point End is allowed to close the overlay.
        result_shown = true;
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            up_s.text = succeeded ? "Success" : "Fail";
        }
        else
        {
            up_s.text = succeeded ? "성공" : "실패";
        }
        // GoUp has already saved the new level, so this reads the value after the roll.
        level = PlayerPrefs.GetInt("tool" + PlayerPrefs.GetInt("tool", 0).ToString());
        tool = PlayerPrefs.GetInt("tool", 0);

        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            Name.text = name_str_en[tool] + " [+" + level.ToString() + "]";
        }
        else
        {
            Name.text = name_str[tool] + " [+" + level.ToString() + "]";
        }


        tool = PlayerPrefs.GetInt("tool", 0);
        Before.text = front_text[tool] + ((PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1) * tool_bonus_per_level[tool]).ToString("0") + back_text[tool];
        if (tool == 1)
        {
            Before.text = front_text[tool] + ((70 - (PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1)) + 5).ToString("0") + back_text[tool];
        }
        else if (tool == 5)
        {
            Before.text = front_text[tool];

        }
        After.text = front_text[tool] + ((PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1 + 1) * tool_bonus_per_level[tool]).ToString("0") + back_text[tool];
        if (tool == 1)
        {
            After.text = front_text[tool] + ((70 - (PlayerPrefs.GetInt("tool" + tool.ToString(), tool == 0 ? 1 : 0) + 1 + 1)) + 5).ToString("0") + back_text[tool];
        }
        else if (tool == 5)
        {
            After.text = front_text[tool];

        }


    }
    public void End()
    {
        // Ignored while the animation is still playing, so the result cannot be dismissed before
        // it appears.
        if (result_shown)
        {
            box.gameObject.SetActive(false);
            Satr.gameObject.SetActive(false);
            up_s.text = string.Empty;
            result_shown = false;
        }

    }
    public void GoUp(int per)
    {
        // The chance argument picks the price tier: 15 gives ×1, 55 gives ×5, and any other value
        // gives ×100. These match Up_price[0..2] in Update.
        int price_scale = 1;

        if (per == 15)
        {
            price_scale = 1;
        }
        else if (per == 55)
        {
            price_scale = 5;
        }
        else
        {
            price_scale = 100;
        }

        level = PlayerPrefs.GetInt("tool" + PlayerPrefs.GetInt("tool", 0).ToString());
        // Cost is level² × 10000 × tier, so level 3 at the 55 tier costs 9 × 10000 × 5 = 450,000
        // gold. Without enough gold nothing happens.
        if (PlayerPrefs.GetFloat("gold", 0)>= level * level * 10000f * price_scale)
        {
            PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold", 0) - level * level * 10000f * price_scale);

            // The int overload of Random.Range returns 0 to 99, so success covers per + 1 values,
            // for example 16 of 100 for per 15.
            if (Random.Range(0, 100) <= per)
            {
                PlayResult(true);
                PlayerPrefs.SetInt("tool" + PlayerPrefs.GetInt("tool", 0).ToString(), level + 1);
            }
            else
            {
                PlayResult(false);
                // A failure lowers the level by one but never below 1.
                if (level > 1)
                {
                    PlayerPrefs.SetInt("tool" + PlayerPrefs.GetInt("tool", 0).ToString(), level - 1);
                }

            }
        }




    }
    // Update is called once per frame
    void Update()
    {
        level = PlayerPrefs.GetInt("tool" + PlayerPrefs.GetInt("tool", 0).ToString());

        Up_price[0].text = GetThousandCommaText(level * level * 10000f);
        Up_price[1].text = GetThousandCommaText(level * level * 10000f * 5);
        Up_price[2].text = GetThousandCommaText(level * level * 10000f * 100);
        // The penalty line appears only when a failure would actually lower the level, using the
        // same level > 1 test as GoUp.
        if (level > 1)
        {
            if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
            {
                fail_m.text = "-1 in case of failure";
            }
            else
            {
                fail_m.text = "강화 실패시 -1강";
            }
        }
        else
        {
            fail_m.text = string.Empty;
        }
    }
    public string GetThousandCommaText(float data)
    {
        return string.Format("{0:#,###}", data);
    }
}
