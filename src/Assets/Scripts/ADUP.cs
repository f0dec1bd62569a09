/*
 * Sells mastery for the current tool. It shows the stored value ad{tool}, which DamageText reads
 * as base damage, together with its price, and Up spends gold to raise that value. Update re-reads
 * the value every frame so the labels follow any change.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class ADUP : MonoBehaviour
{
    AudioSource audio;
    public AudioClip effect_sound;
    public SkeletonAnimation player;
    public Text Stat;
    public float ad;
    public string[] name;
    public string[] name_en;
    public Text Name_text;
    public Text Price_view;
    public Text up_textt;
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            up_textt.text = "Upgrade";
        }
        else
        {
            up_textt.text = "업그레이드";
        }
        audio = gameObject.AddComponent<AudioSource>();
        audio.clip = effect_sound;
        audio.loop = false;

    }

    private void OnEnable()
    {
       
        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            Name_text.text = name_en[PlayerPrefs.GetInt("tool", 0)] + "'s Mastery";
        }
        else
        {
            Name_text.text = name[PlayerPrefs.GetInt("tool", 0)] + " 숙련도";
        }
        // A missing value starts at 1.
        ad = PlayerPrefs.GetFloat("ad" + PlayerPrefs.GetInt("tool", 0).ToString(), 1);
        player.state.SetAnimation(0, "Idle", false);



    }

    public void Up()
    {
        ad = PlayerPrefs.GetFloat("ad" + PlayerPrefs.GetInt("tool", 0).ToString(), 1f);
        // The price is 13 × the current value, so ad 1 costs 13 gold. Without enough gold
        // everything stays unchanged.
        if (ad * 13 <= PlayerPrefs.GetFloat("gold", 0))
        {
            PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold", 0) - ad * 13);

            SoundPlay();
            // Each purchase adds 21 plus 1/500 of the current value: 1 becomes 22.002 and 1000
            // becomes 1023.
            PlayerPrefs.SetFloat("ad" + PlayerPrefs.GetInt("tool", 0).ToString(), ad + 7 + 14 + ad / 500f);
            player.state.SetAnimation(0, "Attack", false);
        }
        else
        {

        }

    }

    // Update is called once per frame
    void Update()
    {



        ad = PlayerPrefs.GetFloat("ad" + PlayerPrefs.GetInt("tool", 0).ToString(), 1f);

        if (!PlayerPrefs.GetString("lang", "English").Equals("Korean"))
        {
            Stat.text = GetThousandCommaText(ad) + "P";
        }
        else
        {
            Stat.text = GetThousandCommaText(ad) + "점";
        }

        Price_view.text = GetThousandCommaText(ad * 13);
    }
    public void SoundPlay()
    {

        audio.Play();


    }
    public string GetThousandCommaText(float data)
    {
        return string.Format("{0:#,###}", data);
    }
}
