using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Survives scene loads, so the static health values persist across levels.
/// </summary>
public class UltraManager : MonoBehaviour
{
    /// <summary>
    /// hp 1 and 2 stay the same even between scenes
    /// </summary>
    public static int Uhp1 = 15;
    public static int Uhp2 = 15;
    
    /// <summary>
    /// Loading a scene that contains this object again would create another copy.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
