/*
 * Keeps a family member behind a shield until every listed enemy has reported its death, then
 * removes the shield and turns on the member's script, collider, physics and interaction.
 */
using UnityEngine;

public class RescueArea : MonoBehaviour 
{
	public Enemy[] enemies;
    public GameObject shield;
    public FamilyMember memberToRescue;

    int totalEnemies;
    int killedEnemies;
	
	void Start () 
	{
        totalEnemies = enemies.Length;

        for(int i = 0; i < totalEnemies; i++)
        {
            enemies[i].onDeath += OnEnemyDeath;
        }
	}

    void OnEnemyDeath (Enemy enemy)
    {
        // Unsubscribing makes each enemy count once, even if its onDeath fires again.
        enemy.onDeath -= OnEnemyDeath;

        killedEnemies++;
        // With an empty enemies array no death ever arrives, so Rescue is never called.
        if(killedEnemies == totalEnemies)
        {
            Rescue ();
        }
    }

    void Rescue ()
    {
        shield.gameObject.SetActive(false);
        memberToRescue.enabled = true;
        memberToRescue.GetComponent<BoxCollider>().enabled = true;
        memberToRescue.GetComponent<Rigidbody>().isKinematic = false;
        memberToRescue.GetComponent<FamilyInteraction>().enabled = true;
    }
}
