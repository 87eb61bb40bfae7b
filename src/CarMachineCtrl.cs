/*
 * Drives a truck's lights, wipers, indicators, sounds and dashboard from player input and from
 * TruckUi buttons. OnEnable and Start find the shared TruckUi and wire its buttons to handlers.
 * Update polls the CnControls axes every frame to start the engine, switch the reverse and brake
 * lights, play sounds and move the speed, water and steering gauges. Indicator blinking runs on
 * InvokeRepeating through StartBackFreash and BackFreash, which share backFlashType and
 * backLightIsOn, and the wipers loop with DOTween until they are toggled off. The
 * RCCCarControllerV2 on the same object supplies speed and engine state.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarMachineCtrl : MonoBehaviour
{
    [Header("外部设备:")]
    public GameObject leftBackLight;
    public GameObject rightBackLight;
    public GameObject backRunLight;
    public GameObject breakLight;
    public Transform swperRight;
    public Transform swperLeft;
    public Transform swperRightInTruck;
    public Transform swperLeftInTruck;

    public Vector3 swperRightStartRotation;
    public Vector3 swperRightTargetRotation;
    public Vector3 swperLeftStartRotation;
    public Vector3 swperLeftTargetRotation;
    public Vector3 swperRightInTruckStartRotation;
    public Vector3 swperRightInTruckTargetRotation;
    public Vector3 swperLeftInTruckStartRotation;
    public Vector3 swperLeftInTruckTargetRotation;

    public GameObject nearLight;
    public GameObject farLight;

    [Header("内部设备:")]
    public Image leftFlashUiLight;
    public Image rightFlashUiLight;
    public Image nearUiLight;
    public Image farUiLight;
    public Image noLightUi;
    public Text dirText;
    public Text speedText;
    public Transform steeringWheel;
    public Transform insideSpeedArrow;
    public Transform insideRpmArrow;
    public Transform insideWaterArrow;
    public CarInsideRadio radioui;
    public MiniMap mini3Dmap;

    public FillImage imageStart;
    public FillImage imageSpeed;
    public Text textStart;
    public GameObject starRoot;
    public GameObject oilRoot;

    [Header("声音:")]
    public AudioClip flashSoundClip;
    public AudioClip breakSoundClip;
    public AudioClip backwardSoundClip;

    /// <summary>
    /// Indicator mode: 0 is off, 1 left, 2 right and 3 both sides.
    /// </summary>
    private int backFlashType;
    /// <summary>
    /// Current blink phase; BackFreash flips it on each call.
    /// </summary>
    private bool backLightIsOn;
    private bool swperOn;
    /// <summary>
    /// Headlight mode cycled by OnCarLight: 0 off, 1 near, 2 far.
    /// </summary>
    private int carLightState;
    private TruckUi ui;
    /// <summary>
    /// Arms the brake sound. It is set once speed along the truck's axis exceeds 2 and cleared when
    /// the sound plays.
    /// </summary>
    private bool canBreak;

    private AudioSource flashAudio;
    private AudioSource breakAudio;
    private AudioSource backwardAudio;
    public float volumSpeed = 5;

    /// <summary>
    /// Steering wheel angle in degrees, eased toward the input each frame.
    /// </summary>
    private float nowWheelAngle;
    public GameObject insideTruckObject;
    public GameObject outsideTruckObject;

    private PartyBus PartyBus;
    [Header("light")]
    private Rigidbody _rigidbody;

    private bool isWorking = false;
    public bool isHaveWorkingLight = false;
    /// <summary>
    /// The setter mirrors the flag onto GarbageAnimationControl and updates the work-light button,
    /// so it needs ui assigned and that component present on this object.
    /// </summary>
    public bool IsWorking {
        get { return isWorking; }
        set {
            isWorking = value;
            GetComponent<GarbageAnimationControl>().isWorking = value;
            if (IsWorking)
            {
                ui.worlLightButton.ChangeToSelect();
            }
            else
            {
                ui.worlLightButton.ChangeToNormal();
            }
        }
    }
    /// <summary>
    /// Fetches the Rigidbody on first use and caches it.
    /// </summary>
    public Rigidbody CarRigidbody
    {
        get
        {
            if (_rigidbody == null)
            {
                _rigidbody = gameObject.GetComponent<Rigidbody>();
            }
            return _rigidbody;
        }
    }

    private void OnEnable()
    {
        // ui is resolved here as well as in Start because OnEnable runs before Start, and the
        // IsWorking setter below already uses it.
        if(TruckUi.single !=null)
        {
            ui = TruckUi.single;
        }
        else
        {
            ui = FindObjectOfType<TruckUi>().GetComponent<TruckUi>();
        }

        // Hides the work-light button on trucks without one, and starts working mode only when the
        // truck has that light.
        ToggleLightButton(isHaveWorkingLight);
        IsWorking = isHaveWorkingLight;
    }

    void Start()
    {
        // Everything starts dark: indicators, reverse and brake lights are off, and the dashboard
        // shows only the no-light icon.
        leftBackLight.SetActive(false);
        rightBackLight.SetActive(false);
        if (backRunLight != null)
        {
            backRunLight.SetActive(false);
        }

        breakLight.SetActive(false);

        nearUiLight.color = new Color(1, 1, 1, 0);
        farUiLight.color = new Color(1, 1, 1, 0);
        noLightUi.color = new Color(1, 1, 1, 1);

        if (TruckUi.single !=null)
        {
            ui = TruckUi.single;
        }
        else
        {
            ui = FindObjectOfType<TruckUi>().GetComponent<TruckUi>();
        }

        // Each TruckUi button is wired to a handler; the work-light button is wired only when this
        // truck has one.
        ui.twoFlashButton.GetComponent<Button>().onClick.AddListener(TwoFlash);
        ui.leftFlashButton.GetComponent<Button>().onClick.AddListener(LeftFlash);
        ui.rightFlashButton.GetComponent<Button>().onClick.AddListener(RightFlash);
        ui.wiperButton.GetComponent<Button>().onClick.AddListener(OnSwper);
        ui.carLightButton.GetComponent<Button>().onClick.AddListener(OnCarLight);
        ui.trumpetButton.onClick.AddListener(OnTrumpet);

        ui.engineButton.GetComponent<Button>().onClick.AddListener(OnEngineStart);

        if (isHaveWorkingLight)
        {
            ui.worlLightButton.GetComponent<Button>().onClick.AddListener(OnWorkingClicked);
        }

        // flashAudio starts at volume 0, and Update raises it only while an indicator mode is
        // active.
        flashAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "flashSound", 20f, 100, 0, flashSoundClip, true, true, false);
        backwardAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "backwardAudio", 20f, 100, 0.5f, backwardSoundClip, false, false, false);
        flashAudio.volume = 0;
        breakAudio = RCCCreateAudioSource.NewAudioSource(gameObject, "breakSound", 20f, 100, 1, breakSoundClip, false, false, false);
        // The radio follows the persisted music volume, so muted music stops it.
        if (radioui != null)
        {
			if(PersistentAudioSettings.MusicVolume == 0)
			{
				radioui.StopPlay();
			}
			else
			{
				radioui.StartPlay();
			}

        }


        // Level mode shows starRoot and any other mode shows oilRoot; exactly one of the two is
        // active.
        starRoot.SetActive(ModeInfo.GetSington().IsInLevelMode);
        oilRoot.SetActive(!ModeInfo.GetSington().IsInLevelMode);
    }

    RCCCarControllerV2 carControl;
    /// <summary>
    /// Lazily caches the controller that supplies speed and engine state.
    /// </summary>
    private RCCCarControllerV2 CarControl
    {
        get
        {
            if (carControl == null)
            {
                carControl = GetComponent<RCCCarControllerV2>();
            }

            return carControl;
        }

    }
    void Update()
    {
        // Pushing the vertical axis past half either way while the engine is off starts the engine
        // automatically.
        if (!CarControl.engineRunning && Mathf.Abs(CnControls.CnInputManager.GetAxis("Vertical")) > 0.5f)
        {
            CarControl.KillOrStartEngine();
        }

        // Any negative vertical input counts as reversing: the reverse beep plays and the reverse
        // light turns on.
        if (CnControls.CnInputManager.GetAxis("Vertical") < 0)
        {
            if (!backwardAudio.isPlaying)
            {
                backwardAudio.Play();
            }

            if (backRunLight != null)
            {
                backRunLight.SetActive(true);
            }
        }
        else
        {
            if (backwardAudio.isPlaying)
            {
				if(PersistentAudioSettings.MixerVolume > 0)
				{
                	backwardAudio.Stop();
				}
            }
            if (backRunLight != null)
            {
                backRunLight.SetActive(false);
            }
        }


        // While Jump is held the brake light is on and velocity is zeroed every frame, which stops
        // the truck at once.
        if (CnControls.CnInputManager.GetAxis("Jump") > 0)
        {
            breakLight.SetActive(true);
            CarRigidbody.velocity = Vector3.zero;
        }
        else
        {
            breakLight.SetActive(false);
        }

        // The indicator sound keeps playing while a mode is active, and its volume gates it:
        // silent when time is paused or the mixer is at zero, full otherwise.
        if (backFlashType != 0)
        {
            if (TimeManager.scale == 0 || PersistentAudioSettings.MixerVolume == 0)
            {
                flashAudio.volume = 0;
            }
            else
            {
                flashAudio.volume = 1;
            }
        }
        else
        {
            flashAudio.volume = 0;
        }

		// The brake sound needs Jump above 0.5, a nonzero mixer, speed along the truck's axis
		// under 1 and canBreak set, so it plays once per stop.
		if (CnControls.CnInputManager.GetAxis("Jump") > 0.5f) {
			if(PersistentAudioSettings.MixerVolume == 0){

			}else{
				if (!breakAudio.isPlaying) {
					if (Mathf.Abs (transform.InverseTransformDirection (GetComponent<Rigidbody> ().velocity).z) < 1 && canBreak) {
						canBreak = false;
						breakAudio.Play ();
					}
				}
			}

		}

        // Re-arms the brake sound once the truck moves faster than 2 along its own axis, forward
        // or back, so the sound needs a fresh run-up to play again.
        if (Mathf.Abs(transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z) > 2)
        {
            canBreak = true;
        }


        // The water needle moves toward 0° below speed 10 and toward -40° at 10 or above.
        // RotateTowards with Time.deltaTime moves it 1 degree per second, so a full swing takes
        // about 40 seconds.
        if (GetComponent<RCCCarControllerV2>().speed < 10)
        {
            ui.waterArrow.localRotation = Quaternion.RotateTowards(ui.waterArrow.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime);
            if (insideWaterArrow != null)
            {
                insideWaterArrow.localRotation = Quaternion.RotateTowards(insideWaterArrow.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime);
            }
        }
        else
        {
            ui.waterArrow.localRotation = Quaternion.RotateTowards(ui.waterArrow.localRotation, Quaternion.Euler(0, 0, -40), Time.deltaTime);
            if (insideWaterArrow != null)
            {
                insideWaterArrow.localRotation = Quaternion.RotateTowards(insideWaterArrow.localRotation, Quaternion.Euler(0, 0, -40), Time.deltaTime);
            }
        }

        // Displayed speed is twice the controller speed. For example, speed 45 shows 90, puts the
        // outside needle at 45*2*-1.6333 ≈ -147° and the inside needle at 45*2*-1.227 ≈ -110°.
        float factor = 2;
        ui.speedArrow.localEulerAngles = new Vector3(0, 0, CarControl.speed * -1.6333f * factor);
        if (insideSpeedArrow != null)
        {
            insideSpeedArrow.localEulerAngles = new Vector3(0, 0, CarControl.speed * -1.227f * factor);
        }

        ui.speedText.text = (int)(GetComponent<RCCCarControllerV2>().speed * factor) + string.Empty;
        // The fill bars use displayed speed over 150, so a display of 150 is full and 90 fills
        // 0.6.
        ui.speedFillImage.ChangeValue((CarControl.speed * factor) / 150);

        imageSpeed.ChangeValue((CarControl.speed * factor) / 150);

        speedText.text = (int)(CarControl.speed * factor) + string.Empty;

        // The wheel's target is the input times 540°, one and a half turns each way, approached at
        // 300° per second; going from centre to full lock takes 1.8 s.
        nowWheelAngle = Mathf.MoveTowards(nowWheelAngle, CnControls.CnInputManager.GetAxis("Horizontal") * 540, 300 * Time.deltaTime);
        if (steeringWheel != null)
        {
            steeringWheel.localEulerAngles = new Vector3(steeringWheel.localEulerAngles.x, steeringWheel.localEulerAngles.y, nowWheelAngle);
        }
    }

    private void OnEngineStart()
    {
        CarControl.KillOrStartEngine();
    }

    private void OnTrumpet()
    {

        DarkTonic.MasterAudio.MasterAudio.PlaySound("TruckSiren");
    }

    /// <summary>
    /// Cycles 0 → 1 → 2 → 0 and mirrors the mode on both light buttons; only the matching beam and
    /// dashboard icon are shown.
    /// </summary>
    private void OnCarLight()
    {
        carLightState++;
        if (carLightState > 2)
        {
            carLightState = 0;
        }
        ui.carLightButton.ChangeTo(carLightState);
        TwoStateButton.ChangeTo(ui.additionCarLightButton, carLightState);
        if (carLightState == 0)
        {
            nearLight.SetActive(false);
            farLight.SetActive(false);
            nearUiLight.color = new Color(1, 1, 1, 0);
            farUiLight.color = new Color(1, 1, 1, 0);
            noLightUi.color = new Color(1, 1, 1, 1);
        }
        if (carLightState == 1)
        {
            nearLight.SetActive(true);
            farLight.SetActive(false);
            nearUiLight.color = Color.green;
            farUiLight.color = new Color(1, 1, 1, 0);
            noLightUi.color = new Color(1, 1, 1, 0); ;
        }
        if (carLightState == 2)
        {
            nearLight.SetActive(false);
            farLight.SetActive(true);
            nearUiLight.color = new Color(1, 1, 1, 0);
            noLightUi.color = new Color(1, 1, 1, 0);
            farUiLight.color = Color.green;
        }
    }

    private void OnWorkingClicked()
    {
        IsWorking = !IsWorking;
    }

    public void ToggleLightButton(bool flag)
    {
        ui.worlLightButton.transform.parent.gameObject.SetActive(flag);
    }


    /// <summary>
    /// Turning off kills the looping sweeps first so they don't fight the 1-second return to the
    /// start rotation. Turning on sweeps each wiper to its target and back without end, 1 second
    /// per leg.
    /// </summary>
    private void OnSwper()
    {
        if (swperOn)
        {
            swperOn = false;
            ui.wiperButton.ChangeToNormal();
            TwoStateButton.ChangeToNormal(ui.additionWiperButton);
            swperRight.DOKill();
            swperLeft.DOKill();
            swperRightInTruck.DOKill();
            swperLeftInTruck.DOKill();
            swperRight.DOLocalRotate(swperRightStartRotation, 1);
            swperLeft.DOLocalRotate(swperLeftStartRotation, 1);
            swperLeftInTruck.DOLocalRotate(swperLeftInTruckStartRotation, 1);
            swperRightInTruck.DOLocalRotate(swperRightInTruckStartRotation, 1);
        }
        else
        {
            swperOn = true;
            ui.wiperButton.ChangeToSelect();
            TwoStateButton.ChangeToSelect(ui.additionWiperButton);
            swperRight.DOLocalRotate(swperRightTargetRotation, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            swperLeft.DOLocalRotate(swperLeftTargetRotation, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

            swperLeftInTruck.DOLocalRotate(swperLeftInTruckTargetRotation, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
            swperRightInTruck.DOLocalRotate(swperRightInTruckTargetRotation, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        }
    }

    /// <summary>
    /// Left, right and both map to modes 1, 2 and 3.
    /// </summary>
    public void LeftFlash()
    {
        StartBackFreash(1);
    }

    public void RightFlash()
    {
        StartBackFreash(2);
    }

    public void TwoFlash()
    {
        StartBackFreash(3);
    }

    /// <summary>
    /// Resets lights, buttons and any running blink before applying the new mode. Pressing the
    /// active mode again leaves everything off with mode 0; for example, LeftFlash twice turns the
    /// left indicator on, then off. Otherwise the sound restarts and BackFreash runs after 0.01 s
    /// and every 0.5 s after that.
    /// </summary>
    public void StartBackFreash(int type)
    {
        leftBackLight.SetActive(false);
        rightBackLight.SetActive(false);
        backLightIsOn = false;
        CancelInvoke("BackFreash");
        ui.leftFlashButton.ChangeToNormal();
        TwoStateButton.ChangeToNormal(ui.additionLeftFlashButton);
        ui.rightFlashButton.ChangeToNormal();
        TwoStateButton.ChangeToNormal(ui.additionRightFlashButton);
        ui.twoFlashButton.ChangeToNormal();
        TwoStateButton.ChangeToNormal(ui.additionTwoFlashButton);

        rightFlashUiLight.color = Color.white;
        leftFlashUiLight.color = Color.white;
        if (type == backFlashType)
        {
            backFlashType = 0;
            return;
        }
        flashAudio.Stop();
        flashAudio.Play();
        backFlashType = type;
        InvokeRepeating("BackFreash", 0.01f, 0.5f);
    }
	/// <summary>
	/// Editor context-menu helper that plays the indicator sound and logs the mixer state.
	/// </summary>
	[ContextMenu("playsound")]
	public void PlaySound()
	{
        flashAudio.Play();
		Debug.LogError (PersistentAudioSettings.MixerMuted + "-----"+PersistentAudioSettings.MixerVolume);
	}

    /// <summary>
    /// Each 0.5 s call alternates between lighting and darkening the sides in backFlashType, giving
    /// a 1-second blink cycle. Mode 3 also drives the separate left and right addition buttons.
    /// </summary>
    void BackFreash()
    {
        if (backLightIsOn)
        {
            if (backFlashType == 1 || backFlashType == 3)
            {
                leftBackLight.SetActive(false);
                leftFlashUiLight.color = Color.white;
            }
            if (backFlashType == 2 || backFlashType == 3)
            {
                rightBackLight.SetActive(false);
                rightFlashUiLight.color = Color.white;
            }

            if (backFlashType == 1)
            {
                ui.leftFlashButton.ChangeToNormal();
                TwoStateButton.ChangeToNormal(ui.additionLeftFlashButton);
            }
            if (backFlashType == 2)
            {
                ui.rightFlashButton.ChangeToNormal();
                TwoStateButton.ChangeToNormal(ui.additionRightFlashButton);
            }
            if (backFlashType == 3)
            {
                ui.twoFlashButton.ChangeToNormal();
                TwoStateButton.ChangeToNormal(ui.additionTwoFlashButton);
                TwoStateButton.ChangeToNormal(ui.additionRightFlashButton);
                TwoStateButton.ChangeToNormal(ui.additionLeftFlashButton);
            }
            backLightIsOn = false;
        }
        else
        {
            if (backFlashType == 1 || backFlashType == 3)
            {
                leftBackLight.SetActive(true);
                leftFlashUiLight.color = Color.green;
            }
            if (backFlashType == 2 || backFlashType == 3)
            {
                rightBackLight.SetActive(true);
                rightFlashUiLight.color = Color.green;
            }

            if (backFlashType == 1)
            {
                ui.leftFlashButton.ChangeToSelect();
                TwoStateButton.ChangeToSelect(ui.additionLeftFlashButton);
            }
            if (backFlashType == 2)
            {
                ui.rightFlashButton.ChangeToSelect();
                TwoStateButton.ChangeToSelect(ui.additionRightFlashButton);
            }

            if (backFlashType == 3)
            {
                ui.twoFlashButton.ChangeToSelect();
                TwoStateButton.ChangeToSelect(ui.additionTwoFlashButton);
                TwoStateButton.ChangeToSelect(ui.additionRightFlashButton);
                TwoStateButton.ChangeToSelect(ui.additionLeftFlashButton);
            }
            backLightIsOn = true;
        }
    }

    /// <summary>
    /// Ignores collisions with no contact points or a relative speed under 5; harder hits only log.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < 5)
        {
            return;
        }
        Debug.Log("Shake");
    }
}
