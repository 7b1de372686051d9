using UnityEngine;
using UnityEngine.SceneManagement;

public class ÓpenGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Loads the scene at build index 1.
    /// </summary>
    public void onPLayClick() 
    {
        SceneManager.LoadScene(1);
    }
}
