#pragma warning disable 0649
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadingscene : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Starting the load asynchronously keeps the loading scene on screen while GamePlay loads.
        SceneManager.LoadSceneAsync("GamePlay");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
