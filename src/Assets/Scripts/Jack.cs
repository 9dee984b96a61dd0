/// <summary>
/// Turns a vertical drag on the jack handle into jackValue: 0 at the handle's starting screen
/// height, 1 at 56.25% of screen height. Downward strokes add up in jackC, and when jackC reaches
/// 2, Factors.jackUP is called and the count starts again. Touches are read only while
/// JAnimation.jackTime is set. Setting lock hides the handle, and nothing runs while RestartButton
/// is paused. LateUpdate copies jackValue into jackO, so the next Update can tell whether the
/// handle moved down.
/// </summary>
[System.Serializable]
public class Jack : UnityEngine.MonoBehaviour
{
    public int count;
    public int i;
    public UnityEngine.Touch touch;
    /// <summary>
    /// One flag per touch fingerId, so only the finger that began on the handle drags it. Reset
    /// clears entries 0 to 9.
    /// </summary>
    public bool[] arr;
    public float jackValue;
    public float jackO;
    public float jackC;
    public float jackD;
    public UnityEngine.Rect jackPosition;
    public UnityEngine.Vector2 touchPoint;
    public UnityEngine.Vector2 touchRect;
    public float iconWidth;
    public UnityEngine.Vector2 touchRange;
    public float jackX;
    public UnityEngine.Vector2 gaugeRange;
    public UnityEngine.Rect myRect;
    public UnityEngine.GameObject jackHandle;
    public UnityEngine.GameObject[] jackGauge;
    private bool selected;
    public bool @lock;
    public int sw;
    public int sh;
    public Factors Factors;
    public JAnimation JAnimation;
    public RestartButton RestartButton;
    public UnityEngine.Camera cam;

    public virtual void Reset()
    {
        this.selected = false;
        this.arr[0] = false;
        this.arr[1] = false;
        this.arr[2] = false;
        this.arr[3] = false;
        this.arr[4] = false;
        this.arr[5] = false;
        this.arr[6] = false;
        this.arr[7] = false;
        this.arr[8] = false;
        this.arr[9] = false;
    }
    
    
    public virtual void Start()
    {
        this.sw = UnityEngine.Screen.width;
        this.sh = UnityEngine.Screen.height;
        this.PlaceHUD();
        this.jackValue = 0;
        this.jackO = 0;
        this.Reset();
    }
    
    
    public virtual void PlaceHUD()
    {
        this.iconWidth = UnityEngine.Screen.width / 8;
        UnityEngine.Vector3 screenPointPosition = this.cam.WorldToScreenPoint(this.jackHandle.transform.position);
        this.myRect = new UnityEngine.Rect(screenPointPosition.x - (this.iconWidth / 2), screenPointPosition.y - (this.iconWidth / 2), this.iconWidth, this.iconWidth);
        // x is the handle's starting screen y and y is 56.25% of screen height. On a 640 px high
        // screen, that upper limit is 360.
        this.touchRange = new UnityEngine.Vector2(screenPointPosition.y, UnityEngine.Screen.height * .5625f);
        this.touchRect.x = this.myRect.x;
        this.touchRect.y = this.myRect.y;
    }
    
    
    public virtual void Update()
    {
        if (this.RestartButton.paused == true)
        {
            return;
        }
        if (this.@lock == false)
        {
            this.jackPosition = this.myRect;
            this.count = UnityEngine.Input.touchCount;
            // Uses the touchPoint left from the previous frame, because touches are handled below.
            // Example: a range of 200 to 360 and touchPoint.y 280 give 0.5.
            this.jackValue = ((this.touchPoint.y - this.touchRange.x) / (this.touchRange.y - this.touchRange.x));
            if (this.count == 0)
            {
                this.Reset();
            }
            if (this.JAnimation.jackTime == false)
            {
                this.jackHandle.renderer.enabled = false;
            }
            else
            {
                this.jackHandle.renderer.enabled = true;
                this.i = 0;
                while (this.i < this.count)
                {
                    this.touch = UnityEngine.Input.GetTouch(this.i);
                    if (this.touch.phase == UnityEngine.TouchPhase.Began)
                    {
                        // Only a touch that begins inside the handle rect claims it. jackMove then
                        // moves myRect, so that test follows the handle.
                        if (this.jackPosition.Contains(this.touch.position))
                        {
                            this.selected = true;
                            this.arr[this.touch.fingerId] = true;
                        }
                        if (this.arr[this.touch.fingerId])
                        {
                            // The finger's y is clamped to touchRange, so the handle cannot leave
                            // the stroke area.
                            this.touchPoint.y = UnityEngine.Mathf.Clamp(this.touch.position.y, this.touchRange.x, this.touchRange.y);
                            this.jackMove();
                        }
                    }
                    if (this.touch.phase == UnityEngine.TouchPhase.Moved)
                    {
                        if (this.arr[this.touch.fingerId])
                        {
                            this.touchPoint.y = UnityEngine.Mathf.Clamp(this.touch.position.y, this.touchRange.x, this.touchRange.y);
                            this.jackMove();
                        }
                    }
                    if (this.touch.phase == UnityEngine.TouchPhase.Ended || this.touch.phase == UnityEngine.TouchPhase.Canceled)
                    {
                        if (this.arr[this.touch.fingerId])
                        {
                            this.selected = false;
                            this.arr[this.touch.fingerId] = false;
                        }
                    }
                    this.i++;
                }
            }
            // jackC is clamped to at most 2, so this fires exactly when a full count of downward
            // travel has built up.
            if (!(this.jackC < 2))
            {
                this.Factors.jackUP();
                this.jackC = 0;
                this.jackO = 0;
            }
            if (!(this.jackValue <= this.jackO))
            {
                this.jackD = 0;
            }
            else
            {
                // Only falls add to jackC. Example: jackO 0.8 and jackValue 0.5 give jackD 0.3, so
                // jackC rises by 0.3. A rise sets jackD to 0 and leaves jackC unchanged.
                if (!(this.jackValue >= this.jackO))
                {
                    this.jackD = UnityEngine.Mathf.Abs(this.jackValue - this.jackO);
                    this.jackC = UnityEngine.Mathf.Clamp(this.jackC + this.jackD, 0, 2);
                }
            }
        }
        else
        {
            this.jackHandle.renderer.enabled = false;
        }
    }
    
    
    /// <summary>
    /// LateUpdate runs after every Update, so jackO holds this frame's value when the next Update
    /// compares against it.
    /// </summary>
    public virtual void LateUpdate()
    {
        this.jackO = this.jackValue;
    }
    
    
    public virtual void jackMove()
    {
        this.myRect.y = (this.touchPoint.y - (this.iconWidth / 2));
        // Places the handle in world space at the screen's horizontal center, at the finger's
        // height, 1 unit in front of the camera.
        this.jackHandle.transform.position = this.cam.ScreenToWorldPoint(new UnityEngine.Vector3(this.sw / 2, this.touchPoint.y, 1));
    }
}
