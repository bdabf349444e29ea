/*
 * Contract for healable objects: Heal takes an unsigned amount, and OnHeal carries an int.
 */
using System;

public interface ICurable
{
    event Action<int> OnHeal;
    void Heal(uint cureAmount);
}
