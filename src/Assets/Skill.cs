/*
 * Shows skill descriptions in English or Korean from the saved "lang" preference, where only the
 * exact value "Korean" selects Korean. Start fills the Lang_t labels once, while OnEnable runs
 * each time the panel is shown: it reads the "skill1" counter to pick the basic or awakened clone
 * text and gauge, then shows or hides the two lock images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skill : MonoBehaviour {

    public Image sill1s;
    public Text skill_name;
    public Text skill_info;
    public Image gage;
    public Text gage_text;

    public Image lock1;
    public Image lock2;

    public Text[] Lang_t;
    /// <summary>
    /// ko and en are matched by index, so Lang_t must hold no more than seven labels or Start
    /// throws IndexOutOfRangeException.
    /// </summary>
    string[] ko = new string[7] { "도술 사용당 레벨 게이지가 상승합니다.", "하늘의 병사 처치시 오픈", "사자후", "에너지 50%를 소비하여 50배의 데미지를 1회 발사합니다.", "도술던전 5000점 달성시 오픈", "혼", "에너지를 60% 소비하여 20초 동안 자동으로 공격합니다."};
    string[] en = new string[7] { "The level gauge increases per magic use.", "Opened at Heavenly Soldier", "Lion", "It consumes 50% of energy and fire 50 times damage once.", "Opened to achieve defense 5000p", "spirit", "It consumes 60% of energy and automatically attacks for 20 seconds." };
    // Use this for initialization
    void Start () {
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
    }
    private void OnEnable()
    {
        // At 300 or more the awakened text is shown, sill1s is hidden and the gauge is left
        // unchanged.
        if (PlayerPrefs.GetInt("skill1", 0) >= 300)
        {
            sill1s.gameObject.SetActive(false);
            if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
            {
                skill_name.text = "Awakened Bunshin Magic";
                skill_info.text = "Consumes 25% of your energy Summons 2 Clone for 10 seconds.";
            }
            else
            {
                skill_name.text = "각성된 분신술";
                skill_info.text = "에너지를 25%를 소비하여 10초동안 분신 2명을 소환합니다.";
            }
        }
        else
        {
            if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
            {
                skill_info.text = "Consumes 25% of your energy Summons 1 Clone for 10 seconds.";
                skill_name.text = "Bunshin Magic";
            }
            else
            {
                skill_name.text = "분신술";
                skill_info.text = "에너지를 25%를 소비하여 10초동안 분신 1명을 소환합니다.";
            }
            gage_text.text = PlayerPrefs.GetInt("skill1", 0).ToString()+"/300";
            // Dividing by 300f gives a fraction, so 150 fills half the gauge; integer division
            // would give 0.
            gage.fillAmount = PlayerPrefs.GetInt("skill1", 0)/300f;
        }

        // Each lock stays visible until its saved float reaches 1.
        lock1.gameObject.SetActive(!(PlayerPrefs.GetFloat("die14", 0) >= 1.0f));
        lock2.gameObject.SetActive(!(PlayerPrefs.GetFloat("skill3", 0) >= 1.0f));
    }
    // Update is called once per frame
    void Update () {
		
	}
}
