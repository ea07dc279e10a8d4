// Stand-in for the bl_SceneLoader asset (a scene loader with a loading screen): LoadLevel loads the named scene
// through the engine stand-in; no loading screen is shown.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : MonoBehaviour
{
	public void LoadLevel(string level) => SceneManager.LoadScene(level);
}
