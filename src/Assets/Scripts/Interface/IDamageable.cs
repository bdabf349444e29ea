/*
 * Contract for damageable objects, which trigger damage calls through DealDamage with an unsigned
 * amount.
 */
using System;

public interface IDamageable
{
    event Action<int> OnDamage;
    void DealDamage(uint damageAmount);
}
