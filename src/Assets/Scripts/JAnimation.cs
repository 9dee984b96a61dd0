/// <summary>
/// Animates the jack crew member, his props and the car's jack clips from
/// GameplayController.fwStatus, which Update copies into part every frame. oldPart holds the last
/// step whose entry already ran, so part above oldPart triggers a one-time start and part equal to
/// oldPart runs the steady phase. The Joperate pose and both jack handle clips are scrubbed every
/// frame from Jack.jackValue. JackIt raises the car by setting CarValue from Jack.jackC, using
/// Car_Jack_R for parts below 7 and Car_Jack_L otherwise. jackDown then walks CarValue back to 0.
/// Coroutines for a step are started anew on every frame the step lasts.
/// </summary>
[System.Serializable]
public class JAnimation : UnityEngine.MonoBehaviour
{
    public int goJack;
    public int part;
    public int oldPart;
    public float idleValue;
    public float jackStage;
    public float JackRange;
    public float CarRange;
    public float CarValue;
    public UnityEngine.Vector3 begin;
    public bool onSwitch;
    public bool jackTime;
    public bool jackDown;
    public UnityEngine.GameObject[] handProp;
    public UnityEngine.GameObject Parent;
    public UnityEngine.GameObject[] setProp;
    public UnityEngine.GameObject[] jackHandle;
    public UnityEngine.GameObject Car;
    public Jack Jack;
    public GameplayController GameplayController;
    public CarAnimation CarAnimation;
    public Testing_Interface Testing_Interface;
    public Factors Factors;
    public bool crewBegan;

