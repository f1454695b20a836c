/*
 * Kills this character when an Enemy-tagged object, or a VehiclePlayer that has
 * RCCCarControllerV2, collides with it. It disables navigation and the Gangster component, plays
 * Death, and after half a second spawns deadExplosion and destroys the whole root object. Hitting
 * a Building after IsKicked is set enables the parent's EffectDestroyer instead.
 */
using UnityEngine;
using System.Collections;


public class KickExplosion : MonoBehaviour
{
    [HideInInspector]
    public bool IsKicked;
    [SerializeField]
    private GameObject deadExplosion;
    private bool IsFirstTime;
    private bool IsDying;
    private UIManager uiManager;

    void Start()
    {
        uiManager = FindObjectOfType<UIManager>();
    }

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Building" && IsKicked)
        {
            // Enabling EffectDestroyer lets its Start run, if it has not already, and that
            // schedules destruction after its wait time.
            gameObject.GetComponentInParent<EffectDestroyer>().enabled = true;
        }


        // The root named Danger Enemy, which is the first enemy LevelPropertiesManager spawns, is
        // not killed by other enemies.
        if (other.gameObject.tag == "Enemy" && transform.root.name == "Danger Enemy")
        {
            return;
        }
        // Only the first qualifying hit starts the death: one explosion, one removal.
        if (!IsDying && (other.gameObject.tag == "Enemy" || (other.gameObject.tag == "VehiclePlayer" && other.gameObject.GetComponent<RCCCarControllerV2>())))
        {
            IsDying = true;
            gameObject.GetComponentInParent<UnityEngine.NavMeshAgent>().enabled = false;
            gameObject.GetComponent<Gangster>().enabled = false;
            gameObject.GetComponent<Animator>().SetTrigger("Death");
            StartCoroutine(DeathCall());
            if (transform.root.name == "Danger Enemy" && !IsFirstTime)
            {
                IsFirstTime = true;
                uiManager.UITargetStatus(1);
            }
        }

    }

    IEnumerator DeathCall()
    {
        // The half-second delay gives the death animation time to start before the explosion and
        // removal.
        yield return new WaitForSeconds(0.5f);
        Instantiate(deadExplosion, transform.position, Quaternion.identity);
        StopCoroutine(DeathCall());
        Destroy(transform.root.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
    }
}
