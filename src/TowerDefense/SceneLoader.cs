/*
 * Button targets for scene flow: load the scene named in sceneToLoadName, reload the active scene
 * by its name, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TowerDefense
{
    namespace UI
    {
        public class SceneLoader : MonoBehaviour
        {
            public string sceneToLoadName = "LevelSelect";

            public void LoadScene()
            {
                SceneManager.LoadScene(sceneToLoadName);
            }
        
            public void quitGame()
            {
                Application.Quit();
            }

            public void RestartCurrentScene()
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }
}
