/*
 * Exposes Quit, which asks the running Unity player to close.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ApplicationManager : MonoBehaviour {

    public void Quit() {
        Application.Quit();
    }
}
