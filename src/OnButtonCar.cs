/*
 * Switches a menu screen between a main view and a selection panel for cars or roles by easing UI
 * panels, a model group, a camera, a car model and a role model toward target values every frame.
 * The button handlers only set targets and integer state flags; Update reads those flags, moves
 * each object with Lerp, Slerp or Rotate, and clears or chains the flags once an object comes near
 * enough. For most flags, 1 drives the opening move, 2 drives the return move and 0 means idle.
 * isCreBool records whether the panel shows cars (true) or roles (false), and that choice selects
 * the Dian mode, the model yaw and which bottom bar rises. The handlers also advance the tutorial
 * step counter on PlayerScript and show or hide its guide objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class OnButtonCar : MonoBehaviour {
    public GameObject shang;
    public GameObject you;
    public GameObject zhuYouButton;
    public GameObject zhuChallengeButton;
    public GameObject zhuCareerButton;
    public GameObject zhuGouButton;
    public GameObject models;
    public GameObject top;
    public GameObject jueseYou;
    public GameObject chuzhan;
    public GameObject di;
    public GameObject dian;
	public GameObject camera;
	/// <summary>
	/// Captured in Start and used as the camera target on return; cameraEndMove is the target when
	/// the panel opens.
	/// </summary>
	private Vector3 cameraStartMove;
	public Vector3 cameraEndMove;
	/// <summary>
	/// 0 idle, 1 easing to cameraEndMove, 2 easing back; Update never clears it on its own, the
	/// models and top branches do.
	/// </summary>
	private int cameraIsMove;
	private Vector3 cameraGet;
	public GameObject carModel;
	private Vector3 carStartMove;
	public Vector3 carEndMove;
	/// <summary>
	/// 1 eases toward carEndMove and 2 toward carStartMove; the stop tests look only at x.
	/// </summary>
	private int isMoveCar;
	private Vector3 carGet;
	public GameObject roleModel;
	/// <summary>
	/// 1 and 2 keep the role spinning by angle degrees each frame until its yaw lands in the stop
	/// range for that state.
	/// </summary>
	private int isMoveRole;

	private float moveCarSpeed = 5;

	/// <summary>
	/// Degrees passed to Rotate each frame; the handlers set it to 10 or -10 to pick the spin
	/// direction.
	/// </summary>
	private int angle = 10;

    /// <summary>
    /// Lerp factor for shang and you, scaled by deltaTime: at 60 fps, 10 × 0.0167 ≈ 0.17, so each
    /// frame covers about a sixth of the remaining gap and the target is only approached, hence the
    /// 0.5 thresholds below.
    /// </summary>
    public float moveTime = 10;
    private float modelMoveSpeed = 5;
    private float topMoveSpeed=5;
    private float chuzhanMoveSpeed = 5;
	private float rotateSpeed = 3;
	private int isShangBool;
    private int isYouBool;
    private Vector3 shangWeizhi1;
    private Vector3 youWeizhi1;
    /// <summary>
    /// Start position of the models group, restored as the target when the panel closes.
    /// </summary>
    private Vector3 modelsVector0;
    private int modelBool;
    private Vector3 modelsVector1;
    private int topBool;
     
    private Vector3 topVector1;
    private int chuzhanBool;
    private Vector3 chuzhanVector1;
    private int diBool;
	/// <summary>
	/// 1 turns models toward yaw 275 (car view), 2 toward 180 (role view); quaternion holds the
	/// target.
	/// </summary>
	private int isCar;

    private bool isCreBool = false;

    private Quaternion quaternion;
    private RoleInit roleInit;

    /// <summary>
    /// Snapshots of the current role and car taken when the panel opens.
    /// </summary>
    private int savaCurPlayer;
    private int savaCurCar;

    private PlayerScript playerScript;
    private Dian dianScript;
    public UpdateDate updateDate;
    public Button saiche;
    //新手引导事件
    public GameObject[] xinshou_10;//点赛车
    public XinShouEvent xinshou;
    public GameObject[] xinshou_12;//选车 右边
    public GameObject xinshou_13;//发车
    public GameObject[] xinshou_14;//返回
	/// <summary>
	/// Caches the start positions that the return path reads, so it has to run before any handler
	/// fires.
	/// </summary>
	void Start() {
		playerScript = PlayerScript.GetInstance ();
        modelsVector0 = models.transform.localPosition;
        roleInit = models.GetComponent<RoleInit>();
        dianScript = dian.GetComponent<Dian>();
		cameraStartMove = camera.transform.localPosition;
		carStartMove = carModel.transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
        // shang has no stop test of its own; it halts when the you branch clears both flags
        // together.
        if (isShangBool==1 || isShangBool == 2)
        {
            shang.transform.localPosition = Vector3.Lerp(shang.transform.localPosition, shangWeizhi1, moveTime * Time.deltaTime);
            
        }

        if (isYouBool == 1 || isYouBool == 2)
        {
            you.transform.localPosition = Vector3.Lerp(you.transform.localPosition, youWeizhi1, moveTime * Time.deltaTime);

            // Opening: you slides toward x 150 and, once within 0.5 (for example x 149.6 gives
            // 0.4), this starts the models, camera and top moves, hides the main buttons and shows
            // dian.
            if (youWeizhi1.x - you.transform.localPosition.x <= 0.5f && isYouBool == 1)
            {
                isShangBool = 0;
                isYouBool = 0;
				SetSounds.instance.SetMusic ("window");
                modelBool = 1;
				cameraIsMove = 1;
                topBool = 1;

                zhuYouButton.SetActive(false);
                zhuChallengeButton.SetActive(false);
                zhuCareerButton.SetActive(false);
                zhuGouButton.SetActive(false);

                dian.SetActive(true);
                dian.GetComponent<CanvasGroup>().alpha = 1.0f;

                // Car mode raises di and turns models to 275 while the car slides out; role mode
                // raises chuzhan, turns to 180 and spins the role.
                if (isCreBool)
                {
                    dianScript.Init(2);
                    diBool = 1;
                    quaternion = Quaternion.Euler(0, 275, 0);
					isCar = 1;
					isMoveCar = 1; 
                }
                else
                {
                    dianScript.Init(1);
                    chuzhanBool = 1;
                    quaternion = Quaternion.Euler(0, 180, 0);
					isCar = 2;
					isMoveRole = 1;
                }
                dianScript.Add();
                
            }
            // Closing: the target x is 0, so this fires once you.x ≤ 0.5 and hides dian's parent.
            if (youWeizhi1.x - you.transform.localPosition.x >= -0.5f && isYouBool == 2)
            {
                isShangBool = 0;
                isYouBool = 0;
                dian.transform.parent.gameObject.SetActive(false); 
            }
        }


        
        // Only the opening state stops itself here; state 2 is ended by top's return branch, which
        // also snaps models into place.
        if (modelBool==1 || modelBool == 2)
        {
            models.transform.localPosition = Vector3.Lerp(models.transform.localPosition, modelsVector1, modelMoveSpeed * Time.deltaTime);
            if (modelsVector1.x - models.transform.localPosition.x <= 0.5f && modelBool == 1)
            {
                modelBool = 0;
				cameraIsMove = 0;

            }
           
        }
		// The camera has no threshold; it stops when the models branch or top's return branch sets
		// cameraIsMove to 0.
		if (cameraIsMove == 1 || cameraIsMove == 2) {
			camera.transform.localPosition=Vector3.Lerp(camera.transform.localPosition, cameraGet, modelMoveSpeed *  Time.deltaTime); 
		}
        

        if (topBool == 1 || topBool == 2)
        {
            top.transform.localPosition = Vector3.Lerp(top.transform.localPosition, topVector1, topMoveSpeed * Time.deltaTime);
            // Opening: top falls from y 300 to 0; the test holds once y ≤ 0.5, then top snaps to 0
            // and the arrow group shows.
            if (topVector1.y - top.transform.localPosition.y >= -0.5f && topBool == 1)
            {
                top.transform.localPosition = topVector1;
                topBool = 0;
                jueseYou.SetActive(true);
                // Role IDs start at 1001, so curPlayer 1001 reads role[0]; the arrows stay hidden
                // when that entry is false.
                if (!playerScript.role[playerScript.curPlayer - 1001])
                {
                    jueseYou.SetActive(false);
                }
                
            }
            // Return: top climbs to y 300 and this fires once y ≥ 299.5, ending every move and
            // starting the shang/you close.
            if (topVector1.y - top.transform.localPosition.y <= 0.5f && topBool == 2)
            {
                diBool = 0;
                chuzhanBool = 0;
                modelBool = 0;
				cameraIsMove = 0;
                topBool = 0;
                // models and camera move at half top's speed and are still short of their start: set them there.
                models.transform.localPosition = modelsVector1;
				camera.transform.localPosition = cameraGet;
                isShangBool = 2;
                isYouBool = 2;
				SetSounds.instance.SetMusic ("window");
                zhuYouButton.SetActive(true);
                zhuChallengeButton.SetActive(true);
                zhuCareerButton.SetActive(true);


                // saveCurPlayer and saveCurCar were updated on open only when that entry was true,
                // so closing reverts the browsed selection to the last one that passed that check.
                if (playerScript.saveCurPlayer != playerScript.curPlayer)
                {
                    playerScript.curPlayer = playerScript.saveCurPlayer;
                }

                if (playerScript.saveCurCar != playerScript.curCar)
                {
                    playerScript.curCar = playerScript.saveCurCar;
                }
                

                // Runs after the restore above so these calls see the restored IDs.
                roleInit.SaveDate();
                roleInit.Init();
                roleInit.InfoInit();
            }
        }


        if (chuzhanBool==1||chuzhanBool==2)
        {
            chuzhan.transform.localPosition = Vector3.Lerp(chuzhan.transform.localPosition, chuzhanVector1, topMoveSpeed * Time.deltaTime);
            if (chuzhanVector1.y - chuzhan.transform.localPosition.y <= -0.5f && chuzhanBool == 1)
            {
                chuzhanBool = 0;

            }
        }

        if (diBool==1||diBool == 2)
        {
            // di shares chuzhanVector1 with chuzhan; the handlers choose which bar moves by
            // setting diBool or chuzhanBool.
            di.transform.localPosition = Vector3.Lerp(di.transform.localPosition, chuzhanVector1, topMoveSpeed * Time.deltaTime);


            if (chuzhanVector1.y - di.transform.localPosition.y <= -0.5f && diBool == 1)
            {
                diBool = 0;

            }
           
        }

		if (isCar == 1 || isCar == 2) {
			models.transform.rotation=Quaternion.Slerp(models.transform.rotation,quaternion,rotateSpeed * Time.deltaTime); 
			// localEulerAngles.y is in 0–360, so 274 and 181 stop the Slerp one degree before 275
			// and 180.
			if (models.transform.localEulerAngles.y >= 274 && isCar == 1) {
				isCar=0;
			}
			if (models.transform.localEulerAngles.y <= 181 && isCar == 2) {
				isCar=0;
			}
		}

		if (isMoveCar == 1 || isMoveCar == 2) {
			carModel.transform.localPosition = Vector3.Lerp (carModel.transform.localPosition, carGet, moveCarSpeed * Time.deltaTime);  
			if (isMoveCar == 1) {
				// Stops once x is within 0.005 of carGet or past it; state 2 below mirrors this
				// for the other direction.
				if (carGet.x - carModel.transform.localPosition.x < 0.005f) {
					isMoveCar = 0;
				}
			}
			if (isMoveCar == 2) {
				if (carGet.x - carModel.transform.localPosition.x > -0.005f) {
					isMoveCar = 0;
				}
			}
		}

		if (isMoveRole == 1 || isMoveRole == 2) {
			// This turns angle degrees per frame with no deltaTime, so the spin speed follows the
			// frame rate. It stops when y falls in 23–25 for state 1 or 332–335 for state 2.
			roleModel.transform.Rotate(Vector3.up,angle,Space.World);
			if (roleModel.transform.localEulerAngles.y <= 25) {
				if (roleModel.transform.localEulerAngles.y >= 23 && isMoveRole==1) {
					isMoveRole=0;
				}
			}
			if (roleModel.transform.localEulerAngles.y <= 335) {
				if (roleModel.transform.localEulerAngles.y >= 332 && isMoveRole==2) {
					isMoveRole=0;
				}
			}
		}
    }

    /// <summary>
    /// Opens the panel in car mode. It resets the bars to y -450, places top at y 300 and dian at
    /// alpha 0, then sets the flags that Update plays out.
    /// </summary>
    public void OnCarButton()
    {

		savaCurCar = playerScript.curCar;
		savaCurPlayer = playerScript.curPlayer;
		// The saved IDs change only when the current entry is true, which leaves the last ones
		// that passed this check for the return path to restore.
		if (playerScript.role [playerScript.curPlayer - 1001]) {
			playerScript.saveCurPlayer = savaCurPlayer;
		}
		if (playerScript.car [playerScript.curCar - 1001]) {
			playerScript.saveCurCar = savaCurCar;
		}
        isCreBool = true;
        dian.transform.parent.gameObject.SetActive(true);
        dianScript.Init(2);
        dian.GetComponent<CanvasGroup>().alpha = 0.0f;
        jueseYou.SetActive(false);
        chuzhan.transform.localPosition=new Vector3(277, -450, 0);
        di.transform.localPosition = new Vector3(277, -450, 0);

        shangWeizhi1 = new Vector3(0, 150, 0);
        youWeizhi1 = new Vector3(150, 0, 0);
        isShangBool = 1;
        isYouBool = 1;

        // Keeps the current y so the group moves only in x and z.
        modelsVector1 = new Vector3(182, models.transform.localPosition.y, -168);

        top.transform.localPosition = new Vector3(0, 300, 0);

		topVector1 = new Vector3(0, 0, 0);
		chuzhanVector1 = new Vector3 (277, -263, 0);
        quaternion = Quaternion.Euler(0, 275, 0);

		cameraGet = cameraEndMove;
		carGet = carEndMove;

        updateDate.UpdateCar();
        updateDate.UpdateImage(1);



         topMoveSpeed=5;
        //新手引导
        if (playerScript.xinshou_key == 10)
        {
            // Tutorial step 10: hides each non-null guide object, moves the key to 11 and shows
            // entries 3 and 4.
            for (int i = 0; i < xinshou_10.Length; i++)
            {
                if (xinshou_10[i] != null)
                {
                    xinshou_10[i].SetActive(false);
                }
            }
            playerScript.SetXinShouKey(11);
            xinshou_10[3].SetActive(true);
            xinshou_10[4].SetActive(true);
        }

        //游戏第12步 选上面的赛车
        if(playerScript.xinshou_key==12)
        {
            xinshou_12[0].SetActive(true);
            xinshou_12[1].SetActive(true);
        }
        
    }
    
    /// <summary>
    /// Opens the panel in role mode; the car stays put, so carGet is not set and only the role
    /// spins once the open sequence runs.
    /// </summary>
    public void OnZhanLongButton()
    {
		
		savaCurCar = playerScript.curCar;
		savaCurPlayer = playerScript.curPlayer;
		if (playerScript.role [playerScript.curPlayer - 1001]) {
			playerScript.saveCurPlayer = savaCurPlayer;
		}
		if (playerScript.car [playerScript.curCar - 1001]) {
			playerScript.saveCurCar = savaCurCar;
		}
        isCreBool = false;
        dian.transform.parent.gameObject.SetActive(true);
        dianScript.Init(1);
        dian.GetComponent<CanvasGroup>().alpha = 0.0f;
        jueseYou.SetActive(false);
        chuzhan.transform.localPosition = new Vector3(277, -450, 0);
        di.transform.localPosition = new Vector3(277, -450, 0);
        shangWeizhi1 = new Vector3(0, 150, 0);
        youWeizhi1 = new Vector3(150, 0, 0);
        isShangBool = 1;
        isYouBool = 1;

        modelsVector1 = new Vector3(182, models.transform.localPosition.y, -168);

        top.transform.localPosition = new Vector3(0, 300, 0);

		topVector1 = new Vector3(0, 0, 0);
		chuzhanVector1 = new Vector3 (277, -263, 0);


		cameraGet = cameraEndMove;

		updateDate.UpdateRole();

		angle = 10;
        updateDate.UpdateImage(2);
        topMoveSpeed = 5;

        //新手引导
        if (playerScript.xinshou_key == 13)
        {
            xinshou_13.SetActive(true);
        }
    }

    /// <summary>
    /// Waits 0.52 s so the outgoing bar can drop toward y -450, then resets the shared target to
    /// -263 and raises the bar for the mode isCreBool now holds.
    /// </summary>
    IEnumerator MoveIEnumerator()
    {
        yield return new WaitForSeconds(0.52f);
         chuzhanVector1 = new Vector3(277, -263, 0);
        if(!isCreBool)
        {
           diBool = 0;
           chuzhanBool = 1;
        }
        else
        {
           chuzhanBool = 0;
           diBool = 1;
        }
    }
    

	/// <summary>
	/// Toggles between car and role view. isCreBool flips before the coroutine starts so that
	/// MoveIEnumerator raises the bar for the new mode.
	/// </summary>
	public void OnButtonChoose()
    {
        

        if (isCreBool)
        {
            isCreBool = false;
            quaternion = Quaternion.Euler(0, 180, 0);

            chuzhanVector1 = new Vector3(277, -450,0);
            StartCoroutine(MoveIEnumerator());
            // Sends di down toward -450 while chuzhanVector1 is still -450.
            diBool = 2;
            isCar = 2;
            dianScript.ChooseType(1);
            updateDate.UpdateRole();
            updateDate.UpdateImage(2);

			carGet = carStartMove;
			isMoveCar = 2;

			angle = 10;
			isMoveRole = 1;

            // Blocks the toggle button for one second while the swap animates; CloseButtom turns
            // it back on.
            saiche.enabled=false;
            Invoke("CloseButtom",1);

            //新手引导
            if(playerScript.xinshou_key==12)
            {
                // Tutorial step 12 ends here: all step-12 guides are hidden and step 13 is shown.
                for(int i=0;i<xinshou_12.Length;i++)
                {
                    xinshou_12[i].SetActive(false);
                }
                xinshou_13.SetActive(true);
                playerScript.SetXinShouKey(13);
            }

            if(playerScript.xinshou_key==13)
            {
                xinshou_13.SetActive(true);
            }
        }
        else
        {
            isCreBool = true;
            quaternion = Quaternion.Euler(0, 275, 0);

            
            chuzhanVector1 = new Vector3(277, -450, 0);
            chuzhanBool = 2;
            StartCoroutine(MoveIEnumerator());
            isCar = 1;
            dianScript.ChooseType(2);
            updateDate.UpdateCar();
            updateDate.UpdateImage(1);

			carGet = carEndMove;
			isMoveCar = 1;
			// The negative angle spins the role the other way until its yaw lands in 332–335.
			angle = -10;
			isMoveRole = 2;
            saiche.enabled = false;
            Invoke("CloseButtom", 1);

        }
    }

    
    private void CloseButtom()
    {
        // Clears any other pending CloseButtom calls so that a single re-enable takes effect.
        CancelInvoke("CloseButtom");
        saiche.enabled = true;
    }
    

    /// <summary>
    /// Starts the close. Top returns at speed 10 against 5 for models and camera, so top's arrival
    /// branch ends the sequence and snaps the slower objects into place.
    /// </summary>
    public void OnRetrunButtom()
    {

        isCreBool = false;
        dianScript.ChooseType(3);
        quaternion = Quaternion.Euler(0, 180, 0);
        isCar = 2;

        chuzhanVector1 = new Vector3(277, -450,0);
        diBool = 2;
        chuzhanBool = 2;
        dianScript.Init(3);

        // modelsVector0 was captured in Start, so models return to where they began.
        modelsVector1 = modelsVector0;
        jueseYou.SetActive(false);
        topVector1 = new Vector3(0, 300, 0);
        shangWeizhi1 = new Vector3(0, 0, 0);
        youWeizhi1 = new Vector3(0, 0, 0);
        modelBool = 2;
        topBool = 2;


		cameraGet = cameraStartMove;
		cameraIsMove = 2;

        topMoveSpeed = 10;

		carGet = carStartMove;
		isMoveCar = 2;
		angle = -10;
		// In car mode the role already rests at 332-335, so it does not spin again.
		isMoveRole = roleModel.transform.localEulerAngles.y >= 332 && roleModel.transform.localEulerAngles.y <= 335 ? 0 : 2;

        //新手引导
        if(playerScript.xinshou_key==11)
        {
            playerScript.SetXinShouKey(10);
            xinshou.SetMain_UI(playerScript.xinshou_key);
            xinshou_10[3].SetActive(false);
            xinshou_10[4].SetActive(false);
        }

        //游戏第12步  点击返回
        if(playerScript.xinshou_key==12)
        {
            xinshou_12[0].SetActive(false);
            xinshou_12[1].SetActive(false);
        }
        //游戏第14步   点击返回
        if(playerScript.xinshou_key==14)
        {
            playerScript.SetXinShouKey(15);
            xinshou_14[0].SetActive(false);
            xinshou_14[1].SetActive(false);
            xinshou.SetMain_UI(playerScript.xinshou_key);
        }
    }

    //游戏第13步  点击发车
    public void OnFaCheButtom()
    {
        if (playerScript.xinshou_key == 13)
        {
            playerScript.SetXinShouKey(14);
            xinshou_13.SetActive(false);
            xinshou_14[0].SetActive(true);
            xinshou_14[1].SetActive(true);
        }
    }

    /// <summary>
    /// Moves the selection one step using argument 2 (the left button uses 1), in whichever mode
    /// isCreBool holds, then refreshes the Dian dots and the shown data.
    /// </summary>
    public void OnYouButton()
    {
        
        if (!isCreBool) 
        {
            roleInit.RoleChoose(2);
            dianScript.ChooseType(1);
            updateDate.UpdateRole();
        }


        else
        {
            roleInit.CarChoose(2);
            dianScript.ChooseType(2);
            updateDate.UpdateCar();
        }

        // Disables this button and its child "Zuo" for one second; CloseZuoYouButtom re-enables
        // both.
        jueseYou.GetComponent<Button>().enabled=false;
        jueseYou.transform.Find("Zuo").GetComponent<Button>().enabled=false;

        Invoke("CloseZuoYouButtom",1);
    }


    public void OnZuoButtom()
    {
        
        if (!isCreBool)
        {
            roleInit.RoleChoose(1);
            dianScript.ChooseType(1);
            updateDate.UpdateRole();
        }


        else
        {
            roleInit.CarChoose(1);
            dianScript.ChooseType(2);
            updateDate.UpdateCar();
        }

        jueseYou.GetComponent<Button>().enabled = false;
        jueseYou.transform.Find("Zuo").GetComponent<Button>().enabled = false;
        Invoke("CloseZuoYouButtom", 1);
    }
    
    /// <summary>
    /// Runs by Invoke one second after either arrow press and re-enables both arrow buttons.
    /// </summary>
    private void CloseZuoYouButtom()
    {
        jueseYou.GetComponent<Button>().enabled = true;
        jueseYou.transform.Find("Zuo").GetComponent<Button>().enabled = true;
    }
}
