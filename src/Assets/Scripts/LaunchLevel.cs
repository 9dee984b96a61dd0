/// <summary>
/// Loads the "MainMenu" scene as soon as this component starts.
/// </summary>
[System.Serializable]
public class LaunchLevel : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        UnityEngine.Application.LoadLevel("MainMenu");
    }
}
