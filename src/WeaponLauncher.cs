using UnityEngine;

/// <summary>
/// Fires the gun or the missiles: at most one shot per fireDelay, each using one round of
/// GlobalGameState's current count and launching a projectile from here.
/// </summary>
public class WeaponLauncher : MonoBehaviour {

	public GameObject projectile;
	public bool isMissile;
	public float fireDelay = 0.1f;
	float nextFireTime;

	public void Shoot(){
		if(Time.time < nextFireTime || (isMissile ? GlobalGameState.c_missileCount : GlobalGameState.c_bulletCount) <= 0){
			return;
		}
		nextFireTime = Time.time + fireDelay;
		if(isMissile){
			GlobalGameState.c_missileCount--;
		}else{
			GlobalGameState.c_bulletCount--;
		}
		Instantiate(projectile, transform.position, transform.rotation);
	}
}
