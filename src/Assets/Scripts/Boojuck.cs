/*
 * Sells the two critical-hit stats for gold. One is the chance, a float "luck" starting at 5; the
 * other is critical damage, an int "luck_ad" starting at 50 that DamageText uses as its critical
 * bonus percent. up spends gold and raises one stat, then UpdateView redraws the values and the
 * next prices. Start localizes the labels before the first redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;

public class Boojuck : MonoBehaviour
{
    public Text spack_per;
    public Text spack_ad;
    public Text spack_per_price;
    public Text spack_ad_price;
    public Text[] Lang_t;
    /// <summary>
    /// Labels in Lang_t order, so Lang_t must hold no more than four entries.
    /// </summary>
    string[] ko = new string[] { "치명타 확률", "치명타 공격력 상승", "치명타 확률\n0.1% 상승", "치명타 공격력\n2% 상승" };
    string[] en = new string[] { "Critical Chance", "Increased Critical Damage", "Critical Probability\n0.1% Rise", "Critical damage increased by\n2%" };
    public void up(bool what)
    {
        if (what)
        {
            // The chance cost grows with the cube of the gain above 5: (luck − 5)³ × 4200 + 1. The
            // first purchase costs 1, and at luck 6 the next costs 4,201. Without enough gold
            // nothing is spent or raised.
            if ((PlayerPrefs.GetFloat("luck", 5f) - 5f) * (PlayerPrefs.GetFloat("luck", 5f) - 5f) * (PlayerPrefs.GetFloat("luck", 5f) - 5f) * 10f * 3f * 140f + 1 <= PlayerPrefs.GetFloat("gold", 0))
            {
                PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold", 0) - ((PlayerPrefs.GetFloat("luck", 5f) - 5f) * (PlayerPrefs.GetFloat("luck", 5f) - 5f) * (PlayerPrefs.GetFloat("luck", 5f) - 5f) * 10f * 3f * 140f + 1));
                PlayerPrefs.SetFloat("luck", PlayerPrefs.GetFloat("luck", 5f) + 0.1f);
            }
            else
            {
                
            }
        }
        else
        {
            // The float cast makes the whole product float, so cubing the int cannot overflow an
            // int. At 50 the cost is 12,500.
            if ((float)PlayerPrefs.GetInt("luck_ad", 50) * PlayerPrefs.GetInt("luck_ad", 50) * PlayerPrefs.GetInt("luck_ad", 50) * 0.1f <= PlayerPrefs.GetFloat("gold", 0))
            {
                PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold", 0) - (float)PlayerPrefs.GetInt("luck_ad", 50) * PlayerPrefs.GetInt("luck_ad", 50) * PlayerPrefs.GetInt("luck_ad", 50) * 0.1f);
                // Each purchase adds 2 percentage points of critical damage.
                PlayerPrefs.SetInt("luck_ad", PlayerPrefs.GetInt("luck_ad", 50) + 2);
            }
            else
            {

            }
        }
        // The view is redrawn even when the purchase failed.
        UpdateView();
    }
    void UpdateView()
    {
        spack_per.text = GetThousandCommaText(PlayerPrefs.GetFloat("luck", 5f)) + "%";
        spack_ad.text = PlayerPrefs.GetInt("luck_ad", 50).ToString() + "%";
        spack_per_price.text = GetThousandCommaText0((PlayerPrefs.GetFloat("luck", 5f) - 5f) * (PlayerPrefs.GetFloat("luck", 5f) - 5f) * (PlayerPrefs.GetFloat("luck", 5f) - 5f) * 10f * 3f * 140f + 1f);
        spack_ad_price.text = GetThousandCommaText0((float)PlayerPrefs.GetInt("luck_ad", 50) * PlayerPrefs.GetInt("luck_ad", 50) * PlayerPrefs.GetInt("luck_ad", 50) * 0.1f);
    }
    void Start()
    {
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            for (int i = 0; i < Lang_t.Length; i++)
            {
                Lang_t[i].text = en[i];
            }
        }
        else
        {
            for (int i = 0; i < Lang_t.Length; i++)
            {
                Lang_t[i].text = ko[i];
            }
        }
        UpdateView();
    }

    void Update()
    {

    }
    public string GetThousandCommaText(float data)
    {
        // Keeps one decimal for the chance, for example 5.1.
        return string.Format("{0:#,###.#}", data);
    }
    public string GetThousandCommaText0(float data)
    {
        return string.Format("{0:#,###}", data);
    }
}
