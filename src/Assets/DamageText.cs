/*
 * Shows one floating damage number. Start reads the current tool's stored damage from PlayerPrefs,
 * adds that tool's level bonus, then applies a critical or skill multiplier and writes the
 * comma-formatted result. While the text rises each frame, a repeating timer fades it out and
 * destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageText : MonoBehaviour
{
    public GameObject my;
    public Text me;
    bool faded;
    /// <summary>
    /// Both flags are read in Start, so they must be set before it runs. im marks a critical hit
    /// (red text plus the luck_ad bonus), and skill shows fifty times the damage instead.
    /// </summary>
    public bool im;
    public bool skill;
    /// <summary>
    /// The first tick drops alpha to 0.9, so ten ticks at 0.05 s take the alpha to 0 in about half
    /// a second.
    /// </summary>
    int fade_steps = 10;
    float damage;
    /// <summary>
    /// Percent bonus per tool level, indexed by tool number 0 to 5.
    /// </summary>
    float[] tool_bonus_per_level = new float[] { 5f, 5f, 5f, 30f, 20f, 0f };
    void die()
    {
        Destroy(my.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        Invoke("die", 1f);
        damage = PlayerPrefs.GetFloat("ad" + PlayerPrefs.GetInt("tool", 0), 1);
        InvokeRepeating("colora", 0.05f, 0.05f);

        if (PlayerPrefs.GetInt("tool", 0) == 0)
        {
            // For tool 0, stored damage 100 at tool0 level 2 gives 100 + 100 × 0.01 × (2 × 5) =
            // 110.
            damage = damage + damage * 0.01f * (PlayerPrefs.GetInt("tool0", 2) * tool_bonus_per_level[PlayerPrefs.GetInt("tool", 0)]);
        }
        else if (PlayerPrefs.GetInt("tool", 0) == 1)
        {
            // Tool 1 lowers damage: 100 at tool1 level 1 becomes 100 − 100 × 0.01 × 65 + 1 = 36.
            damage = damage - (damage * 0.01f * (70 - PlayerPrefs.GetInt("tool1", 1) * 5)) + 1;
        }
        else if (PlayerPrefs.GetInt("tool", 0) == 3)
        {
            if(PlayerPrefs.GetInt("boss", 1) == 0)
            {

                // Tool 3's 30% per level applies only while boss is 0.
                damage = damage + damage * 0.01f * (PlayerPrefs.GetInt("tool3", 1) * tool_bonus_per_level[PlayerPrefs.GetInt("tool", 0)]);
            }
        }



        if (!skill)
        {

            if (!im)
            {
                me.text = GetThousandCommaText(damage);
            }
            else
            {
                if (PlayerPrefs.GetInt("tool", 0) != 4)
                {
                    // A critical hit adds luck_ad percent, so 110 with the default 50 shows 165.
                    me.text = GetThousandCommaText(damage + damage * 0.01f * PlayerPrefs.GetInt("luck_ad", 50));
                }
                else
                {
                    // Tool 4 then adds a further tool4 × 20 percent of that critical value.
                    me.text = GetThousandCommaText(damage + damage * 0.01f * PlayerPrefs.GetInt("luck_ad", 50) + (damage + damage * 0.01f * PlayerPrefs.GetInt("luck_ad", 50)) * 0.01f * (PlayerPrefs.GetFloat("tool4") * tool_bonus_per_level[PlayerPrefs.GetInt("tool", 0)]));
                }
            }
        }
        else
        {
            me.text = GetThousandCommaText(damage * 50);
        }
    }
    void colora()
    {
        if (!faded)
        {
            fade_steps--;
            if (!im)
            {
                me.color = new Color(1f, 1f, 1f, fade_steps * 0.1f);
            }
            else
            {
                me.color = new Color(1f, 0f, 0f, fade_steps * 0.1f);
            }
            if (fade_steps <= 0)
            {
                Destroy(this.gameObject);
                faded = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up*4f);
    }
    public string GetThousandCommaText(float data)
    {
        // Rounds to a whole number with group separators, and zero gives an empty string.
        return string.Format("{0:#,###}", data);
    }
}
