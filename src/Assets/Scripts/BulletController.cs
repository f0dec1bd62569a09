/*
 * Fires a bullet along world +X when it starts and destroys it, leaving an impact effect, when it
 * touches a "mon"-tagged trigger.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    Rigidbody rb;
    public float bulletSpeed = 500; //弾の速度
    public bool s;
    // Use this for initialization
    void Start()
    {
        bulletSpeed = 1000;
        if (PlayerPrefs.GetInt("good_dam", 0) == 1 )
        {
            bulletSpeed = 1500;
            // Clearing the flag means one setting affects only one bullet, and s makes that bullet
            // skip the hit-and-destroy branch.
            PlayerPrefs.SetInt("good_dam",0);
            gameObject.tag = "skill";
            s = true;
        }
        // Rigidbodyコンポーネントを取得
        rb = GetComponent<Rigidbody>();
        //  弾にX方向に加える
        rb.velocity = Vector3.right * bulletSpeed;
    }
    public GameObject ImpactEffect;

    // ぶつかったら消える
    private void OnTriggerEnter(Collider col)
    {
        if (!s &&col.transform.tag == "mon")
        {
            Instantiate(ImpactEffect, this.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
        
    }
}
