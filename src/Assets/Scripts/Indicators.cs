/// <summary>
/// Shows or hides a tutorial marker, either a GUITexture clock or a rendered object, based on the
/// "Tutorial" PlayerPrefs flag. Awake hides it. While the flag is 0, Update keeps it hidden.
/// Otherwise a non-clock marker follows the visibility of handle, inverted for the nut while the
/// tire is shown but not yet on, and rag markers hide while GUIdrag.ragSelect is set. A visible
/// marker spins 45 degrees per second. Update leaves the clock's visibility unchanged while the
/// flag is nonzero.
/// </summary>
[System.Serializable]
public class Indicators : UnityEngine.MonoBehaviour
{
    public int isTutorial;
    public int Xoffset;
    public int Yoffset;
    public int tutStep;
    public int tutBstep;
    public bool moves;
    public bool isNut;
    public bool isRag;
    public bool isClock;
    public UnityEngine.GameObject handle;
    public GameplayController GameplayController;
    public GUIdrag GUIdrag;

    public virtual void Awake()
    {
        // Read once. Later changes to the key are not seen by this instance.
        this.isTutorial = UnityEngine.PlayerPrefs.GetInt("Tutorial");
        if (this.isClock)
        {
            this.guiTexture.enabled = false;
        }
        else
        {
            this.renderer.enabled = false;
        }
    }
    
    
    public virtual void Start()
    {
        if (this.isClock)
        {
            // Only widths 480, 960 and 1024 get a fixed inset. Other widths keep the inset set in
            // the inspector.
            if (UnityEngine.Screen.width == 480)
            {
                this.guiTexture.pixelInset = new UnityEngine.Rect(1, 268, 141, 50);
            }
            if (UnityEngine.Screen.width == 960)
            {
                this.guiTexture.pixelInset = new UnityEngine.Rect(2, 536, 282, 100);
            }
            if (UnityEngine.Screen.width == 1024)
            {
                this.guiTexture.pixelInset = new UnityEngine.Rect(2, 643, 301, 120);
            }
        }
    }
    
    
    public virtual void Update()
    {
        if (this.isTutorial == 0)
        {
            if (this.isClock)
            {
                this.guiTexture.enabled = false;
            }
            else
            {
                this.renderer.enabled = false;
            }
        }
        else
        {
            if (!this.isClock)
            {
                // Before the tire is on, the nut marker shows only while the handle is hidden.
                // Once the tire is on, it matches the handle.
                if (this.isNut && this.GameplayController.showTire)
                {
                    if (!this.GameplayController.tireON)
                    {
                        this.renderer.enabled = !this.handle.renderer.enabled;
                    }
                    else
                    {
                        this.renderer.enabled = this.handle.renderer.enabled;
                    }
                }
                else
                {
                    this.renderer.enabled = this.handle.renderer.enabled;
                }
                // Runs after the choice above and overrides it, but only while the handle is
                // visible.
                if (this.isRag)
                {
                    if (this.handle.renderer.enabled)
                    {
                        if (this.GUIdrag.ragSelect)
                        {
                            this.renderer.enabled = false;
                        }
                        else
                        {
                            this.renderer.enabled = true;
                        }
                    }
                }
                if (this.renderer.enabled)
                {
                    // 45 degrees per second around the local z axis, the default space for
                    // Transform.Rotate.
                    this.transform.Rotate(new UnityEngine.Vector3(0, 0, 1) * UnityEngine.Time.deltaTime * 45);
                }
            }
        }
    }
}
