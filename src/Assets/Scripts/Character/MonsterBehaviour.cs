/*
 * Drives an enemy that chases the player with a NavMeshAgent and attacks when close. Each frame,
 * MonsterBehaviour compares the squared distance from the player to the attack trigger against the
 * squared attack range. Beyond it, the agent paths to the player; within it, the path is cleared
 * and MonsterCombatBehaviour.Attack is called. Attack is rate-limited and briefly activates the
 * trigger object. MonsterOnTriggerDamage on that object allows damage only while it is active and
 * passes the configured damage to any IDamageable it touches.
 */
using PlayerScripts;
using UnityEngine;
using UnityEngine.AI;
using CharacterController = PlayerScripts.CharacterController;

namespace EnemyScripts
{
    public class MonsterBehaviour : MonoBehaviour
    {
        private CharacterController targetPlayer;

        [SerializeField] private float speed = 4f;
        [SerializeField] private float acceleration = 8f;

        [SerializeField] private NavMeshAgent agent;
        [SerializeField] private MonsterCombatBehaviour combatScript;
        public float TargetDistanceFromAttackRange
        {
            // Measured from the attack trigger rather than the monster's root, and kept squared to
            // avoid a square root.
            get => (targetPlayer.transform.position - combatScript.AttackTrigger.transform.position).sqrMagnitude;
        }

        private void Start()
        {
            if (!targetPlayer)
                FindPlayer(out targetPlayer);

            if (agent)
            {
                // The serialized values are copied once, so changing these fields at runtime does
                // not reach the agent.
                agent.speed = speed;
                agent.acceleration = acceleration;
            }
        }
        private void Update()
        {
            // With AttackRange 1.0, a squared distance of 2.25 (1.5 units) keeps chasing, while
            // 0.81 (0.9 units) stops and attacks.
            if (TargetDistanceFromAttackRange > (combatScript.AttackRange * combatScript.AttackRange))
                agent.SetDestination(targetPlayer.transform.position);
            else
            {
                // The path is cleared so the agent halts while in range. Attack runs every frame
                // here, and its own cooldown limits the actual swings.
                agent.ResetPath();
                combatScript.Attack();
            }
        }

        private bool FindPlayer(out CharacterController target)
        {
            target = GameObject.FindObjectOfType<CharacterController>();
            if (!target) return false;
            return true;
        }
    }

    public class MonsterCombatBehaviour : MonoBehaviour
    {
        [SerializeField] private float attackRange = 1.0f;
        [SerializeField] private float attackRate = 1.3f;
        [SerializeField] private int damage = 10;
        [SerializeField] private GameObject attackTrigger;
        public int Damage { get => damage; }
        public float AttackRange { get => attackRange; }
        public GameObject AttackTrigger { get => attackTrigger; }
        private float lastAttack = 0f;
        public void Attack()
        {
            // With attackRate 1.3 and a last attack at 5.0, calls before 6.3 return early. Because
            // lastAttack starts at 0, the first attack is possible once Time.time reaches 1.3.
            if (Time.time < attackRate + lastAttack) return;

            StartCoroutine(EnableCollider());
            lastAttack = Time.time;
        }
        private System.Collections.IEnumerator EnableCollider()
        {
            attackTrigger.SetActive(true);
            // The trigger stays active for 0.2 seconds, which is the only window in which contacts
            // can deal damage.
            yield return new WaitForSeconds(0.2f);
            attackTrigger.SetActive(false);
        }
    }

    public class MonsterOnTriggerDamage : MonoBehaviour
    {
        [SerializeField] private MonsterCombatBehaviour combatBehaviour;
        [SerializeField] private LayerMask damageableLayer;
        private bool canDealDamage = false;

        private void Start()
        {
            if (!combatBehaviour)
                combatBehaviour = gameObject.GetComponentInParent<MonsterCombatBehaviour>();
        }
        /// <summary>
        /// EnableCollider activates this object, which raises OnEnable, so the flag is true only
        /// during an attack window.
        /// </summary>
        private void OnEnable() => canDealDamage = true;
        private void OnDisable() => canDealDamage = false;
        private void OnTriggerEnter(Collider other)
        {
            if (!canDealDamage) return;

            // OnTriggerEnter fires once per entry, so an object that stays inside the trigger is
            // hit only once per window.
            if (other.TryGetComponent(out IDamageable damageable))
                damageable.DealDamage((uint)combatBehaviour.Damage);
        }
    }
}
