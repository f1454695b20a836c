/*
 * Runs the level's enemy tasks in order, keeping progress in PlayerPrefs under CompletedTasks.
 * Awake schedules the stored task, or the test task, to load after 0.5 s. Loading a task has
 * LevelPropertiesManager spawn that entry's enemy count at its spawn point. TaskCompleted advances
 * the stored index, wrapping to 0 after the last entry, and loads the next task after 5 s.
 * CheckHeliFly starts the helicopter path once the stored index reaches 4.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One task: a label, how many enemies to spawn, and the spawn transform.
/// </summary>
[System.Serializable]
public class TaskInfo
{
    public string Name;
    public int totalEnemies;
    public Transform spawnPosition;
}

public class TaskManager : MonoBehaviour {

    [SerializeField]
    private TaskInfo[] taskInfo;
    private int currentLevel = 0;
    private int currentTask = 0;
    private int completedTasks =  0;
    [HideInInspector]
    public UIManager uiManager;

    [Header("	Test Mode Settings")]
    [SerializeField]
    public bool isTest;
    /// <summary>
    /// 0 to 4 matches the five explicit cases in LoadTask.
    /// </summary>
    [Range (0, 4)]
    [SerializeField]
    public int task = 0;
    void Awake()
    {
        if (isTest)
        {
            StartCoroutine(LoadTask(task, 0.5f));
            // Stores the test task minus one. For example, task 3 stores 2.
            PlayerPrefs.SetInt("CompletedTasks", task - 1);
        }
        else
        {
            // Runs before Start sets the default, but GetInt returns 0 for a missing key.
            StartCoroutine(LoadTask(PlayerPrefs.GetInt("CompletedTasks") , 0.5f));
        }
    }
	// Use this for initialization
	void Start () {
        // Needs a HeliFlyManager in the scene.
        CheckHeliFly();
        uiManager = FindObjectOfType<UIManager>();
        if (!PlayerPrefs.HasKey("CompletedTasks"))
        {
            PlayerPrefs.SetInt("CompletedTasks", 0);
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Same-named overload that does the actual spawning for the coroutine below.
    /// </summary>
    private void LoadTask(Transform targetPos, int tEnemies)
    {
        gameObject.GetComponent<LevelPropertiesManager>().SpawnTaskEnemies(targetPos, tEnemies);
    }
    
    public void TaskCompleted()
    {
        // Checked before the increment, so it sees the index of the task just finished.
        CheckHeliFly();
        
        // With 5 entries, a stored 3 becomes 4 and loads task 4. A stored 4 would reach 5, so it
        // wraps to 0 and loads task 0.
        if (PlayerPrefs.GetInt("CompletedTasks", 0) + 1 >= taskInfo.Length)
        {
            PlayerPrefs.SetInt("CompletedTasks", 0);
            
            StartCoroutine(LoadTask(PlayerPrefs.GetInt("CompletedTasks", 0), 5.0f));
        }
        else
        {
            PlayerPrefs.SetInt("CompletedTasks", PlayerPrefs.GetInt("CompletedTasks", 0)+1);
            StartCoroutine(LoadTask(PlayerPrefs.GetInt("CompletedTasks", 0), 5.0f));
        }
    }
    /// <summary>
    /// Cases 0 to 4 all spawn from taskInfo[task]. Any other index picks a random task below it,
    /// stores it and retries after 1 s. For example, 7 picks 0 to 6, and a pick above 4 falls
    /// through here again.
    /// </summary>
    private IEnumerator LoadTask(int task, float waitTime)
    {
        Debug.Log("in Task Load : "+ task);
        yield return new WaitForSeconds(waitTime);
        switch (task){

            case 0:
                LoadTask(taskInfo[task].spawnPosition, taskInfo[task].totalEnemies);
                break;
            case 1:
                LoadTask(taskInfo[task].spawnPosition, taskInfo[task].totalEnemies);
                break;
            case 2:
                LoadTask(taskInfo[task].spawnPosition, taskInfo[task].totalEnemies);
                break;
            case 3:
                LoadTask(taskInfo[task].spawnPosition, taskInfo[task].totalEnemies);
                break;
            case 4:
                LoadTask(taskInfo[task].spawnPosition, taskInfo[task].totalEnemies);
                break;
            default :
                task = Random.Range(0, task);
                
                PlayerPrefs.SetInt("CompletedTasks", task);
                StartCoroutine(LoadTask(task, 1f));
                break;


        }
    }

    private void CheckHeliFly()
    {
        Debug.Log("Check Heli Fly called...");
        
        // Flies whenever the stored index is 4 or more at check time: in Start, and at the start
        // of TaskCompleted.
        if(PlayerPrefs.GetInt("CompletedTasks") >= 4)
        {
            FindObjectOfType<HeliFlyManager>().SetPathToFly(true);
        }
        else
        {
            FindObjectOfType<HeliFlyManager>().SetPathToFly(false);
        }
    }
}
