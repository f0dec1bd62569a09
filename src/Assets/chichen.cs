/*
 * Controls one monster. Each hit works out damage from the selected tool and its level stored in
 * PlayerPrefs, then applies a lucky hit, a normal hit or a skill hit and spawns the matching text
 * popup. The hit animation plays at once, and Aniss brings back the idle loop 0.2 s later. When HP
 * reaches zero it pays out gold, raises the kill counters that Main uses to open stages, hides
 * itself and respawns through spone.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class chichen : MonoBehaviour {

    public SkeletonAnimation chicken;
    public GameObject UP_text;
    public GameObject Spone_point;
    public GameObject die_effect;
    public GameObject die_effect_spone;

    public float HP_max;
    float HP;
    public Image HP_gage;
    public float getMoney;
    public float getMoney_save;

    public bool who;
    string move_name = string.Empty;
    public int what;

    public GameObject Lucky_text;
    public GameObject skill_text;

    float damage;
    /// <summary>
    /// Indexed by the "tool" setting: the bonus percent per tool level, used for tools 0, 2 and 4.
    /// </summary>
    float[] tool_bonus_per_level = { 5.0f, 5.0f, 5.0f,30.0f,20.0f,0.0f };

    // Use this for initialization
    void Start () {
        // Keeps the base reward so that getMoney can be restored after a tool 2 bonus.
        getMoney_save = getMoney;
        HP = HP_max;
        HP_gage.fillAmount = HP / HP_max;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void spone()
    {
        HP = HP_max;
        gameObject.SetActive(true);
        HP_gage.fillAmount = HP / HP_max;
    }

    void OnTriggerEnter (Collider col)
    {

        if (who== false)
        {
            PlayAnimation("04. hit", false);
        }
        else
        {
            PlayAnimation("Hit", false);
        }

        damage = PlayerPrefs.GetFloat("ad" + PlayerPrefs.GetInt("tool", 0).ToString(), 1);
        if(PlayerPrefs.GetInt("tool",0)==0)
        {
            // With tool 0 at level 2 and base damage 10: 10 + 10 * 0.01 * (2 * 5) = 11.
            damage = damage + damage * 0.01f * (PlayerPrefs.GetInt("tool0", 2) * tool_bonus_per_level[PlayerPrefs.GetInt("tool", 0)]);
        }
        else if (PlayerPrefs.GetInt("tool", 0) == 1)
        {
            // Tool 1 lowers damage by (71 - 5 * level) percent. At level 4 that is 51%, so 10
            // becomes 4.9.
            damage = damage - damage * 0.01f * (70 - PlayerPrefs.GetInt("tool1") * 5 + 1);
        }

        if (col.transform.tag != "skill")
        {
            // Random.Range on integers gives 0 to 99, so a luck of 5 succeeds on 0 through 5,
            // which is 6 in 100.
            if(Random.Range(0,100)<= PlayerPrefs.GetFloat("luck", 5.0f))
            {
                if (PlayerPrefs.GetInt("tool", 0) != 4)
                {
                    // With the default luck_ad of 50, a lucky hit deals 1.5 times the damage.
                    HP -= damage + ((damage * 0.01f) * PlayerPrefs.GetInt("luck_ad", 50));
                }
                else
                {
                    // With tool 4, damage 10, luck_ad 50 and tool4 at level 1: (10 + 5 + 5) * 0.01
                    // * 20 = 4.
                    HP -= (damage + ((damage * 0.01f) * PlayerPrefs.GetInt("luck_ad", 50))+ (damage * 0.01f) * PlayerPrefs.GetInt("luck_ad", 50))* 0.01f * (PlayerPrefs.GetInt("tool4") * tool_bonus_per_level[PlayerPrefs.GetInt("tool", 0)]);
                }
                Instantiate(Lucky_text, Spone_point.transform.position, Quaternion.identity);
            }
            else
            {
                HP -= damage;
                Instantiate(UP_text, Spone_point.transform.position, Quaternion.identity);
            }
            
        }
        else
        {
            // A collider tagged "skill" skips the luck roll and deals 50 times the damage.
            HP -= damage * 50;
            Instantiate(skill_text, Spone_point.transform.position, Quaternion.identity);
        }
        HP_gage.fillAmount = HP / HP_max;
        
        Invoke("Aniss", 0.2f);
        if (HP<=0)
        {

            if (PlayerPrefs.GetInt("tool", 0) == 2)
            {
                // With tool 2, the reward grows by 5% per level, so 100 at level 1 becomes 105.
                getMoney = getMoney + getMoney * 0.01f * PlayerPrefs.GetInt("tool2", 1) * tool_bonus_per_level[PlayerPrefs.GetInt("tool", 0)];
            }
            PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold", 0) + getMoney);
            getMoney = getMoney_save;

            Instantiate(die_effect, die_effect_spone.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
            // spone refills HP and reactivates the object 0.1 s after it was hidden.
            Invoke("spone",0.1f);
            PlayerPrefs.SetFloat("die_count", PlayerPrefs.GetFloat("die_count", 0) + 1);
            // Per-monster kill counter under "die" + what. Main checks it to open the next stage.
            PlayerPrefs.SetFloat("die"+ what.ToString(), PlayerPrefs.GetFloat("die" + what.ToString(), 0) + 1);
        }
    }
    void Aniss()
    {
        if (who == false)
        {
            PlayAnimation("01. idle", true);
        }
        else
        {
            PlayAnimation("Idle", true);
        }
    }

    void PlayAnimation(string name, bool loop)
    {
        chicken.state.SetAnimation(0, name, loop);
    }
}
