using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves to the scene named "GameScene" on any left click.
/// </summary>
public class TitleToMain : MonoBehaviour
{
    

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("GameScene");
        }
    }
}
