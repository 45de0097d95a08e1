/*
 * Plays a button sound, then loads a scene by build index a tenth of a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneOnClick : MonoBehaviour
{
    private AudioSource source;
    public AudioClip buttonPress;
    int i;
    void Awake()
    {
        source = Camera.main.GetComponent<AudioSource>();
    }

    public void LoadSceneByIndex(int sceneIndex)
    {
        // The index is kept in a field because the delayed LoadScene call takes no arguments.
        i = sceneIndex;
        PlaySound();
        //load scene after 0.1 seconds
        Invoke("LoadScene", 0.1f);
    }
    void LoadScene(){
        SceneManager.LoadScene(i);
    }
    void PlaySound()
    {
        source.PlayOneShot(buttonPress);

    }
}
