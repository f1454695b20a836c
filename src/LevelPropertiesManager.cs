using UnityEngine;



/// <summary>
/// Both callbacks are empty; the nested type holds enemy vehicle data.
/// </summary>
public class LevelPropertiesManager : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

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
