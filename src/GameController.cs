using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Records the win for the end screen, which reads "LevelEnd", and loads it.
	/// </summary>
	public void LevelCompleted()
	{
		PlayerPrefs.SetString("LevelEnd", "LevelComplete");
		PlayerPrefs.Save();
		SceneManager.LoadScene("LevelComplete");
	}
}
