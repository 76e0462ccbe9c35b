/*
 * Removes any object tagged Enemy, PowerBooster or bonusCar that enters this trigger.
 */
using UnityEngine;

public class Destory : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Enemy" || target.tag == "PowerBooster"||target.tag== "bonusCar")
        {
            Destroy(target.gameObject);
        }
    }
}
