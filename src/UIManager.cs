using UnityEngine;

/// <summary>
/// The level's screen: the camera rotation object, the game-over panel and the task's target status.
/// </summary>
public class UIManager : MonoBehaviour {

    public GameObject rotateCamera;
    public GameObject gameOverPanel;

    public void GameOver()
    {
        Debug.Log("Game Over");
        gameOverPanel.SetActive(true);
    }

    /// <summary>
    /// Called once when the task's target falls: the task is completed and the next one loads.
    /// </summary>
    public void UITargetStatus(int status)
    {
        Debug.Log("Target Status : " + status);
        FindObjectOfType<TaskManager>().TaskCompleted();
    }
}
