// Stand-in for the path-following plug-in (PathManager and hoMove): a started hoMove moves its object
// from waypoint to waypoint at its speed up to the last one, facing the way it goes.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}

public class hoMove : MonoBehaviour
{
    public PathManager pathContainer;
    public float speed = 5;
    private int index = -1;
    private bool paused;

    void Start()
    {
        if (pathContainer != null && index < 0) StartMove();
    }

    public void StartMove() { index = 0; paused = false; }
    public void Pause() { paused = true; }
    public void Resume() { paused = false; }

    void Update()
    {
        if (paused || index < 0 || index >= pathContainer.waypoints.Length) return;
        Vector3 target = pathContainer.waypoints[index].position;
        transform.LookAt(target);
        transform.position = Vector3.Distance(transform.position, target) <= speed * Time.deltaTime ? target : transform.position + (target - transform.position).normalized * speed * Time.deltaTime;
        if (transform.position == target) index++;
    }
}
