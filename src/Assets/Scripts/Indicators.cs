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
        this.isTutorial = UnityEngine.PlayerPrefs.GetInt("Tutorial");
        if (this.isClock != false)
        {
            this.guiTexture.enabled = false;
        }
        else
        {
            this.renderer.enabled = false;
        }
        return;
    }
    
    
    public virtual void Start()
    {
        if (this.isClock != false)
        {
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
        return;
    }
    
    
    public virtual void Update()
    {
        bool isTrue = true;
        if (this.isTutorial == 0)
        {
            if (this.isClock != false)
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
            if (this.isClock == false)
            {
                if (this.isNut == isTrue && this.GameplayController.showTire == isTrue)
                {
                    if (this.GameplayController.tireON == false)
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
                if (this.isRag == isTrue)
                {
                    if (this.handle.renderer.enabled == isTrue)
                    {
                        if (this.GUIdrag.ragSelect != false)
                        {
                            this.renderer.enabled = false;
                        }
                        else
                        {
                            this.renderer.enabled = true;
                        }
                    }
                }
                if (this.renderer.enabled == isTrue)
                {
                    this.transform.Rotate(new UnityEngine.Vector3(0, 0, 1) * UnityEngine.Time.deltaTime * 45);
                }
                return;
            }
        }
        return;
    }
}
