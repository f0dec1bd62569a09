/*
 * Shows only the tool object whose index is saved in player preferences, re-checked each time this
 * object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Mage : MonoBehaviour
{
    public GameObject[] tools;
    void Start()
    {

    }


    private void OnEnable()
    {
        for (int i = 0; i < tools.Length; i++)
        {
            // A missing preference selects tool 0, and a saved index outside the array leaves
            // every tool hidden.
            tools[i].SetActive(PlayerPrefs.GetInt("tool", 0) == i);
        }
    }

    void Update()
    {

    }
}
