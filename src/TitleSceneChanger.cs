using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Loads the scene named "GameScene" on any left click; the fade overlay field is never read here.
/// </summary>
public class TitleSceneChanger : MonoBehaviour
{
    /// <summary>
    /// Declared but never assigned or used in this class.
    /// </summary>
    FadeOut alpha;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("GameScene");
        }
    }
}
