/*
 * Handles the player's trigger contacts. An object with clEnemyBase takes one point of damage if
 * its factory type is the coin or type A, and nothing else happens. Any other contact explodes the
 * clStepObstacle on the object or its parents, unless the jumper is invincible, and then tells the
 * jumper to explode.
 */
using UnityEngine;

public class clPlayerEnemyCollider : MonoBehaviour {
    public clJumper jumper;

    void OnTriggerEnter(Collider other)
    {
        clEnemyBase enemy = other.GetComponent<clEnemyBase>();
        // Enemy contacts return here, so they never reach the jumper explosion at the end.
        if (enemy)
        {
            switch (enemy.factoryType)
            {
                case clEnemyFactory.cENEMY_COIN:
                    enemy.NotifyTakeDamage(1);
                    break;

                case clEnemyFactory.cENEMY_A:
                    enemy.NotifyTakeDamage(1);
                    break;
            }

            return;
        }

        if (!jumper.isInvincible)
        {
            // Is there a machine above us?
            // If so . . we need to explode
            clStepObstacle obsMachine = other.GetComponent<clStepObstacle>();
            if (obsMachine != null)
            {
                obsMachine.Explode();
            }
            else
            {
                // The obstacle component may sit on an ancestor of the hit collider rather than on
                // the collider itself.
                obsMachine = other.GetComponentInParent<clStepObstacle>();
                if (obsMachine != null)
                {
                    obsMachine.Explode();
                }
                else
                {
                    Debug.Log("Collision with other than obstacle : " + other.gameObject.name);
                }
            }
        }

        jumper.NotifyEnemyOfContact_Explode();
    }
}
