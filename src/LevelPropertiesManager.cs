using UnityEngine;



/// <summary>
/// Both callbacks are empty; the nested type holds enemy vehicle data.
/// </summary>
public class LevelPropertiesManager : MonoBehaviour {

	public GameObject enemyPrefab;
	public float enemySpacing = 4f;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Puts the task's enemies in a row from its spawn point, apart from one another; the first is the
	/// task's target.
	/// </summary>
	public void SpawnTaskEnemies(Transform spawnPoint, int totalEnemies)
	{
		for (int i = 0; i < totalEnemies; i++)
		{
			GameObject enemy = Instantiate(enemyPrefab, spawnPoint.position + spawnPoint.right * enemySpacing * i, spawnPoint.rotation);
			if (i == 0)
				enemy.name = "Danger Enemy";
		}
	}



	[System.Serializable]
	public class EnemyVehicleInfo{
		/// <summary>
		/// The enum is declared but no field of this type is held.
		/// </summary>
		public enum EnemyKind {None, EnemyWithCar, EnemyWithGun, EnemyWithMissile, EnemyWithGernade, EnemyWithMine}

		public string Name;

    }

}
