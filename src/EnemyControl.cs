using UnityEngine;

/// <summary>
/// An enemy: the player's bullets and missiles take its health, and at 0 it is counted off
/// GameManager.TotalEnemies and destroyed.
/// </summary>
public class EnemyControl : MonoBehaviour {

	public float health = 100f;

	void OnCollisionEnter(Collision col){
		float damage = 0;
		if(col.gameObject.name == "bullet_player(Clone)"){
			damage = 10;
		}else if(col.gameObject.name == "missile_player(Clone)"){
			damage = 50;
		}
		// The health test keeps a second hit in the same frame from counting the enemy twice.
		if(damage > 0 && health > 0 && (health -= damage) <= 0){
			GameObject.Find("GameManager").GetComponent<GameManager>().TotalEnemies--;
			Destroy(gameObject);
		}
	}
}
