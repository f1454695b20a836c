using UnityEngine;

/// <summary>
/// Spawns random cars at one point on a repeating timer and gives each a hoMove on the shared path.
/// </summary>
public class TrafficManager : MonoBehaviour {

		public GameObject[] cars;
		public Transform instancePoint;
		public PathManager pathManager;
		[Range(0,10)]
		public int NoOfCars;
		[Range(0,30)]
		public float WaitTime;
		int counter;
		// Use this for initialization
		void Start () {
			// WaitTime is read once here; changing it later does not change the repeat rate.
			InvokeRepeating ("CarGenerate",1f ,WaitTime);
		}
		
        private void CarGenerate()
        {
            counter++;
            // Past NoOfCars the repeat is cancelled and no car is spawned, so NoOfCars cars appear in
            // total.
            if (counter > NoOfCars)
            {
                CancelInvoke("CarGenerate");
                return;
            }
            GameObject car = Instantiate(cars[Random.Range(0, cars.Length)], instancePoint.position, instancePoint.rotation);
            car.AddComponent<hoMove>();
            car.GetComponent<hoMove>().pathContainer = pathManager;
        }
}