    public virtual void Start()
    {
        // Starting at 3.5 makes the first idle call play JdoneIdle at once, with no wait.
        this.idleValue = 3.5f;
        this.part = 0;
        this.oldPart = 0;
        this.jackStage = 0;
        this.onSwitch = true;
        // Run and idle clips loop. Place and step-back clips play once. Joperate clamps at its
        // end, so setting its time every frame never lets it end.
        this.animation["Jrun"].wrapMode = UnityEngine.WrapMode.Loop;
        this.animation["Jidle"].wrapMode = UnityEngine.WrapMode.Loop;
        this.animation["JdoneIdle"].wrapMode = UnityEngine.WrapMode.Loop;
        this.animation["Jplace"].wrapMode = UnityEngine.WrapMode.Once;
        // The speed of 1.5 matches the length / 1.5 wait that placeJack uses for parts below 3.
        this.animation["Jplace"].speed = 1.5f;
        this.animation["Joperate"].wrapMode = UnityEngine.WrapMode.ClampForever;
        this.animation["JstepBack"].wrapMode = UnityEngine.WrapMode.Once;
        this.animation["JstepBackIdle"].wrapMode = UnityEngine.WrapMode.Loop;
        this.Parent.animation["jStep1"].wrapMode = UnityEngine.WrapMode.ClampForever;
        this.Parent.animation["jStep2"].wrapMode = UnityEngine.WrapMode.ClampForever;
        this.Parent.animation["jStep3"].wrapMode = UnityEngine.WrapMode.ClampForever;
        this.Car.animation["Car_Jack_R"].wrapMode = UnityEngine.WrapMode.Once;
        this.Car.animation["Car_Jack_L"].wrapMode = UnityEngine.WrapMode.Once;
        this.Car.animation["Car_Jack_Down"].wrapMode = UnityEngine.WrapMode.ClampForever;
        // Half the clip length. Jack clamps jackC to between 0 and 2, so CarRange times jackC
        // covers the whole clip. Example: a 1.2 s clip gives CarRange 0.6, and jackC 1 gives time
        // 0.6.
        this.CarRange = (this.Car.animation["Car_Jack_R"].length / 2);
        this.handProp[0].renderer.enabled = true;
        this.handProp[1].renderer.enabled = true;
        this.setProp[0].renderer.enabled = false;
        this.setProp[1].renderer.enabled = false;
        this.jackHandle[0].renderer.enabled = false;
        this.jackHandle[1].renderer.enabled = false;
        this.jackTime = false;
        this.goJack = 0;
        // Puts the crew member back at the start position set in the inspector.
        this.Parent.transform.position = this.begin;
    }
    
    
    public virtual void Update()
    {
        // Example: a 2 s Joperate clip and a jackValue of 0.5 give time 0.5. A jackValue from 0 to
        // 1 covers the first half of the clip.
        this.JackRange = ((this.animation["Joperate"].length * this.Jack.jackValue) * 0.5f);
        this.part = (int)this.GameplayController.fwStatus;
        this.animation["Joperate"].time = this.JackRange;
        this.jackHandle[0].animation["Jack_anim"].time = this.JackRange;
        this.jackHandle[1].animation["Jack_anim"].time = this.JackRange;
        if (this.part == 0)
        {
            this.animation.Play("Jidle");
        }
        if (this.part == 1)
        {
            // Steady phase of step 1: once crewBegan, placeJack raises jackStage until 0.83, and
            // after that JackIt runs every frame.
            if (this.part == this.oldPart)
            {
                if (this.crewBegan)
                {
                    if (!(this.jackStage >= .83f))
                    {
                        this.StartCoroutine_Auto(this.placeJack());
                    }
                    else
                    {
                        this.JackIt();
                    }
                }
            }
            else
            {
                // part1 sets oldPart only after its first wait. Until then, each frame in this
                // branch starts another part1.
                if (this.part > this.oldPart)
                {
                    this.StartCoroutine_Auto(this.part1());
                }
            }
        }
        else
        {
            // Parts 2 and 7 clear jackTime and jackStage so that the next placement starts from
            // zero. Jack also stops reading touches while jackTime is false.
            if (this.part == 2)
            {
                this.jackTime = false;
                this.jackStage = 0;
                this.StartCoroutine_Auto(this.part2());
            }
            else
            {
                if (this.part == 4)
                {
                    // Part 4 sets onSwitch, which part 5 needs before it calls part5. placeJack
                    // clears it while part is below 3.
                    this.onSwitch = true;
                }
                else
                {
                    if (this.part == 5)
                    {
                        // Setting jackDown starts the lowering block at the end of Update on this
                        // frame.
                        this.jackDown = true;
                        if (this.onSwitch)
                        {
                            this.part5();
                        }
                    }
                    else
                    {
                        if (this.part == 6)
                        {
                            // Part 6 places the jack on the other side, playing Jplace once
                            // jackStage passes 0.01.
                            if (!(this.jackStage >= .83f))
                            {
                                this.StartCoroutine_Auto(this.placeJack());
                                if (this.jackStage > 0.01f)
                                {
                                    this.animation.Play("Jplace");
                                }
                            }
                            else
                            {
                                this.handProp[0].renderer.enabled = false;
                                this.handProp[1].renderer.enabled = false;
                                this.JackIt();
                            }
                        }
                        else
                        {
                            if (this.part == 7)
                            {
                                this.jackTime = false;
                                this.jackStage = 0;
                                this.StartCoroutine_Auto(this.part2());
                            }
                            else
                            {
                                if (this.part == 11)
                                {
                                    // On the first frame of part 11, the car is lowered and jStep3
                                    // starts. Later frames with an equal oldPart go to idle
                                    // through part11. Parts 3, 8, 9 and 10 have no branch here.
                                    if (this.part > this.oldPart)
                                    {
                                        this.jackDown = true;
                                        this.part11();
                                    }
                                    else
                                    {
                                        if (this.part == this.oldPart)
                                        {
                                            this.part11();
                                        }
                                    }
                                }
                                else
                                {
                                    if (this.part >= 12)
                                    {
                                        this.StartCoroutine_Auto(this.idle());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        if (this.jackDown)
        {
            // Lowers the car by 0.3 clip seconds per frame, so the speed depends on frame rate.
            // From 0.9, three frames bring it to about 0, and the next frame stops the clip and
            // clears jackDown.
            if (!(this.CarValue <= 0))
            {
                this.CarValue -= .3f;
                if (this.part < 7)
                {
                    this.Car.animation.Play("Car_Jack_R");
                    this.Car.animation["Car_Jack_R"].time = UnityEngine.Mathf.Max(0, this.CarValue);
                }
                else
                {
                    this.Car.animation.Play("Car_Jack_L");
                    this.Car.animation["Car_Jack_L"].time = UnityEngine.Mathf.Max(0, this.CarValue);
                }
            }
            else
            {
                this.CarValue = 0;
                this.jackDown = false;
                if (this.part < 7)
                {
                    this.Car.animation["Car_Jack_R"].time = this.CarValue;
                    this.Car.animation.Stop();
                }
                else
                {
                    this.Car.animation["Car_Jack_L"].time = this.CarValue;
                    this.Car.animation.Stop();
                }
            }
        }
    }
    
    
    public virtual System.Collections.IEnumerator part1()
    {
        // The crew member waits half of the car's move time before running in.
        yield return new UnityEngine.WaitForSeconds(this.CarAnimation.carMoveTime * 0.5f);
        this.oldPart = this.part;
        this.animation.Play("Jrun");
        this.Parent.animation.Play("jStep1");
        this.crewBegan = true;
        // Starts crossfading into Jplace 0.9 s before jStep1 ends.
        yield return new UnityEngine.WaitForSeconds(this.Parent.animation["jStep1"].length - 0.9f);
        this.animation.CrossFade("Jplace", .1f);
    }
    
    
    /// <summary>
    /// The call on the frame part changes plays JstepBack and records the step. Calls started on
    /// later frames wait for that clip's length and then switch to JstepBackIdle.
    /// </summary>
    public virtual System.Collections.IEnumerator part2()
    {
        if (this.part != this.oldPart)
        {
            this.oldPart = this.part;
            this.animation.Play("JstepBack");
        }
        else
        {
            yield return new UnityEngine.WaitForSeconds(this.animation["JstepBack"].length);
            this.animation.Play("JstepBackIdle");
        }
    }
    
    
    public virtual void part5()
    {
        this.setProp[0].renderer.enabled = false;
        this.jackHandle[0].renderer.enabled = false;
        this.handProp[0].renderer.enabled = true;
        this.handProp[1].renderer.enabled = true;
        this.animation.Play("Jrun");
        this.Parent.animation.Play("jStep2");
    }
    
    
    public virtual void part11()
    {
        if (this.part > this.oldPart)
        {
            this.jackHandle[1].renderer.enabled = false;
            this.setProp[1].renderer.enabled = false;
            this.handProp[0].renderer.enabled = false;
            this.handProp[1].renderer.enabled = false;
            this.oldPart = this.part;
            this.Parent.animation.Play("jStep3");
            this.animation.Play("Jrun");
        }
        else
        {
            if (this.part == this.oldPart)
            {
                this.StartCoroutine_Auto(this.idle());
            }
        }
    }
    
    
    /// <summary>
    /// While below 3.5, adds the frame time with the animation stopped. At 3.5 or more, plays
    /// JdoneIdle and resets to 0 after one clip length, which starts the pause again.
    /// </summary>
    public virtual System.Collections.IEnumerator idle()
    {
        if (!(this.idleValue >= 3.5f))
        {
            this.idleValue += UnityEngine.Time.deltaTime;
            this.animation.Stop();
        }
        else
        {
            if (!(this.idleValue < 3.5f))
            {
                this.animation.Play("JdoneIdle");
                yield return new UnityEngine.WaitForSeconds(this.animation["JdoneIdle"].length);
                this.idleValue = 0;
            }
        }
    }
    
    
    /// <summary>
    /// After the wait, each finished coroutine adds its frame's deltaTime to jackStage. Update
    /// starts one per frame, so jackStage grows by about one frame time per frame once the waits
    /// begin to finish.
    /// </summary>
    public virtual System.Collections.IEnumerator placeJack()
    {
        if (this.part < 3)
        {
            yield return new UnityEngine.WaitForSeconds(this.animation["Jplace"].length / 1.5f);
            this.jackStage += UnityEngine.Time.deltaTime;
            this.onSwitch = false;
        }
        else
        {
            yield return new UnityEngine.WaitForSeconds(this.animation["Jplace"].length / 2);
            this.jackStage += UnityEngine.Time.deltaTime;
        }
    }
    
    
    /// <summary>
    /// Shows the handle and set prop for the side matching part: index 0 with Car_Jack_R for part
    /// 1, index 1 with Car_Jack_L for part 6. Because it is called every frame, the car height
    /// keeps following Jack.jackC.
    /// </summary>
    public virtual void JackIt()
    {
        this.jackTime = true;
        this.handProp[0].renderer.enabled = false;
        this.handProp[1].renderer.enabled = false;
        this.animation.Play("Joperate");
        if (this.part == 1)
        {
            this.jackHandle[0].renderer.enabled = true;
            this.setProp[0].renderer.enabled = true;
            this.jackHandle[0].animation.Play("Jack_anim");
            this.Car.animation.Play("Car_Jack_R");
            this.CarValue = (this.CarRange * this.Jack.jackC);
            this.Car.animation["Car_Jack_R"].time = this.CarValue;
        }
        else
        {
            if (this.part == 6)
            {
                this.jackHandle[1].renderer.enabled = true;
                this.setProp[1].renderer.enabled = true;
                this.jackHandle[1].animation.Play("Jack_anim");
                this.Car.animation.Play("Car_Jack_L");
                this.CarValue = (this.CarRange * this.Jack.jackC);
                this.Car.animation["Car_Jack_L"].time = this.CarValue;
            }
        }
    }
}
