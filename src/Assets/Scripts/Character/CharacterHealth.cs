/*
 * Tracks hit points clamped to 0..maxHealth, starting full at Awake, and raises OnDamage or OnHeal
 * with the new value after each change.
 */
using System;
using UnityEngine;

namespace Character
{
    public class CharacterHealth : MonoBehaviour, IDamageable, ICurable
    {
        [SerializeField] private int maxHealth = 100;

        public int CurrentHealth { get; private set; }
        public event Action<int> OnDamage;
        public event Action<int> OnHeal;

        private void Awake() => CurrentHealth = maxHealth;

        public void DealDamage(uint damageAmount)
        {
            // For example, 1000 damage from 100 clamps to 0.
            CurrentHealth = Math.Max(CurrentHealth - (int)damageAmount, 0);
            OnDamage?.Invoke(CurrentHealth);
        }

        public void Heal(uint cureAmount)
        {
            CurrentHealth = Math.Min(CurrentHealth + (int)cureAmount, maxHealth);
            OnHeal?.Invoke(CurrentHealth);
        }
    }
}
