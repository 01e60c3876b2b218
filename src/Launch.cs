using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Launch scene's start: keeps its object (and the managers on it) across scene loads, counts
/// the start and loads the game scene.
/// </summary>
public class Launch : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Start, not Awake: the managers on the same object wake after this one, and the start count
	/// needs the game data manager awake.
	/// </summary>
	void Start()
	{
		Yodo1GameDataManager.Instance.AddStartGameCount();
		SceneManager.LoadScene("GameScene");
	}
}
