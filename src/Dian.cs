/*
 * Animates two image fills one after the other and slides the roleInfo and carInfo panels between
 * x = -1000, off screen, and x = -364. Init resets the fills and stores chose, Add starts dian1,
 * and when dian2 finishes, type becomes chose. Update then moves the panels each frame according
 * to type. ChooseType hides this object's CanvasGroup and runs ChooseMove. ChooseMove retracts
 * both panels for 0.5 s, refills, then shows panel i.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Dian : MonoBehaviour {
    public Image dian1;
    public Image dian2;
    private bool isDian1;
    private bool isDian2;
    private bool isAlpha;
    public float speed;
    public float alphaSpeed;
    public CanvasGroup canvasGroup;
    public GameObject roleInfo; //左边角色详情框
    public GameObject carInfo; //右边车详情框

    private int type;
    private Vector3 roleMove;
    private Vector3 startMove;
    private float moveSpeed = 5;
	// Use this for initialization
	void Start () {
	    // Both panels start off screen at startMove. roleMove is the shown position for either
	    // panel.
	    roleMove = new Vector3(-364,-27,0);
        startMove = new Vector3(-1000, -27, 0);
        roleInfo.transform.localPosition = startMove;
        carInfo.transform.localPosition = startMove;
	}
	
	// Update is called once per frame
	void Update () {
        if (isDian1)
        {
            // A speed of 2 fills in 0.5 s. The fill is then clamped to 1, and dian2 takes over.
            dian1.fillAmount += speed*Time.deltaTime;
            if (dian1.fillAmount >= 1)
            {
                dian1.fillAmount = 1;
                isDian1 = false;
                isDian2 = true;
            }
        }
        if (isDian2)
        {
            dian2.fillAmount += speed * Time.deltaTime;
            if (dian2.fillAmount >= 1)
            {
	            dian2.fillAmount = 1;
                isDian2 = false;
			    // A chose of 1 to 3 picks the panel motion. Any other value gives type 0, which
			    // moves nothing.
			    if (zhuangHuan == 1) {
				    if(chose == 1){
						type = 1;
					}
					else if(chose == 2){
					    type = 2;
                    }
					else if(chose == 3){
						type = 3;
					}
					else {
						type = 0;
					}
				}

			    // After ChooseType the fill finishes without touching type, and zhuangHuan drops
			    // back to 0.
			    if (zhuangHuan == 2){
					zhuangHuan = 0;
				}
            }
        }
	    if (isAlpha)
	    {
	        canvasGroup.alpha += alphaSpeed*Time.deltaTime;
	        if (canvasGroup.alpha >= 1)
	        {
	            isAlpha = false;
	        }
	    }


        if (type == 1)
        {
            // Lerp covers moveSpeed × deltaTime of the remaining distance each frame, about 8% at
            // 60 fps, so the panel eases in. Type 1 moves the role panel in, 2 moves the car panel
            // in and 3 moves both out.
            roleInfo.transform.localPosition = Vector3.Lerp(roleInfo.transform.localPosition, roleMove, moveSpeed * Time.deltaTime);
        }
        if (type == 2)
        {
            carInfo.transform.localPosition = Vector3.Lerp(carInfo.transform.localPosition, roleMove, moveSpeed * Time.deltaTime);
        }
        if (type == 3)
        {
            roleInfo.transform.localPosition = Vector3.Lerp(roleInfo.transform.localPosition, startMove, moveSpeed * Time.deltaTime);
            carInfo.transform.localPosition = Vector3.Lerp(carInfo.transform.localPosition, startMove, moveSpeed * Time.deltaTime);
        }
	}

	public void Add(){
        isDian1 = true;
        isDian2 = false;
	    isAlpha = false;
	}

	private int chose;
	private int zhuangHuan;
	//初始化，点哪个物体，黄色边出现哪
	public void Init(int i){
        dian1.fillAmount = 0;
        dian2.fillAmount = 0;
		chose = i;
        zhuangHuan = 1;
		//0--头像选择界面
		//1--角色详情界面
		//2--车辆详情界面
		//3--消除界面
	}

	//i为选择类型
	public void ChooseType(int i){
        zhuangHuan = 2;
        isDian1 = false;
	    isDian2 = false;
	    dian1.fillAmount = 0;
	    dian2.fillAmount = 0;
        this.gameObject.GetComponent<CanvasGroup>().alpha = 0;
		StartCoroutine (ChooseMove(i));
	}

	IEnumerator ChooseMove(int i){
		// Type 3 retracts both panels during the 0.5 s wait. For i = 3 the object stays
		// transparent.
		type = 3;
		yield return new WaitForSeconds (0.5f);
		if (i != 3) {
			this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
		}
		Add ();
		type = i;
	}
}
