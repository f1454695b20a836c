using UnityEngine;

/// <summary>
/// An enemy's fighting mode: once alerted it chases the player and strikes it within range.
/// </summary>
public class Gangster : MonoBehaviour {

    public bool Alerted;
    public float attackRange = 1.5f;
    public float attackInterval = 1f;
    public float damage = 10f;

    private Animator anim;
    private NavMeshAgent agent;
    private PlayerCtrl player;
    private float nextAttack;

    void Awake () {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        player = FindObjectOfType<PlayerCtrl>();
    }

    /// <summary>
    /// Plays the hit reaction and turns to face the player.
    /// </summary>
    public void hitMe()
    {
        Debug.Log(name + " is hit");
        anim.SetTrigger("Hit");
        if (player)
        {
            Vector3 target = player.transform.position;
            target.y = transform.position.y;
            transform.LookAt(target);
        }
    }

    void Update () {
        if (!Alerted || !player)
            return;
        agent.SetDestination(player.transform.position);
        if (Vector3.Distance(transform.position, player.transform.position) <= attackRange && Time.time >= nextAttack)
        {
            nextAttack = Time.time + attackInterval;
            anim.SetTrigger("Attack");
            player.Damage(damage);
        }
    }
}
